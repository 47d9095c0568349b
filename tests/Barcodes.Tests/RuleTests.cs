using Alvitia.Barcodes;
using Xunit;

namespace Barcodes.Tests
{
    /// <summary>
    /// The validation rules and error paths the encoders rest on: an empty result and the reason
    /// in getLastError.
    /// </summary>
    public class RuleTests
    {
        private static void AssertRejected(BarcodeBase bc, string sEncoded, string sMessage)
        {
            Assert.Equal("", sEncoded);
            Assert.Equal(sMessage, bc.getLastError());
        }

        [Fact]
        public void A_wrong_check_digit_is_rejected_with_the_right_one()
        {
            var ean8 = new BarcodeEAN8();
            AssertRejected(ean8, ean8.EAN8("55123450"), "Check digit incorrect, should be 7");
            var itf = new BarcodeITF14();
            AssertRejected(itf, itf.ITF14("12345678901230"), "Check digit incorrect, should be 1");
            var opc = new BarcodeOPC();
            AssertRejected(opc, opc.OPC("1234567890"), "Check digit incorrect, should be 7");
        }

        [Fact]
        public void Numeric_codes_reject_other_characters_in_data_and_addon()
        {
            var ean13 = new BarcodeEAN13();
            AssertRejected(ean13, ean13.EAN13("40063813339A"), "Invalid data - Numeric only");
            var upca = new BarcodeUPCA();
            AssertRejected(upca, upca.UPCAADDON("03600029145", "1x"), "Invalid data - Numeric only");
            var i25 = new BarcodeI25();
            AssertRejected(i25, i25.I25Check("12 4"), "Invalid data - Numeric only");
        }

        [Fact]
        public void Lengths_outside_the_minimum_and_one_check_digit_are_rejected()
        {
            var upca = new BarcodeUPCA();
            AssertRejected(upca, upca.UPCA("0360002914"), "Data must contain 11 numbers");
            AssertRejected(upca, upca.UPCA("0360002914521"), "Data must contain 11 numbers");
            // UPC E takes exactly ten digits, with no room for a check digit.
            var upce = new BarcodeUPCE();
            AssertRejected(upce, upce.UPCE("42100005264"), "Data must contain 10 numbers");
            // Ten digits that no zero-suppression rule fits can't be reduced to six.
            AssertRejected(upce, upce.UPCE("1234567890"), "Data cannot be reduced to UPC E");
        }

        [Fact]
        public void Addons_are_two_or_five_digits_with_their_own_parity()
        {
            var ean13 = new BarcodeEAN13();
            AssertRejected(ean13, ean13.EAN13ADDON("400638133393", "123"), "Addon data must be 2 or 5 digits");
            // "12": 12 % 4 = 0 gives parity 00, so both digits are drawn from 203.
            Assert.Equal("U(0a63ib-DDDJDB( +\u00CC*\u00CD=", ean13.EAN13ADDON("400638133393", "12"));
            // "12345": 3 + 18 + 9 + 36 + 15 = 81 gives parity 10100.
            Assert.Equal("Q(\u00A136000-CJBEFs(S+\u00C2*\u00CD*\u00C4*\u00CF*\u00D0=",
                new BarcodeUPCA().encodeAddon("03600029145", "12345", true));
            // "00001" weighs 3, parity 10001.
            Assert.Equal("Q(\u00A136000-CJBEFs(S+\u00C1*\u00CB*\u00CB*\u00CB*\u00C2=",
                new BarcodeUPCA().encodeAddon("03600029145", "00001", true));
            // UPC E drops the closing character of its add-on.
            Assert.Equal("(e2fc61) +\u00CC*\u00CD", new BarcodeUPCE().UPCEADDON("4210000526", "12"));
        }

        [Fact]
        public void Set_C_needs_digit_pairs_and_FNC1_on_a_pair_boundary()
        {
            var bc = new BarcodeCode128();
            AssertRejected(bc, bc.SetC("123^CBA"), "Digits must be in pairs in Set C");
            AssertRejected(bc, bc.SetC("1^F123"), "FNC1 must be on pair boundary");
            AssertRejected(bc, bc.SetC("12A"), "Invalid data - Numeric only in Set C");
            AssertRejected(bc, bc.SetCHR("12^F1345"), "FNC1 must be on pair boundary");
            // All digits with an odd count are padded: 01 23.
            Assert.Equal(bc.SetC("0123"), bc.SetC("123"));
            // FNC1 between pairs has value 102 and is drawn as the FNC1 character.
            Assert.Equal("\u00AB,\u00A8B+\u00AE", bc.SetC("12^F134"));
        }

        [Fact]
        public void Code128_reads_control_tokens_and_rejects_non_ascii()
        {
            var bc = new BarcodeCode128();
            // ~013 is CR, value 77 in Set A, drawn at 13 + 96: (103 + 77) % 103 = 77.
            Assert.Equal("\u00A9mm\u00AE", bc.SetA("~013"));
            // ~065 is the letter A itself.
            Assert.Equal(bc.SetB("A"), bc.SetB("~065"));
            AssertRejected(bc, bc.Auto("caf\u00E9"), "Invalid data");
            AssertRejected(bc, bc.Auto("\uD55C"), "Invalid data");
        }

        [Fact]
        public void Code39_writes_Full_ASCII_pairs_and_checks_them_as_symbols()
        {
            var bc = new BarcodeCode39();
            // Lower case, $ / + % and punctuation become pairs; a space is drawn at 172.
            Assert.Equal("*+A/D/O/K/E%F%V%W%P1-.\u00AC2*", bc.Code39("a$/+%;@`{1-. 2"));
            // ~000-~031 and ~127 are control characters, ~032-~126 the character itself.
            Assert.Equal("*%U$M%E%TA%S999*", bc.Code39("~000~013~031~127~065~999"));
            // The check symbol counts the pair's symbols: + 41 and A 10 give 51 % 43 = 8.
            Assert.Equal("*+A8*", bc.Code39Check("a"));
            AssertRejected(bc, bc.Code39("\u00E9"), "Invalid data");
        }
    }
}

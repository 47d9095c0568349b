using Alvitia.Barcodes;
using Xunit;

namespace Barcodes.Tests
{
    /// <summary>
    /// Each encoder through its public calls, against standard check digits and the font
    /// mappings its comments document.
    /// </summary>
    public class EncoderTests
    {
        [Fact]
        public void Code128_SetB_and_Auto_SetC_carry_the_modulo_103_check()
        {
            var bc = new BarcodeCode128();
            // Set B "A": (104 + 33) % 103 = 34, drawn at 34 + 32.
            Assert.Equal("\u00AAAB\u00AE", bc.SetB("A"));
            // Four digits go to Set C as pairs 12 and 34: (105 + 12 + 68) % 103 = 82.
            Assert.Equal("\u00AB,Br\u00AE", bc.Auto("1234"));
            Assert.Equal(bc.Auto("1234"), bc.encode("1234"));
            // A second run of four digits after letters switches to Set C again and back to B.
            Assert.Equal("\u00AB,B\u00A6AB\u00A5Xn\u00A6CJ\u00AE", bc.Auto("1234AB5678C"));
            // After Code A, FNC4 is Set A's value 101, drawn at 167.
            Assert.Equal("\u00AAab\u00A7abc\u00A7A\u00A1\u00AE", bc.Auto("ab~001~002~003^F4A"));
        }

        [Fact]
        public void EAN128_Auto_puts_FNC1_after_the_start_and_weights_it_first()
        {
            // (105 + 102 + pairs weighted from 2) % 103 = 63 for the GS1 data (01)01234567890128.
            Assert.Equal("\u00AB\u00A8!!7Mcy!<_\u00AE", new BarcodeEAN128().Auto("0101234567890128"));
        }

        [Fact]
        public void Code39_writes_symbols_with_optional_check_and_mask()
        {
            var bc = new BarcodeCode39();
            Assert.Equal("*CODE39*", bc.Code39("CODE39"));
            // C12 + O24 + D13 + E14 + 3 + 9 = 75, and 75 % 43 = 32 is W.
            Assert.Equal("*CODE39W*", bc.Code39Check("CODE39"));
            Assert.Equal("!CODE39W!", bc.Code39CheckMaskHR("CODE39"));
            Assert.Equal("!CODE39!", bc.encode("CODE39", true, false, true));
        }

        [Fact]
        public void EAN8_maps_the_right_half_and_check_digit_to_letters()
        {
            // 5512345 has check digit 7.
            Assert.Equal("(5512-DEFH(", new BarcodeEAN8().EAN8("5512345"));
            Assert.Equal("<(5512-DEFH(>", new BarcodeEAN8().encode("55123457", true));
        }

        [Fact]
        public void EAN13_uses_the_first_digit_for_the_left_half_parity()
        {
            // 400638133393 has check digit 1; a leading 4 gives the pattern BAABB.
            Assert.Equal("(0a63ib-DDDJDB(", new BarcodeEAN13().EAN13("400638133393"));
            Assert.Equal("U(0a63ib-DDDJDB(>", new BarcodeEAN13().EAN13HR("4006381333931"));
        }

        [Fact]
        public void UPCA_plain_and_readable_forms()
        {
            // 03600029145 has check digit 2.
            Assert.Equal("(036000-CJBEFC(", new BarcodeUPCA().UPCA("03600029145"));
            Assert.Equal("Q(\u00A136000-CJBEFs(S", new BarcodeUPCA().UPCAHR("036000291452"));
        }

        [Fact]
        public void UPCE_reduces_ten_digits_and_takes_parity_from_the_check_digit()
        {
            // 04210000526 reduces to 425261 and has check digit 4 (parity EOEEOO).
            Assert.Equal("(e2fc61)", new BarcodeUPCE().UPCE("4210000526"));
        }

        [Fact]
        public void I25_pairs_digits_and_adds_the_check_digit()
        {
            var bc = new BarcodeI25();
            Assert.Equal("\u00AA-C\u00AB", bc.I25("1234"));
            // 123: 3*3 + 2 + 1*3 = 14 gives check 6, and the pair 36 is drawn at 69.
            Assert.Equal("\u00AA-E\u00AB", bc.I25Check("123"));
            // An odd count is padded with a leading zero: pairs 01 and 23.
            Assert.Equal("\u00AA\"8\u00AB", bc.I25("123"));
        }

        [Fact]
        public void ITF14_appends_the_GTIN_check_digit()
        {
            // 1234567890123 has check digit 1.
            Assert.Equal("\u00AA-CYo{-@\u00AB", new BarcodeITF14().ITF14("1234567890123"));
        }

        [Fact]
        public void OPC_uses_its_own_check_digit()
        {
            // Doubled even positions with digit sums give 43, so the check digit is 7; pair 97 is
            // drawn at 164.
            Assert.Equal("\u00AA-CYo\u00A4\u00AB", new BarcodeOPC().OPC("123456789"));
        }
    }
}

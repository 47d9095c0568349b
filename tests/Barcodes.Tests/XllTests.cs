/*
 * Registers the Code 128 and EAN 8 worksheet-function modules in a fresh Host and starts Excel 16.
 * Each test calls the functions through the host's call command and compares the returned text
 * with the Alvitia.Barcodes encoder methods called directly. Run returns the output of one command
 * with trailing line ends removed. Arguments use the host's notation: a leading apostrophe for
 * text, bare numbers and TRUE, braces for arrays, and missing, null and ref: for the error cases.
 */
using System;
using System.IO;
using Alvitia.Barcodes;
using OfficeHost;
using Xunit;

namespace Barcodes.Tests
{
    /// <summary>
    /// The worksheet-function modules 004 and 005 as the example host registers and loads them
    /// into Excel, called by their registered names.
    /// </summary>
    [Collection("GUI")]
    public class XllTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "xll-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly Host host;

        public XllTests()
        {
            host = new Host(dir, output);
            Run("register \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BarcodeXLLCode128.dll") + "\"");
            Run("register \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BarcodeXLLEAN8.dll") + "\"");
            // Both modules are registered before Excel starts, so both sets of functions are
            // loaded.
            Run("start excel 16");
        }

        public void Dispose()
        {
            Run("quit");
            Directory.Delete(dir, true);
        }

        private string Run(string line)
        {
            output.GetStringBuilder().Clear();
            host.Execute(line);
            // Trimming removes only line ends, so an empty result or one ending in spaces keeps
            // its exact text.
            return output.ToString().TrimEnd('\r', '\n');
        }

        [Fact]
        public void The_Code_128_and_EAN_128_functions_return_what_the_encoder_methods_they_name_return()
        {
            foreach (string prefix in new[] { "CODE128", "EAN128" })
                foreach (string set in new[] { "AUTO", "SETA", "SETB", "SETC", "SETAHR", "SETBHR", "SETCHR" })
                {
                    // BarcodeEAN128 is used through BarcodeCode128's methods, so the EAN 128
                    // functions are compared with the same Set and Auto calls.
                    BarcodeCode128 encoder = prefix == "EAN128" ? new BarcodeEAN128() : new BarcodeCode128();
                    // Function names map to method names: AUTO gives "Auto", and SETBHR gives
                    // "SetBHR".
                    string method = set == "AUTO" ? "Auto" : "Set" + set.Substring(3);
                    // The Set C variants get digits only, because Set C encodes numbers alone.
                    string data = set.StartsWith("SETC") ? "123456" : "Ab1234";
                    string expected = (string)typeof(BarcodeCode128).GetMethod(method, new[] { typeof(string) }).Invoke(encoder, new object[] { data });
                    // A non-empty expected value keeps the comparison from passing on two empty
                    // strings.
                    Assert.NotEqual("", expected);
                    Assert.Equal(expected, Run("call " + prefix + set + " '" + data));
                }
        }

        [Fact]
        public void The_EAN_8_functions_return_what_the_encoder_methods_they_name_return()
        {
            Assert.Equal(new BarcodeEAN8().EAN8("5512345"), Run("call BCEAN8 '5512345"));
            Assert.Equal(new BarcodeEAN8().EAN8HR("5512345"), Run("call BCEAN8HR '5512345"));
            // The second text argument, '12, is encoded as the add-on.
            Assert.Equal("<(5512-DEFH( +\u00CC*\u00CD=", Run("call BCEAN8ADDON '5512345 '12"));
            // An add-on argument that can't be used is taken as no add-on.
            Assert.Equal("<(5512-DEFH(>", Run("call BCEAN8ADDON '5512345 missing"));
        }

        [Fact]
        public void Numbers_booleans_and_ranges_are_encoded_as_their_text()
        {
            // The number 1234 is encoded as "1234", TRUE as "True", and of the array {AB,CD} only
            // the first element is used.
            Assert.Equal(new BarcodeCode128().Auto("1234"), Run("call CODE128AUTO 1234"));
            Assert.Equal(new BarcodeCode128().SetB("True"), Run("call CODE128SETB TRUE"));
            Assert.Equal(new BarcodeCode128().SetB("AB"), Run("call CODE128SETB {AB,CD}"));
            Assert.Equal("(5512-DEFH(", Run("call BCEAN8 5512345"));
        }

        [Fact]
        public void Arguments_and_data_that_cant_be_used_give_errors_on_the_sheet_and_reasons_in_the_wizard()
        {
            foreach (string function in new[] { "CODE128SETC", "BCEAN8" })
            {
                // Outside the function wizard, missing and null arguments give #NULL!, a reference
                // gives an empty string, and unusable data gives #VALUE!.
                Assert.Equal("#NULL!", Run("call " + function + " missing"));
                Assert.Equal("#NULL!", Run("call " + function + " null"));
                Assert.Equal("", Run("call " + function + " ref:A1"));
                Assert.Equal("#VALUE!", Run("call " + function + " '12A"));
            }
            // With the wizard on, the functions return a reason in place of the error value.
            Run("wizard on");
            foreach (string function in new[] { "CODE128SETC", "BCEAN8" })
            {
                Assert.Equal("Missing", Run("call " + function + " missing"));
                Assert.Equal("Null", Run("call " + function + " null"));
                Assert.Equal("ERROR", Run("call " + function + " ref:A1"));
            }
            // Each module words its data error in its own way.
            Assert.Equal("Invalid data - Numeric only in Set C", Run("call CODE128SETC '12A"));
            Assert.Equal("Invalid data - Numeric only", Run("call BCEAN8 '12A"));
        }
    }
}

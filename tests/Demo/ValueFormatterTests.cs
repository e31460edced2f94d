/*
 * Checks conversion of characteristic values between bytes and display text for each display type
 * and for custom formats. A custom format lists parts as "type,length" separated by ';', and
 * length 0 takes the rest of the value. Custom formats are saved to and loaded from a file in the
 * current working directory, so that test works in a throwaway directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using nsoftware.Demos;
using Xunit;

namespace Tests.Demo
{
    public class ValueFormatterTests
    {
        [Theory]
        [InlineData(DisplayType.HexBytes, "01-A0-FF")]
        [InlineData(DisplayType.Boolean, "True")]
        [InlineData(DisplayType.UInt16, "513")]
        [InlineData(DisplayType.SInt8, "-2")]
        [InlineData(DisplayType.SInt32, "-70000")]
        [InlineData(DisplayType.Float64, "2.5")]
        [InlineData(DisplayType.UTF8, "h\u00e9llo")]
        [InlineData(DisplayType.UTF16, "h\u00e9llo")]
        public void DisplayTypesRoundTrip(DisplayType type, string text)
        {
            // Each case starts from text, converts it to bytes and expects the same text back.
            byte[] bytes = ValueFormatter.FormattedValueToBytes(text, type);
            Assert.Equal(text, ValueFormatter.BytesToFormattedValue(bytes, type));
        }

        [Fact]
        public void ShortValuesArePaddedAndBadInputIsRefused()
        {
            // A single byte read as UInt32 still gives 5, so short values are widened rather than
            // refused.
            Assert.Equal("5", ValueFormatter.BytesToFormattedValue(new byte[] { 5 }, DisplayType.UInt32));
            // An empty value returns error text beginning "[Exception:" instead of throwing.
            Assert.StartsWith("[Exception:", ValueFormatter.BytesToFormattedValue(new byte[0], DisplayType.UInt8));
            Assert.Throws<FormatException>(() => ValueFormatter.FormattedValueToBytes("abc", DisplayType.UInt16));
            // 300 does not fit a UInt8's 0 to 255.
            Assert.Throws<OverflowException>(() => ValueFormatter.FormattedValueToBytes("300", DisplayType.UInt8));
            // Custom without a format object is refused.
            Assert.Throws<ArgumentException>(() => ValueFormatter.FormattedValueToBytes("{1}", DisplayType.Custom));
        }

        [Fact]
        public void CustomFormatSplitsValueIntoParts()
        {
            var format = new CustomFormat("UInt8,1;SInt16,2;UTF-8,0");
            // FE FF read as SInt16 is 0xFFFE, or -2, so parts are little-endian. The last part
            // takes the rest: "ok".
            byte[] value = { 7, 0xFE, 0xFF, (byte)'o', (byte)'k' };

            string text = ValueFormatter.BytesToFormattedValue(value, DisplayType.Custom, format);
            Assert.Equal("{7} {-2} {ok}", text);
            Assert.Equal(value, ValueFormatter.FormattedValueToBytes(text, DisplayType.Custom, format));
            // After one byte, each later part reports the shortage, including the rest-of-value
            // part.
            Assert.Equal("{7} {[Not enough bytes remain.]} {[Not enough bytes remain.]}", format.GetFormattedValue(new byte[] { 7 }));
            Assert.Equal("UInt8,1;SInt16,2;UTF-8,0", format.ToString());
        }

        [Fact]
        public void InvalidCustomFormatIsRefused()
        {
            // A 0-length part followed by another part fails Validate. The same parts with the
            // 0-length one last pass.
            var format = new CustomFormat("UTF-8,0;UInt8,1");
            Assert.NotEqual("", format.Validate());
            Assert.Throws<InvalidOperationException>(() => format.GetBytes("{a} {1}"));
            Assert.Equal("", new CustomFormat("UInt8,1;UTF-8,0").Validate());
        }

        [Fact]
        public void CustomFormatsAreSavedAndLoadedAgain()
        {
            string previous = Environment.CurrentDirectory;
            // A unique temporary directory keeps the formats file from touching any other copy.
            string dir = Path.Combine(Path.GetTempPath(), "formats" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            try
            {
                var formats = ValueFormatter.LoadCustomFormats();
                // Even with no saved file, loading gives a default UTF-8 format for 00002A00.
                Assert.Equal("UTF-8,0", formats["00002A00-0000-1000-8000-00805F9B34FB"].ToString());

                formats["6E400003-B5A3-F393-E0A9-E50E24DCCA9E"] = new CustomFormat("UInt16,2;Hex Bytes,0");
                ValueFormatter.SaveCustomFormats(formats);

                var loaded = ValueFormatter.LoadCustomFormats();
                Assert.Equal(formats.Count, loaded.Count);
                Assert.Equal("UInt16,2;Hex Bytes,0", loaded["6E400003-B5A3-F393-E0A9-E50E24DCCA9E"].ToString());
            }
            finally
            {
                // The old directory is restored before the delete, since the current directory
                // cannot be removed.
                Environment.CurrentDirectory = previous;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void UuidsAreNormalised()
        {
            // 16-bit and 32-bit ids are placed into the Bluetooth base UUID. Bare 32-digit ids
            // gain dashes and uppercase. A 5-digit id gives null.
            Assert.Equal("0000180F-0000-1000-8000-00805F9B34FB", GattUuidUtils.NormalizeUuidStr("0x180f"));
            Assert.Equal("12345678-0000-1000-8000-00805F9B34FB", GattUuidUtils.NormalizeUuidStr("12345678"));
            Assert.Equal("6E400001-B5A3-F393-E0A9-E50E24DCCA9E", GattUuidUtils.NormalizeUuidStr("6e400001b5a3f393e0a9e50e24dcca9e"));
            Assert.Null(GattUuidUtils.NormalizeUuidStr("12345"));
            // Known ids become names, while unknown ones stay as UUIDs, joined by ", ".
            Assert.Equal("Battery Service, 6E400001-B5A3-F393-E0A9-E50E24DCCA9E",
                GattUuidUtils.GetNiceNames("0000180F-0000-1000-8000-00805F9B34FB,6E400001-B5A3-F393-E0A9-E50E24DCCA9E"));
        }
    }
}

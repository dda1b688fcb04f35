/*
 * Checks the Conversion helpers on fixed inputs: text to hex and back, hex bytes to decimal date
 * or time text, and the breaking of long runs in a string.
 */
using Xunit;

namespace SyviRex.Tests
{
    public class ConversionTests
    {
        private readonly Conversion conversion_ = new Conversion();

        [Fact]
        public void TextAndHexConvertBothWays()
        {
            Assert.Equal("534e30303432", conversion_.StringToHex("SN0042"));
            Assert.Equal("A\n", conversion_.HexToString(conversion_.StringToHex("A\n")));
            Assert.Equal("SN0042", conversion_.HexToString("534e30303432"));
            // An odd trailing digit is dropped, and null gives an empty string.
            Assert.Equal("SN", conversion_.HexToString("534E3"));
            Assert.Equal("", conversion_.HexToString(null));
            Assert.Equal("SN", conversion_.HexToAscii("534E"));
        }

        [Fact]
        public void HexToIntGivesDecimalBytesByType()
        {
            Assert.Equal("12/3/24", conversion_.HexToInt("0C0318", "date"));
            // Each byte becomes an unpadded decimal, so 05 gives 5; an unknown type such as month
            // gives an empty string.
            Assert.Equal("10:30:5", conversion_.HexToInt("0A1E05", "hour"));
            Assert.Equal("", conversion_.HexToInt("0C0318", "month"));
        }

        [Fact]
        public void BreakLongStringBreaksOnlyLongRuns()
        {
            // With limit 4, runs without spaces are cut into pieces of three, while shorter words
            // stay as they are.
            Assert.Equal("abc def ghi j", conversion_.BreakLongString("abcdefghij", 4));
            Assert.Equal("ab cde f", conversion_.BreakLongString("ab cde f", 4));
            Assert.Equal("abc abc def gh", conversion_.BreakLongString("abc abcdefgh", 4));
        }
    }
}

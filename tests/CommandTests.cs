/*
 * Drives ValbezaFlagLibrary.SendMessage against a meter file. Each test checks the text a command
 * returns and, through Stored, the hex it leaves in the file. The constructor builds a fresh
 * folder and opens the COM3 session, so every test starts from the same five stored values.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace SyviRex.Tests
{
    /// <summary>
    /// Each test has its own meter on COM3, holding the hex of "SN0042" as its ESN, an ACA, a status
    /// word, and the date and time of its clock.
    /// </summary>
    public class CommandTests
    {
        private readonly string folder_;
        private readonly ValbezaFlagLibrary library_;

        public CommandTests()
        {
            // Each line is ADDRESS HEX. From the assertions below, 0500 holds the ESN, 0300 the
            // ACA and 0702 the status word, while 0A00 and 0A02 hold the date and time that
            // ReadRTC joins.
            folder_ = Meters.Folder(new[] { "COM3" }, "0500 534E30303432", "0300 0102", "0702 00FF", "0A00 0C0318", "0A02 0A1E05");
            library_ = new ValbezaFlagLibrary();
            Assert.True(library_.OpenSession("COM3"));
        }

        private string Stored(string address)
        {
            // Finds the one line for the address and drops its four-character address and the
            // space after it; Single throws if the address is absent or repeated.
            return File.ReadAllLines(Path.Combine(folder_, "COM3.meter")).Single(l => l.StartsWith(address + " ")).Substring(5);
        }

        [Fact]
        public void ReadsGiveTheStoredValueAsTextWhereTheRowSaysSo()
        {
            Assert.Equal("SN0042", library_.SendMessage(FlagCommand.ReadESN, RequestMode.readMode));
            Assert.Equal("0102", library_.SendMessage(FlagCommand.ReadACA, RequestMode.readMode));
            Assert.Equal("00FF", library_.SendMessage(FlagCommand.ReadStatusWord, RequestMode.readMode));
            // No line in the file holds this command's address, so the read fails.
            Assert.Equal("Failure", library_.SendMessage(FlagCommand.ReadDigest1, RequestMode.readMode));
        }

        [Fact]
        public void ReadRTCJoinsTheDateAndTheTime()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The expected string comes from DateTime.ToString, which follows the thread culture,
            // so the culture is pinned to invariant and the old one is restored in finally.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal(new DateTime(2024, 12, 3, 10, 30, 5).ToString(), library_.SendMessage(FlagCommand.ReadRTC, RequestMode.readMode));
                // Leaving only the time line shows that ReadRTC needs the date line as well.
                File.WriteAllLines(Path.Combine(folder_, "COM3.meter"), new[] { "0A02 0A1E05" });
                Assert.Equal("Failure", library_.SendMessage(FlagCommand.ReadRTC, RequestMode.readMode));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TextWritesStoreTheHexAndReadBack()
        {
            Assert.Equal("Success", library_.SendMessage(FlagCommand.WriteESN, RequestMode.writeMode, "SN0099"));
            // Writes store lowercase hex while the setup lines are uppercase, and the read below
            // accepts it.
            Assert.Equal("534e30303939", Stored("0500"));
            Assert.Equal("SN0099", library_.SendMessage(FlagCommand.ReadESN, RequestMode.readMode));

            Assert.Equal("Success", library_.SendMessage(FlagCommand.WriteManufacturingSN, RequestMode.writeMode, "M7"));
            Assert.Equal("M7", library_.SendMessage(FlagCommand.ReadManufacturingSN, RequestMode.readMode));
        }

        [Fact]
        public void WritesSendTheRowParameterOrTheCallersValueByDevice()
        {
            library_.SendMessage(FlagCommand.WriteACA, RequestMode.writeMode, "0203");
            Assert.Equal("0203", Stored("0300"));
            // The caller's 77 is ignored and 01 is stored, unlike WriteACA, which stored the value
            // it was given.
            library_.SendMessage(FlagCommand.ActivateManufacturing, RequestMode.writeMode, "77");
            Assert.Equal("01", Stored("0100"));
            library_.SendMessage(FlagCommand.SetRelaySwitching, RequestMode.writeMode, "77");
            Assert.Equal("01", Stored("0103"));
            library_.SendMessage(FlagCommand.WriteRTCCalByte, RequestMode.writeMode, "2A");
            Assert.Equal("2A", library_.SendMessage(FlagCommand.ReadRTCCalByte, RequestMode.readMode));
        }

        [Fact]
        public void SetRTCWritesTheSecondsCounter()
        {
            Assert.Equal("Success", library_.SendMessage(FlagCommand.SetRTC, RequestMode.writeMode));
            // SetRTC takes no value, and the counter depends on the time of the call, so the test
            // checks only for eight uppercase hex digits.
            Assert.Matches("^[0-9A-F]{8}$", Stored("0A04"));
        }

        [Fact]
        public void AWriteAfterCloseSessionFails()
        {
            library_.CloseSession();
            // CloseSession leaves the meter's session closed, so the write is refused and reported
            // as Failure.
            Assert.Equal("Failure", library_.SendMessage(FlagCommand.WriteESN, RequestMode.writeMode, "SN0099"));
        }

        [Fact]
        public void ACommandBeforeOpenSessionGivesTheReason()
        {
            // Without OpenSession, the error comes back as its message text instead of being
            // thrown.
            Assert.StartsWith("Object reference not set", new ValbezaFlagLibrary().SendMessage(FlagCommand.ReadESN, RequestMode.readMode));
        }

        [Fact]
        public void ACommandThatNoRowNamesIsNotFound()
        {
            // No command row exists for 99.
            Assert.Equal("No Record Found", library_.SendMessage((FlagCommand)99, RequestMode.readMode));
        }
    }
}

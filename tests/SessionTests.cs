/*
 * Checks what creating ValbezaFlagLibrary and opening or closing a session do, with meter files
 * made by Meters.Folder in a fresh folder for each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace SyviRex.Tests
{
    public class SessionTests
    {
        private static List<string> PortList()
        {
            // The library writes ComPortList.xml beside its own assembly as an XML-serialized list
            // of port names.
            string file = Path.Combine(Path.GetDirectoryName(typeof(ValbezaFlagLibrary).Assembly.Location), "ComPortList.xml");
            using (StreamReader reader = new StreamReader(file))
            {
                return (List<string>)new XmlSerializer(typeof(List<string>)).Deserialize(reader);
            }
        }

        [Fact]
        public void CreatingTheLibraryListsThePortOfEachMeter()
        {
            Meters.Folder(new[] { "COM3", "COM7" });
            new ValbezaFlagLibrary();
            Assert.Equal(new[] { "COM3", "COM7" }, PortList());

            // With no meter files, the list is rewritten empty instead of being left from the
            // first creation.
            Meters.Folder(new string[0]);
            new ValbezaFlagLibrary();
            Assert.Empty(PortList());
        }

        [Fact]
        public void OpenSessionAnswersOnlyForAPortWithAMeter()
        {
            Meters.Folder(new[] { "COM3" });
            ValbezaFlagLibrary library = new ValbezaFlagLibrary();
            Assert.True(library.OpenSession("COM3"));
            // COM4 has no meter file, so no session opens there.
            Assert.False(library.OpenSession("COM4"));
        }

        [Fact]
        public void CloseSessionClosesAnOpenSessionAndOtherwiseGivesTheError()
        {
            Meters.Folder(new[] { "COM3" });
            ValbezaFlagLibrary library = new ValbezaFlagLibrary();
            // Before any session, CloseSession returns the null-reference message instead of
            // throwing.
            Assert.StartsWith("Object reference not set to an instance of an object", library.CloseSession());
            library.OpenSession("COM3");
            Assert.Equal("Connection Closed", library.CloseSession());
        }
    }
}

using System;
using System.IO;

namespace SyviRex.Tests
{
    internal static class Meters
    {
        /// <summary>
        /// Points ZVEI_METERS at a new folder with one meter file per port, each holding the lines
        /// given, and returns the folder.
        /// </summary>
        public static string Folder(string[] ports, params string[] lines)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string port in ports)
            {
                File.WriteAllLines(Path.Combine(folder, port + ".meter"), lines);
            }
            Environment.SetEnvironmentVariable("ZVEI_METERS", folder);
            return folder;
        }
    }
}

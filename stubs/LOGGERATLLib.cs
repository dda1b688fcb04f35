// Stand-in for the LOGGERATLLib COM logger: a small working replacement that appends each logged
// line to NAME.log in the log folder, NAME being the client's name.
using System;
using System.IO;

namespace LOGGERATLLib
{
    public enum enLogLevel
    {
        logINFO,
        logERROR
    }

    public class LogManagerClass
    {
        private readonly LogConsole console_ = new LogConsole();

        public LogConsole GetConsole()
        {
            return console_;
        }

        public LogClient GetLogClient(string name, string description)
        {
            return new LogClient(console_, name);
        }
    }

    public class LogConsole
    {
        internal string Folder = ".";
        internal bool Display;

        /// <summary>
        /// Backslashes are read as folder separators, so C:\Logs\ is the folder C:/Logs under the
        /// working directory. The folder is created when missing.
        /// </summary>
        public void SetLogPath(string path, bool append)
        {
            Folder = path.Replace('\\', '/');
            Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// Only the first argument is used: whether logged lines also go to standard output.
        /// </summary>
        public void DisplayConsole(bool display, string title, int x, bool a, bool b, bool c, int d, int e, int f, int g)
        {
            Display = display;
        }
    }

    public class LogClient
    {
        private readonly LogConsole console_;
        private readonly string name_;

        internal LogClient(LogConsole console, string name)
        {
            console_ = console;
            name_ = name;
        }

        public void Log(enLogLevel level, string source, string message, bool flush, int code)
        {
            string line = DateTime.Now.ToString("s") + " " + level + " " + source + " " + message;
            File.AppendAllText(Path.Combine(console_.Folder, name_ + ".log"), line + Environment.NewLine);
            if (console_.Display)
            {
                Console.WriteLine(line);
            }
        }
    }
}

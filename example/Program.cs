using System;
using SyviRex;

namespace FlagExample
{
    /// <summary>
    /// FlagExample PORT COMMAND MODE [VALUE]: opens a session with the meter on PORT, sends one
    /// command and closes the session.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            ValbezaFlagLibrary library = new ValbezaFlagLibrary();
            if (!library.OpenSession(args[0]))
            {
                Console.WriteLine("No meter answered on " + args[0]);
                return 1;
            }
            FlagCommand command = (FlagCommand)Enum.Parse(typeof(FlagCommand), args[1]);
            RequestMode mode = (RequestMode)Enum.Parse(typeof(RequestMode), args[2]);
            Console.WriteLine(library.SendMessage(command, mode, args.Length > 3 ? args[3] : ""));
            Console.WriteLine(library.CloseSession());
            return 0;
        }
    }
}

// Stands in for the phone platform: the console program a person (or a piped script) drives the app with.
// It starts Mobility.App on the phone stand-in, prints the first screen, then runs one command per line.
using System;
using System.IO;

namespace PhoneStandIn
{
    public static class Program
    {
        /// <summary>Usage: Phone [--data DIR]. Lines starting with # are echoed and skipped; "quit" or the end
        /// of input stops.</summary>
        public static int Main(string[] args)
        {
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = Path.GetFullPath(args[++i]);
            }
            var stdout = Console.Out;
            Phone started;
            try
            {
                started = new Phone(() => new Mobility.App(), stdout, data);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("[phone] the app did not start: " + ex);
                return 1;
            }
            using (var phone = started)
            {
                stdout.Write(phone.LastScreen);
                stdout.Flush();
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line == "quit" || line == "exit") break;
                    stdout.WriteLine();
                    stdout.WriteLine("> " + line);
                    if (line.StartsWith("#")) continue;
                    phone.Execute(line);
                    stdout.Write(phone.LastScreen);
                    stdout.Flush();
                }
            }
            return 0;
        }
    }
}

/*
 * Main checks the scene name and the optional script path, returning 2 on bad usage. It then runs
 * commands from the script file or standard input. Echo is on for a file or redirected input, so
 * each command is printed above its output.
 */
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !Scenes.TryGet(args[0], out _))
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- SCENE [SCRIPT]; scenes: " + string.Join(", ", Scenes.Names));
                return 2;
            }
            if (args.Length > 1 && !File.Exists(args[1]))
            {
                Console.Error.WriteLine("no script " + args[1]);
                return 2;
            }
            var runner = new Runner(args[0]) { Echo = args.Length > 1 || Console.IsInputRedirected };
            using (var reader = args.Length > 1 ? File.OpenText(args[1]) : Console.In)
            {
                runner.RunScript(reader);
            }
            return 0;
        }
    }
}

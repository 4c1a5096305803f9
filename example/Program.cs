// The host, which plays the engine's part: `dotnet run --project example` starts the game at
// Title_screen and reads the player's commands from standard input, one a line, until `quit`.
using System;
using System.IO;

namespace Host
{
    static class Program
    {
        static void Main()
        {
            string save = Path.Combine(Path.GetTempPath(), "arena-save");
            Directory.CreateDirectory(save);
            var runner = new Runner(Console.WriteLine);
            runner.Start(save);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!runner.Do(line)) break;
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException)
                {
                    Console.WriteLine("? " + e.Message);
                }
            }
        }
    }
}

// The start: `dotnet run --project host [-- --data <folder>]` loads the game's scene, runs frames and reads typed input.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = null;
            for (int i = 0; i < args.Length - 1; i++) if (args[i] == "--data") data = args[i + 1];
            UnityHost.LogWriter = null;
            Scene.Build(data);
            UnityHost.RunSeconds(1f);
            Console.Write(Commands.Changes());
            Console.WriteLine("ready; commands:\n" + Commands.Help);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(Commands.Run(line));
        }
    }
}

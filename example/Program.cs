using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: opens the first scene, then reads one command a line from standard
    /// input and prints what it shows.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Setup.Configure();
            Engine.LoadScene(args.Length > 0 ? args[0] : "Login");
            Engine.Frame();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                Console.Write(Commands.Run(line));
            }
        }
    }
}

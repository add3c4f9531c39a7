// The stand-in for the game's server, which can't be had here.
// Usage: dotnet run --project stubs/Server -- [PORT] [FILE]   (PORT 5080, FILE server.json by default)
using System;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServerStub [PORT] [FILE]");
                return 2;
            }
            string file = args.Length > 1 ? args[1] : "server.json";

            GameServer server = new GameServer(port, file);
            server.Start();
            Console.WriteLine("Game server stand-in serving " + server.Address + " (accounts in " + file + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

// Starts the stand-in for the game's web service: --port N (0 or none: a free one) --state FILE; prints the port.
using System;

namespace GameService
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = 0;
            string state = "gameservice-state.json";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--state") state = args[i + 1];
            }
            Server server = new Server();
            server.Start(port, state);
            Console.WriteLine(server.Port);
            server.Wait();
        }
    }
}

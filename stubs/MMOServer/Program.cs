// Stand-in for the game's reception and game servers (not the real server): the console program around Server.
using System;
using System.Threading;

namespace MMOServer;

internal static class Program
{
    /// <summary>
    /// Serves on 127.0.0.1:PORT and runs each console line through ExecuteLine; after EOF it keeps serving.
    /// </summary>
    private static void Main(string[] args)
    {
        Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 5055);
        server.Start();
        Console.WriteLine("MMOServer listening on 127.0.0.1:" + server.Port);

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length > 0)
                server.ExecuteLine(line);
        }
        if (line == null)
            Thread.Sleep(Timeout.Infinite);
        server.Stop();
    }
}

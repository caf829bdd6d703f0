// Stands in for the game server: runs it as a program until Ctrl+C.
// dotnet run --project stubs/GameServer -- --port 5080 (or env BRIMEDOR_SERVER_PORT; 0 picks a free port)
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new GameServerHost(args) { Log = Console.Out };
            var url = server.Start(int.Parse(GameServerHost.Setting(args, "--port", "BRIMEDOR_SERVER_PORT") ?? "5080"));
            Console.WriteLine("Game server stand-in listening on " + url);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
        }
    }
}

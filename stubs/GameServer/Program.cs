// Stand-in of the game's servers: the program that starts the stand-in (game server and HTTP API on
// 127.0.0.1), prints its two ports and runs until it is killed or its standard input closes.
// Options: --game-port 3014 --http-port 8080 --second-ms 1000 --wait-seconds 25
//          --maintenance false --update-required false --country "United States"
namespace GameServer;

public static class Program
{
    public static int Main(string[] args)
    {
        var o = new Dictionary<string, string>();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (!args[i].StartsWith("--")) { Console.Error.WriteLine("expected --name value, got " + args[i]); return 2; }
            o[args[i][2..]] = args[i + 1];
        }
        int Num(string k, int d) => o.TryGetValue(k, out var v) ? int.Parse(v) : d;
        bool Flag(string k) => o.TryGetValue(k, out var v) && bool.Parse(v);

        using var server = new StandInServer(Num("game-port", 3014), Num("http-port", 8080), Num("second-ms", 1000),
            Num("wait-seconds", 25), Flag("maintenance"), Flag("update-required"), o.GetValueOrDefault("country", "United States"));
        server.Start();
        Console.WriteLine($"game 127.0.0.1:{server.GamePort}");
        Console.WriteLine($"http 127.0.0.1:{server.HttpPort}");
        Console.Out.Flush();
        while (Console.In.ReadLine() != null) { }
        return 0;
    }
}

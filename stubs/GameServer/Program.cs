// Stand-in for the game's server (not rebuilt): command line host of GameServer.
using System;
using System.Threading;

static class Program
{
    static int Main(string[] a)
    {
        int port = 11000, days = 0;
        string saves = "gameserver-saves.txt";
        string[] prices = new string[4];
        bool enter = false;
        try
        {
            for (int i = 0; i < a.Length; i++)
                switch (a[i])
                {
                    case "--port": port = int.Parse(a[++i]); break;
                    case "--saves": saves = a[++i]; break;
                    case "--sale": days = int.Parse(a[++i]); break;
                    case "--price1": case "--price2": case "--price3": case "--price4":
                        string v = a[i + 1], k = a[i++];
                        string[] q = v.Split(':');
                        if (v != "NULL" && (v.Contains("|") || q.Length != 3 || !int.TryParse(q[2], out _))) throw new FormatException(v);
                        prices[k[7] - '1'] = v;
                        break;
                    case "--until-enter": enter = true; break;
                    default: throw new ArgumentException(a[i]);
                }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("bad argument (" + e.Message + ")\nusage: GameServer [--port 11000] [--saves gameserver-saves.txt] [--sale DAYS]"
                + " [--price1..--price4 regular:sale:percent|NULL] [--until-enter]");
            return 2;
        }
        var s = new GameServer(port, saves, days, prices);
        s.Start();
        if (!enter) Thread.Sleep(Timeout.Infinite);
        Console.ReadLine(); // Enter or end of stdin
        s.Stop();
        return 0;
    }
}

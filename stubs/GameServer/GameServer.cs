// Stand-in for the game's server (not rebuilt): the TCP peer of ClientService.Client / GameCore.SaveTest on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// Accounts and saves live in a text file, one "id<TAB>password<TAB>Base64 save" a line. One client at a time.
public class GameServer
{
    readonly int port;
    readonly string path, wallet;
    readonly Dictionary<string, string[]> saves = new Dictionary<string, string[]>(); // id -> { password, save }
    readonly HashSet<string> seen = new HashSet<string>(); // signed in since Start
    TcpListener listener;
    TcpClient cur;
    Thread thread;

    public GameServer(int port, string savesPath, int saleDays, params string[] prices)
    {
        this.port = port;
        path = savesPath;
        string w = saleDays.ToString();
        for (int i = 0; i < 4; i++)
            w += "|" + (prices != null && i < prices.Length && !string.IsNullOrEmpty(prices[i]) ? prices[i] : "NULL");
        wallet = Convert.ToBase64String(Encoding.Unicode.GetBytes(w)); // as Client.Base64Encode
        if (File.Exists(path))
            foreach (string l in File.ReadAllLines(path))
            {
                string[] p = l.Split('\t');
                if (p.Length == 3) saves[p[0]] = new[] { p[1], p[2] };
            }
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Log("listening on 127.0.0.1:" + Port + ", saves in " + Path.GetFullPath(path));
        thread = new Thread(() =>
        {
            try { while (true) using (cur = listener.AcceptTcpClient()) Serve(cur); }
            catch (Exception) { } // listener stopped
        }) { IsBackground = true };
        thread.Start();
    }

    public void Stop()
    {
        listener?.Stop();
        cur?.Close();
        thread?.Join(3000);
    }

    static void Log(string m) => Console.WriteLine("[GameServer] " + m);

    void Write()
    {
        var l = new List<string>();
        foreach (var kv in saves) l.Add(kv.Key + "\t" + kv.Value[0] + "\t" + kv.Value[1]);
        File.WriteAllLines(path, l);
    }

    void Serve(TcpClient c)
    {
        string id = "?";
        try
        {
            c.ReceiveTimeout = 5000;
            c.NoDelay = true;
            NetworkStream s = c.GetStream();
            Decoder dec = Encoding.Unicode.GetDecoder();
            var sb = new StringBuilder();
            byte[] buf = new byte[4096];
            char[] chars = new char[4096];
            // Messages are UTF-16 text ending in '\r'; they may come split or several in one read.
            string Read()
            {
                int i;
                while ((i = sb.ToString().IndexOf('\r')) < 0)
                {
                    int n = s.Read(buf, 0, buf.Length);
                    if (n == 0) throw new IOException("client closed");
                    sb.Append(chars, 0, dec.GetChars(buf, 0, n, chars, 0));
                }
                string m = sb.ToString(0, i);
                sb.Remove(0, i + 1);
                return m;
            }
            void Send(string m) { byte[] b = Encoding.Unicode.GetBytes(m + "\r"); s.Write(b, 0, b.Length); }
            void Expect(string m) { string r = Read(); if (r != m) throw new IOException("expected '" + m + "', got '" + r + "'"); }
            void Wallet()
            {
                string r = Read();
                if (!r.Contains("Give%20my%20Wallet")) throw new IOException("expected the wallet request, got '" + r + "'");
                Send(wallet);
                Thread.Sleep(200); // the client reads one message per read: let it take this one alone
            }

            Send("WAU");
            string[] p = Read().Split('\n');
            if (p.Length != 3 || !p[0].StartsWith("MMC")) throw new IOException("bad sign-in line");
            id = p[1];
            saves.TryGetValue(id, out string[] acc);
            if (acc != null && acc[0] != p[2]) { Log(id + ": wrong password, refused"); return; }
            bool first = seen.Add(id);
            if (acc == null)
            {
                saves[id] = acc = new[] { p[2], "" };
                Write();
                Log(id + ": registered");
                Send("Reg");
                Wallet();
            }
            else if (first && acc[1] != "")
            {
                Send("Load");
                Expect("1");
                Send(acc[1]);
                Expect("2");
                Wallet();
                Send("Updated");
                Log(id + ": save handed back (" + acc[1].Length + " chars)");
                return;
            }
            Send("GetData");
            acc[1] = Read();
            Write();
            Send("Updated");
            Log(id + ": save stored (" + acc[1].Length + " chars)");
        }
        catch (Exception e) { Log(id + ": connection dropped: " + e.Message); }
    }
}

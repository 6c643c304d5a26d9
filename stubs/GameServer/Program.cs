// Stand-in for the game's server (not the real one): a plain HTTP server on 127.0.0.1 that answers
// the paths the game posts to under /mstk/index.php/Admin/index/ (plus /mstk/icon.png) in exactly the
// formats its On...Arrived handlers parse. Upgrade tables, game parameters, starting balances,
// exchange codes and banned MachineIDs come from data.json beside the program, the icon is the blank
// icon.png there (missing art); players live in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace GameServer
{
    // One player's record, keyed by MachineID. Planes[i, f]: f = owned (1/0), armour, speed,
    // active skill, passive skill levels, for planes 1..5 at i = 0..4.
    class Player
    {
        public int Id, NewPlayer = 1, Diamonds, Energy, ActionPoints = 10, HighScore, UserType, LoginCount, ShareCounts;
        public string MachineId, UserName = "";
        public bool HasScore;
        public long ScoreOrder;
        public DateTime ActionTime, Created, LastLogin;
        public int[,] Planes = new int[5, 5];
        public HashSet<int> Batches = new HashSet<int>();
    }

    class ExchangeCode
    {
        public string Code;
        public int Batch, Energy, Diamond;
        public bool Used;
    }

    static class Program
    {
        const string ApiPrefix = "/mstk/index.php/Admin/index/";
        static readonly string[] ShipFields = { "unlock", "armor", "speed", "skill1", "skill2" };
        static readonly object Gate = new object();
        static readonly Dictionary<string, Player> Players = new Dictionary<string, Player>();
        static List<ExchangeCode> Codes;
        static HashSet<string> Banned;
        static int StartDiamonds, StartEnergy, NextId = 1;
        static long ScoreSeq;
        static string ConfigAnswer;
        static byte[] Icon;

        static void Main(string[] args)
        {
            string dataPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json");
            LoadData(dataPath);
            Icon = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "icon.png"));
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 0;
            if (port == 0)                                // a free port, as the system hands one out
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = server.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        static void LoadData(string path)
        {
            JsonNode data = JsonNode.Parse(File.ReadAllText(path));
            StartDiamonds = (int)data["startDiamonds"];
            StartEnergy = (int)data["startEnergy"];
            Banned = new HashSet<string>(data["banned"].AsArray().Select(b => (string)b));
            Codes = data["codes"].AsArray().Select(c => new ExchangeCode
            {
                Code = (string)c["code"], Batch = (int)c["batch"], Energy = (int)c["energy"],
                Diamond = (int)c["diamond"], Used = (bool)c["used"]
            }).ToList();
            JsonArray planes = data["planes"].AsArray();
            if (planes.Count != 5) throw new InvalidDataException("data.json: planes must hold 5 tables");
            if ((int)data["params"]["crypt"] == 0) throw new InvalidDataException("data.json: params.crypt must not be 0");
            // readConfigData: the five tables, then the parameters as a one-element list, each
            // gzip + base64 (the inverse of ZipAndUnzipFile.jieya), joined by '&' (not in base64).
            var parts = planes.Select(p => Pack(p.ToJsonString())).ToList();
            parts.Add(Pack("[" + data["params"].ToJsonString() + "]"));
            ConfigAnswer = string.Join("&", parts);
        }

        static string Pack(string json)
        {
            var ms = new MemoryStream();
            using (var gz = new GZipStream(ms, CompressionLevel.Optimal, true))
                gz.Write(Encoding.UTF8.GetBytes(json));
            return Convert.ToBase64String(ms.ToArray());
        }

        // Fields from the query and the urlencoded form body.
        static void Serve(HttpListenerContext context)
        {
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string path = context.Request.Url.AbsolutePath;
                NameValueCollection f = HttpUtility.ParseQueryString(context.Request.Url.Query);
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                foreach (string k in form.AllKeys) if (k != null) f[k] = form[k];
                Console.WriteLine(context.Request.HttpMethod + " " + path + string.Concat(f.AllKeys.Select(k => " " + k + "=" + f[k])));

                byte[] answer;
                if (path == "/mstk/icon.png") { answer = Icon; context.Response.ContentType = "image/png"; }
                else
                {
                    string text = path.StartsWith(ApiPrefix, StringComparison.Ordinal)
                        ? Answer(path.Substring(ApiPrefix.Length).TrimEnd('/'), f) : null;
                    if (text == null) { context.Response.StatusCode = 404; text = "not found"; }
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    answer = Encoding.UTF8.GetBytes(text);
                }
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer);
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            finally { context.Response.Close(); }
        }

        static string Answer(string name, NameValueCollection f)
        {
            if (name == "readConfigData") return ConfigAnswer;
            lock (Gate)
            {
                if (name == "loadDataScore") return Ranking();
                string id = f["MachineID"];
                if (name != "loadDataAll" && name != "loadDataAction" && name != "changeData" && name != "checkExchangeCode")
                    return null;
                if (string.IsNullOrEmpty(id)) return "-1";
                Player p = GetPlayer(id);
                switch (name)
                {
                    case "loadDataAll": return Record(p);
                    case "loadDataAction":
                        DateTime t = p.ActionTime;
                        return p.ActionPoints + "&" + t.Month + "&" + t.Day + "&" + t.Hour + "&" + t.Minute + "&" + t.Second;
                    case "changeData": return ChangeData(p, f["ChangeKey"] ?? "", f["ChangeValue"] ?? "");
                    default: return Exchange(p, f["ExchangeCode"] ?? "");
                }
            }
        }

        static Player GetPlayer(string id)
        {
            if (Players.TryGetValue(id, out Player p)) return p;
            DateTime now = DateTime.Now;
            p = new Player
            {
                Id = NextId++, MachineId = id, Diamonds = StartDiamonds, Energy = StartEnergy,
                ActionTime = now, Created = now, LastLogin = now
            };
            for (int i = 0; i < 5; i++)
                for (int k = 0; k < 5; k++) p.Planes[i, k] = k == 0 ? (i == 0 ? 1 : 0) : 1;
            Players[id] = p;
            return p;
        }

        // 0 id, 1 MachineID, 2 username, 3 new player, 4 banned, 5 diamonds, 6 energy, 7 action points,
        // 8 action points time, 9 high score, 10 plane type of the score, 11 logins, 12 shares,
        // 13..37 five fields a plane, 38 created, 39 last login (the two fields the plane loop leaves).
        static string Record(Player p)
        {
            p.LoginCount++;
            var f = new List<object> { p.Id, Clean(p.MachineId), Clean(p.UserName), p.NewPlayer,
                Banned.Contains(p.MachineId) ? 1 : 0, p.Diamonds, p.Energy, p.ActionPoints, Stamp(p.ActionTime),
                p.HighScore, p.UserType, p.LoginCount, p.ShareCounts };
            for (int i = 0; i < 5; i++)
                for (int k = 0; k < 5; k++) f.Add(p.Planes[i, k]);
            f.Add(Stamp(p.Created));
            f.Add(Stamp(p.LastLogin));
            p.NewPlayer = 0;                  // the game never reports the guide's end
            p.LastLogin = DateTime.Now;
            return string.Join("&", f);
        }

        // Rows "rank,score,name,planetype&", worst first with a trailing '&': the game reads them
        // backwards from Length-2, so it lists them best first. No scores: "" (no rows).
        static string Ranking()
        {
            List<Player> top = Players.Values.Where(p => p.HasScore && p.UserType >= 1 && p.UserType <= 5)
                .OrderByDescending(p => p.HighScore).ThenBy(p => p.ScoreOrder).Take(50).ToList();
            var sb = new StringBuilder();
            for (int i = top.Count - 1; i >= 0; i--)
                sb.Append(i + 1).Append(',').Append(top[i].HighScore).Append(',')
                  .Append(Clean(top[i].UserName)).Append(',').Append(top[i].UserType).Append('&');
            return sb.ToString();
        }

        // ChangeKey / ChangeValue split on '*', pairwise; all are checked before any is stored.
        static string ChangeData(Player p, string keys, string values)
        {
            string[] k = keys.Split('*'), v = values.Split('*');
            if (k.Length != v.Length) return "-1";
            var changes = new List<Action<Player>>();
            for (int i = 0; i < k.Length; i++)
            {
                Action<Player> c = Change(k[i], v[i]);
                if (c == null) return "-1";
                changes.Add(c);
            }
            foreach (Action<Player> c in changes) c(p);
            return "1";
        }

        static Action<Player> Change(string key, string value)
        {
            bool isInt = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n);
            switch (key)
            {
                case "actionpoints": return isInt ? p => p.ActionPoints = n : null;
                case "diamondamount": return isInt ? p => p.Diamonds = n : null;
                case "energyamount": return isInt ? p => p.Energy = n : null;
                case "highscore": return isInt ? p => { p.HighScore = n; p.HasScore = true; p.ScoreOrder = ++ScoreSeq; } : null;
                case "usertype": return isInt && n >= 1 && n <= 5 ? p => p.UserType = n : null;
                case "username": return p => p.UserName = value;
                case "sharecounts": return p => { if (p.ShareCounts++ == 0) p.Diamonds += 300; };   // the first share's 300 diamonds, which the game adds on its side too
                case "actionpointstime":
                    return DateTime.TryParseExact(value, "yyyy-M-d H:m:s", CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out DateTime t) ? p => p.ActionTime = t : null;
            }
            Match m = Regex.Match(key, "^ship([1-5])(unlock|armor|speed|skill1|skill2)$");
            if (!m.Success || !isInt) return null;
            int plane = m.Groups[1].Value[0] - '1', field = Array.IndexOf(ShipFields, m.Groups[2].Value);
            return p => p.Planes[plane, field] = n;
        }

        // "null" unknown, "-1" used, "0" this player already took the batch, else energy&diamond&batch.
        static string Exchange(Player p, string code)
        {
            ExchangeCode c = Codes.FirstOrDefault(x => string.Equals(x.Code, code, StringComparison.OrdinalIgnoreCase));   // the panel says case does not matter
            if (c == null) return "null";
            if (c.Used) return "-1";
            if (p.Batches.Contains(c.Batch)) return "0";
            c.Used = true;
            p.Batches.Add(c.Batch);
            p.Energy += c.Energy;
            p.Diamonds += c.Diamond;
            return c.Energy + "&" + c.Diamond + "&" + c.Batch;
        }

        // Keeps a free-text field from breaking the '&' / ',' framing of the answers.
        static string Clean(string s) => s.Replace('&', '_').Replace(',', '_');

        static string Stamp(DateTime t) => t.Year + "-" + t.Month + "-" + t.Day + " " + t.Hour + ":" + t.Minute + ":" + t.Second;
    }
}

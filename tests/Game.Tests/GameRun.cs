using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

// Runs the program as its users do: the server stand-in on a free loopback port and the example
// (the start) pointed at it, typed commands on standard input, what it prints read back.
public static class Repo
{
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
            dir = dir.Parent;
        return dir.FullName;
    }

    public static string Output(string project, string dll)
    {
        string config = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;
        return Path.Combine(Root, project, "bin", config, "net10.0", dll);
    }
}

public class ConsoleProcess : IDisposable
{
    readonly Process m_Process;
    readonly StringBuilder m_Output = new StringBuilder();

    public ConsoleProcess(string dll, string arguments, params (string, string)[] environment)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + arguments)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            StandardOutputEncoding = Encoding.UTF8,
        };
        foreach ((string name, string value) in environment)
            if (value != null)
                info.Environment[name] = value;
        m_Process = Process.Start(info);
        m_Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_Output) m_Output.AppendLine(e.Data); };
        m_Process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_Output) m_Output.AppendLine(e.Data); };
        m_Process.BeginOutputReadLine();
        m_Process.BeginErrorReadLine();
    }

    public string Output { get { lock (m_Output) return m_Output.ToString(); } }

    public void Send(string line)
    {
        m_Process.StandardInput.WriteLine(line);
        m_Process.StandardInput.Flush();
    }

    // Waits, bounded, until the output after `from` matches; `poll` is typed again meanwhile.
    public Match WaitFor(string pattern, int from = 0, string poll = null, double seconds = 40)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (true)
        {
            Match match = Regex.Match(Output.Substring(from), pattern);
            if (match.Success)
                return match;
            if (DateTime.Now > end || m_Process.HasExited)
                throw new TimeoutException("no /" + pattern + "/ in:\n" + Output.Substring(from));
            if (poll != null)
                Send(poll);
            Thread.Sleep(400);
        }
    }

    public void Dispose()
    {
        if (!m_Process.HasExited)
            m_Process.Kill(true);
        m_Process.WaitForExit();
    }
}

public class Server : ConsoleProcess
{
    public readonly string Url;

    // With `change`, the server stand-in reads a copy of its data.json (under a temp dir) that `change` made.
    public Server(Action<JsonNode> change = null) : base(Repo.Output("stubs/GameServer", "GameServer.dll"), change == null ? "0" : "0 \"" + Data(change) + "\"")
    {
        Url = WaitFor(@"listening on (http://127\.0\.0\.1:\d+)/").Groups[1].Value;
    }

    static string Data(Action<JsonNode> change)
    {
        JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(Repo.Root, "stubs", "GameServer", "data.json")));
        change(data);
        string file = Path.Combine(Directory.CreateTempSubdirectory("server").FullName, "data.json");
        File.WriteAllText(file, data.ToJsonString());
        return file;
    }
}

public class Player : ConsoleProcess
{
    public readonly string DataPath;

    // With `answers` (login=N, pay=N, share=N) the test driver sets the SDK stand-in's answers first;
    // with `timeZone` (a zone name, as TZ takes it) the game's clock is that zone's.
    public Player(Server server, string deviceId, string dataPath = null, string answers = null, string timeZone = null)
        : this(server.Url, deviceId, dataPath ?? Directory.CreateTempSubdirectory("game").FullName, answers, timeZone) { }

    Player(string url, string deviceId, string dataPath, string answers, string timeZone)
        : base(answers == null ? Repo.Output("example", "Example.dll") : Repo.Output("tests/GameDriver", "GameDriver.dll"), answers ?? "",
               ("GAME_SERVER", url), ("GAME_DEVICE_ID", deviceId), ("GAME_DATA_PATH", dataPath), ("TZ", timeZone))
    {
        DataPath = dataPath;
    }

    // What one `show` prints.
    public string Show()
    {
        int from = Output.Length;
        Send("show");
        Send("wait 0.1");
        return WaitFor(@"> show\n((?s).*?)> wait 0.1", from).Groups[1].Value;
    }

    // Taps through the intro and waits for StartScene with the server's data on it.
    public void SignIn()
    {
        Until(@"m_ArmorVLabel: [1-9]", "tap InputScreen");
    }

    // A player past the guide: the first start makes them on the server, the next signs in again.
    public static Player Returning(Server server, string id)
    {
        using (Player first = new Player(server, id))
            first.SignIn();
        return Again(server, id, null);
    }

    // The next start of the same player on the same device (`before`, which ends).
    public static Player Again(Server server, string id, Player before)
    {
        string dataPath = null;
        if (before != null)
        {
            before.Dispose();
            dataPath = before.DataPath;
        }
        Player player = new Player(server, id, dataPath);
        player.SignIn();
        return player;
    }

    // Types the commands one by one, then `show` until the screen matches.
    public Match Until(string pattern, params string[] commands)
    {
        int from = Output.Length;
        foreach (string command in commands)
            Send(command);
        return WaitFor(pattern, from, "show");
    }
}

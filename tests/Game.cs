/*
 * Plays the game through the host as a user does: each line is typed, and the screen it prints is
 * read. A test may start from a save that an earlier run made and a player's progress changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    Host.GameHost host;

    /// <summary>What the last line printed: the services' output and the screen.</summary>
    public string Screen { get; private set; }

    string PrefsFile => Path.Combine(data, "prefs.json");

    public Game(Action<CSave> save = null)
    {
        Restart();
        if (save == null) return;
        JObject prefs = JObject.Parse(File.ReadAllText(PrefsFile));
        var record = JsonConvert.DeserializeObject<CSave>((string)prefs["PLAYER_DATA"]);
        save(record);
        prefs["PLAYER_DATA"] = JsonConvert.SerializeObject(record);
        File.WriteAllText(PrefsFile, prefs.ToString());
        Restart();
    }

    /// <summary>Starts again on the same save, as a player who closed the game.</summary>
    public void Restart()
    {
        host = new Host.GameHost(data);
        Screen = host.Start();
    }

    public string Do(params string[] lines)
    {
        foreach (string line in lines) Screen = host.Run(line);
        return Screen;
    }

    public bool Ended => host.Ended;

    /// <summary>A line of the screen by its label, without the label.</summary>
    public string Line(string label) =>
        Screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(label + ":"))?.Substring(label.Length + 1).Trim();

    public int Number(string label) => int.Parse(Regex.Match(Line(label), @"-?\d+").Value);

    public string[] Platforms => Line("platforms").Split(' ');

    /// <summary>The round's word, as the game logs it.</summary>
    public string Word => File.ReadAllLines(Path.Combine(data, "Player.log")).Last(l => l.StartsWith("W O R D : ")).Substring(10);

    public CSave Save => JsonConvert.DeserializeObject<CSave>((string)JObject.Parse(File.ReadAllText(PrefsFile))["PLAYER_DATA"]);

    public void Dispose()
    {
        try { Directory.Delete(data, true); } catch (IOException) { }
    }
}

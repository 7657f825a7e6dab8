using System;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Ways through a round that a player takes, read from the screen.</summary>
static class Rounds
{
    /// <summary>Starts a round from the menu, the modes unlocked and their comics seen, after equipping the given items.</summary>
    public static Game Start(string mode = "Newbie", Action<CSave> save = null, params string[] equip)
    {
        var game = new Game(s =>
        {
            s.isTutorialDone = s.isNewbieDone = s.isAmateurDone = true;
            s.cartoon = new[] { true, true, true, true };
            save?.Invoke(s);
        });
        game.Do("tap");
        foreach (string item in equip) game.Do("click " + item + "ItemButton");
        game.Do("click PlayButton", "click " + mode + "Button");
        return game;
    }

    public static int Index(string platform) => int.Parse(Regex.Match(platform, @"^\d+").Value);
    public static int Colour(string platform) => int.Parse(Regex.Match(platform, @"^\d+c(\d)").Groups[1].Value);
    static bool Normal(string platform) => Regex.IsMatch(platform, @"^\d+~?(\+|$)");

    /// <summary>Lands on the farthest normal platform the player is not on, which builds more of them.</summary>
    public static void Advance(Game game)
    {
        string on = Regex.Match(game.Line("player"), @"on platform (\d+)").Groups[1].Value;
        game.Do("land " + Index(game.Platforms.Where(Normal).Last(p => Index(p).ToString() != on)));
    }

    /// <summary>Picks up the items on the platforms shown: every one, or letters and keyboards only.</summary>
    public static void PickAll(Game game, bool gold = true)
    {
        foreach (string platform in game.Platforms.Where(p => p.Contains("+letter") || p.Contains("+keyboard") || (gold && p.Contains('+'))))
        {
            game.Do("pick " + Index(platform));
            // the floating enemy attacks a player who stays on one platform
            if (game.Line("floating enemy") != null) Advance(game);
        }
    }

    /// <summary>Goes on, picking up everything, until the screen shows what is wanted.</summary>
    public static void PlayUntil(Game game, Func<Game, bool> done, int landings = 60, bool gold = true)
    {
        for (int i = 0; i < landings && !done(game); i++)
        {
            PickAll(game, gold);
            if (!done(game)) Advance(game);
        }
        if (!done(game)) throw new InvalidOperationException("not reached in " + landings + " landings:\n" + game.Screen);
    }

    public static void PlayUntilKeyboards(Game game, int count, bool gold = true) => PlayUntil(game, g => g.Number("KeyboardCount") >= count, gold: gold);
}

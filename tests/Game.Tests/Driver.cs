// Drives the game as a player would through the start (player/): builds the scene, runs frames, taps at the turns.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Driver
{
    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    /// <summary>
    /// Starts the game on a save file (a new one when none is given), as the start does.
    /// </summary>
    public static void Start(string prefs = null, int seed = 7)
    {
        EngineHost.Reset();
        Player.Program.Start(seed, prefs ?? NewPrefs());
    }

    public static string Run(string line)
    {
        return Player.Program.Run(line);
    }

    public static EGameState State { get { return GameController.Instance.GameState; } }

    public static Floor CurrentFloor { get { return (Floor)Field(Hero.Instance, "_currenFloor"); } }

    public static object Field(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
                return f.GetValue(target);
        }
        throw new ArgumentException(name);
    }

    public static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Until(Func<bool> condition, float seconds = 10f)
    {
        for (int i = 0; i < seconds * 60f && !condition(); i++)
            EngineHost.Step();
        Assert.True(condition(), "condition not met within " + seconds + " s");
    }

    /// <summary>
    /// Ends a run without a turn and waits for the game-over screen.
    /// </summary>
    public static void GameOver()
    {
        StartRun();
        Until(() => State == EGameState.Menu);
    }

    /// <summary>
    /// What the action prints: the stand-ins print what the phone would show.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static bool Visible(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.GetComponent<UIRect>().isVisible;
    }

    public static int Coins { get { return SavingData.GetData(SavingData.COINS); } }

    /// <summary>
    /// Waits until the button shows, then clicks it.
    /// </summary>
    public static void Click(string name, float seconds = 5f)
    {
        Until(() => Visible(name), seconds);
        Assert.Equal("", Run("click " + name));
    }

    /// <summary>
    /// A run past the first-run tutorial: Play clicked, state Game.
    /// </summary>
    public static void StartRun()
    {
        SavingData.SetData(SavingData.FIRST_RUN, 0);
        Click("Play");
        Until(() => State == EGameState.Game);
    }

    /// <summary>
    /// Taps at the next turn: 0 lines the hero up with the next floor, a positive distance taps that much early
    /// (the trailing side is cut), a negative one that much late (the leading side is cut). The tap lands on the first
    /// frame at or past the mark, up to one frame's move later: an early tap ends up a little less early.
    /// </summary>
    public static void Turn(float early = 0f)
    {
        Hero hero = Hero.Instance;
        int direction = CurrentFloor.Direction;
        Floor next = WorldManager.Instance.GetNextFloor(0);
        bool vertical = direction == 0 || direction == 2;
        float sign = direction == 0 || direction == 3 ? 1f : -1f;
        float half = (vertical ? hero.HeroHeight : hero.HeroWidth) * 0.05f;
        float centre = vertical ? next.FloorTransform.position.y : next.FloorTransform.position.x;
        float edge = next.Width * 0.05f;
        float target = early >= 0f ? centre - sign * edge + sign * half - sign * early : centre + sign * edge - sign * half - sign * early;
        Until(() => sign * (vertical ? hero.transform.position.y : hero.transform.position.x) >= sign * target - 0.001f, 5f);
        EngineHost.PressMouse();
    }
}

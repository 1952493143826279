// The start: does the engine's part. It builds a screen's objects as loading its scene would
// (serialized private fields set by reflection), feeds the tap or button press, runs frames and
// prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each screen's objects in a fresh scene and drives them. BuildDice and BuildRace wire the
/// components and run one frame so the active components' Start runs; Tap, Press and RunRace then
/// feed input and advance frames, and the caller reads the results from the returned component.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index i here matches index i in MinimapColours. BuildRace names horse i Colours[i], and
    /// Press looks up "ButtonHorse" plus the colour, so these exact spellings are the colours the
    /// race command accepts.
    /// </summary>
    public static readonly string[] Colours = { "Blue", "Cyan", "Green", "Pink", "Red", "Yellow" };
    static readonly Color[] MinimapColours = { new Color(0, 0, 1), new Color(0, 1, 1), new Color(0, 1, 0), new Color(1, 0.5f, 0.8f), new Color(1, 0, 0), new Color(1, 1, 0) };

    public static AppDemo BuildDice()
    {
        NewScene();
        // Tagged so that Camera.main, which searches by the MainCamera tag, finds it.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("spawnPoint").transform.position = new Vector3(0, 10, 0);
        AppDemo app = new GameObject("AppDemo").AddComponent<AppDemo>();
        // The skin holds this one style, so GetStyle returns null for any other name.
        app.MainGUISkin = new GUISkin { customStyles = new[] { new GUIStyle { name = "startBtn", fixedHeight = 80 } } };
        // The end text starts inactive and the start text active, as the screen shows before a
        // throw.
        app.endText = Hidden("endText");
        app.startText = new GameObject("startText");
        app.scoreText = new GameObject("scoreText").AddComponent<Text>();
        app.RollAudio = Audio("RollAudio");
        app.WinAudio = Audio("WinAudio");
        // This first frame runs Start on every active component before any tap is fed.
        Engine.Frame();
        return app;
    }

    // Taps at screen point x, y for one frame, then runs frames until the dice rest and settle.
    public static void Tap(float x, float y)
    {
        Input.Tap(x, y);
        for (int i = 0; i < 5; i++)
            Engine.Frame();
    }

    /// <summary>
    /// A null stake builds a plain race; a value makes it a bet game and puts the stake in as the
    /// coin balance before Game starts.
    /// </summary>
    public static Game BuildRace(float? stake)
    {
        NewScene();
        // isBetGame is static and outlives scenes, so it is set on every build; otherwise a bet
        // race would leak into the next plain one.
        BetScore.isBetGame = stake != null;
        if (stake != null)
            new BetScore().setCoins(stake.Value);
        TrackManager track = new GameObject("Track").AddComponent<TrackManager>();
        // Three pieces whose sprites are 10 wide; the race tests expect a TrackWidth of 30 and
        // pieces at x 0, 10 and 20.
        for (int i = 0; i < 3; i++)
        {
            GameObject piece = new GameObject("TrackPiece");
            piece.transform.parent = track.transform;
            piece.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(10, 2, 0) } };
        }
        new GameObject("StartLine") { tag = "StartLine" };
        new GameObject("FinishLine") { tag = "FinishLine" }.transform.position = new Vector3(28, 0, 0);

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        Game game = new GameObject("Game").AddComponent<Game>();
        game.CameraFollowerScript = camera.AddComponent<CameraFollowHorse>();
        game.Horse = Hidden("Horses");
        game.HorsesInfo = new Game.HorseInfo[Colours.Length];
        // The horses are children of the inactive "Horses" object, so activeInHierarchy keeps
        // their Start and Update from running until that parent is activated. A localPosition y of
        // i puts each horse in its own lane.
        for (int i = 0; i < Colours.Length; i++)
        {
            GameObject horseObject = new GameObject("Horse" + Colours[i]);
            horseObject.transform.parent = game.Horse.transform;
            horseObject.transform.localPosition = new Vector3(0, i, 0);
            horseObject.AddComponent<Animator>();
            Sphere2 sphere = horseObject.AddComponent<Sphere2>();
            sphere.Radius = 1;
            Horse horse = horseObject.AddComponent<Horse>();
            horse.Name = Colours[i];
            horse.MinimapColor = MinimapColours[i];
            horse.Velocity = 2;
            // Horse's private fields are set by reflection, as loading a serialized scene would
            // set them.
            Serialize(horse, "game", game);
            Serialize(horse, "collisionSphere", sphere);
            Serialize(horse, "trackManager", track);
            game.HorsesInfo[i] = new Game.HorseInfo { HorseScripts = horse };
        }
        game.ButtonHorseOff = new GameObject("Buttons");
        game.TextOn = Hidden("TextOn");
        game.youWinText = Hidden("youWinText");
        game.youWinTextSix = Hidden("youWinTextSix");
        game.buttoncollect = Hidden("buttoncollect");
        // Seven texts: the race tests read entries 0 to 5 as the places and entry 6 as the
        // winnings.
        game.FinishText = Enumerable.Range(0, 7).Select(i => new GameObject("FinishText" + i).AddComponent<Text>()).ToArray();
        game.StartRaceAudio = Audio("StartRaceAudio");
        game.HorsesNoiseAudio = Audio("HorsesNoiseAudio");
        game.EndRaceAudio = Audio("EndRaceAudio");
        game.MinimapBox = new GUIStyle { name = "MinimapBox" };
        game.MinimapItem = new GUIStyle { name = "MinimapItem" };
        Engine.Frame();
        return game;
    }

    // Presses the button ButtonHorseCOLOUR as a UI button calls it; false when there is none.
    public static bool Press(Game game, string colour)
    {
        // GetMethod with only a name finds public methods, so an unknown colour such as "Purple"
        // gives null, nothing is invoked, and the result is false.
        var button = typeof(Game).GetMethod("ButtonHorse" + colour);
        button?.Invoke(game, null);
        return button != null;
    }

    // Runs frames until every horse is placed and the win text shows, at most ten minutes of game time.
    public static void RunRace(Game game)
    {
        // A Place of int.MaxValue counts as not yet placed.
        for (int i = 0; i < 30000 && !(game.youWinText.activeSelf && game.HorsesInfo.All(h => h.HorseScripts.Place != int.MaxValue)); i++)
            Engine.Frame();
    }

    // A new scene on a 480x800 screen.
    static void NewScene()
    {
        Engine.NewScene();
        Screen.width = 480;
        Screen.height = 800;
    }

    static void Serialize(object target, string field, object value)
    {
        // A misspelt field name makes GetField return null, and SetValue then throws.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    static AudioSource Audio(string name)
    {
        return new GameObject(name).AddComponent<AudioSource>();
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        // FirstOrDefault gives null when there are no arguments, and null matches no case, so the
        // usage line prints. The guards on each case also send wrong argument counts to the usage
        // line.
        switch (args.FirstOrDefault())
        {
            // Exit codes: 0 for a finished command, 1 for an unknown colour, 2 for bad arguments.
            case "dice" when args.Length == 3:
                AppDemo app = Scenes.BuildDice();
                Scenes.Tap(float.Parse(args[1]), float.Parse(args[2]));
                Console.WriteLine($"score text: \"{app.scoreText.text}\"; end text shown: {app.endText.activeSelf}; start text shown: {app.startText.activeSelf}");
                Console.WriteLine($"roll sound played {app.RollAudio.plays} times; settle sound played {app.WinAudio.plays} times");
                PrintBoxes();
                // Back runs after the screen is printed; the coins and gravity line that follows
                // shows what Back left behind.
                app.Back();
                Console.WriteLine($"coins: {MemoryScore.coins}; gravity: {Physics.gravity}");
                return 0;
            case "race" when args.Length == 2 || args.Length == 3:
                // With three arguments the third is the stake, and it is boxed into a float?. With
                // two arguments the stake is null, which gives a plain race.
                Game game = Scenes.BuildRace(args.Length == 3 ? float.Parse(args[2]) : null);
                // An unknown colour lists the accepted ones and starts no race.
                if (!Scenes.Press(game, args[1]))
                {
                    Console.WriteLine("colours: " + string.Join(", ", Scenes.Colours));
                    return 1;
                }
                Scenes.RunRace(game);
                for (int i = 0; i < game.FinishText.Length; i++)
                    Console.WriteLine($"FinishText[{i}]: {game.FinishText[i].text}");
                Console.WriteLine($"win text shown: {game.youWinText.activeSelf}; collect button shown: {game.buttoncollect.activeSelf}; coins: {MemoryScore.coins}");
                Console.WriteLine($"camera x: {Camera.main.transform.position.x:0.##}; chosen horse x: {game.CameraFollowerScript.HorseTransform.position.x:0.##}");
                PrintBoxes();
                game.Back();
                return 0;
            case "notify" when args.Length == 2:
                Notification.SetNotification(int.Parse(args[1]));
                return 0;
            case "cancel":
                Notification.CancelNotification();
                return 0;
        }
        Console.WriteLine("usage: dice X Y | race COLOUR [STAKE] | notify SECONDS | cancel");
        return 2;
    }

    static void PrintBoxes()
    {
        // Frame clears the list just before OnGUI, so these are only the boxes from the last frame
        // run.
        Console.WriteLine($"boxes drawn in the last frame: {GUI.boxes.Count}");
        foreach (var box in GUI.boxes)
            Console.WriteLine($"  {box.style.name} at {box.rect} in {box.color}");
    }
}

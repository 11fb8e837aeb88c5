/*
 * Stands in for the engine's scene files and input. A static constructor registers a builder for
 * each of the four scenes in Engine.Scenes. Main loads Buffer and then turns each console line
 * into one or more simulated frames. Buffer and Story each hold only a menu object with a blank
 * clip. Pong wires every manager, border, template and paddle that the game scripts read, and
 * Leaderboards holds one manager with its clips. The tests drive the game through the same Load
 * and Play entry points.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the four scenes in code, as the engine would load them from
/// their scene files, with blank clips, and turns each typed line into a frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// Look finds each brick's name by its material colour. Color has no Equals of its own, so the
    /// lookup compares all four channels exactly. A colour outside these five throws
    /// KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<Color, string> _colorNames = new Dictionary<Color, string>
    {
        { Color.white, "white" }, { Color.cyan, "cyan" }, { Color.red, "red" }, { Color.green, "green" }, { Color.blue, "blue" }
    };

    /// <summary>
    /// A static constructor runs before any member of Program is first used. The tests call
    /// Program.Load without going through Main, and they still find the scenes registered.
    /// </summary>
    static Program()
    {
        // Buffer and Story differ only in their clip and in the delay before it plays.
        Engine.Scenes["Buffer"] = () => Menu(new AudioClip("welcome", 4f), 0.5f);
        Engine.Scenes["Story"] = () => Menu(new AudioClip("story", 6f), 0f);
        Engine.Scenes["Pong"] = Pong;
        Engine.Scenes["Leaderboards"] = Leaderboards;
    }

    public static void Main()
    {
        Load("Buffer");

        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    public static void Load(string scene)
    {
        Engine.Load(scene);
    }

    /// <summary>
    /// One typed line: left, right, space, click, key, hit NAME, wait SECONDS, look, or nothing.
    /// </summary>
    public static void Play(string line)
    {
        // The limit of 2 keeps everything after the first space as the argument of hit or wait.
        string[] words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "left": Engine.Frame(-1f); break;
            case "right": Engine.Frame(1f); break;
            case "space": Engine.Frame(0f, KeyCode.Space); break;
            case "click": Engine.Frame(0f, KeyCode.Mouse0); break;
            case "key": Engine.Frame(0f, KeyCode.Return); break;
            // The collision is sent inside the frame, after Start and before Update, through the
            // frame's collision callback.
            case "hit": Engine.Frame(0f, KeyCode.None, () => Hit(words[1])); break;
            case "wait":
                // The wait becomes a number of frames of Time.deltaTime, which is 0.1 in the stub.
                // For example, "wait 6" gives 6 / 0.1 = 60 frames. The invariant culture makes
                // "1.5" parse the same way on any machine.
                for (int i = 0; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); i++)
                    Engine.Frame();
                break;
            // The frame runs before the printout, so Start and any pending level load have already
            // happened.
            case "look": Engine.Frame(); Look(); break;
            case "": Engine.Frame(); break;
            default: Console.WriteLine("Lines: left, right, space, click, key, hit NAME, wait SECONDS, look, or an empty line"); break;
        }
    }

    /// <summary>
    /// The ball meets the object named: a border, Player, or a tile for the brick on it.
    /// </summary>
    private static void Hit(string name)
    {
        Ball ball = Object.FindObjectOfType<Ball>();
        Transform named = Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name);
        // A brick is a child of its tile, so a tile name is resolved to the brick whose parent is
        // that tile. Any other name is used as the object itself.
        GameObject other = name.StartsWith("map_tile_")
            ? Object.FindObjectsOfType<Brick>().FirstOrDefault(b => b.transform.parent == named)?.gameObject
            : named?.gameObject;
        if (ball == null || other == null)
        {
            Console.WriteLine("Nothing at {0} for the ball to hit", name);
            return;
        }

        // The ball is placed on the object first, so the ball's position afterwards is the contact
        // point.
        ball.transform.position = other.transform.position;
        // The contact point is the object's own x and y.
        Engine.Collide(ball.gameObject, other, new Vector2(other.transform.position.x, other.transform.position.y));
    }

    /// <summary>
    /// What the screen would show: each brick with its tile and colour, the paddle and the ball.
    /// </summary>
    private static void Look()
    {
        Console.WriteLine("Scene {0}", Application.loadedLevelName);
        // The bricks are sorted by tile name, so the printout does not depend on creation order.
        foreach (Brick brick in Object.FindObjectsOfType<Brick>().OrderBy(b => b.transform.parent.name))
        {
            Console.WriteLine("  {0}: {1} brick", brick.transform.parent.name, _colorNames[brick.GetComponent<Renderer>().material.color]);
        }
        // The paddle and ball exist only in Pong. Object's == also treats destroyed ones as null,
        // and those are skipped.
        foreach (Component shown in new Component[] { Object.FindObjectOfType<Player>(), Object.FindObjectOfType<Ball>() }.Where(c => c != null))
        {
            Console.WriteLine("  {0} at {1}", shown.name, shown.transform.position);
        }
    }

    /// <summary>
    /// Buffer and Story: a MenuNav with its AudioSource and clip.
    /// </summary>
    private static void Menu(AudioClip clip, float delay)
    {
        GameObject menu = new GameObject("MenuNav");
        menu.AddComponent<AudioSource>();
        MenuNav nav = menu.AddComponent<MenuNav>();
        nav.welcomeAudio = clip;
        nav.delay = delay;
    }

    private static void Pong()
    {
        // The camera has the stub's default orthographicSize of 5 on a 1200×1000 screen, an aspect
        // of 1.2. The screen's edges therefore map to x = ±5×1.2 = ±6 and y = ±5, the border
        // positions the Pong test expects.
        new GameObject("Main Camera").AddComponent<Camera>();

        ScreenBorders borders = new GameObject("ScreenBorders").AddComponent<ScreenBorders>();
        borders.TopBorder = new GameObject("TopBorder").AddComponent<TopWall>().transform;
        borders.LeftBorder = new GameObject("LeftBorder").AddComponent<SideWalls>().transform;
        borders.RightBorder = new GameObject("RightBorder").AddComponent<SideWalls>().transform;
        borders.BottomBorder = new GameObject("BottomBorder").AddComponent<BottomWall>().transform;
        // The four diagonal borders are bare transforms with no wall script.
        borders.DiagonalRightBorder = new GameObject("DiagonalRightBorder").transform;
        borders.DiagonalLeftBorder = new GameObject("DiagonalLeftBorder").transform;
        borders.DiagonalBottomRightBorder = new GameObject("DiagonalBottomRightBorder").transform;
        borders.DiagonalBottomLeftBorder = new GameObject("DiagonalBottomLeftBorder").transform;

        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        // There is one clip per SoundType, in the same order, so a type's index in SoundTypes is
        // its clip's index in SoundClips. The tests remove both lists' entries at the same index.
        audio.SoundTypes = Enum.GetValues<AudioManager.SoundType>().ToList();
        audio.SoundClips = audio.SoundTypes.Select(t => new AudioClip(t.ToString(), 0.5f)).ToList();

        new GameObject("GameManager").AddComponent<GameManager>();

        Player player = new GameObject("Player").AddComponent<Player>();
        player.Speed = 10;
        player.transform.position = new Vector3(0f, -4f);

        new GameObject("Ball").AddComponent<Ball>().Speed = new Vector2(100f, 300f);

        // The brick template stands for a prefab: inactive, outside the play.
        Brick brick = new GameObject("Brick").AddComponent<Brick>();
        brick.ElementSound = new List<Brick.Element> { Brick.Element.Fire, Brick.Element.Ground, Brick.Element.Water, Brick.Element.Air };
        // There is one clip per element, named after it, at the same index as in ElementSound.
        brick.ElementClips = brick.ElementSound.Select(e => new AudioClip(e.ToString(), 3f)).ToList();
        // While inactive, the template is not returned by FindObjectsOfType and gets no Awake or
        // Update. Instantiate gives active clones.
        brick.gameObject.SetActive(false);
        new GameObject("BrickPoolManager").AddComponent<BrickPoolManager>().BrickTemplate = brick;

        ProceduralGeneration generation = new GameObject("ProceduralGeneration").AddComponent<ProceduralGeneration>();
        generation.GridParent = new GameObject("Grid").transform;
        generation.NodeTemplate = new GameObject("Node");
        // The node template stays inactive for the same reason as the brick template.
        generation.NodeTemplate.SetActive(false);
    }

    private static void Leaderboards()
    {
        LeaderBoardManager leaderboard = new GameObject("LeaderBoardManager").AddComponent<LeaderBoardManager>();
        leaderboard.GameOver = new AudioClip("game_over", 1.5f);
        // There are six clips, from no_points to five_points.
        leaderboard.PointsSounds = new[] { "no_points", "one_point", "two_points", "three_points", "four_points", "five_points" }
            .Select(n => new AudioClip(n, 1f)).ToArray();
        leaderboard.HighscoreSounds = new[] { "first_place", "second_place", "third_place" }.Select(n => new AudioClip(n, 1f)).ToArray();
    }
}

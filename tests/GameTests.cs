/*
 * Covers each scene's behaviour end to end through Program.Load and Program.Play. Each test
 * captures what the game prints and asserts on scene names, live objects and saved preferences.
 * PlayerPrefs persist in a file between tests, so each test that reads them first sets the keys it
 * needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each job through the example's scenes and the stand-in's loop; one class, so the tests run one
/// at a time on the one engine.
/// </summary>
public class GameTests
{
    /// <summary>
    /// A click leaves Buffer as it is and space moves to Story. Buffer is then reloaded so that a
    /// key can be checked to go to Pong.
    /// </summary>
    [Fact]
    public void BufferStartsPongOnAKeyAndStoryOnSpaceButNotOnAClick()
    {
        Start("Buffer", "click");
        Assert.Equal("Buffer", Application.loadedLevelName);

        Play("space");
        Assert.Equal("Story", Application.loadedLevelName);

        Start("Buffer", "key");
        Assert.Equal("Pong", Application.loadedLevelName);
    }

    [Fact]
    public void StoryStartsPongOnAKeyOnlyOnceItsClipHasEnded()
    {
        // The key comes before the 6-second story clip has ended, so the scene stays. After "wait
        // 6", 60 frames of 0.1 s, the same key loads Pong.
        Start("Story", "key");
        Assert.Equal("Story", Application.loadedLevelName);

        Play("wait 6", "key");
        Assert.Equal("Pong", Application.loadedLevelName);
    }

    [Fact]
    public void PongStartsWithBordersGridBricksAndTheBallAboveThePaddle()
    {
        Start("Pong", "");

        ScreenBorders borders = Singleton<ScreenBorders>.Instance;
        // For example, the left edge maps to x = (0/1200×2−1)×5×1.2 = −6, with the stub's screen
        // size and camera size.
        Assert.Equal(new Vector3(-6f, 0f), borders.LeftPosition);
        Assert.Equal(new Vector3(6f, 0f), borders.RightPosition);
        Assert.Equal(new Vector3(0f, 5f), borders.TopPosition);
        Assert.Equal(new Vector3(0f, -5f), borders.BottomPosition);
        Assert.Equal(15, Object.FindObjectsOfType<Node>().Length);

        Brick[] bricks = Bricks();
        Assert.Equal(new[] { "map_tile_0_4", "map_tile_1_4", "map_tile_2_4" }, bricks.Select(b => b.transform.parent.name).OrderBy(n => n));
        Brick elemental = bricks.Single(b => b.MyElement != Brick.Element.None);
        // The array is indexed by the element's enum value, so its order must follow the enum's.
        // Plain bricks must be white.
        Color[] colors = { Color.white, Color.red, Color.green, Color.blue, Color.cyan };
        Assert.Equal(colors[(int)elemental.MyElement], ColorOf(elemental));
        AudioSource sound = elemental.GetComponent<AudioSource>();
        Assert.True(sound.loop && sound.isPlaying);
        Assert.Equal(elemental.MyElement.ToString(), sound.clip.name);
        Assert.All(bricks.Where(b => b != elemental), b => Assert.Equal(Color.white, ColorOf(b)));

        // The ball starts one unit straight above the paddle.
        Assert.Equal(Singleton<Player>.Instance.Position + new Vector3(0f, 1f), Object.FindObjectOfType<Ball>().transform.position);
    }

    [Fact]
    public void ThePaddleMovesAndSoundsWhenHit()
    {
        Start("Pong", "");
        float x = Singleton<Player>.Instance.Position.x;

        Play("right");
        // One "right" frame is an axis of 1 for 0.1 s, and with Speed 10 the paddle moves one
        // unit. The comparison is to 3 decimal places to allow for float sums.
        Assert.Equal(x + 1f, Singleton<Player>.Instance.Position.x, 3);

        Assert.Contains("AudioManager plays PaddleImpact", Play("hit Player"));
    }

    [Theory]
    [InlineData("TopBorder", "TopWallImpact")]
    [InlineData("LeftBorder", "SideWallImpact")]
    [InlineData("BottomBorder", "BottomWallImpact")]
    public void AWallHitPlaysThatWallsSoundAtTheContactPoint(string wall, string clip)
    {
        Start("Pong", "");

        Assert.Contains("AudioManager plays " + clip, Play("hit " + wall));
        Vector3 contact = Object.FindObjectOfType<Ball>().transform.position;
        // Hit puts the ball on the wall, so the manager must have moved to the wall's position.
        // The check against zero stops a manager left at the origin from passing.
        Assert.Equal(contact, Singleton<AudioManager>.Instance.transform.position);
        Assert.NotEqual(Vector3.zero, contact);
    }

    [Fact]
    public void PlainBricksBreakWithoutScoreAndTheLastElementalOneScoresAndSpawnsAWave()
    {
        Start("Pong", "");
        Brick[] plain = Bricks().Where(b => b.MyElement == Brick.Element.None).ToArray();
        Brick elemental = Bricks().Single(b => b.MyElement != Brick.Element.None);
        string tile = plain[0].transform.parent.name;

        Assert.Contains("AudioManager plays BrickImpact", Play("hit " + tile));
        // A broken brick leaves the scene and returns under the pool manager. Its tile's node
        // becomes available again.
        Assert.DoesNotContain(plain[0], Bricks());
        Assert.Equal(Singleton<BrickPoolManager>.Instance.transform, plain[0].transform.parent);
        Assert.True(Object.FindObjectsOfType<Node>().Single(n => n.name == tile).Available);
        Assert.Equal(0, Singleton<Player>.Instance.GetScore());

        Play("hit " + plain[1].transform.parent.name);
        Assert.Contains("AudioManager plays ElementalBreak", Play("hit " + elemental.transform.parent.name));
        Assert.Equal(1, Singleton<Player>.Instance.GetScore());
        // Breaking the last elemental brick brings a new elemental one, not the same object.
        Assert.NotEqual(elemental, Bricks().Single(b => b.MyElement != Brick.Element.None));
    }

    [Fact]
    public void BreakingTheElementalBrickFirstBringsANewOneOfAnyElement()
    {
        Start("Pong", "");
        HashSet<Brick.Element> seen = new HashSet<Brick.Element>();

        // Elements are random, so the loop stops at 200 breaks whether or not all four have been
        // seen.
        for (int i = 0; i < 200 && seen.Count < 4; i++)
        {
            Brick elemental = Bricks().Single(b => b.MyElement != Brick.Element.None);
            seen.Add(elemental.MyElement);
            Play("hit " + elemental.transform.parent.name);
            Assert.Contains(Bricks(), b => b.MyElement != Brick.Element.None);
        }

        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void TheFifthDroppedBallSavesTheScoreAndLoadsLeaderboards()
    {
        // −1 is stored first, so reading 0 later shows the game saved the score.
        PlayerPrefs.SetInt("Score", -1);
        // After four drops one life is left and Pong is still loaded.
        Start("Pong", "", "hit BottomBorder", "hit BottomBorder", "hit BottomBorder", "hit BottomBorder");
        Assert.Equal(1, Singleton<GameManager>.Instance.Lives);
        Assert.Equal("Pong", Application.loadedLevelName);

        Play("hit BottomBorder");
        Assert.Equal("Leaderboards", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
    }

    [Theory]
    [InlineData(12, "first_place", "12,9,5,2")]
    [InlineData(5, "third_place", "9,5,5,2")]
    public void LeaderboardsRanksAndSavesTheScoreAnnouncesItThenGoesBackToBuffer(int score, string place, string saved)
    {
        // With saved scores 2, 5 and 9, a score of 12 ranks first. A score of 5 ranks third, after
        // the saved 9 and 5, and four scores are kept.
        PlayerPrefs.SetString("Leaderboard", "2,5,9");
        PlayerPrefs.SetInt("Score", score);

        // 100 frames are enough for every announcement and the return to Buffer.
        string output = Start("Leaderboards", "wait 10");

        Assert.Equal(new[] { "game_over", "five_points", place, "welcome" }, Clips(output));
        Assert.DoesNotContain("Exception", output);
        Assert.Equal("Buffer", Application.loadedLevelName);
        Assert.Equal(saved, PlayerPrefs.GetString("Leaderboard"));
    }

    [Fact]
    public void AMissingClipIsLoggedAndNothingPlays()
    {
        Start("Pong", "");
        AudioManager audio = Singleton<AudioManager>.Instance;
        int index = audio.SoundTypes.IndexOf(AudioManager.SoundType.TopWallImpact);
        // Both lists lose the same index, so the remaining types and clips stay matched.
        audio.SoundTypes.RemoveAt(index);
        audio.SoundClips.RemoveAt(index);

        string output = Play("hit TopBorder");

        Assert.Contains("Sound clip TopWallImpact was not found", output);
        Assert.DoesNotContain("plays", output);
    }

    [Fact]
    public void SavedScoresLoadWithoutBlankOrNonNumberEntries()
    {
        PlayerPrefs.SetString("Leaderboard", ",x,4");
        PlayerPrefs.SetInt("Score", 4);

        // No frame is played, so the cleaned list must already be saved by Awake, the only message
        // Load sends. The blank and "x" entries are dropped.
        Start("Leaderboards");

        Assert.Equal("4,4", PlayerPrefs.GetString("Leaderboard"));
    }

    private static string Start(string scene, params string[] lines)
    {
        return Play(() => Program.Load(scene), lines);
    }

    private static string Play(params string[] lines)
    {
        return Play(() => { }, lines);
    }

    /// <summary>
    /// What the game printed while the lines were played.
    /// </summary>
    private static string Play(Action first, string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is redirected to a buffer, and finally restores it even when a step
        // throws.
        Console.SetOut(output);
        try
        {
            first();
            foreach (string line in lines)
            {
                Program.Play(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static List<string> Clips(string output)
    {
        // The clip names are read in order from the "plays NAME" lines that AudioSource prints.
        return Regex.Matches(output, @"plays (\S+)").Select(m => m.Groups[1].Value).ToList();
    }

    private static Brick[] Bricks()
    {
        return Object.FindObjectsOfType<Brick>();
    }

    private static Color ColorOf(Brick brick)
    {
        return brick.GetComponent<Renderer>().material.color;
    }
}

/*
 * These tests drive Game through the same text commands the program reads, then check the objects
 * they find by name. Run captures the console so a test can read what the commands printed. Most
 * tests build a new Game, and its load destroys the previous scene's objects. Input,
 * Shader.inBuild and the shader ids are static and carry over, so tests release keys and set the
 * mouse back to 0 after use. At 0.02 s a frame, 50 frames make a second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// The engine's state (scene, input, time) is one for the process, as in Unity.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// PropertyToID gives one id per name for the process, so this is the id the wheel's material
    /// is written under.
    /// </summary>
    static readonly int MotionAmount = Shader.PropertyToID("_MotionAmount");

    /// <summary>Runs typed commands, as the program takes them, and returns what they print.</summary>
    static string Run(Game game, params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Restoring the console in finally keeps it working for later tests even when a command
        // throws.
        Console.SetOut(output);
        try { foreach (var line in lines) game.Execute(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// This throws NullReferenceException when no object has the name.
    /// </summary>
    static Transform T(string name) => Game.Find(name).transform;
    static Transform[] Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();

    [Fact]
    public void StartGameLoadsTestScene()
    {
        var game = new Game("TitleScene");
        // The text must be printed during the send or by the load it triggers. The load happens
        // inside Execute, with no frame run.
        Assert.Contains("Blackberries", Run(game, "send Menu StartGame"));
        Assert.Equal("TestScene", game.SceneName);
    }

    [Fact]
    public void CreditsTurnOnAndOff()
    {
        var game = new Game("TitleScene");
        string[] menu = { "Title", "StartButton", "Credits" }, credits = { "ReturnButton", "CreditsText" };
        Run(game, "send Menu TurnCreditsOn");
        Assert.All(menu, name => Assert.False(Game.Find(name).activeSelf));
        Assert.All(credits, name => Assert.True(Game.Find(name).activeSelf));
        Run(game, "send Menu TurnCreditsOff");
        Assert.All(menu, name => Assert.True(Game.Find(name).activeSelf));
        Assert.All(credits, name => Assert.False(Game.Find(name).activeSelf));
    }

    [Fact]
    public void EndSceneLoadsEndScene()
    {
        var game = new Game("TitleScene");
        Run(game, "send Menu EndScene");
        Assert.Equal("EndScene", game.SceneName);
    }

    [Fact]
    public void FlightSlidesGroundSinksSheepAndTurnsUntilStopped()
    {
        var game = new Game("TestScene");
        // The first frame runs Start, so the Sheep is placed after its scripts have started.
        Run(game, "frames 1");
        T("Sheep").position = new Vector3(2, 30, 3);
        Vector3 ground = T("Ground").position;
        Run(game, "frames 10");
        Assert.True(T("Ground").position.z < ground.z && Math.Abs(T("Ground").position.x - ground.x) < 0.001f);
        Assert.True(T("Sheep").position.y < 30);
        // The world slides under the Sheep: it sinks, but its x and z stay where they were set.
        Assert.Equal((2f, 3f), (T("Sheep").position.x, T("Sheep").position.z));

        // The mouse is set back to 0 so later frames do not keep turning the Sheep.
        Run(game, "mouse 3 1", "frames 30", "mouse 0 0");
        Assert.Equal(90, T("Sheep").eulerAngles.y, 0.01f);
        Assert.True(T("Camera").eulerAngles.x > 0);
        ground = T("Ground").position;
        Run(game, "frames 10");
        // Turned a quarter, the ground now slides along x instead of z.
        Assert.True(T("Ground").position.x < ground.x && Math.Abs(T("Ground").position.z - ground.z) < 0.001f);

        var camera = T("Camera").rotation;
        // After the Sheep hits a tree, the same mouse input no longer turns it or tilts the
        // camera.
        Run(game, "enter Tree", "mouse 3 1", "frames 10", "mouse 0 0");
        Assert.Equal(90, T("Sheep").eulerAngles.y, 0.01f);
        Assert.Equal(camera.x, T("Camera").rotation.x);
    }

    [Fact]
    public void CameraClosesInOnTheSheepWithRampingSpeed()
    {
        var game = new Game("TestScene");
        float Gap() => Vector3.Distance(T("Camera").position, T("Sheep").position);
        // Runs are cumulative, so the gaps are read after 0, 50, 150 and 650 frames. Closing more
        // in frames 50 to 150 than in the first 50 shows the speed ramping up.
        var gaps = new[] { 0, 50, 100, 500 }.Select(n => { Run(game, $"frames {n}"); return Gap(); }).ToArray();
        Assert.True(gaps[0] - gaps[1] < gaps[1] - gaps[2]);
        Assert.True(gaps[3] < gaps[2] && gaps[3] < 1);
    }

    [Fact]
    public void GenerationLaysOneGridWithQuarterTurnsAndAtMostOneBarn()
    {
        var game = new Game("TestScene");
        Run(game, "frames 1");
        var tiles = Children(T("Ground"));
        // One frame lays the whole 100 by 100 map as children of Ground; the Barn's wall is a
        // grandchild, so it is not counted.
        Assert.Equal(100 * 100, tiles.Length);
        // The remainder by 90 is near 0 only for quarter turns: 270 gives 0, and 89.999 gives
        // -0.001.
        Assert.All(tiles, t => Assert.Equal(0, Math.IEEERemainder(t.eulerAngles.y, 90), 0.01));
        // Dividing by 20 and rounding gives each tile's column index, and 100 distinct indices
        // make 100 columns.
        Assert.Equal(100, tiles.Select(t => Math.Round(t.localPosition.x / 20)).Distinct().Count());
        Assert.Equal(100, tiles.Select(t => Math.Round(t.localPosition.z / 20)).Distinct().Count());
        Assert.Single(tiles, t => t.gameObject.tag == "Barn");
    }

    [Fact]
    public void HitsShearStopAndLoadTheNextScene()
    {
        // Tree: sheared, particles for 3 s, TreeCrash, TitleScene after 6 s.
        var game = new Game("TestScene");
        Run(game, "frames 1", "enter Tree");
        Assert.Equal(0.01f, T("WoolySheep").localScale.x);
        Assert.True(Game.Find("NakedSheep").activeSelf && Game.Find("Particles").activeSelf);
        var audio = Game.Find("Sheep").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying && audio.clip.name == "TreeCrash");
        // 160 frames are 3.2 s, just past the 3 s of particles.
        Run(game, "frames 160");
        Assert.False(Game.Find("Particles").activeSelf);
        // After 295 frames, 5.9 s, the scene has not yet changed; 10 more frames reach 6.1 s.
        Run(game, "frames 135");
        Assert.Equal("TestScene", game.SceneName);
        Run(game, "frames 10");
        Assert.Equal("TitleScene", game.SceneName);

        // Ground: thump, everything stops, TitleScene after the delay.
        game = new Game("TestScene");
        Run(game, "frames 1", "enter Ground");
        Assert.Equal("GroundThump", Game.Find("Sheep").GetComponent<AudioSource>().clip.name);
        Vector3 ground = T("Ground").position, sheep = T("Sheep").position;
        // 290 frames, 5.8 s, pass with neither the ground nor the Sheep moving.
        Run(game, "frames 290");
        Assert.Equal(ground, T("Ground").position);
        Assert.Equal(sheep, T("Sheep").position);
        // A total of 305 frames, 6.1 s after the hit, has loaded TitleScene.
        Run(game, "frames 15");
        Assert.Equal("TitleScene", game.SceneName);

        // Barn: happy sound, EndScene after 6 s.
        game = new Game("TestScene");
        Run(game, "frames 1", "enter Barn");
        Assert.Equal("HappySheep", Game.Find("Sheep").GetComponent<AudioSource>().clip.name);
        // 305 frames are 6.1 s.
        Run(game, "frames 305");
        Assert.Equal("EndScene", game.SceneName);

        // Barn wall: sheared, particles, and the scene stays.
        game = new Game("TestScene");
        Run(game, "frames 1", "enter BarnWall");
        Assert.True(Game.Find("NakedSheep").activeSelf && Game.Find("Particles").activeSelf);
        // 400 frames are 8 s, well past the other delays, and no scene change happens.
        Run(game, "frames 400");
        Assert.Equal("TestScene", game.SceneName);
    }

    [Fact]
    public void TestGroundAddsRowsAndColumnsAndMovesTheSheep()
    {
        var game = new Game("TestGround");
        var ground = T("Ground");
        Run(game, "frames 1");
        // The first frame lays 5 tiles; 50 frames later a second row of 5 is added.
        Assert.Equal(5, ground.childCount);
        Run(game, "frames 50");
        Assert.Equal(10, ground.childCount);
        Run(game, "key Right", "frames 10", "release Right");
        // This matches SheepSpeed 5 from the scene: 5 × 0.02 × 10 frames = 1.
        Assert.Equal(1, T("Sheep").position.x, 0.001f);

        // Turned a quarter right, the ground slides along x and a column is added each 20 units.
        game = new Game("TestGround");
        ground = T("Ground");
        // Holding RightArrow for 300 frames turns the Sheep until its yaw settles at 90.
        Run(game, "frames 1", "key RightArrow", "frames 300", "release RightArrow");
        Assert.Equal(90, T("Sheep").eulerAngles.y, 0.1f);
        for (int column = 0; column < 3; column++)
        {
            var before = ground.childCount;
            Run(game, "frames 50");
            // Skip(before) relies on new tiles being appended after the existing children.
            var added = Children(ground).Skip(before).ToArray();
            Assert.Equal(5, added.Length);
            Assert.Single(added.Select(t => t.position.x).Distinct());
            // Each batch of 5 tiles shares one x and has 5 different z values, which makes a
            // column.
            Assert.Equal(5, added.Select(t => t.position.z).Distinct().Count());
        }

        // Facing 140 degrees, each row behind is shifted sideways with the sheep, not away from it.
        game = new Game("TestGround");
        ground = T("Ground");
        Run(game, "frames 1");
        // The yaw is set directly after the first frame, so every later row is laid at 140
        // degrees.
        T("Sheep").eulerAngles = new Vector3(0, 140, 0);
        Run(game, "frames 400");
        // The back row is the group with the lowest local z; the Sheep's x relative to Ground must
        // fall within that row's span.
        var back = Children(ground).GroupBy(t => t.localPosition.z).MinBy(row => row.Key);
        Assert.InRange(T("Sheep").position.x - ground.position.x, back.Min(t => t.localPosition.x), back.Max(t => t.localPosition.x));
    }

    [Fact]
    public void UpArrowSpinsTheWheelWithinTheClamp()
    {
        var game = new Game("WheelScene");
        var material = Game.Find("Wheel").GetComponent<Renderer>().material;
        Run(game, "key UpArrow", "frames 10");
        // After 10 frames with UpArrow held, the value is above 0 but within the clamp.
        Assert.InRange(material.GetFloat(MotionAmount), 0.001f, 0.25f);
        Run(game, "frames 500", "release UpArrow");
        // By 510 frames the value sits exactly at the 0.25 clamp.
        Assert.Equal(0.25f, material.GetFloat(MotionAmount));
    }

    [Fact]
    public void MaterialFactoryCachesNamesFailsAndDisposes()
    {
        // inBuild is static, so this shader stays listed for later tests.
        Shader.inBuild.Add("A/B/Name");
        var factory = new MaterialFactory();
        var material = factory.Get("A/B/Name");
        // The name is "PostFX - " followed by the part after the last slash: "A/B/Name" gives
        // "PostFX - Name".
        Assert.Equal("PostFX - Name", material.name);
        Assert.Same(material, factory.Get("A/B/Name"));
        Assert.Throws<ArgumentException>(() => factory.Get("A/B/Missing"));
        factory.Dispose();
        // Dispose destroys the material, so Object's == operator reports it equal to null.
        Assert.True(material == null);
        // After Dispose, the factory makes a new material instead of returning the destroyed one.
        Assert.NotSame(material, factory.Get("A/B/Name"));
    }
}

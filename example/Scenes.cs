// The scenes, built in code as their scene files would hold them. Art is a blank placeholder:
// tiles, models and clips are plain named objects.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The WheelScene builder and its material both look the shader up by this name.
    /// </summary>
    public const string WheelShader = "Custom/Wheel Motion";

    /// <summary>
    /// The keys are the names that Game.Load and Application.LoadLevel take. Each builder runs on
    /// an empty scene, because Load destroys the previous one first.
    /// </summary>
    public static readonly Dictionary<string, Action<Game>> All = new Dictionary<string, Action<Game>>
    {
        ["TitleScene"] = game =>
        {
            var title = Make("Title");
            var startButton = Make("StartButton");
            var credits = Make("Credits");
            // These start inactive; CreditsDisplay's TurnCreditsOn and TurnCreditsOff swap them
            // with the menu objects.
            var returnButton = Make("ReturnButton", active: false);
            var creditsText = Make("CreditsText", active: false);
            var menu = Make("Menu");
            Game.Add<TransferSceneScript>(menu);
            // The anonymous object's property names must match CreditsDisplay's field names, or
            // Game.Add throws.
            Game.Add<CreditsDisplay>(menu, new { StartButton = startButton, Credits = credits, Title = title, ReturnButton = returnButton, CreditsText = creditsText });
        },
        ["TestScene"] = game =>
        {
            // The tiles are made first and then taken out of GameObject.scene, so they serve only
            // as templates to copy. The Barn carries a BarnWall child.
            var tiles = new List<Transform> { Prefab("Grass", "Ground"), Prefab("Tree", "Tree"), Prefab("Wheat", "Ground"), Prefab("Orchard", "Tree"), Prefab("Pond", "Ground"), Prefab("Barn", "Barn", "BarnWall"), Prefab("Meadow", "Ground") };
            var ground = Make("Ground");
            // The Sheep starts 30 units up, and the camera sits 5 units above it and 15 behind.
            var sheep = Make("Sheep", position: new Vector3(0, 30, 0));
            // With no position given, these three children sit at the Sheep's origin.
            var wooly = Make("WoolySheep", sheep.transform);
            var naked = Make("NakedSheep", sheep.transform);
            var particles = Make("Particles", sheep.transform);
            var camera = Make("Camera", position: new Vector3(0, 35, -15));
            Game.Add<Movement>(ground, new { Sheep = sheep, Ground = ground, Camera = camera, MoveSpeed = 10f, SheepDecendSpeed = 1f, SideDodgeSpeed = 5f, MouseSensitivity = 2f });
            Game.Add<Procedural_Generation>(ground, new { MapWidth = 100, MapHeight = 100, proceduralGenerationTiles = tiles, Ground = ground });
            // These engine components declare no Awake, so Add only attaches them.
            Game.Add<Rigidbody>(sheep);
            Game.Add<AudioSource>(sheep);
            Game.Add<Collider>(sheep);
            Game.Add<ParticleSystem>(particles);
            Game.Add<SheepBehaviour>(sheep, new { WoolySheep = wooly, NakedSheep = naked, Ground = ground, ParticleSystem = particles, TreeCrash = Clip("TreeCrash"), GroundThump = Clip("GroundThump"), HappySheep = Clip("HappySheep") });
            Game.Add<CameraFollowSheep>(camera, new { Sheep = sheep, CameraOptimalSpeed = 5f });
        },
        ["EndScene"] = game => Game.Add<TransferSceneScript>(Make("Menu")),
        ["WheelScene"] = game =>
        {
            // The shader must be listed before Factory.Get, which throws for a shader not in the
            // build. inBuild is static, so the shader stays listed after later loads.
            Shader.inBuild.Add(WheelShader);
            var wheel = Make("Wheel");
            Game.Add<Rigidbody>(wheel);
            var renderer = Game.Add<Renderer>(wheel);
            // This material is made by the current scene's factory, so the next Load destroys it.
            renderer.material = game.Factory.Get(WheelShader);
            Game.Add<ExampleWheelController>(wheel, new { acceleration = 10f, motionVectorRenderer = renderer });
        },
        ["TestGround"] = game =>
        {
            var sheep = Make("Sheep", position: new Vector3(0, 5, 0));
            var ground = Make("Ground");
            Game.Add<TestSheepControllers>(Make("Controller"), new
            {
                TestGroundPrefab = Prefab("TestGround", "Ground"), Sheep = sheep, Ground = ground, GroundSpeed = 20f, SheepSpeed = 5f,
                TestTile1 = Prefab("TestTile1", "Ground"), TestTile2 = Prefab("TestTile2", "Ground"), TestTile3 = Prefab("TestTile3", "Ground"),
            });
        },
    };

    static GameObject Make(string name, Transform parent = null, Vector3 position = default, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        // SetParent comes before localPosition, so the position given is relative to the parent;
        // active is set last.
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        go.SetActive(active);
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A placeholder prefab with a collider, and a tagged child where one is named; prefabs are assets, not in the scene.</summary>
    static Transform Prefab(string name, string tag, string childTag = null)
    {
        var prefab = Make(name, tag: tag);
        // Collider declares no Awake, so adding it only attaches it.
        Game.Add<Collider>(prefab);
        if (childTag != null)
        {
            var child = Make(childTag, prefab.transform, tag: childTag);
            Game.Add<Collider>(child);
            // Each GameObject adds itself to the scene when made, so the child has to be taken out
            // as well as the prefab.
            GameObject.scene.Remove(child);
        }
        GameObject.scene.Remove(prefab);
        return prefab.transform;
    }
}

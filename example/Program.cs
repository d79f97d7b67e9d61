// The host's part that Unity's editor does for the game: its scenes and prefabs, built in code,
// and a console loop that plays them with keys read from standard input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    const int Tile = 2;

    // Registers the scenes and the resource "BaseScript", then loads the scene.
    public static void Start(string scene) {
        // Every stage is loaded under the name Stage1; which map it builds follows
        // generateStageNumber of the BaseScript resource.
        Engine.Reset();
        Engine.scenes["Title"] = Title;
        Engine.scenes["StageSelect"] = StageSelect;
        Engine.scenes["Stage1"] = Stage;
        Engine.scenes["Credit"] = Credit;
        var asset = Engine.Prefab(new GameObject("BaseScript"));
        // Stage 1 until StageSelect stores another number.
        asset.AddComponent<BaseScripts>().generateStageNumber = 1;
        Engine.resources["BaseScript"] = asset;
        Engine.Load(scene);
    }

    static void Title() {
        Add<Title>(new GameObject("Title"), ("fade", Cover("Fade", 1, null)));
    }

    static void StageSelect() {
        // There is one icon per Stage*.txt file in StageData, so adding or removing such a file
        // changes the list, and with no file it is empty.
        var stages = Directory.GetFiles(Application.dataPath + "/StageData", "Stage*.txt").Length;
        var icons = Enumerable.Range(1, stages).Select(n => new GameObject("Stage" + n)).ToArray();
        Add<StageSelect>(new GameObject("StageSelect"), ("List", icons), ("fade", Cover("Fade", 1, null)));
    }

    static void Stage() {
        var wall = Box(Prefab("Wall"), false, Tile);
        var girl = Character(Prefab("Girl", "Girl"));
        girl.AddComponent<GirlAI>();
        var boar = Character(Prefab("Boar"));
        boar.AddComponent<BoarAI>();
        var player = Character(Prefab("Player", "Player"));
        // The order is the sign number chosen in play: SignButton0 to SignButton5 follow it, and
        // index 3 is Rotate180.
        player.AddComponent<Player>().hyousiki_rist = new[] {
            Sign<MoveTrafficSign>(), Sign<FirstMoveTrafficSign>(), Sign<WaitTrafficSign>(),
            Sign<Rotate180TrafficSign>(), Sign<RotateLeft90TrafficSign>(), Sign<RotateRight90TrafficSign>()
        };
        var start = Prefab("PlayerStart");
        start.AddComponent<PlayerCreate>().Object = player;
        var goal = Box(Prefab("Goal"), true, 1);
        goal.AddComponent<Goal>();
        // The map's numbers: 0 floor, 1 wall, 2 girl, 3 boar, 4 player start, 5 goal, 6 Boar sign.
        var prefabs = new[] { Prefab("Floor"), wall, girl, boar, start, goal, Sign<BoarTrafficSign>() };

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // A yaw of -30 reads back as 330, which is the heading of the player's steps.
        camera.transform.rotation = Quaternion.Euler(30, -30, 0);
        camera.AddComponent<Camera>();
        // Each name must match a field of StageGenerator exactly, or Add throws.
        Add<StageGenerator>(camera, ("_prefabs", prefabs), ("_tileSize", Tile), ("_adjustCameraPosition", true), ("_outerWallPrefab", wall));

        // Inactive, so Find does not see it until it is shown.
        var result = new GameObject("Result") { active = false };
        result.AddComponent<Image>();
        result.AddComponent<Result>();
        var manager = new GameObject("GameManager") { tag = "GameManager" };
        // Ten seconds, so the countdown first shows the digits 1 and 0.
        Add<GameManager>(manager, ("resultImage", result), ("MaxCountDownTime", 10f));
        // Given the manager, this cover starts the countdown once it has faded in; the other
        // covers get null.
        Cover("Fade", 1, manager);
        Cover("MenuFade", 0, null).tag = "MenuFade";

        var digits = new[] { new GameObject("Tens"), new GameObject("Ones") };
        foreach (var digit in digits) digit.AddComponent<SpriteRenderer>();
        // Each digit sprite is named by its value, and that name is what Dump and the checks read.
        var sprites = Enumerable.Range(0, 10).Select(n => new Sprite { name = n.ToString() }).ToArray();
        Add<CountDown>(new GameObject("CountDown"), ("Number", digits), ("NumberList", sprites));

        // Falling below this point reloads the stage; the checks drop objects to y -11.
        new GameObject("FallPoint").AddComponent<FallPoint>().transform.position = new Vector3(0, -10, 0);
        var menu = new GameObject("SignMenu").AddComponent<GameMenuCursor>();
        // Six buttons, one for each sign in hyousiki_rist.
        menu._buttonSprites = Enumerable.Range(0, 6).Select(n => new GameObject("SignButton" + n).AddComponent<Image>()).ToArray();
        menu._selectedColor = new Color(1, 0.8f, 0, 1);
        new GameObject("DirectionCursor").AddComponent<DirectionCursor>();
    }

    static void Credit() {
        new GameObject("Credit").AddComponent<Credit>();
        new GameObject("CreditText").AddComponent<Move>();
    }

    static GameObject Prefab(string name, string tag = "Untagged") => Engine.Prefab(new GameObject(name) { tag = tag });

    static GameObject Box(GameObject gameObject, bool trigger, float height) {
        gameObject.AddComponent<BoxCollider>().isTrigger = trigger;
        // Tile wide and deep, of the given height; the collider's box is this scale.
        gameObject.transform.localScale = new Vector3(Tile, height, Tile);
        return gameObject;
    }

    static GameObject Character(GameObject gameObject) {
        gameObject.AddComponent<CharacterController>().isTrigger = true;
        gameObject.AddComponent<Animator>();
        return gameObject;
    }

    static GameObject Sign<T>() where T : BaseTrafficSign {
        var sign = Box(Prefab(typeof(T).Name, "TrafficSign"), true, 1);
        sign.AddComponent<T>();
        return sign;
    }

    // A black Fade cover of this alpha, fading in.
    static GameObject Cover(string name, float alpha, GameObject manager) {
        var cover = new GameObject(name);
        cover.AddComponent<Image>().color = new Color(0, 0, 0, alpha);
        Add<Fade>(cover, ("gameManager", manager));
        return cover;
    }

    // Adds the script with its serialized fields set, as a scene file would.
    static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component {
        var script = gameObject.AddComponent<T>();
        foreach (var (field, value) in fields) {
            // GetField gives null for a misspelt name, and SetValue then throws
            // NullReferenceException. Private fields of base classes are not found.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
        }
        return script;
    }
}

public static class Program {
    // Each input line is one frame and names the keys held in it; "N keys" holds them N frames;
    // "dump" prints the scene.
    public static void Main(string[] args) {
        // With no argument the game starts at Title.
        Scenes.Start(args.Length > 0 ? args[0] : "Title");
        var shown = Application.loadedLevelName;
        Console.WriteLine("scene " + shown);
        for (string line; (line = Console.ReadLine()) != null;) {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only a line holding just the word dump prints, and it takes no frame.
            if (words.SequenceEqual(new[] { "dump" })) {
                Dump();
                continue;
            }
            // A leading number is the frame count, so "3 UpArrow" holds the key three frames; 0 or
            // less runs none.
            var frames = words.Length > 0 && int.TryParse(words[0], out var count) ? count : 1;
            // Numbers are dropped from the keys. An unknown key name throws and ends the program.
            var keys = words.Where(w => !int.TryParse(w, out _)).Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = 0; i < frames; i++) {
                Engine.Frame(keys);
                // The scene is printed only when it changes, and this is checked after each frame.
                if (shown != Application.loadedLevelName) Console.WriteLine("scene " + (shown = Application.loadedLevelName));
            }
        }
        // At end of input the last state is printed.
        Dump();
    }

    // Every active object, and the plain values of its scripts' public and serialized fields.
    static void Dump() {
        foreach (var gameObject in Engine.Live()) {
            var transform = gameObject.transform;
            Console.WriteLine($"{gameObject.name} [{gameObject.tag}] at {transform.position} yaw {transform.eulerAngles.y:0.#} scale {transform.localScale}");
            foreach (var component in gameObject.GetComponents<Component>()) {
                // Walks up to, but not into, Component, so private fields of base scripts show and
                // gameObject does not.
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Only value-like types are printed; references to other objects are
                        // skipped.
                        var plain = field.FieldType.IsPrimitive || field.FieldType.IsEnum || field.FieldType == typeof(string)
                            || field.FieldType == typeof(Vector3) || field.FieldType == typeof(Color) || field.FieldType == typeof(Sprite);
                        if (plain && (field.IsPublic || field.IsDefined(typeof(SerializeField)))) {
                            var value = field.GetValue(component);
                            Console.WriteLine($"  {component.GetType().Name}.{field.Name} = {(value is Sprite sprite ? sprite.name : value)}");
                        }
                    }
                }
            }
        }
    }
}

// The example plays Unity's part for the game's scripts: it builds the objects of each scene that
// the scripts look up by name or have wired into their serialized fields (there are no scene
// files), and runs frames on the player's input, read from standard input one action a line:
//   click NAME             press and release on the named object (refused when it is off the screen)
//   click                  press and release on empty screen
//   drag NAME DX DY N [M]  press on the named object, move by DX, DY pixels over N frames, hold still
//                          M frames (none if left out), release
//   wait N                 run N frames
// After each line it prints what the screen shows. The save files are kept in ./save.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Live2D.Cubism.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds what carries from one input line to the next: the camera, the pointer and the watched
/// motion. Build and Dialogue reset these only when a scene is built.
/// </summary>
static class Program
{
    /// <summary>
    /// Replaced by Common on every build. Press, OnScreen and each script given it as _camera share
    /// this instance to map between world units and pixels.
    /// </summary>
    static Camera camera;
    /// <summary>
    /// Screen point sent with every frame, kept from the last press between lines. At 1920x1080
    /// with the camera at the origin, (1, 1) maps to world (-8.88, -4.99), outside every box at the
    /// position Program gives it, so an empty-screen click hits nothing there.
    /// </summary>
    static Vector3 mouse = new Vector3(1, 1, 0);
    // In a dialogue scene: its animator, and the last motion, whose clip ends with the event that
    // calls AnimationEnd.
    static Animator animator;
    /// <summary>
    /// Only Dialogue sets it, and Frames clears it once AnimationEnd is sent, so each dialogue
    /// build gets that message at most once.
    /// </summary>
    static string lastMotion;

    /// <summary>
    /// Culture, save folder and builder are set before the first load, since Player.Load calls
    /// Player.build at once. It returns 1 only when the first scene is unknown, and 0 when input
    /// ends or a later asked scene cannot be built.
    /// </summary>
    static int Main(string[] args)
    {
        // With the invariant culture, float.Parse reads "0.5" and the "0.##" formats write a point
        // on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // CreateDirectory also returns a folder that already exists, so saves from earlier runs in
        // the same working folder are kept.
        Application.streamingAssetsPath = Directory.CreateDirectory("save").FullName;
        Player.build = Build;
        string scene = args.Length > 0 ? args[0] : "MainScene";
        if (!Player.Load(scene))
        {
            Console.WriteLine($"ended: {scene} is not held");
            return 1;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces are harmless and a blank line is skipped
            // without being echoed or shown.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            Console.WriteLine("> " + line);
            // Each handler returns whether the run goes on; Say returns true, so an unknown line
            // is reported and the screen is still printed.
            bool going = w[0] switch
            {
                "wait" => Frames(int.Parse(w[1]), false),
                "click" => Click(w.Length > 1 ? w[1] : null),
                "drag" => Drag(w[1], float.Parse(w[2]), float.Parse(w[3]), int.Parse(w[4]), w.Length > 5 ? int.Parse(w[5]) : 0),
                _ => Say($"unknown: {line}")
            };
            // False comes only after a scene asked for could not be built; the run then ends with
            // no screen print.
            if (!going) return 0;
            Show();
        }
        return 0;
    }

    /// <summary>
    /// Returning true lets callers write !Say(...) to report and yield false in one expression.
    /// </summary>
    static bool Say(string text)
    {
        Console.WriteLine(text);
        return true;
    }

    /// <summary>Runs frames; false once a scene that is not held was asked for.</summary>
    static bool Frames(int count, bool held)
    {
        for (int i = 0; i < count; i++)
        {
            string asked = Player.Frame(held, mouse);
            // normalizedTime here counts game seconds since the state was played, so this passes
            // once about 60 frames of 1/60 s have run since the last motion started.
            if (animator != null && animator.GetCurrentAnimatorStateInfo(0).IsName(lastMotion) && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                // Cleared before the message, so a state that stays on the last motion does not
                // send AnimationEnd again next frame.
                lastMotion = null;
                animator.gameObject.SendMessage("AnimationEnd");
            }
            if (asked == null) continue;
            Console.WriteLine($"asked for {asked} at frame {Player.frame}");
            // Player.Frame sets scene to null when the asked scene could not be built; the
            // remaining frames are then skipped.
            if (Player.scene == null) return !Say($"ended: {asked} is not held");
        }
        return true;
    }

    /// <summary>
    /// Runs one held frame at the named object's screen point, or at (1, 1) when name is null. Only
    /// objects with a Collider2D can be named, the first of that name in creation order; a refusal
    /// prints a line, runs no frame and returns false.
    /// </summary>
    static bool Press(string name)
    {
        if (name == null)
        {
            mouse = new Vector3(1, 1, 0);
            return Frames(1, true);
        }
        GameObject target = Player.Objects.FirstOrDefault(o => o.name == name && o.GetComponent<Collider2D>() != null);
        if (target == null) return !Say($"refused {name}: no such object");
        if (!OnScreen(target)) return !Say($"refused {name}: off the screen");
        // z is dropped; the frame's raycast takes the nearest box at that point, which can belong
        // to another object than the one named.
        Vector3 p = camera.WorldToScreenPoint(target.transform.position);
        mouse = new Vector3(p.x, p.y, 0);
        return Frames(1, true);
    }

    /// <summary>
    /// A refused press returns false, so the release is skipped and the result is only whether a
    /// scene is still loaded: a refusal keeps the run going. A press whose frame ended the run
    /// lands here with scene null.
    /// </summary>
    static bool Click(string name) => (!Press(name) || Frames(1, false)) && Player.scene != null;

    /// <summary>
    /// Moves in even steps: DX 100 over 4 frames puts the pointer at start +25, +50, +75, +100, one
    /// held frame each, then holds M frames. The screen is shown before the release frame and Main
    /// shows it again after.
    /// </summary>
    static bool Drag(string name, float dx, float dy, int frames, int still)
    {
        // As in Click, a refusal returns true while a scene is loaded.
        if (!Press(name)) return Player.scene != null;
        Vector3 start = mouse;
        for (int i = 1; i <= frames; i++)
        {
            mouse = new Vector3(start.x + dx * i / frames, start.y + dy * i / frames, 0);
            if (!Frames(1, true)) return false;
        }
        if (!Frames(still, true)) return false;
        Show();
        return Frames(1, false);
    }

    /// <summary>
    /// Edges count as on the screen and z is ignored; the bounds follow Screen.width and
    /// Screen.height, which scripts can change.
    /// </summary>
    static bool OnScreen(GameObject o)
    {
        Vector3 p = camera.WorldToScreenPoint(o.transform.position);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    /// <summary>
    /// Prints one header, then each object in creation order; one object can print several lines,
    /// one per kind of component it has.
    /// </summary>
    static void Show()
    {
        Console.WriteLine($"frame {Player.frame} {Player.scene} {Screen.width}x{Screen.height}{(Screen.fullScreen ? " fullscreen" : "")}");
        foreach (GameObject o in Player.Objects)
        {
            TMP_Text text = o.GetComponent<TMP_Text>();
            // Only the first maxVisibleCharacters characters count, clipped to the text's length,
            // so a line being typed shows the letters revealed so far; blank text prints nothing.
            string shown = text?.text.Substring(0, Math.Min(text.maxVisibleCharacters, text.text.Length));
            if (!string.IsNullOrWhiteSpace(shown)) Console.WriteLine($"text {o.name}: {shown}");
            Slider slider = o.GetComponent<Slider>();
            if (slider != null) Console.WriteLine($"slider {o.name} {slider.value:0.####}");
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            // A sprite counts as shown only with alpha above 0 and a position on the screen, so
            // both fading out and moving away hide it.
            if (sprite != null && sprite.color.a > 0 && OnScreen(o)) Console.WriteLine($"sprite {o.name} at {o.transform.position.x:0.##} {o.transform.position.y:0.##}");
            RawImage image = o.GetComponent<RawImage>();
            if (image != null && image.color.a > 0 && OnScreen(o)) Console.WriteLine($"image {o.name}");
            AudioSource music = o.GetComponent<AudioSource>();
            if (music != null) Console.WriteLine($"music {(music.isPlaying ? "playing" : "stopped")} {music.volume:0.##}");
            Animator anim = o.GetComponent<Animator>();
            if (anim != null) Console.WriteLine($"animator {anim.state}");
            // Parameters are printed by index and only when non-zero, so a model at rest prints
            // none.
            CubismParameter[] parameters = o.GetComponent<CubismModel>()?.Parameters ?? new CubismParameter[0];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].Value != 0) Console.WriteLine($"param {i} {parameters[i].Value:0.##}");
            }
        }
    }

    /// <summary>
    /// Clears animator first, so Frames stops watching the model of the scene whose objects Load
    /// has just dropped. An unknown name returns false, and Player.Frame then sets the scene to
    /// null. ClearScene and ClearScene1 build the same dialogue.
    /// </summary>
    static bool Build(string scene)
    {
        animator = null;
        switch (scene)
        {
            case "MainScene": MainScene(); break;
            case "OsawariScene": OsawariScene(); break;
            case "LoadText": Dialogue<LoadText, Live2DAnimations>("LoadText", "cv05"); break;
            case "ClearScene":
            case "ClearScene1": Dialogue<LoadText1, Live2DAnimation1>("LoadText1", "cv10"); break;
            case "LoadText2": Dialogue<LoadText2, Live2DAnimation2>("LoadText2", "cv13"); break;
            case "LoadText3": Dialogue<LoadText3, Live2DAnimation3>("LoadText3", "cv13"); break;
            case "EndList": EndListScene(); break;
            default: return false;
        }
        return true;
    }

    // The objects and components, as Unity's loader sets them from a scene.

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
    {
        // The GameObject constructor adds the object to Player's list, so creation order here is
        // the order of Objects, of Show and of GameObject.Find.
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Fills fields by reflection, public or private, as serialized fields are filled from a scene.
    /// A name GetField does not find gives null, and the SetValue call throws.
    /// </summary>
    static T Add<T>(GameObject o, params (string field, object value)[] fields) where T : Component, new()
    {
        T c = o.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
        }
        return c;
    }

    static GameObject Sprite(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = Obj(name, x, y, z);
        o.AddComponent<SpriteRenderer>();
        return o;
    }

    static GameObject Hitbox(GameObject o, float width, float height)
    {
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }

    /// <summary>
    /// Buttons get a 2.4 by 1.2 box in world units, centred on the object.
    /// </summary>
    static GameObject Button(string name, float x, float y, float z = 0) => Hitbox(Sprite(name, x, y, z), 2.4f, 1.2f);

    /// <summary>
    /// The TMP_Text sits on the same object as T and goes to its textmeshpro field, so Show prints
    /// it under the label's name.
    /// </summary>
    static void Label<T>(string name) where T : Component, new()
    {
        GameObject o = Obj(name);
        Add<T>(o, ("textmeshpro", o.AddComponent<TMP_Text>()));
    }

    static void Gif(string name)
    {
        GameObject o = Obj(name);
        o.AddComponent<RawImage>();
        GifPlayer gif = o.AddComponent<GifPlayer>();
        gif.Name = name;
        gif.Texture = new[] { new Texture2D(), new Texture2D() };
        gif.frame = 10;
        gif.Alpha = 1;
    }

    /// <summary>
    /// Built first in every scene: the camera must exist before the calls that pass it in. With
    /// music false, neither the AudioSource nor its BGMPlayer is added.
    /// </summary>
    static void Common(bool music = true)
    {
        camera = Obj("Main Camera", 0, 0, -10).AddComponent<Camera>();
        Obj("DataObject2").AddComponent<Status>();
        Gif("RawImage");
        if (!music) return;
        GameObject audio = Obj("AudioSource");
        Add<BGMPlayer>(audio, ("bgm", audio.AddComponent<AudioSource>()));
    }

    static void MainScene()
    {
        Common();
        // Botan2 and Botan5 at z -0.8 are nearer the camera than the -0.5 buttons, so where their
        // boxes overlap, the raycast hits them first.
        Add<MainButon>(Obj("MainButon"), ("Botan1", Button("Botan1", 7.15f, -2.1f, -0.5f)), ("Botan2", Button("Botan2", 10.95f, -2.1f, -0.8f)),
            ("Botan3", Button("Botan3", 7.15f, 0.96f, -0.5f)), ("Botan4", Button("Botan4", 7.15f, -0.57f, -0.5f)),
            ("Botan5", Button("Botan5", 10.95f, -0.5f, -0.8f)), ("_camera", camera));
        GameObject panel = Obj("shopbg");
        panel.AddComponent<RawImage>();
        // Field names differ from object names: Shop's Botan1 is the object Botan6 and its hp is
        // RawImage2, and input lines click by object name.
        Add<Shop>(Obj("Shop"), ("Botan1", Button("Botan6", 7.15f, 2.5f)), ("bg1", panel), ("hp", Hitbox(Sprite("RawImage2", 8.4f, 8.9f), 4, 4)),
            ("h1", Sprite("h1")), ("h2", Sprite("h2")), ("Botan2", Button("Botan7", 12, 3.2f)), ("Botan3", Button("Botan8", 12, 1.9f)),
            ("Botan4", Hitbox(Sprite("Botan9", 12, 4.5f), 1, 1)), ("_camera", camera));
        // Menu's Buton fields map to the objects Botan10 to Botan18 in the order given.
        Add<Menu>(Obj("Menu"), ("bg1", Sprite("bg1")), ("bg2", Sprite("bg2")), ("bg3", Sprite("bg3")), ("bg4", Sprite("bg4")), ("bg5", Sprite("bg5")),
            ("bg6", Sprite("bg6")), ("volbg", Sprite("volbg")), ("resbg", Sprite("resbg", -5.7f, 2.1f)), ("s1", Sprite("s1")),
            ("Buton1", Button("Botan10", -7.5f, 4.2f)), ("Buton2", Button("Botan11", 7.8f, 5.5f)), ("Buton3", Button("Botan12", 0, 14.4f)),
            ("Buton5", Button("Botan13", 0, 9.5f)), ("Buton6", Button("Botan14", 0, 6.8f)), ("Buton7", Button("Botan16", -7, 11.8f)),
            ("Buton8", Button("Botan17", -7, 9.4f)), ("Buton9", Button("Botan18", -7, 6.8f)), ("_camera", camera));
        Button("Botan15", -7.5f, -4.2f);
        // After the buttons, so that the labels show the values of this frame.
        Label<Nisuu>("Nisuu");
        Label<Money>("Money");
        Label<HPItem>("HPItem");
    }

    static void OsawariScene()
    {
        Common();
        GameObject model = Obj("setsuna2");
        // Fourteen parameters, all starting at 0, so Show prints no param line until a script
        // changes one.
        model.AddComponent<CubismModel>().Parameters = Enumerable.Range(0, 14).Select(_ => new CubismParameter()).ToArray();
        Add<Comunication>(model, ("object1", Sprite("End1")), ("object2", Sprite("End2")), ("object3", Sprite("End3")),
            ("object4", Sprite("Notice2")), ("object5", Sprite("Notice3")), ("_camera", camera));
        // Square1 and Square2 have boxes but no sprite: they can be clicked by name, yet Show
        // never lists them.
        Hitbox(Obj("Square1", 0, 2.5f), 3, 2);
        Hitbox(Obj("Square2", 0, -1), 3, 2);
        GameObject canvas1 = Obj("Canvas1");
        Add<Favorability>(canvas1, ("slider", canvas1.AddComponent<Slider>()), ("textmeshpro", canvas1.AddComponent<TMP_Text>()));
        GameObject canvas2 = Obj("Canvas2");
        Add<HPber>(canvas2, ("slider", canvas2.AddComponent<Slider>()));
    }

    /// <summary>
    /// Reads Text/NAME.txt from beside the built program, not from ./save; a missing file throws
    /// while the scene is being built.
    /// </summary>
    static TextAsset Asset(string name) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Text", name + ".txt")));

    static void Dialogue<TText, TMotion>(string text, string last) where TText : Component, new() where TMotion : Component, new()
    {
        Common();
        // Only the dialogue built for ClearScene and ClearScene1 gets a second RawImage2.
        if (typeof(TMotion) == typeof(Live2DAnimation1)) Gif("RawImage2");
        GameObject o = Obj("GameObject");
        // Text and name go on separate objects, which Show prints as "text Text:" and "text
        // Name:".
        Add<TText>(o, ("textmeshpro", Obj("Text").AddComponent<TMP_Text>()), ("TextData", Asset(text)), ("NameData", Asset("Name")), ("feedTime", 0.05f));
        Add<SetName>(o, ("textmeshpro1", Obj("Name").AddComponent<TMP_Text>()));
        GameObject model = Obj("setsuna_v");
        // Stored before the frames run, so Frames watches this model from the first frame.
        animator = model.AddComponent<Animator>();
        Add<TMotion>(model, ("animec", new RuntimeAnimatorController()));
        lastMotion = last;
    }

    static void EndListScene()
    {
        Common(false);
        // No music here. endlist4 to endlist6 each get a 3 by 3 box, and List1 to List3 have none,
        // so only the former can be clicked.
        Add<EndList>(Obj("EndList"), ("Buton1", Button("Botan1", 0, -4)), ("List1", Sprite("List1")), ("List2", Sprite("List2")), ("List3", Sprite("List3")),
            ("List4", Hitbox(Sprite("endlist4"), 3, 3)), ("List5", Hitbox(Sprite("endlist5"), 3, 3)), ("List6", Hitbox(Sprite("endlist6"), 3, 3)),
            ("_camera", camera));
    }
}

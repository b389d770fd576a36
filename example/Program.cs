// The start: does the host's part that Unity's editor and scenes do. It builds the menu (scene 0)
// and one level layout (scenes 1 to 4) from the game's scripts on the Unity stand-in, loads the
// menu and plays typed commands, one a line, until its input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as the editor would have laid them out; each builder runs inside Host.Build,
/// so the scripts added here get Awake and Start only after the whole scene exists, which lets
/// their Start find any object by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene 0 is the menu, and scenes 1 to 4 share one layout, so loading any index from 1 to 4
    /// builds the same level and only Application.loadedLevel differs.
    /// </summary>
    public static void Register()
    {
        Host.scenes[0] = Menu;
        for (int level = 1; level <= 4; level++) Host.scenes[level] = Level;
    }

    /// <summary>
    /// Parents the object before placing it; the tag defaults to "Untagged", and a null parent
    /// leaves the object at the root.
    /// </summary>
    public static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent) g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>A box that the gaze ray can hit.</summary>
    public static GameObject Box(string name, float x, float y, float z, GameObject parent)
    {
        GameObject g = Make(name, x, y, z, parent);
        // A box 2 wide, 1 high and 0.2 deep, centred on the object, so a gaze ray from the camera
        // along z meets its thin face.
        g.AddComponent<Collider>().size = new Vector3(2, 1, 0.2f);
        return g;
    }

    public static Texture2D Texture(string name) => new Texture2D(32, 32) { name = name };
    public static AnimationClip Clip(string name) => new AnimationClip { name = name };

    public static void Menu()
    {
        // The menu camera stands at the origin and the buttons sit 5 ahead of it along z, so "look
        // StartBtn" aims the gaze straight at a box.
        GameObject eye = Make("Main Camera", 0, 0, 0, null, "MainCamera");
        eye.AddComponent<Camera>();
        RaycastCamera menu = eye.AddComponent<RaycastCamera>();
        menu.menuUI = Make("menuUI", 0, 0, 0);
        Box("StartBtn", 0, 1, 5, menu.menuUI);
        Box("MoreBtn", 3, 1, 5, menu.menuUI);
        Box("ShareBtn", -3, 1, 5, menu.menuUI);
        menu.sceneSelectioUI = Make("sceneSelectioUI", 0, 0, 0);
        // Level boxes "1" to "4" at x = 3i - 7.5, that is -4.5, -1.5, 1.5 and 4.5: 3 apart, so
        // their 2-wide boxes leave gaps; each has a Renderer whose texture Report prints.
        for (int i = 1; i <= 4; i++) Box("" + i, 3 * i - 7.5f, -2, 5, menu.sceneSelectioUI).AddComponent<Renderer>();
        menu.loading = Make("loading", 0, 0, 0);
        menu.NotSupported = Make("NotSupported", 0, 0, 0);
    }

    public static void Level()
    {
        // The player stands at the origin between the step points at x -3, 0 and 3, and carries
        // the camera 1 unit up, so the camera moves with him.
        GameObject player = Make("Player", 0, 0, 0, null, "Player");
        movment steps = player.AddComponent<movment>();
        player.AddComponent<FPSInputController>();
        player.AddComponent<GunHanddle>();
        steps.Ltarget = Make("LeftPoint", -3, 0, 0);
        steps.Ctarget = Make("CentrePoint", 0, 0, 0);
        steps.Rtarget = Make("RightPoint", 3, 0, 0);
        GameObject eye = Make("Main Camera", 0, 1, 0, player, "MainCamera");
        eye.AddComponent<Camera>();
        eye.AddComponent<RaycastGameCamera>();

        GameController round = Make("GameController", 0, 0, 0).AddComponent<GameController>();
        round.Hideplayer = Make("Hideplayer", 0, 0, 0);
        round.canvass = Make("canvass", 0, 0, 0);
        steps.leftArrow = Make("leftArrow", 0, 0, 0, round.canvass);
        steps.leftGlow = Make("leftGlow", 0, 0, 0, round.canvass);
        steps.RightArrow = Make("RightArrow", 0, 0, 0, round.canvass);
        steps.RightGlow = Make("RightGlow", 0, 0, 0, round.canvass);
        round.EnemyBack = Texture("EnemyBack");
        round.TimeBack = Texture("TimeBack");
        // Of the nine guns under the player, only the one at index 1 is named "M24_Gun" and left
        // active; GunHanddle finds its Gun by that name in Start, so renaming it or moving the Gun
        // component breaks zooming.
        round.allGuns = Enumerable.Range(0, 9).Select(i => Make(i == 1 ? "M24_Gun" : "Gun" + i, 0, 1, 0.5f, player)).ToArray();
        foreach (GameObject gun in round.allGuns) gun.SetActive(gun.name == "M24_Gun");
        round.allGuns[1].AddComponent<Gun>();
        round.UIgameobject = Make("UIgameobject", 0, 0, 0);
        GameObject win = Make("WinPanel", 0, 0, 0, round.UIgameobject), lose = Make("LosePanel", 0, 0, 0, round.UIgameobject);
        Box("Replay", -2, 3, 5, win);
        Box("Next", 0, 3, 5, win);
        Box("Home", 2, 3, 5, win);
        Box("Replay", -2, 3, 5, lose);
        Box("Home", 2, 3, 5, lose);

        ImpFunctions imp = Make("ImpFunctions", 0, 0, 0).AddComponent<ImpFunctions>();
        imp.zoomSlider = Make("ZoomSlider", 0, 0, 0, round.canvass).AddComponent<Slider>();
        // The listener drops the new value and calls sliderMoved; the slider fires only when its
        // value changes, so "zoom" with the current value does nothing.
        imp.zoomSlider.onValueChanged.AddListener(value => imp.sliderMoved());
        for (int eyeNo = 0; eyeNo < 2; eyeNo++)
        {
            PointerPosition crosshair = Make("Crosshair" + eyeNo, 0, 0, 0, round.canvass).AddComponent<PointerPosition>();
            crosshair.CrosshairImg = Texture("Crosshair");
            crosshair.cameraNo = eyeNo;
        }

        // Three enemies, at x -10, 0 and 10 and z 40, 45 and 50.
        for (int i = 0; i < 3; i++) Enemy("Enemy" + i, 10 * i - 10, 40 + 5 * i);
        // The jeep starts at x -20, and its waypoints lie at x 20, z 60 and then z 100.
        GameObject jeep = Make("Jeep", -20, 0, 60, null, "HoMover");
        hoMove path = jeep.AddComponent<hoMove>();
        path.waypoints = new[] { Make("Road0", 20, 0, 60).transform, Make("Road1", 20, 0, 100).transform };
        Make("DrivingSoldier", 0, 1, 0, jeep);
    }

    public static EnemypetrolAI Enemy(string name, float x, float z)
    {
        // Report counts enemies by the "EnemyRoot" tag.
        GameObject enemy = Make(name, x, 0, z, null, "EnemyRoot");
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animation>();
        EnemypetrolAI ai = enemy.AddComponent<EnemypetrolAI>();
        // Two patrol points around the start: for Enemy2 at x 10, z 50 they are (6, 0, 50) and
        // (14, 0, 54), and its fire position is (5, 0, 25).
        ai.AllDestinations = new[] { Make(name + "Patrol0", x - 4, 0, z).transform, Make(name + "Patrol1", x + 4, 0, z + 4).transform };
        ai.StaticAnimations = new[] { Clip("idle"), Clip("lookAround") };
        ai.walkAnim = Clip("walk");
        // Report counts running enemies by the clip name "run", so these names must match.
        ai.runAnim = Clip("run");
        ai.fireAnim = Clip("fire");
        ai.mp40LookingAroundSquat = Clip("squat");
        ai.patrolPointLeastDelay = 2;
        ai.patrolPointMostDelay = 5;
        ai.firePos = Make(name + "FirePos", x / 2, 0, 25);
        return ai;
    }
}

public static class Program
{
    /// <summary>
    /// The main camera at the last report; each scene build makes a new one, which is how Report
    /// notices a load.
    /// </summary>
    static Camera shownCamera;

    public static void Main()
    {
        Scenes.Register();
        // Loads the menu, then runs one frame so that Start and OnGUI have run before the first
        // report.
        Host.Load(0);
        Host.Step();
        Report();
        // Reads until input ends; a blank line is skipped with no echo and no report.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Play(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                // An unknown command or a bad number gives FormatException, and a missing argument
                // gives IndexOutOfRangeException; both print the usage, and the report still
                // follows.
                Console.WriteLine("commands: look NAME, wait SECONDS, fire, click X Y, zoom N, screen");
            }
            Report();
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Play(string[] words)
    {
        switch (words[0])
        {
            case "look":
                GameObject target = GameObject.Find(words[1]);
                if (!target) Console.WriteLine("nothing named " + words[1] + " in sight");
                else Camera.main.transform.rotation = Quaternion.LookRotation(target.transform.position - Camera.main.transform.position);
                break;
            case "wait":
                // "wait 1" runs Math.Round(1 / 0.02) = 50 frames and returns without the extra
                // frame at the end.
                Host.Run(Number(words[1]));
                return;
            case "fire":
                // Host clears pressed buttons after OnGUI, so the press lasts for exactly the
                // frame that follows.
                Input.buttonsDown.Add("Fire1");
                break;
            case "click":
                // In GUI coordinates; Host clears the click after the next frame's OnGUI, so only
                // buttons drawn in that frame can take it.
                GUI.click = new Vector2(Number(words[1]), Number(words[2]));
                break;
            case "zoom":
                GameObject.Find("ZoomSlider").GetComponent<Slider>().value = Number(words[1]);
                break;
            case "screen":
                // "screen" does not step, so it lists what OnGUI drew in the last frame.
                Console.WriteLine("  level " + Application.loadedLevel);
                foreach (GUI.Shown shown in GUI.shown) Console.WriteLine("  " + shown);
                return;
            default:
                throw new FormatException();
        }
        Host.Step();
    }

    /// <summary>What a player would notice: a level loaded, a panel shown, the HUD.</summary>
    static void Report()
    {
        if (Camera.main != shownCamera)
            Console.WriteLine(Application.loadedLevel == 0 ? "menu loaded" : "level " + Application.loadedLevel + " loaded");
        shownCamera = Camera.main;
        string[] panels = { "menuUI", "sceneSelectioUI", "loading", "NotSupported", "WinPanel", "LosePanel" };
        var seen = panels.Where(name => GameObject.Find(name)).ToList();
        GameObject levels = GameObject.Find("sceneSelectioUI");
        if (levels)
            seen.Add("pictures " + string.Join(" ", Enumerable.Range(1, 3).Select(i => levels.transform.GetChild(i).GetComponent<Renderer>().material.mainTexture.name)));
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyRoot");
        // The HUD line appears only where "canvass" exists, that is in a level; time left is
        // rounded to whole seconds, so 41.6 prints 42.
        if (GameObject.Find("canvass"))
            seen.Add($"enemies {enemies.Length} ({enemies.Count(e => e.GetComponent<Animation>().IsPlaying("run"))} running), time left {GameController.timeleft:0}"
                + (Gun.gunIsZoomed ? $", scope field of view {Camera.main.fieldOfView}" : ""));
        // Time texts from the last frame's GUI, each listed once even when drawn several times.
        seen.AddRange(GUI.shown.Where(s => s.text != null && s.text.StartsWith("Time")).Select(s => s.text).Distinct());
        Console.WriteLine("  " + string.Join("; ", seen));
    }
}

// The engine host's part, which the Unity editor and player did: builds the scenes and prefabs in code
// (no art: materials and sprites are blank placeholders with names only), registers them with the
// stand-in engine of stubs/, and turns the commands typed on standard input into clicks, drags and
// button presses, one a line, until "quit" or the end of input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Held here because the scene builders run later, on each scene load, and hand these prefabs to
/// the scripts they create.
/// </summary>
public static class Program
{
    /// <summary>
    /// One sprite per digit, named "0" to "9", so index i holds digit i; each Digit object gets all
    /// ten.
    /// </summary>
    static Sprite[] digits;
    /// <summary>
    /// off[i] is a separate material named after on[i] plus " off"; on[0], "empty", is the material
    /// every solid prefab starts with.
    /// </summary>
    static Material[] on, off;
    static GameObject target, levelButton;

    public static void Main()
    {
        Boot();
        string line;
        // Reading stops at end of input or at a line that is "quit" once trimmed; every other
        // line, blank ones included, goes to Run.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line);
    }

    // Builds the prefabs and loads scene 0.
    public static void Boot()
    {
        digits = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();
        on = new[] { "empty", "red", "green", "blue" }.Select(n => new Material(n)).ToArray();
        off = on.Select(m => new Material(m.name + " off")).ToArray();
        // The prefabs are built before Engine.Boot because Boot runs scene 0's builder at once,
        // and MainScene reads target.
        BuildPrefabs();
        // The order sets the build indices, Main 0, Menu 1, Tutorial 2 and Level_0 3, so
        // LoadLevel(3) and LoadLevel("Level_0") load the same scene.
        Engine.Boot(("Main", MainScene), ("Menu", Menu), ("Tutorial", Tutorial), ("Level_0", Level));
    }

    static GameObject Obj(string name, GameObject parent = null, params Type[] types)
    {
        var o = new GameObject(name, types);
        o.transform.SetParent(parent?.transform);
        return o;
    }

    static GameObject Solid(string name, Material material, GameObject parent = null)
    {
        var o = Obj(name, parent);
        // Assigning material sets the shared one, so the solids built with on[0] share one
        // Material until a script reads material and gets its own copy.
        o.AddComponent<Renderer>().material = material;
        return o;
    }

    static GameObject Clickable(string name, GameObject parent = null)
    {
        var o = Obj(name, parent);
        o.AddComponent<Collider>();
        return o;
    }

    static GameObject Digit(string name, GameObject parent)
    {
        var o = Obj(name, parent);
        var d = o.AddComponent<DigitScript>();
        for (int i = 0; i < 10; i++)
            typeof(DigitScript).GetField("num" + i).SetValue(d, digits[i]);
        o.AddComponent<Image>();
        return o;
    }

    static void MainCamera()
    {
        Obj("Main Camera").AddComponent<Camera>().tag = "MainCamera";
    }

    /// <summary>
    /// Each prefab is built as a live object and wired to the others; Engine.Prefab then takes
    /// every tree out of the scene, which leaves them as templates for Instantiate.
    /// </summary>
    static void BuildPrefabs()
    {
        var targetCube = Solid("TargetCube", on[0]);
        var cube = Solid("Cube", on[0]);
        cube.AddComponent<Cube>().materials = on;
        var guide = Obj("Guide");
        guide.AddComponent<GuideScript>();
        var current = Obj("Current");
        var currentScript = current.AddComponent<CurrentScript>();
        currentScript.Guide = guide;
        currentScript.Cube = cube;
        var plane = Solid("Plane", on[0]);
        plane.AddComponent<PlaneScript>();
        var grid = Clickable("Grid");
        var gridScript = grid.AddComponent<GridScript>();
        gridScript.Plane = plane;
        gridScript.cellOnMaterials = on;
        gridScript.cellOffMaterials = off;
        var mainPlane = Clickable("MainPlane");
        mainPlane.AddComponent<Renderer>().material = on[0];
        mainPlane.AddComponent<MainPlaneScript>().cellMaterials = on;
        var mainGrid = Obj("MainGrid");
        mainGrid.AddComponent<MainGridScript>().MainPlane = mainPlane;
        var blueprint = Obj("Blueprint");
        var blueprintScript = blueprint.AddComponent<BlueprintScript>();
        blueprintScript.Grid = grid;
        blueprintScript.MainGrid = mainGrid;
        var star = Obj("Star");
        star.AddComponent<StarScript>();
        target = Obj("Target");
        var targetScript = target.AddComponent<TargetScript>();
        targetScript.TargetCube = targetCube.transform;
        targetScript.Current = current;
        targetScript.Blueprint = blueprint;
        targetScript.Star = star;
        targetScript.cellMaterials = on;
        // Each button points back at its parent Target; when Target is instantiated, a field
        // holding that reference is remapped to the new copy instead of the prefab.
        Clickable("BuildButton", target).AddComponent<BuildButtonScript>().targetObject = target;
        Clickable("CheckWinButton", target).AddComponent<CheckWinButtonScript>().targetObject = target;
        Clickable("BuildAgainButton", target).AddComponent<BuildAgainButtonScript>().targetObject = target;
        Clickable("RestartButton", target).AddComponent<RestartLevelButtonScript>().targetObject = target;
        levelButton = Obj("MenuLevelButton");
        levelButton.AddComponent<MenuLevelButtonScript>();
        foreach (var name in new[] { "Star1", "Star2", "Star3", "Trophy1", "Trophy2" })
            Obj(name, levelButton).SetActive(false);
        var levelName = Obj("LevelName", levelButton);
        levelName.AddComponent<LevelNameScript>();
        // Created in this order, they become children 0, 1 and 2 of LevelName.
        foreach (var name in new[] { "Hundreds", "Tens", "Ones" })
            Digit(name, levelName);
        Obj("LevelBox", levelButton);
        // Only roots are listed, because Engine.Prefab gathers their descendants; an object left
        // out would stay in the scene and be updated and found like any other.
        Engine.Prefab(targetCube, cube, guide, current, plane, grid, mainPlane, mainGrid, blueprint, star, target, levelButton);
    }

    static void MainScene()
    {
        MainCamera();
        var controller = Obj("GameController");
        controller.AddComponent<GameControllerScript>().Target = target;
        controller.AddComponent<AudioSource>();
        var mainMenu = Obj("MainMenu");
        mainMenu.AddComponent<MainMenu>();
        Clickable("StartButton").AddComponent<StartButtonScript>().mainMenu = mainMenu;
        Obj("Player").AddComponent<PlayerScript>();
    }

    static void Menu()
    {
        Obj("MenuPanel", Obj("Canvas")).AddComponent<MenuPanelScript>().MenuLevelButton = levelButton;
    }

    static void Tutorial()
    {
        var canvas = Obj("Canvas");
        canvas.AddComponent<TutorialCanvasScript>();
        for (int i = 1; i <= 3; i++)
            Obj("Page" + i, canvas).SetActive(i == 1);
        Obj("ChangeScene").AddComponent<ChangeScene>();
        MainCamera();
        var grid = Obj("Grid");
        grid.tag = "1";
        grid.AddComponent<TurnOnOff>();
        // Names append row then column: row 1, column 2 gives Cell12 under Grid at local position
        // (2, 1, 0), and a root Cube12 tagged "r112" at world position (2, 0, 1) with zero scale.
        for (int row = 0; row < 3; row++)
            for (int column = 0; column < 3; column++)
            {
                var cell = Solid("Cell" + row + column, new Material("cell"), grid);
                cell.AddComponent<Collider>();
                cell.transform.localPosition = new Vector3(column, row, 0);
                var cube = Solid("Cube" + row + column, new Material("cube"));
                cube.tag = "r1" + row + column;
                cube.transform.position = new Vector3(column, 0, row);
                cube.transform.localScale = Vector3.zero;
            }
    }

    static void Level()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        canvas.AddComponent<LevelCanvasScript>();
        foreach (var name in new[] { "TimerStart", "TimerBuild" })
        {
            var timer = Obj(name, canvas);
            foreach (var digit in new[] { "Minute0", "Minute1", "Second0", "Second1" })
                Digit(digit, timer);
        }
        foreach (var name in new[] { "BuildButton", "CheckButton", "MenuButton", "Menu" })
            Obj(name, canvas);
        var timesLooked = Obj("TimesLooked", canvas, typeof(RectTransform));
        Digit("Ones", timesLooked);
        Digit("Tens", timesLooked).SetActive(false);
        Obj("CheckWinButton", Obj("CheckWin", canvas));
        Obj("Continue", canvas).SetActive(false);
        Obj("GC0", canvas, typeof(RectTransform)).AddComponent<GC0Script>();
        Obj("GC1", canvas, typeof(RectTransform)).AddComponent<GC1Script>();
        Obj("GC2", canvas, typeof(RectTransform)).AddComponent<GC2Script>();
        var goal = Obj("Goal").AddComponent<EventHandler>();
        // "collide Goal Player" sends Goal's scripts a collision whose gameObject is this Player.
        goal.Player = Clickable("Player");
    }

    // An active object as GameObject.Find finds it, then "/child" by name or by index.
    static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        // GameObject.Find matches the first created active object of that name, at any depth.
        GameObject o = GameObject.Find(parts[0]);
        foreach (var part in parts.Skip(1).TakeWhile(p => o != null))
        {
            var children = o.transform.children;
            // A numeric part indexes children by position, inactive ones included, and an index
            // out of range gives null; any other part takes the first child of that name.
            o = int.TryParse(part, out int i) ? (i >= 0 && i < children.Count ? children[i].gameObject : null)
                : children.Select(c => c.gameObject).FirstOrDefault(c => c.name == part);
        }
        // This also rejects a first part that matched nothing, and a child that was reached but is
        // itself inactive.
        if (o == null || !o.activeInHierarchy)
            throw new ArgumentException("No active object " + path);
        return o;
    }

    public static void Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (a.FirstOrDefault())
            {
                case null:
                    break;
                case "click":
                    // A click is two frames with the pointer on the object: the first presses, so
                    // OnMouseDown reaches it, and the second releases; OnMouseOver goes to it in
                    // both. The pointer is then cleared, so later frames hit nothing.
                    Input.pointer = Find(a[1]);
                    Input.button = Input.down = true;
                    Engine.Frame();
                    Input.button = Input.down = false;
                    Input.up = true;
                    Engine.Frame();
                    Input.up = false;
                    Input.pointer = null;
                    break;
                case "drag":
                    // A drag is three frames with no pointer: press, one frame in which the mouse
                    // axes read DX and DY, then release; "drag 5 -2" makes GetAxis("Mouse X") 5
                    // for the middle frame only.
                    float dx = float.Parse(a[1]), dy = float.Parse(a[2]);
                    Input.button = Input.down = true;
                    Engine.Frame();
                    Input.down = false;
                    Input.mouseX = dx;
                    Input.mouseY = dy;
                    Engine.Frame();
                    Input.mouseX = Input.mouseY = 0;
                    Input.button = false;
                    Input.up = true;
                    Engine.Frame();
                    Input.up = false;
                    break;
                case "call":
                    // Each word after the method name must parse as an int: "call PATH M 3 4"
                    // sends M(3, 4) to the scripts that have a two-argument M.
                    var args = a.Skip(3).Select(n => (object)int.Parse(n)).ToArray();
                    if (!Engine.Send(Find(a[1]), a[2], args))
                        throw new ArgumentException("No method " + a[2] + " on " + a[1]);
                    Engine.Frame();
                    break;
                case "collide":
                    // Send's result is ignored, so a target without OnCollisionEnter2D does
                    // nothing.
                    Engine.Send(Find(a[1]), "OnCollisionEnter2D", new Collision2D { gameObject = Find(a[2]) });
                    Engine.Frame();
                    break;
                case "wait":
                    // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames,
                    // "wait 0.01" runs 1 (0.6 rounded), and zero or a negative value runs none.
                    for (int i = (int)Math.Round(float.Parse(a[1]) * Engine.framesPerSecond); i > 0; i--)
                        Engine.Frame();
                    break;
                case "show":
                    // Without a path every active root is printed; prefabs are not among them, as
                    // Engine.Prefab removed them.
                    var roots = a.Length > 1 ? new[] { Find(a[1]) } : Engine.objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray();
                    Console.WriteLine("Scene \"" + Engine.sceneName + "\"");
                    foreach (var o in roots)
                        Show(o, "");
                    break;
                default:
                    Console.WriteLine("Unknown command " + a[0] + " (click, drag, call, collide, wait, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine(e is ArgumentException ? e.Message : "Usage: click PATH | drag DX DY | call PATH METHOD [N] | collide PATH OTHER | wait SECONDS | show [PATH]");
        }
    }

    static void Show(GameObject o, string indent)
    {
        var t = o.transform;
        // sharedMaterial is read rather than material, so printing never gives a renderer its own
        // copy.
        var material = o.GetComponent<Renderer>()?.sharedMaterial;
        var image = o.GetComponent<Image>();
        // The tag appears only when one is set; a missing sprite prints nothing after "sprite=".
        Console.WriteLine(indent + o.name + (o.tag == "Untagged" ? "" : " #" + o.tag)
            + (material == null ? "" : " material=" + material.name + " " + material.color)
            + (image == null ? "" : " sprite=" + image.sprite?.name)
            + (o.GetComponent<AudioSource>()?.isPlaying == true ? " (playing)" : "")
            + " pos=" + t.position + " rot=" + t.eulerAngles + " scale=" + t.localScale);
        foreach (Transform c in t)
            if (c.gameObject.activeSelf)
                Show(c.gameObject, indent + "  ");
    }
}

// The example that plays the Unity player's part, and no more: it builds each scene's root objects on
// sceneLoaded (the scenes themselves are not written), runs frames, takes the player's input as typed
// commands and prints the screen as text. Commands: show, tap PATH, down PATH, up PATH, drag PATH DX DY,
// slide PATH V, wait S, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Host.Execute(line));
        }
        Application.Quit();
    }
}

public static class Host
{
    private static readonly CultureInfo ci = CultureInfo.InvariantCulture;
    private static readonly Dictionary<string, int> ArgCount = new Dictionary<string, int>
    {
        { "show", 0 }, { "tap", 1 }, { "down", 1 }, { "up", 1 }, { "drag", 3 }, { "slide", 2 }, { "wait", 1 }, { "quit", 0 },
    };

    /// <summary>Loads the first scene, "login", and runs its first frames.</summary>
    public static void Start()
    {
        Scenes.sceneLoaded -= BuildScene;
        Scenes.sceneLoaded += BuildScene;
        Scenes.LoadScene("login");
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Execute(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        if (!ArgCount.TryGetValue(w[0], out int n)) return "unknown command " + w[0] + "\n";
        if (w.Length != n + 1) return w[0] + " takes " + n + " argument(s)\n";
        float[] num = new float[w.Length];
        for (int i = w[0] == "wait" ? 1 : 2; i < w.Length; i++)
        {
            if (!float.TryParse(w[i], NumberStyles.Float, ci, out num[i])) return "not a number " + w[i] + "\n";
        }
        GameObject go = null;
        if (n > 0 && w[0] != "wait")
        {
            go = Find(w[1]);
            if (go == null) return "no object " + w[1] + "\n";
        }
        switch (w[0])
        {
            case "show": return Show();
            case "tap":
                Pointer<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e), Screen(go));
                Pointer<IPointerUpHandler>(go, (h, e) => h.OnPointerUp(e), Screen(go));
                Pointer<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e), Screen(go));
                break;
            case "down": Pointer<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e), Screen(go)); break;
            case "up": Pointer<IPointerUpHandler>(go, (h, e) => h.OnPointerUp(e), Screen(go)); break;
            case "drag": Pointer<IDragHandler>(go, (h, e) => h.OnDrag(e), Screen(go) + new Vector2(num[2], num[3])); break;
            case "slide":
                if (go.GetComponent<Slider>() == null) return "no Slider on " + w[1] + "\n";
                Pointer<Slider>(go, (h, e) => h.value = num[2], Screen(go));
                break;
            case "wait": Engine.Run(num[1]); return "";
            case "quit": Application.Quit(); return "";
        }
        Engine.Frame();
        return "";
    }

    /// <summary>The last active object, in hierarchy order, whose path ends with the given one; PATH#N picks the Nth (from 1).</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('#');
        List<GameObject> found = Engine.Objects.Where(go => go.activeInHierarchy
            && (Path(go) == parts[0] || Path(go).EndsWith("/" + parts[0]))).ToList();
        int n = found.Count;
        if (parts.Length > 1 && !int.TryParse(parts[1], NumberStyles.Integer, ci, out n)) return null;
        return n >= 1 && n <= found.Count ? found[n - 1] : null;
    }

    private static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    private static Vector2 Screen(GameObject go)
    {
        Vector3 p = go.transform.position;
        return new Vector2(p.x + UnityEngine.Screen.width / 2f, p.y + UnityEngine.Screen.height / 2f);
    }

    /// <summary>Sends a pointer event as the EventSystem would: to the first object up the hierarchy that handles it.</summary>
    private static void Pointer<T>(GameObject go, Action<T, PointerEventData> send, Vector2 position)
    {
        PointerEventData e = new PointerEventData(EventSystem.current) { position = position };
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] handlers = t.GetComponents<T>();
            if (handlers.Length == 0) continue;
            foreach (T h in handlers)
            {
                // As the EventSystem does, a handler's exception is logged and the game goes on.
                try { send(h, e); }
                catch (Exception x) { Debug.LogError(x.GetType().Name + ": " + x.Message + "\n" + x.StackTrace); }
            }
            return;
        }
    }

    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene " + Scenes.GetActiveScene().name + "\n");
        foreach (GameObject go in Engine.Objects)
        {
            if (go.transform.parent == null && go.activeInHierarchy) Show(sb, go.transform, 0, false);
        }
        return sb.ToString();
    }

    private static void Show(StringBuilder sb, Transform t, int depth, bool inCanvas)
    {
        inCanvas |= t.GetComponent<Canvas>() != null;
        sb.Append(' ', depth * 2).Append(t.gameObject.name);
        if (!inCanvas) sb.Append(string.Format(ci, " ({0:0.00}, {1:0.00})", t.position.x, t.position.y));
        Animator ani = t.GetComponent<Animator>();
        if (ani != null && ani.CurrentState != null) sb.Append(" anim=" + ani.CurrentState);
        Text text = t.GetComponent<Text>();
        if (text != null) sb.Append(" \"" + text.text + "\"");
        Image image = t.GetComponent<Image>();
        if (image != null) sb.Append(string.Format(ci, " fill={0:0.00}", image.fillAmount));
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) sb.Append(string.Format(ci, " value={0:0.00}", slider.value));
        Toggle toggle = t.GetComponent<Toggle>();
        if (toggle != null) sb.Append(" isOn=" + toggle.isOn);
        sb.Append('\n');
        foreach (Transform c in Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList())
        {
            if (c.gameObject.activeSelf) Show(sb, c, depth + 1, inCanvas);
        }
    }

    /// <summary>The root objects the code expects each scene to hold.</summary>
    private static void BuildScene(Scene scene, LoadSceneMode mode)
    {
        bool level = scene.name != "login" && scene.name != "loading" && scene.name != "wait";
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        // A level's camera sits low enough that mid-screen, where the bosses' thunder strikes, lies over a standing player.
        cam.transform.position = new Vector3(0, level ? -1 : 0, -10);
        cam.AddComponent<Camera>();
        if (scene.name == "loading")
        {
            GameObject canvas = Object("LoadingCanvas", null, Vector2.zero);
            canvas.AddComponent<Canvas>();
            GameObject ui = Object("LoadingUI", canvas, Vector2.zero);
            Object("Text", ui, new Vector2(0, -300)).AddComponent<Text>();
            GameObject content = Object("content", ui, new Vector2(0, -400));
            content.AddComponent<Slider>();
            Object("Text", content, Vector2.zero).AddComponent<Text>();
            ui.AddComponent<LoadingUI>();
            return;
        }
        Object("Canvas", null, Vector2.zero).AddComponent<Canvas>();
        Object("DynamicCanvas", null, Vector2.zero).AddComponent<Canvas>().sortingOrder = 100;
        if (scene.name == "login")
        {
            new GameObject("GameLoop").AddComponent<GameLoop>();
            return;
        }
        float wall = level ? 9 : 16;
        CameraController follow = cam.AddComponent<CameraController>();
        follow.Min_X = level ? 0 : 7 - wall;
        follow.Max_X = -follow.Min_X;
        Solid("ground", "ground", 8, new Vector2(0, -5), new Vector2(4 * wall, 2));
        Solid("wallLeft", "wall", 12, new Vector2(-wall - 1, 0), new Vector2(2, 30));
        Solid("wallRight", "wall", 12, new Vector2(wall + 1, 0), new Vector2(2, 30));
        if (level)
        {
            // NiutTou's level alone holds the trap, which NiuTouRen's death moves, and the spikes.
            if (scene.name != "level7") return;
            GameObject trap = Solid("trap", "trap", 16, new Vector2(-6, 0), new Vector2(3, 0.5f));
            trap.AddComponent<SpriteRenderer>();
            Platform_Move move = trap.AddComponent<Platform_Move>();
            move.dir = new Vector3(1, 0, 0);
            move.Attack = 5;
            // Spikes set into the floor, top flush with the ground: touching them hurts, and nothing comes to rest on them
            // above the ground (a boss's ground probe sees only the ground layer). They sit further from the wall than the
            // player is wide, so a hit that knocks him off their centre leaves him room to walk off.
            GameObject spikes = Solid("spikes", "Untagged", 0, new Vector2(6.5f, -4.25f), new Vector2(1, 0.5f));
            spikes.AddComponent<SpriteRenderer>();
            spikes.AddComponent<PlatForm_Die>().Attack = 5;
            return;
        }
        // The hub's NPCs, as prefab instances placed in the scene with their npc Id.
        string[] screens = { "ShopUI", "PlayerProUI", "BagUI", "SelectLevelUI", "SelectChallengeUI" };
        float[] xs = { -13, -10, -1, 2, 5, 9, 13 };
        int i = 0;
        foreach (Dictionary<string, string> row in new GameConfigData(Resources.Load<TextAsset>("Data/npc").text, "npc.txt").getLines())
        {
            GameObject npc;
            if (screens.Contains(row["UIName"]))
            {
                npc = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Model/npc"));
                npc.GetComponent<Npc>().Id = row["Id"];
            }
            else if (row["Id"] == "20006" || row["Id"] == "20007")
            {
                npc = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(row["Id"] == "20006" ? "Model/DeathMerchant" : "Model/WuYa"));
            }
            else continue;
            Vector3 p = npc.transform.position;
            npc.transform.position = new Vector3(xs[i++], p.y, p.z);
        }
    }

    private static GameObject Object(string name, GameObject parent, Vector2 pos)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = pos;
        return go;
    }

    private static GameObject Solid(string name, string tag, int layer, Vector2 pos, Vector2 size)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.position = pos;
        go.AddComponent<BoxCollider2D>().size = size;
        return go;
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using HotFix_Project;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The Unity player's part: the launch scene's objects, the player loop, and the phone's screen and touch.
public class GameHost
{
    public GameLaunch Launch;
    public GameObject Canvas;
    public TextWriter Output;

    public GameHost(TextWriter output = null)
    {
        Output = output ?? Console.Out;
    }

    public static string FindAssetsFolder()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null)
        {
            string assets = Path.Combine(dir.FullName, "Assets");
            if (Directory.Exists(assets) && Directory.Exists(Path.Combine(dir.FullName, "src")))
            {
                return assets;
            }
            dir = dir.Parent;
        }
        return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
    }

    // Builds the launch scene; the game starts (GameLaunch.Start -> Main.Init) on the first frame.
    public void Start(string saveFolder = null, bool isDebug = false)
    {
        AssetBundle.UnloadAllAssetBundles(true);
        EngineLoop.Reset();
        ForgetInstances();
        AssetBundle.AssetsFolder = FindAssetsFolder();
        PlayerPrefs.Folder = saveFolder ?? Path.Combine(Directory.GetCurrentDirectory(), "save");

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();

        GameObject uiCamera = new GameObject("UI_Camera");
        uiCamera.AddComponent<Camera>();

        Canvas = new GameObject("Canvas");
        RectTransform canvasRect = Canvas.AddComponent<RectTransform>();
        canvasRect.sizeDelta = new Vector2(Screen.width, Screen.height);
        Canvas.AddComponent<Canvas>();
        Canvas.AddComponent<GraphicRaycaster>();

        GameObject eventSystem = new GameObject("EventSystem");
        eventSystem.AddComponent<EventSystem>();

        // the launch scene's own loading screen (the same prefab as the GUI one)
        AssetBundle launchBundle = AssetBundle.LoadFromFile("launch");
        GameObject loadingGo = UnityEngine.Object.Instantiate(launchBundle.LoadAsset<GameObject>("GUI/Loading.prefab"), Canvas.transform);
        loadingGo.name = "Loading";
        launchBundle.Unload(false);

        GameObject launchGo = new GameObject("GameLaunch");
        launchGo.AddComponent<LanProxy>();
        Launch = launchGo.AddComponent<GameLaunch>();
        Launch.isDebug = isDebug;
        Launch.loadingUI = loadingGo.AddComponent<LoadingUI>();
        EngineLoop.Step();
    }

    // A new start is a new process: the game's singletons (a static field of its own class) begin empty again.
    private static void ForgetInstances()
    {
        foreach (Type type in typeof(GameLaunch).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType == type && !field.IsInitOnly && !field.IsLiteral)
                {
                    field.SetValue(null, null);
                }
            }
        }
    }

    public void Wait(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    // The first screen is up: the loading screen is gone and the home screen is made (shown, or hidden under the start guide).
    public bool IsHomeUp()
    {
        return UIMgr.Instance != null && UIMgr.Instance.homeUI != null && Launch.loadingUI == null
            && FindUI("Loading") == null;
    }

    public bool RunUntilHome(float maxSeconds = 120f)
    {
        float start = Time.time;
        while (!IsHomeUp())
        {
            if (Time.time - start > maxSeconds)
            {
                return false;
            }
            EngineLoop.Step();
        }
        return true;
    }

    // The live Canvas: the launch scene's, and after a scene load the loaded scene's, found as the game finds it.
    private Transform CanvasTransform()
    {
        if (!Canvas)
        {
            Canvas = GameObject.Find("Canvas");
        }
        return Canvas.transform;
    }

    // The active UI object at PATH under the Canvas (its own children only: nothing is made by looking).
    public GameObject FindUI(string path)
    {
        Transform t = CanvasTransform();
        foreach (string step in path.Split('/'))
        {
            // NAME#N: the Nth (from 0) active child of that name, for the copies of a list item
            string[] parts = step.Split('#');
            string part = parts[0];
            int skip = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            Transform next = null;
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child != null && child.name == part && child.gameObject.activeInHierarchy && skip-- == 0)
                {
                    next = child;
                    break;
                }
            }
            if (next == null)
            {
                return null;
            }
            t = next;
        }
        return t.gameObject;
    }

    public bool Click(string path)
    {
        return Press(path, 0f, true);
    }

    // A finger held down on the UI object at PATH while the game runs SECONDS, then lifted there.
    public bool Hold(string path, float seconds)
    {
        return Press(path, seconds, false);
    }

    private bool Press(string path, float seconds, bool click)
    {
        GameObject go = FindUI(path);
        if (go == null)
        {
            Output.WriteLine("no active UI object at " + path);
            return false;
        }
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(go))
        {
            Deliver(() => h.OnPointerDown(eventData));
        }
        if (seconds > 0)
        {
            Wait(seconds);
        }
        foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(go))
        {
            Deliver(() => h.OnPointerUp(eventData));
        }
        if (click)
        {
            foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(go))
            {
                Deliver(() => h.OnPointerClick(eventData));
            }
        }
        return true;
    }

    // As the EventSystem does, an exception in a handler is logged and the app goes on.
    private static void Deliver(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    // As the EventSystem does: the handlers of the nearest object, from the target up, that has an enabled one.
    private static List<T> Handlers<T>(GameObject go) where T : class
    {
        List<T> list = new List<T>();
        Transform t = go.transform;
        while (t != null && list.Count == 0)
        {
            foreach (Component c in t.gameObject.GetComponents<Component>())
            {
                T h = c as T;
                if (h == null)
                {
                    continue;
                }
                Behaviour b = c as Behaviour;
                if (b != null && !b.isActiveAndEnabled)
                {
                    continue;
                }
                list.Add(h);
            }
            t = t.parent;
        }
        return list;
    }

    // The component T of the active UI object at PATH; null, said on the output, when there is none.
    private T Control<T>(string path) where T : Component
    {
        GameObject go = FindUI(path);
        T control = go != null ? Get<T>(go) : null;
        if (control == null)
        {
            Output.WriteLine("no active " + typeof(T).Name + " at " + path);
        }
        return control;
    }

    public bool Type(string path, string text)
    {
        InputField input = Control<InputField>(path);
        if (input == null)
        {
            return false;
        }
        Deliver(() => input.text = text);
        Deliver(() => input.onEndEdit.Invoke(text));
        return true;
    }

    public bool Choose(string path, int n)
    {
        Dropdown dropdown = Control<Dropdown>(path);
        if (dropdown == null)
        {
            return false;
        }
        Deliver(() => dropdown.value = n);
        return true;
    }

    public bool Slide(string path, float value)
    {
        Slider slider = Control<Slider>(path);
        if (slider == null)
        {
            return false;
        }
        Deliver(() => slider.value = value);
        return true;
    }

    // As a finger on the phone: of the scene's objects of that name (shown or hidden), the one with a collider; a name the scene doesn't hold is a blank placeholder.
    public void Tap(string name)
    {
        GameObject target = null;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
        {
            if (t.name == name && (target == null || Get<Collider>(target) == null && Get<Collider>(t.gameObject) != null))
            {
                target = t.gameObject;
            }
        }
        Input.Tap(target != null ? target : GameObject.Find(name));
        EngineLoop.Step();
        EngineLoop.Step();
    }

    // The screen: each active UI object's path under the Canvas, with its Text.
    public List<string> ScreenLines()
    {
        List<string> lines = new List<string>();
        AddLines(CanvasTransform(), "", lines);
        return lines;
    }

    private static void AddLines(Transform t, string path, List<string> lines)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (child == null || !child.gameObject.activeSelf)
            {
                continue;
            }
            int n;
            seen.TryGetValue(child.name, out n);
            seen[child.name] = n + 1;
            string childPath = path + child.name + (n > 0 ? "#" + n : "");
            Text text = Get<Text>(child.gameObject);
            lines.Add(text != null ? childPath + ": " + text.text : childPath);
            AddLines(child, childPath + "/", lines);
        }
    }

    // The component T that the object has (GetComponent would add a missing one to an asset-made object).
    private static T Get<T>(GameObject go) where T : Component
    {
        T[] list = go.GetComponents<T>();
        return list.Length > 0 ? list[0] : null;
    }

    public void Show()
    {
        foreach (string line in ScreenLines())
        {
            Output.WriteLine(line);
        }
    }

    // The app goes to the background (true) or comes back (false): the engine's application-pause life cycle.
    public void Pause(bool paused)
    {
        EngineLoop.Pause(paused);
    }

    // The app is closed: the engine's application-quit life cycle (ILRuntimeWrapper saves as the pause does), then the scene goes.
    public void Quit()
    {
        Application.Quit();
        EngineLoop.Reset();
    }

    // One command line; false after quit.
    public bool Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        string[] parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
            {
                float seconds;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Output.WriteLine("usage: wait SECONDS");
                    break;
                }
                Wait(seconds);
                break;
            }
            case "click":
                Click(arg);
                break;
            case "type":
            {
                // the path is the shortest start of the line that names an object (a path may hold spaces)
                int space = arg.IndexOf(' ');
                while (space >= 0 && FindUI(arg.Substring(0, space)) == null)
                {
                    space = arg.IndexOf(' ', space + 1);
                }
                Type(space < 0 ? arg : arg.Substring(0, space), space < 0 ? "" : arg.Substring(space + 1));
                break;
            }
            case "choose":
            {
                int space = arg.LastIndexOf(' ');
                int n;
                if (space < 0 || !int.TryParse(arg.Substring(space + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                {
                    Output.WriteLine("usage: choose PATH N");
                    break;
                }
                Choose(arg.Substring(0, space), n);
                break;
            }
            case "hold":
            case "slide":
            {
                int space = arg.LastIndexOf(' ');
                float value;
                if (space < 0 || !float.TryParse(arg.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    Output.WriteLine("usage: " + parts[0] + (parts[0] == "hold" ? " PATH SECONDS" : " PATH VALUE"));
                    break;
                }
                if (parts[0] == "hold")
                {
                    Hold(arg.Substring(0, space), value);
                }
                else
                {
                    Slide(arg.Substring(0, space), value);
                }
                break;
            }
            case "tap":
                Tap(arg);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Quit();
                return false;
            default:
                Output.WriteLine("unknown command: " + parts[0] + " (wait SECONDS, click PATH, hold PATH SECONDS, type PATH TEXT, choose PATH N, slide PATH VALUE, tap NAME, show, quit)");
                break;
        }
        return true;
    }
}

// Stand-in for the Unity player (the host): it makes each level's root objects (scenes are not
// written, so this is the host's part), runs frames and carries out a player's commands. It
// reports each screen (an object made from a prefab under Prefabs/UI/) as it opens or closes.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Host
{
    private readonly HashSet<GameObject> m_screens = new HashSet<GameObject>();
    private readonly Action<string> m_print;
    private GameObject m_tapped;

    public Host(Action<string> print)
    {
        m_print = print;
    }

    /// <summary>Loads scene 0 and runs its first frame.</summary>
    public void Start()
    {
        EngineLoop.levelBuilder = BuildLevel;
        EngineLoop.frameEnded += ReportScreens;
        EngineLoop.LoadLevelNow(0);
        EngineLoop.Frame();
    }

    /// <summary>The root objects of a level, holding the game's own components.</summary>
    public static void BuildLevel(int index)
    {
        if (index == 0)
        {
            GameObject root = new GameObject("UI Root");
            root.AddComponent<AudioSource>();
            root.AddComponent<AudioSource>();
            root.AddComponent<AudioSource>();
            root.AddComponent<TPAudioManager>();
            root.AddComponent<UmengManager>();
            GameObject anchor = new GameObject("Anchor");
            anchor.transform.parent = root.transform;
            new GameObject("Texture").transform.parent = anchor.transform;
            new GameObject("Camera").AddComponent<Camera>().transform.parent = root.transform;
            root.AddComponent<TPUIManager>();
            return;
        }
        GameObject camera = new GameObject("FightCamera");
        camera.tag = "FightCamera";
        camera.AddComponent<Camera>().orthographicSize = Screen.height / 2f;
        camera.AddComponent<TPMoveCamera>();
        GameObject bg = new GameObject("BG");
        bg.tag = "BG";
        bg.AddComponent<Renderer>();
        bg.AddComponent<ScrollUV>();
        bg.AddComponent<TPMoveBG>();
        new GameObject("Bullet");
        new GameObject("Create");
        new GameObject("Effect");
        GameObject manager = new GameObject("TPRootManager");
        Library(manager, "BulletLibrary", 30, "Bullet/PlayerBullet", "Bullet/EnemyBullet");
        // The boss levels (9 to 12) bring one boss: a multi-part one on odd levels, a single-body one on even.
        // A classic level (1 to 8) ends with the same boss after its enemies; the tutorial (13) has none.
        bool boss = index >= 9 && index <= 12;
        string bossPath = "Plane/Boss/Boss" + (2 - index % 2);
        string enemy = boss ? bossPath : "Plane/Enemy/Enemy1";
        Library(manager, "CreateLibrary", boss ? 1 : 8, enemy);
        Library(manager, "PropLibrary", 5, "Item/gold", "Item/Text");
        Library(manager, "EffectLibrary", 5, "Effect/Explode");
        manager.AddComponent<TPRootManager>();
        // The player's manager rides with the camera, so the plane keeps its place on screen.
        GameObject player = new GameObject("TPPlayerManager");
        player.transform.parent = camera.transform;
        player.AddComponent<TPPlayerManager>();
        // One enemy a second for a minute, in three lanes just above the screen; or the boss, on screen.
        int count = boss ? 1 : index < 9 ? 61 : 60;
        TPEnemyCreate create = new GameObject("EnemyCreate").AddComponent<TPEnemyCreate>();
        create.m_prefabs = new GameObject[count];
        create.m_positions = new Vector3[count];
        create.m_times = new float[count];
        for (int i = 0; i < count; i++)
        {
            bool last = boss || i == 60;
            create.m_prefabs[i] = Prefab(last ? bossPath : enemy);
            create.m_positions[i] = last ? new Vector3(0, 250, 0) : new Vector3((i % 3 - 1) * 150, 520, 0);
            create.m_times[i] = 1 + i + (last && !boss ? 2 : 0);
        }
        if (index == 13)
            Guide(camera.GetComponent<TPMoveCamera>());
    }

    /// <summary>The tutorial level's guide: its camera holds the panels, shown only while it is on.
    /// The camera reaches the last step (4500) in about two minutes.</summary>
    private static void Guide(TPMoveCamera fightCamera)
    {
        fightCamera.m_cameraSpeed = 40;
        GameObject go = new GameObject("NewbieGuide");
        TPNewbieGuide guide = go.AddComponent<TPNewbieGuide>();
        guide.m_camera = Child(go, "Camera", false);
        guide.m_root = Child(guide.m_camera, "root", true);
        guide.m_screen = Child(guide.m_camera, "screen", false);
        guide.m_boomShow = Child(guide.m_camera, "boomShow", false);
        guide.m_boomShow.AddComponent<BoxCollider>();
        guide.m_f1 = Child(guide.m_root, "f1", false);
        guide.m_btnF1 = Child(guide.m_f1, "btnF1", true);
        guide.m_btnF1.AddComponent<BoxCollider>();
        guide.m_g = new List<GameObject>();
        for (int i = 0; i < 5; i++)
            guide.m_g.Add(Child(guide.m_root, "g" + i, false));
    }

    private static GameObject Child(GameObject parent, string name, bool active)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    private static GameObject Prefab(string path)
    {
        return (GameObject)Resources.Load("Prefabs/" + path);
    }

    /// <summary>A library child of TPRootManager: the prefabs it preloads, each so many times.</summary>
    private static void Library(GameObject manager, string name, int count, params string[] paths)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = manager.transform;
        TPLibrary library = go.AddComponent<TPLibrary>();
        library.m_prefab = Array.ConvertAll(paths, Prefab);
        library.m_prefabNum = Array.ConvertAll(paths, p => count);
    }

    private void ReportScreens()
    {
        HashSet<GameObject> now = new HashSet<GameObject>();
        foreach (GameObject go in EngineLoop.SceneObjects())
        {
            if (go.m_prefabPath != null && go.m_prefabPath.StartsWith("Prefabs/UI/") && go.activeInHierarchy)
                now.Add(go);
        }
        foreach (GameObject go in m_screens)
        {
            if (!now.Contains(go))
                m_print("[screen closed] " + ScreenName(go));
        }
        foreach (GameObject go in now)
        {
            if (!m_screens.Contains(go))
                m_print("[screen opened] " + ScreenName(go));
        }
        m_screens.Clear();
        m_screens.UnionWith(now);
    }

    private static string ScreenName(GameObject go)
    {
        return go.m_prefabPath.Substring(go.m_prefabPath.LastIndexOf('/') + 1);
    }

    /// <summary>The active object at a path from a root ("UI Root/mainUI/RightBtn") or with a name.</summary>
    public static GameObject FindActive(string path)
    {
        if (path.Contains("/"))
            return GameObject.Find(path);
        foreach (GameObject go in EngineLoop.SceneObjects())
        {
            if (go.name == path && go.activeInHierarchy)
                return go;
        }
        return null;
    }

    /// <summary>Carries out one command; false once the program should end.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "tap":
                Tap(arg);
                EngineLoop.Frame();
                break;
            case "type":
                // Typing goes to the last tapped input, into its label, as NGUI's selected input.
                UILabel label = m_tapped == null ? null : m_tapped.GetComponentInChildren<UILabel>();
                if (label == null)
                    m_print("nothing to type into");
                else
                    label.text = arg;
                EngineLoop.Frame();
                break;
            case "touch":
                string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Input.Touch(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                EngineLoop.Frame();
                break;
            case "release":
                Input.Release();
                EngineLoop.Frame();
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                Input.PressKey(key);
                if (key == KeyCode.Home)
                    EngineLoop.Broadcast("OnApplicationPause", true);
                EngineLoop.Frame();
                if (key == KeyCode.Home)
                    EngineLoop.Broadcast("OnApplicationPause", false);
                break;
            case "wait":
                EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "look":
                Look(arg);
                break;
            case "prefs":
                m_print(PlayerPrefs.ToJson().TrimEnd());
                break;
            case "quit":
                Quit();
                return false;
            default:
                m_print("unknown command: " + words[0]);
                break;
        }
        if (Application.quitRequested)
        {
            Quit();
            return false;
        }
        return true;
    }

    /// <summary>A tap as NGUI delivers it: only to an active object whose collider is on.</summary>
    private void Tap(string path)
    {
        GameObject go = FindActive(path);
        Collider collider = go == null ? null : go.GetComponent<Collider>();
        if (collider == null || !collider.enabled)
        {
            m_print("nothing to tap at " + path);
            return;
        }
        m_tapped = go;
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Prints the active objects under a path (every open screen when none is given), each
    /// with its label's text, its sprite's name or its slider's value.</summary>
    private void Look(string path)
    {
        if (path.Length > 0)
        {
            GameObject go = FindActive(path);
            if (go == null)
                m_print("nothing at " + path);
            else
                Look(go.transform, 0);
            return;
        }
        foreach (GameObject go in m_screens)
            Look(go.transform, 0);
    }

    private void Look(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf)
            return;
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        tk2dTextMesh mesh = t.GetComponent<tk2dTextMesh>();
        UISlider slider = t.GetComponent<UISlider>();
        string shown = label != null ? " \"" + label.text + "\"" : sprite != null ? " [" + sprite.spriteName + "]" : mesh != null ? " \"" + mesh.text + "\"" : slider != null ? " " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
        // Outside the UI, where objects move, each shows its place.
        if (t.root.GetComponent<TPUIManager>() == null)
            shown += " at " + t.localPosition;
        m_print(new string(' ', depth * 2) + t.name + shown);
        for (int i = 0; i < t.childCount; i++)
            Look(t.GetChild(i), depth + 1);
    }

    public void Quit()
    {
        EngineLoop.Broadcast("OnApplicationQuit");
        PlayerPrefs.Save();
    }
}

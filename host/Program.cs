// The start: does Unity's part and no more. It makes the objects of the first scene that the game's code
// finds by name, runs the frame loop at 60 frames a second of game time, and reads typed commands from
// standard input (or a file given as the argument) as a player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public static int Main(string[] args)
    {
        Debug.Output = Console.Out;
        BuildScene();
        Engine.Step(0.1f);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Application.isQuitting && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("host: " + e.Message); }
        }
        if (!Application.isQuitting) Application.Quit();
        return 0;
    }

    const int UILayer = 5;

    /// <summary>The first scene: the camera with the game's start-up scripts, "UI Root" with the UI camera and
    /// the loading form, and "MainObject" where rooms are drawn.</summary>
    public static void BuildScene()
    {
        GameObject cam = Placeholders.Create("Main Camera", typeof(Camera), typeof(Main), typeof(Pause), typeof(MapScale),
            typeof(CameraFollow), typeof(CameraData), typeof(StoreManager), typeof(TapjoyAd));
        cam.tag = "MainCamera";
        cam.GetComponent<Camera>().cullingMask = ~(1 << UILayer);
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject root = Placeholders.Create("UI Root");
        GameObject ui = Placeholders.Create("Camera", typeof(Camera), typeof(UICamera));
        ui.transform.parent = root.transform;
        root.layer = ui.layer = UILayer;
        cam.GetComponent<Main>().uicamera = ui.GetComponent<Camera>();
        GameObject loading = Placeholders.Create("LoadingForm", typeof(LoadingForm));
        loading.transform.parent = root.transform;
        GameObject main = Placeholders.Create("MainObject", typeof(SceneDraw));
        foreach (string child in new[] { "BG", "GameObject" }) main.transform.Find(child);
    }

    /// <summary>One typed command; each ends with one frame, as a player's input is seen on the next frame.</summary>
    public static void Execute(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "click": Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null); break;
            case "slide": Slide(w[1], Float(w[2]), w[3]); break;
            case "wait": Engine.Step(Float(w[1])); return;
            case "show": Console.Write(Show()); return;
            case "room": Console.Write(Room()); return;
            case "prefs": foreach (KeyValuePair<string, object> kv in PlayerPrefs.All()) Console.WriteLine(kv.Key + " = " + kv.Value); return;
            case "key":
                KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                Input.SetKey(k, true); Engine.Step(0); Input.SetKey(k, false);
                break;
            case "touch":
                Vector2 p = new Vector2(Float(w[1]), Float(w[2]));
                Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began, tapCount = 1 });
                Engine.Step(0);
                Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended, tapCount = 1 });
                break;
            case "joystick":
                EasyJoystick stick = null;
                foreach (EasyJoystick j in UnityEngine.Object.FindObjectsOfType<EasyJoystick>()) if (j.name == "New joystick") stick = j;
                if (stick == null) throw new InvalidOperationException("no joystick on the screen");
                stick.SetAxis(new Vector2(Float(w[1]), Float(w[2])));
                Engine.Step(Float(w[3]));
                stick.Release();
                break;
            case "pinch": EasyTouch.Pinch(60, w[1] == "in"); break;
            case "drag":
                // a finger drags the object by dx, dy (its parent's units) over the time given, then lets go
                Transform dragged = Find(w[1]).transform;
                Vector3 by = new Vector3(Float(w[2]), Float(w[3])) * (Engine.FrameTime / Float(w[4]));
                for (float t = 0; t < Float(w[4]); t += Engine.FrameTime) { dragged.localPosition += by; Engine.Step(0); }
                dragged.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
                break;
            case "type":
                if (!TouchScreenKeyboard.Type(line.Substring(5))) throw new InvalidOperationException("no keyboard is open");
                break;
            case "quit": Application.Quit(); return;
            default: Console.WriteLine("host: unknown command " + w[0]); return;
        }
        Engine.Step(0);
    }

    static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An active object by name or path; a form loaded as a prefab also answers to its plain name.</summary>
    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
    }

    /// <summary>An NGUI button press: the message goes to the object by name, with the argument converted to the
    /// type that the receiving method takes.</summary>
    public static void Click(string target, string message, string arg)
    {
        GameObject go = Find(target);
        if (go == null) throw new ArgumentException("no active object " + target);
        object value = null;
        if (arg != null)
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == message && m.GetParameters().Length == 1 && value == null)
                    {
                        Type t = m.GetParameters()[0].ParameterType;
                        value = t.IsEnum ? Enum.Parse(t, arg) : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
                    }
        go.SendMessage(message, value);
    }

    /// <summary>Drags an NGUI slider to a value (0 to 1): the slider at the path (form/child/...) takes it and, as
    /// its change notification does, the message goes to the form that holds it.</summary>
    public static void Slide(string path, float value, string message)
    {
        string[] parts = path.Split('/');
        GameObject form = Find(parts[0]);
        if (form == null) throw new ArgumentException("no active object " + parts[0]);
        Transform t = form.transform;
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            Transform next = null;
            foreach (Transform c in t) if (c.name == parts[i]) next = c;
            t = next;
        }
        UISlider[] sliders = t == null ? new UISlider[0] : t.GetComponents<UISlider>();
        if (sliders.Length == 0) throw new ArgumentException("no slider " + path);
        sliders[0].value = value;
        form.SendMessage(message);
    }

    /// <summary>The room in play, as the game computed it: the role's position and heading, the camera, and the
    /// objects made in the room while it is played (thrown items, NPC copies).</summary>
    public static string Room()
    {
        StringWriter o = new StringWriter();
        o.WriteLine("room " + Global.SceneMgr.SceneNameNow + ": role at " + F(Global.CRole.PlayerPosX) + ", " + F(Global.CRole.PlayerPosY) +
            " heading " + F(Global.CRole.PlayerDirection.x) + ", " + F(Global.CRole.PlayerDirection.y));
        Camera cam = Camera.main;
        o.WriteLine("camera at " + F(cam.transform.position.x) + ", " + F(cam.transform.position.y) + " size " + F(cam.orthographicSize));
        foreach (GameObject go in Global.NpcMgr.AddObjectForScene)
            if (go != null && go.activeInHierarchy)
                o.WriteLine("  " + go.name.Replace("(Clone)", "") + " [" + go.tag + "] at " + F(go.transform.position.x) + ", " + F(go.transform.position.y));
        return o.ToString();
    }
    static string F(float v) { return v.ToString("0.00", CultureInfo.InvariantCulture); }

    /// <summary>The screen: each active form under "UI Root" with its labels' text and its sprites' names.</summary>
    public static string Show()
    {
        StringWriter o = new StringWriter();
        GameObject root = GameObject.Find("UI Root");
        foreach (Transform form in root.transform)
        {
            if (!form.gameObject.activeInHierarchy || form.GetComponents<Camera>().Length > 0) continue;
            o.WriteLine("[" + form.name.Replace("(Clone)", "") + "]");
            Widgets(form, "", o);
        }
        return o.ToString();
    }
    /// <summary>A widget's tint, when it is not plain white (e.g. a greyed-out icon).</summary>
    static string Tint(Color c)
    {
        Color32 t = c;
        return t.r == 255 && t.g == 255 && t.b == 255 ? "" : " (tint " + t.r + "," + t.g + "," + t.b + ")";
    }
    static void Widgets(Transform t, string path, StringWriter o)
    {
        foreach (Transform c in t)
        {
            if (!c.gameObject.activeSelf) continue;
            string p = path + c.name;
            // GetComponents: a lookup that does not make the component on a placeholder
            UILabel label = c.GetComponents<UILabel>().Length > 0 ? c.GetComponents<UILabel>()[0] : null;
            UISprite sprite = c.GetComponents<UISprite>().Length > 0 ? c.GetComponents<UISprite>()[0] : null;
            if (label != null && !string.IsNullOrEmpty(label.text)) o.WriteLine("  " + p + ": \"" + label.text.Replace("\n", "\\n") + "\"");
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) o.WriteLine("  " + p + ": <" + sprite.spriteName + ">" + Tint(sprite.color));
            UITexture texture = c.GetComponents<UITexture>().Length > 0 ? c.GetComponents<UITexture>()[0] : null;
            if (texture != null) o.WriteLine("  " + p + ": {" + (texture.mainTexture != null ? texture.mainTexture.name : texture.material != null && texture.material.mainTexture != null ? texture.material.mainTexture.name : "") + "}");
            UISlider slider = c.GetComponents<UISlider>().Length > 0 ? c.GetComponents<UISlider>()[0] : null;
            if (slider != null) o.WriteLine("  " + p + ": [" + slider.value.ToString("0.00", CultureInfo.InvariantCulture) + "]");
            Widgets(c, p + "/", o);
        }
    }
}

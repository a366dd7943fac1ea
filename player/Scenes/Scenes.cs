using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the Unity editor would have saved them: the named objects
/// the scripts look up, their components, the fields the inspector sets, and blank placeholder
/// art and clips (a clip has a name and a length). Registered by index, as in the build settings.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("loading", Loading);
        Engine.RegisterScene("range", Range);
        Engine.RegisterScene("sig556", Sig556);
        Engine.RegisterScene("m40", M40);
        Engine.RegisterScene("thompson", Thompson);
        Engine.RegisterScene("xm8", Xm8);
        Engine.RegisterScene("p238", P238);
        Engine.RegisterScene("p226", P226);
        Engine.RegisterScene("kriss", Kriss);
        Engine.RegisterScene("g36c", G36c);
        Engine.RegisterScene("flintlock", Flintlock);
        Engine.RegisterScene("m203", M203);
        Engine.RegisterScene("vulcan", Vulcan);
    }

    // ---- building blocks ----

    /// <summary>A plain object, under parent when one is given, at a local position.</summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>A UI object (with a RectTransform).</summary>
    static GameObject UI(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = UI(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static AudioClip Sound(string name, float length = 0.3f) => new AudioClip(name, length);

    /// <summary>An Animation holding the named clips; "name:seconds" gives a clip's length (0.5 s otherwise).</summary>
    static Animation Clips(GameObject go, params string[] clips)
    {
        var a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (var c in clips)
        {
            var p = c.Split(':');
            a.AddClip(new AnimationClip(p[0], p.Length > 1 ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 0.5f), p[0]);
        }
        return a;
    }

    /// <summary>A collider that the pointer can touch, w by h units.</summary>
    static GameObject Touch(GameObject go, float w = 1f, float h = 1f)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    static Camera MainCamera(float size = 5f, float x = 0, float y = 0)
    {
        var go = Obj("Main Camera", null, x, y);
        go.tag = "MainCamera";
        go.transform.position = new Vector3(x, y, -10);
        var cam = go.AddComponent<Camera>();
        cam.orthographicSize = size;
        return cam;
    }

    static T[] Many<T>(int n, Func<int, T> make) => Enumerable.Range(0, n).Select(make).ToArray();

    // ---- 0: loading ----
    static void Loading()
    {
        var prefab = Engine.Prefab(Obj("GameModeSelection"));
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<GameModeSelection>().aclip = Sound("NextButton");
        Obj("LevelAsyncLoading").AddComponent<LevelAsyncLoading>().GameModeSelectionObject = prefab;
    }
}

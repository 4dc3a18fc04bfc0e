using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes a scene's objects by their paths, as a scene file holds them. Every object the scripts tap
/// gets a BoxCollider at a place of its own on a grid of the screen.
/// </summary>
static class Builder
{
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
    static int slot;

    public static void Begin()
    {
        made.Clear();
        slot = 0;
    }

    public static GameObject Obj(string path, bool active = true)
    {
        if (made.TryGetValue(path, out GameObject go)) return go;
        int i = path.LastIndexOf('/');
        string name = path.Substring(i + 1);
        go = name.StartsWith("Watch") ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (i >= 0) go.transform.SetParent(Obj(path.Substring(0, i)).transform, false);
        if (!active) go.SetActive(false);
        made[path] = go;
        return go;
    }

    public static T Add<T>(string path) where T : Component => Obj(path).AddComponent<T>();

    /// <summary>A tappable object at the next free place; rows near the corners that Poravnaj* pin to stay free.</summary>
    public static GameObject Btn(string path, float z = 0f)
    {
        int row, column;
        do
        {
            row = slot / 15;
            column = slot % 15;
            slot++;
        } while (row > 2 && row < 6 || row > 18 && row < 22);
        return Btn(path, new Vector3(column - 7, 12 - row, z), new Vector3(0.8f, 0.8f, 0.2f));
    }

    public static GameObject Btn(string path, Vector3 position, Vector3 size)
    {
        GameObject go = Obj(path);
        go.transform.position = position;
        go.AddComponent<BoxCollider>().size = size;
        var animation = go.AddComponent<Animation>();
        animation.AddClip(null, "DugmeAnim");
        animation.AddClip(null, "Dugme");
        return go;
    }

    /// <summary>The darkened layer behind a dialog: it takes the taps meant for what lies under it.</summary>
    public static GameObject Zatamni(string path, float z)
    {
        return Btn(path, new Vector3(0, 0, z), new Vector3(100, 100, 0.1f));
    }

    public static AudioSource Audio(string path, string clip, float seconds)
    {
        var source = Add<AudioSource>(path);
        source.clip = AudioClip.Create(clip, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    public static ParticleSystem Particles(string path, float duration, bool loop = false)
    {
        var ps = Add<ParticleSystem>(path);
        ps.duration = duration;
        ps.loop = loop;
        Add<Renderer>(path);
        return ps;
    }

    /// <summary>An animator whose triggers lead to the named states, as its controller would.</summary>
    public static Animator Animator(string path, params string[] triggerState)
    {
        var animator = Add<Animator>(path);
        for (int i = 0; i + 1 < triggerState.Length; i += 2) animator.transitions[triggerState[i]] = triggerState[i + 1];
        return animator;
    }

    public static Camera Camera(float size)
    {
        GameObject go = Obj("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        var camera = go.AddComponent<Camera>();
        camera.orthographicSize = size;
        return camera;
    }
}

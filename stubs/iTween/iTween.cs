// Replaces iTween, the third-party Unity tweening add-on, which cannot be had here: a small tween
// of its own, written from the calls these scripts make, with only those members. Each tween is a
// component on the object it moves and runs frame by frame; "oncomplete" is sent when it ends.
// The camera fade is the object "iTween Camera Fade": its renderer's alpha is the amount (0 clear,
// 1 black). AudioFrom goes back to the volume there was; CameraFadeFrom goes back to clear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    const string FadeName = "iTween Camera Fade";
    Func<Vector3> read;
    Action<Vector3> write;
    Func<Vector3, Vector3> goal;
    Vector3 from, to;
    float time, startTime;
    bool begun;
    string easetype, oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    /// <summary>A "To" tween takes its start when it begins; a "From" tween (fromValue set) jumps there now and goes to its goal.</summary>
    static void Launch(GameObject target, Hashtable args, Func<Vector3> read, Action<Vector3> write, Func<Vector3, Vector3> goal, float? fromValue)
    {
        iTween t = target.AddComponent<iTween>();
        t.read = read;
        t.write = write;
        t.goal = goal;
        t.time = Number(args, "time", 1);
        t.startTime = Time.time + Number(args, "delay", 0);
        t.easetype = args["easetype"] as string;
        t.oncomplete = args["oncomplete"] as string;
        t.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        if (fromValue.HasValue)
        {
            t.begun = true;
            t.to = goal(read());
            t.from = new Vector3(fromValue.Value, 0, 0);
            write(t.from);
        }
    }

    void Update()
    {
        float elapsed = Time.time - startTime;
        if (elapsed < 0) return;
        if (!begun)
        {
            begun = true;
            from = read();
            to = goal(from);
        }
        float p = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time + 1e-4f);
        write(from + (to - from) * Ease(p));
        if (p < 1) return;
        Destroy(this);
        if (oncomplete != null) oncompletetarget.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float p)
    {
        if (easetype == "easeInOutSine") return -0.5f * ((float)Math.Cos(Math.PI * p) - 1);
        if (easetype == "easeInSine") return 1 - (float)Math.Cos(p * Math.PI / 2);
        return p;
    }

    static Func<Vector3, Vector3> Towards(Hashtable args, bool angles)
    {
        return v => new Vector3(Axis(args, "x", v.x, angles), Axis(args, "y", v.y, angles), Axis(args, "z", v.z, angles));
    }

    static float Axis(Hashtable args, string key, float current, bool angles)
    {
        float target = Number(args, key, current);
        // Angles take the short way round.
        return angles ? current + ((target - current) % 360 + 540) % 360 - 180 : target;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Launch(target, args, () => t.position, v => t.position = v, Towards(args, false), null);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Launch(target, args, () => t.eulerAngles, v => t.eulerAngles = v, Towards(args, true), null);
    }

    static void Audio(GameObject target, Hashtable args, bool from)
    {
        AudioSource a = target.audio;
        float volume = Number(args, "volume", a.volume);
        Func<Vector3, Vector3> goal = v => from ? v : new Vector3(volume, 0, 0);
        Launch(target, args, () => new Vector3(a.volume, 0, 0), v => a.volume = v.x, goal, from ? volume : (float?)null);
    }

    public static void AudioTo(GameObject target, Hashtable args) { Audio(target, args, false); }
    public static void AudioFrom(GameObject target, Hashtable args) { Audio(target, args, true); }

    /// <summary>Makes the full-screen fade object once.</summary>
    public static void CameraFadeAdd()
    {
        if (GameObject.Find(FadeName) != null) return;
        new GameObject(FadeName).AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
    }

    static void Fade(Hashtable args, bool from)
    {
        GameObject fade = GameObject.Find(FadeName);
        if (fade == null) return;
        Material m = fade.renderer.material;
        float amount = Number(args, "amount", 1);
        Func<Vector3, Vector3> goal = v => new Vector3(from ? 0 : amount, 0, 0);
        Launch(fade, args, () => new Vector3(m.color.a, 0, 0), v => m.color = new Color(0, 0, 0, v.x), goal, from ? amount : (float?)null);
    }

    public static void CameraFadeTo(Hashtable args) { Fade(args, false); }
    public static void CameraFadeFrom(Hashtable args) { Fade(args, true); }

    public static void CameraFadeDestroy()
    {
        GameObject fade = GameObject.Find(FadeName);
        if (fade != null) Destroy(fade);
    }
}

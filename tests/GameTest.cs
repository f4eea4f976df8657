using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene and builds its level with the example's Level helpers.</summary>
public abstract class GameTest
{
    protected GameTest() { Engine.Reset(); }

    /// <summary>A floor from x -10 to 30 with its top at y 0, and the hero standing at the spawn point.</summary>
    protected static ThirdPersonController Hero(float spawnX = 0, string nextLevel = "")
    {
        Level.Box("floor", 10, -0.5f, 40, 1);
        return Level.Hero(new Vector3(spawnX, 0.5f, 0), nextLevel).GetComponent<ThirdPersonController>();
    }

    protected static PlayerCamera Cam { get { return (PlayerCamera)Camera.main.GetComponent("PlayerCamera"); } }
    protected static GameInterfaz Interfaz { get { return GameObject.Find("Interfaz").GetComponent<GameInterfaz>(); } }
    protected static Vector3 At(Component c) { return c.transform.position; }
    protected static Vector3 At(GameObject g) { return g.transform.position; }

    protected static void Hold(KeyCode key, float seconds)
    {
        Input.Press(key);
        Engine.Run(seconds);
        Input.Release(key);
        Engine.Step();
    }

    /// <summary>The highest the object gets over the next frames.</summary>
    protected static float Peak(Component c, int frames)
    {
        float top = 0;
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            top = Mathf.Max(top, At(c).y);
        }
        return top;
    }

    protected static bool Shows(string text) { return GUI.Shown.Any(s => s.Contains(text)); }

    /// <summary>The interface's score screen, shown now.</summary>
    protected static string Score()
    {
        Interfaz.showScore();
        Engine.Step();
        return string.Join("|", GUI.Shown);
    }
}

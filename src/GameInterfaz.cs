/*
 * Holds the on-screen state that other scripts set through its setters, and draws it every frame
 * in OnGUI as plain labels. Start caches the main camera's PlayerCamera, and OnGUI reads the bolt
 * count from it on every call, so a main camera carrying that component must exist when Start
 * runs. Repairs live in five parallel lists that setReparacion fills one index at a time.
 * searchReparado turns a broken console's name into that index for the other repair calls. The
 * score panel's Continue button hands control back to the camera's goNextLevel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's interface, on the object "Interfaz": bolt count, hint panel, the level's repairs,
/// death counters, score, loading and credits screens and the touch pad. It has no art, so every
/// part is drawn as a GUI label.
/// </summary>
public class GameInterfaz : MonoBehaviour
{
    // Tools the hero holds in this level, by index.
    public bool[] toolsActivados = new bool[1];

    string mensaje = string.Empty;
    int nutsNeeded;
    /// <summary>
    /// -1 means no tool is asked for; OnGUI shows the tool line only for values of 0 or more, and
    /// reset sets it back to -1.
    /// </summary>
    int toolNeeded = -1;
    bool infoVisible;
    int nutsTotal;
    int muertesCaida;
    int muertesEnemigo;
    /// <summary>
    /// Parallel lists: entry i of each one belongs to the same repair, so they must only grow
    /// together through setReparacion.
    /// </summary>
    List<GameObject> rotas = new List<GameObject>();
    List<GameObject> reparadas = new List<GameObject>();
    List<GameObject> objetivos = new List<GameObject>();
    List<bool> reparado = new List<bool>();
    List<GameObject> eventos = new List<GameObject>();
    bool scoreVisible;
    string scoreTime;
    bool loadingVisible;
    bool creditsVisible;
    bool padVisible;
    Vector2 padCenter;
    float padX;
    PlayerCamera camScript;

    void Start()
    {
        camScript = (PlayerCamera)Camera.main.GetComponent("PlayerCamera");
    }

    public bool getTool(int i)
    {
        return toolsActivados[i];
    }

    public void setTool(int i)
    {
        toolNeeded = i;
    }

    public void setMensaje(string text)
    {
        mensaje = text;
    }

    public void turnNutInfo(int n)
    {
        nutsNeeded = n;
    }

    public void turnInfo()
    {
        infoVisible = true;
    }

    public void reset()
    {
        infoVisible = false;
        mensaje = string.Empty;
        nutsNeeded = 0;
        toolNeeded = -1;
    }

    public void sumaNutTotal()
    {
        nutsTotal++;
    }

    public void sumaMuerteCaida()
    {
        muertesCaida++;
    }

    public void sumaMuerteEnemigo()
    {
        muertesEnemigo++;
    }

    public void setReparacion(GameObject rota, GameObject reparada, GameObject objetivo)
    {
        rotas.Add(rota);
        reparadas.Add(reparada);
        objetivos.Add(objetivo);
        reparado.Add(false);
        eventos.Add(null);
    }

    /// <summary>
    /// Index of the broken console of that name, -1 for none.
    /// </summary>
    public int searchReparado(string name)
    {
        // Compares the broken object's name, so with two consoles of the same name the one added
        // first wins.
        return rotas.FindIndex(g => g.name == name);
    }

    public void setStatusReparacion(int i)
    {
        // i must be an index from a successful searchReparado; -1 or any value past the end
        // throws.
        reparado[i] = true;
    }

    public void setReparacionEvento(GameObject evento, int i)
    {
        eventos[i] = evento;
    }

    public void showScore()
    {
        scoreVisible = true;
        // The time is read only once, here, so the panel shows a fixed time for as long as it
        // stays open.
        scoreTime = camScript.getTime();
    }

    public void ponLoading()
    {
        scoreVisible = false;
        loadingVisible = true;
    }

    public void setMenuCredits()
    {
        scoreVisible = false;
        creditsVisible = true;
    }

    public void setPadVisible(bool b)
    {
        padVisible = b;
    }

    public void updatePadFull(Vector2 center)
    {
        padCenter = center;
        // The knob starts at the pad's centre; updatePadX later moves only the knob sideways and
        // leaves the pad where it is.
        padX = center.x;
    }

    public void updatePadX(float x)
    {
        padX = x;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 200, 30), "Bolts: " + camScript.getNuts());
        if (infoVisible)
        {
            if (mensaje != string.Empty)
                GUI.Label(new Rect(10, 50, 400, 60), mensaje);
            if (nutsNeeded > 0)
                GUI.Label(new Rect(10, 110, 400, 30), "Bolts needed: " + nutsNeeded + " (you have " + camScript.getNuts() + ")");
            if (toolNeeded >= 0)
                GUI.Label(new Rect(10, 140, 400, 30), "Tool needed: " + toolNeeded);
        }
        // Touch positions count from the bottom of the screen, GUI rectangles from the top.
        if (padVisible)
        {
            // Example: a centre of (100, 80) on a 768-pixel-high screen puts the pad's rectangle
            // at (50, 638) and the knob's at (85, 673).
            GUI.Label(new Rect(padCenter.x - 50, Screen.height - padCenter.y - 50, 100, 100), "Pad");
            GUI.Label(new Rect(padX - 15, Screen.height - padCenter.y - 15, 30, 30), "Knob");
        }
        if (scoreVisible)
        {
            GUI.Label(new Rect(Screen.width / 2 - 150, 100, 300, 30), "Time: " + scoreTime);
            GUI.Label(new Rect(Screen.width / 2 - 150, 140, 300, 30), "Bolts collected: " + nutsTotal);
            GUI.Label(new Rect(Screen.width / 2 - 150, 180, 300, 30), "Deaths by falling: " + muertesCaida);
            GUI.Label(new Rect(Screen.width / 2 - 150, 220, 300, 30), "Deaths by enemies: " + muertesEnemigo);
            // Button returns true only in a frame in which it was clicked, so goNextLevel runs
            // once per click.
            if (GUI.Button(new Rect(Screen.width / 2 - 75, 280, 150, 40), "Continue"))
                camScript.goNextLevel();
        }
        if (loadingVisible)
            GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2, 200, 30), "Loading...");
        if (creditsVisible)
            GUI.Label(new Rect(Screen.width / 2 - 150, Screen.height / 2, 300, 30), "Credits: thanks for playing");
    }
}

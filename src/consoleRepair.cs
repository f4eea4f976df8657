using UnityEngine;
using System.Collections;

public class consoleRepair : MonoBehaviour
{
    public GameObject consolaBien;
    public GameObject target;
    public GameObject bot;
    public string botMuerte;
    BigBossAnims botS;
    GameObject consola;
    GameInterfaz iScript;
    GameObject eventoObj;

    void Start()
    {
        if (bot != null)
            botS = (BigBossAnims)bot.GetComponent("BigBossAnims");

        consola = (GameObject)Instantiate(consolaBien, transform.position, transform.rotation);
        consola.name = gameObject.name + "OK";
        consola.renderer.enabled = false;
        iScript = (GameInterfaz)GameObject.Find("Interfaz").GetComponent("GameInterfaz");
        iScript.setReparacion(gameObject,consola,target);
    }

    public void setEvento(GameObject g)
    {
        eventoObj = g;
    }

    /// <summary>
    /// Waits 0.16 s per required item, so 5 items give 0.8 s, then shows the repaired console,
    /// activates the target and turns off the broken one.
    /// </summary>
    IEnumerator FixMe(int i)
    {
        yield return new WaitForSeconds(i*0.16f);
        consola.renderer.enabled = true;
        target.SendMessage("activar");
        if (bot != null)
            botS.SendMessage(botMuerte);
        gameObject.SetActive(false);
        // The index is looked up by name, which matches the "OK" copy's name without its suffix.
        int iR = iScript.searchReparado(gameObject.name);
        iScript.setStatusReparacion(iR);
        iScript.setReparacionEvento(eventoObj, iR);
    }
}

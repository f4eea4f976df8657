/*
 * Runs an info trigger for layer 14 colliders. If extraInfo holds a nut count that the player's
 * nuts meet, and the required tool (if any) is held, it starts a repair on toRepair and the
 * player. Otherwise it plays a sound, shows a localized message and info panel, and schedules
 * reset or deactivation from autoDestroy.
 */
using UnityEngine;
using System.Collections;

public class lanzaInfo : MonoBehaviour
{
    public int autoDestroy;
    public bool selfDestroy=true;
    public bool hideOnExit;
    public string extraInfo=string.Empty;
    public GameObject interfaz;
    public GameObject thePlayer;
    public GameObject toRepair;
    public int mensaje;
    public int needTool=-1;

    bool actived;
    PlayerCamera camScript;
    GameInterfaz interfazScript;
    string lang="EN";

    bool fixing;
    void Start()
    {
        // Only a Spanish system language selects ES; every other language uses EN.
        if (Application.systemLanguage.ToString() == "Spanish")
            lang = "ES";
        
        Language.loadData();

        camScript = (PlayerCamera)Camera.main.GetComponent("PlayerCamera");
        interfazScript = (GameInterfaz)interfaz.GetComponent("GameInterfaz");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 14 && !actived)
        {
            // extraInfo must parse as an integer whenever it is not empty, or int.Parse throws.
            if (extraInfo != string.Empty)
                if (camScript.getNuts() >= int.Parse(extraInfo) && (needTool<0 || interfazScript.getTool(needTool)))
                    {
                        fixing=true;
                        toRepair.SendMessage("setEvento", gameObject);
                        toRepair.SendMessage("FixMe", int.Parse(extraInfo));
                        thePlayer.SendMessage("Fix", int.Parse(extraInfo));
                        StartCoroutine(finAuto(true));
                    }
                    else
                    {
                        // Sets mensaje to -1 so the text message is skipped for this entry and for
                        // every later one.
                        mensaje = -1;
                        interfazScript.turnNutInfo(int.Parse(extraInfo));
                        if(needTool>=0)
                            interfazScript.setTool(needTool);
                    }
            
             if (!fixing)   
            {
                audio.Play();
                if (mensaje >= 0)
                    interfazScript.setMensaje(Language.getLang(mensaje,lang));
                interfazScript.turnInfo();
                if (autoDestroy > 0)
                    StartCoroutine(finAuto(true));
                if (selfDestroy)
                    StartCoroutine(destruye());
                actived = true;
            }     
        }
    }

    IEnumerator destruye()
    {
        // Waits half a second longer than finAuto, so the interface reset runs before the object
        // is deactivated.
        yield return new WaitForSeconds(autoDestroy + 0.5f);
        gameObject.SetActive(false);
    }

    IEnumerator finAuto(bool _hide)
    {
        yield return new WaitForSeconds(autoDestroy);
        interfazScript.reset();
        actived = false ;
        if (_hide)
            gameObject.SetActive(false);
    }

    void OnTriggerExit(Collider other)
    {
        // Any collider leaving, except those on layer 9, resets the interface after autoDestroy
        // seconds and leaves the object active.
        if (other.gameObject.layer != 9 && hideOnExit)
        {
            StartCoroutine(finAuto(false));
        }
    }
}

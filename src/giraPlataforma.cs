/*
 * Tilts a platform about its x axis between level (0) and upright (270, the same as -90), holding
 * each end for changeDelay seconds. A 0.02 second repeating tick measures the time since tiempo
 * was last reset. It shakes the platform before it tips away from level, turns it 4 degrees per
 * tick, and then calls finRota, which snaps the angle, resets the timer and reverses direction.
 * initDelay postpones the first cycle, bajada or working false start it at -90, and activar
 * restarts the timing and enables it.
 */
using UnityEngine;
using System.Collections;

public class giraPlataforma : MonoBehaviour
{
    public float initDelay = 0;
    public float changeDelay;
    public bool working=true;
    public bool bajada;

    private float tiempo;
    private bool activada;
    private bool vibra;
    private bool subida=true;
    private float flipTime=0.5f;
    private float oriX;
    Transform myT;

    void Start()
    {
        myT = gameObject.transform;
        tiempo = Time.time;
        if (bajada)
            subida = false;
        activada = initDelay == 0;
        // Adds flipTime to a positive delay, so an initDelay of 2 activates after 2.5 seconds;
        // zero or negative delays start at once.
        initDelay = (initDelay <= 0) ? 0 : initDelay+flipTime;
        if (!working || bajada)
        {
            Vector3 angChan = myT.eulerAngles;
            angChan.x = -90;
            myT.eulerAngles = angChan;
        }
        InvokeRepeating("rotar", 0.1f, 0.02f);
    }

    void rotar()
    {
        if (working)
        {
            // Activation resets tiempo, so the first tilt comes changeDelay seconds after the
            // delay ends.
            if (initDelay > 0)
            if (Time.time - tiempo > initDelay)
            if (!activada)
                {
                    activada = true;
                    tiempo = Time.time;
                }
            
            float tempo = Time.time - tiempo;

            // With changeDelay = 3, the shake starts at 2.4 seconds and the tilt at 3; vibra stays
            // set until the platform is back at 0, so it shakes once per cycle.
            if (tempo > (changeDelay - 0.6f) && subida && !vibra)
                StartCoroutine(Vibrar());
            if (activada && tempo > changeDelay)
                if (subida)
                {
                    // eulerAngles reads -4 back as 356, so the turn goes 0, 356, 352 and so on
                    // down to 272; the next step reads 268 and finRota snaps to 270.
                    if ((myT.eulerAngles.x > 270 || myT.eulerAngles.x == 0))
                    {
                        Vector3 angChan = myT.eulerAngles;
                        angChan.x -= 4;
                        myT.eulerAngles = angChan;
                    }
                    else
                            finRota(270);
                }
                else
                {
                    // On the way back, 358 plus 4 reads back as 2, which fails the 270 test and
                    // snaps to 0.
                    if (myT.eulerAngles.x < 360)
                            if (myT.eulerAngles.x >= 270)
                        {
                            Vector3 angChan = myT.eulerAngles;
                            angChan.x += 4;
                            myT.eulerAngles = angChan;
                            return;
                        }
                            finRota(0);
                }
        }
    }

    /// <summary>
    /// Shifts the platform 0.05 units right and back three times, 0.05 seconds per step, for 0.3
    /// seconds in all.
    /// </summary>
    IEnumerator Vibrar()
    {
        vibra = true;
        oriX = myT.position.x;
        Vector3 vo = myT.position;
        vo.x = oriX + 0.05f;
        myT.position = vo;
        yield return new WaitForSeconds(0.05f);
        vo = myT.position;
        vo.x = oriX;
        myT.position = vo;
        yield return new WaitForSeconds(0.05f);
        vo = myT.position;
        vo.x = oriX + 0.05f;
        myT.position = vo;
        yield return new WaitForSeconds(0.05f);
        vo = myT.position;
        vo.x = oriX;
        myT.position = vo;
        yield return new WaitForSeconds(0.05f);
        vo = myT.position;
        vo.x = oriX + 0.05f;
        myT.position = vo;
        yield return new WaitForSeconds(0.05f);
        vo = myT.position;
        vo.x = oriX;
        myT.position = vo;
        yield return new WaitForSeconds(0.05f);
    }

    public void finRota(float g)
    {
        Vector3 angChan = myT.eulerAngles;
        angChan.x = g;
        myT.eulerAngles = angChan;
        tiempo = Time.time;
        subida = !subida;
        if (g == 0)
            vibra = false;

    }

    /// <summary>
    /// A platform started with working false sits at 270 with subida still true, so its first
    /// action after changeDelay is finRota(270), which turns it toward level.
    /// </summary>
    public void activar()
    {
        tiempo = Time.time;
        activada = initDelay == 0;
        initDelay = (initDelay <= 0) ? 0 : initDelay+flipTime;
        working = true;
    }
}

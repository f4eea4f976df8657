/*
 * A vertical elevator that eases its speed up after leaving one end, holds it, and slows before
 * the other end. It then pauses one second and reverses. With goDown false it travels between its
 * start height and start plus range; with goDown true it travels between start minus range and
 * start. speedCopy keeps the configured speed, while speed is the live value, which starts at 0.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Elevator : MonoBehaviour
{
    public float range;
    public bool working = true;
    public bool up = true;
    public float speed = 1.0f;
    public bool goDown;
    private Vector3 origen;
    private Transform myT;
    private float speedCopy;
    private bool acelera = true;
    
    public virtual void Start()
    {
        myT = gameObject.transform;
        origen = gameObject.transform.position;
        speedCopy = speed;
        this.speed = 0;
        InvokeRepeating("mueve", 0.1f, 0.02f);
    }

     public virtual void mueve()
    {
        if (working)
        {
            updateSpeed();
            float step = speed * 0.02f;
            // Both goDown branches run the same code. goDown only changes the zones that
            // updateSpeed uses.
            if (!goDown)
            {
                if (up)
                {
                    myT.Translate(new Vector3(0, 1, 0) * step);
                    // A turn happens only once braking has brought speed to 0.01 or less outside
                    // the acceleration zone, so the car coasts slightly past the brake line.
                    if(!(speed>0.01f) && !acelera)
                    {
                        StartCoroutine(cambia(false));
                    }
                }
                else
                {
                    myT.Translate(new Vector3(0, -1, 0) * step);
                    if(!(speed>0.01f) && !acelera)
                    {
                        StartCoroutine(cambia(true));
                    }
                }
            }
            else
            {
                if (up)
                {
                    myT.Translate(new Vector3(0, 1, 0) * step);
                    if(!(speed>0.01f) && !acelera)
                    {
                        StartCoroutine(cambia(false));
                    }
                }
                else
                {
                    myT.Translate(new Vector3(0, -1, 0) * step);
                    if(!(speed>0.01f) && !acelera)
                    {
                        StartCoroutine(cambia(true));
                    }
                }
            }
        }
    }

     public virtual void updateSpeed()
    {
        // Each leg accelerates within 0.5 units of its starting end, holds speed in between, and
        // brakes within 0.5 units of the far end. For example, with goDown false, range 5 and
        // going up, it accelerates while y is at most origen.y + 0.5 and brakes from origen.y +
        // 4.5.
        float offsetFrenos = 0.5f;
        if (!goDown)
        {
            if (up)
            {
                if(!(myT.position.y>origen.y+offsetFrenos))
                {
                    acelera=true;
                    // Eases towards 90% of the set speed; 0.02*speedCopy sets how fast
                    // it gets there.
                    speed = Mathf.Lerp(speed, speedCopy*0.9f, 0.02f * speedCopy);
                }
                else acelera=false;
                // Braking scales speed by (1 - 0.02*speedCopy) per call. With speedCopy 1 that
                // factor is 0.98, so falling from 0.9 to 0.01 takes about 223 calls, roughly 4.5
                // seconds.
                if(!(myT.position.y<origen.y+(range-offsetFrenos))) speed = Mathf.Lerp(speed, 0, 0.02f * speedCopy);
            }
            else
            {
                if(!(myT.position.y<origen.y+(range-offsetFrenos)))
                {
                    acelera=true;
                    speed = Mathf.Lerp(speed, speedCopy*0.9f, 0.02f * speedCopy);
                }
                else acelera=false;
                if(!(myT.position.y>origen.y+offsetFrenos)) speed = Mathf.Lerp(speed, 0, 0.02f * speedCopy);
            }
        }
        else
        {
            if (up)
            {
                // With goDown and up both true at the start height and range above 0.5, this zone
                // is missed and the brake check below matches. The first call therefore sees speed
                // 0 while braking, and cambia sends the car down.
                if(!(myT.position.y>origen.y-(range-offsetFrenos)))
                {
                    acelera=true;
                    speed = Mathf.Lerp(speed, speedCopy*0.9f, 0.02f * speedCopy);
                }
                else acelera=false;
                if(!(myT.position.y<origen.y-offsetFrenos)) speed = Mathf.Lerp(speed, 0, 0.02f * speedCopy);
            }
            else
            {
                if(!(myT.position.y<origen.y-offsetFrenos))
                {
                    acelera=true;
                    speed = Mathf.Lerp(speed, speedCopy*0.9f, 0.02f * speedCopy);
                }
                else acelera=false;
                if(!(myT.position.y>origen.y-(range-offsetFrenos))) speed = Mathf.Lerp(speed, 0, 0.02f * speedCopy);
            }
        }
    }

     public virtual IEnumerator cambia( bool b )
    {
        // CancelInvoke stops mueve, so no further cambia starts during the one-second pause.
        // Setting speed to 0 makes the next leg accelerate from rest.
        CancelInvoke();
        up = b;
        working = false;
        speed = 0;
        yield return new WaitForSeconds (1);
        working = true;
        InvokeRepeating("mueve", 0.1f, 0.02f);
    }

     public virtual IEnumerator activar()
    {
        yield return new WaitForSeconds (1);
        working = true;
    }
}

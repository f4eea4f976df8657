/*
 * Runs a press that rises 2 units above its start, pauses, slams back down with a sound and pauses
 * again, on a 0.02 second repeating tick. flip toggles the direction and sets waiting for
 * tiempoCaida seconds, so mueve cannot start a second flip while paused. While falling and active,
 * a layer 14 collider in the trigger is slammed opposite to its controller direction.
 */
using UnityEngine;
using System.Collections;

public class apisona : MonoBehaviour
{
    //DECLARATIONS
    public bool activado = true;
    public float tiempoCaida = 1.5f;
    float speed = 2;
    float speedCaida = 20;
    Vector3 origen;
    bool subiendo = true;
    bool waiting;
    ThirdPersonController controller;
    Transform myT;

    void Start()
    {
        myT = gameObject.transform;
        controller = (ThirdPersonController)GameObject.Find("player").GetComponent("ThirdPersonController");
        origen = myT.position;
        // The rise becomes 2.4 units per second, so 0.048 units per tick; the fall covers 0.4
        // units per tick. That is about 42 ticks up and 5 down.
        speed *= 1.2f;
        InvokeRepeating("mueve", 0.1f, 0.02f);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            tiempoCaida += 0.2f; 
    }

    void mueve()
    {
        if (activado && !waiting)
        {
            float n;
            if (subiendo)
            {
                n = speed * 0.02f;
                myT.Translate(Vector3.forward * n);
                // The limit subtracts one step so the press stops short of overshooting the 2 unit
                // height.
                if (myT.position.y >= origen.y + 2 - n)
                    StartCoroutine(flip());
            }
            else
            {
                if (!audio.isPlaying) audio.Play();
                n = speedCaida * 0.02f;
                myT.Translate(Vector3.back * n);
                if (myT.position.y <= origen.y + n)
                    StartCoroutine(flip());
            }
        }
    }

    IEnumerator flip()
    {
        subiendo = !(subiendo);
        // After a fall the height is snapped to the origin, removing any overshoot from the last
        // 0.4 unit step.
        if (subiendo)
        {
            Vector3 t = myT.position;
            t.y = origen.y;
            myT.position = t;
        }
        waiting = true;
        yield return new WaitForSeconds(tiempoCaida);
        waiting = false;
    }

    public void activar()
    {
        activado = true;
    }

    public bool isGoingUp()
    {
        return subiendo;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 14 && !subiendo && activado)
            controller.Slam(controller.GetDirection()*-1);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == 14 && !subiendo && activado)
            controller.Slam(controller.GetDirection()*-1);
    }
}

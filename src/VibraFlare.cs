/*
 * Flickers the light's lens flare every 0.03 seconds, keeping it on for draws 3 to 9 of 0 to 9.
 */
using UnityEngine;

public class VibraFlare : MonoBehaviour
{
    private Flare flare;

    void Start()
    {
        flare = gameObject.light.flare;
        InvokeRepeating("flick", 0.1f, 0.03f);
    }

    void flick()
    {
       float probability = Random.Range(0, 10);
       if (probability > 2)
           gameObject.light.flare = flare;
       else
           gameObject.light.flare = null;

    }
}

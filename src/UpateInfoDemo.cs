/*
 * Each trigger entry makes the target's DemoFin change its info, and optionally also fades the
 * camera or reinitialises.
 */
using UnityEngine;

public class UpateInfoDemo : MonoBehaviour
{
    public GameObject target;
    public bool fade;
    public bool fin;
    DemoFin ts;

    void Start()
    {
        ts = (DemoFin)target.GetComponent("DemoFin");
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider c)
    {
        ts.cambiaInfo();
        if(fade)
            ts.FadeCam();
        if(fin)
            ts.reInit();
    }
}

/*
 * Toggles a child instance of rayoPrefab on and off in a loop: it is hidden for rayoTime seconds,
 * shown for rayoDuration seconds, and the cycle repeats while activo is true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BorneEnergia : MonoBehaviour
{
    public GameObject rayoPrefab;
    public float rayoTime = 1.0f;
    public float rayoDuration = 1.0f;
    public bool activo = true;
    private GameObject rayo;
    private Transform FixieTransform;

     public virtual void Start()
    {
        // The coroutine stops at its first wait, so rayo is assigned below before the coroutine
        // first touches it.
        StartCoroutine(rayoCiclo());
        rayo = (GameObject)Instantiate(rayoPrefab, gameObject.transform.position, Quaternion.identity);
        rayo.transform.parent = gameObject.transform;
        rayo.transform.localPosition = new Vector3(-0.02f, -1.29f, -0.03f);
        rayo.SetActive(false);
    }
    
    public virtual IEnumerator rayoCiclo ()
    {
        yield return new WaitForSeconds (rayoTime);
        rayo.SetActive(true);
        yield return new WaitForSeconds (rayoDuration);
        rayo.SetActive(false);
        reLaunch();
    }

    public virtual void reLaunch ()
    {
        // Clearing activo ends the loop only after the current cycle finishes, leaving rayo
        // hidden.
        if(activo) StartCoroutine(rayoCiclo ());
    }
}

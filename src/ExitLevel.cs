/*
 * Any collider off layer 9 entering this trigger sends cambiaNivel to the main camera.
 */
using UnityEngine;

[System.Serializable]
public class ExitLevel : MonoBehaviour
{
    public GameObject player;

     public virtual void OnTriggerEnter( Collider other )
    {
        if (other.gameObject.layer!=9)
        {
            Camera.main.SendMessage("cambiaNivel");
        }
    }
}

/*
 * When the object named "player" enters this trigger and its controller's isMatado() is false, the
 * controller parents the player to this object.
 */
using UnityEngine;

[System.Serializable]
public class CintaCollider : MonoBehaviour
{
    
    private ThirdPersonController controller;
    private GameObject player;

     public virtual void Start()
    {
        player = GameObject.Find("player");
        controller = (ThirdPersonController)player.GetComponent("ThirdPersonController");
    }
    
     public virtual void Update()
    {
    }
    
     public virtual void OnTriggerEnter( Collider other )
    {
        if(other.gameObject==player&&!controller.isMatado()) controller.setParent(gameObject);
    }
}

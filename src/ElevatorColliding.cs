/*
 * Parents the player controller, found on the object named "player", to this object while a
 * layer-14 collider is inside its trigger. It releases the controller when such a collider leaves.
 */
using UnityEngine;

[System.Serializable]
public class ElevatorColliding : MonoBehaviour
{
    private ThirdPersonController controller;

     public virtual void Start()
    {
        controller = (ThirdPersonController)GameObject.Find("player").GetComponent("ThirdPersonController");
    }

     public virtual void OnTriggerEnter( Collider other )
    {
        if (other.gameObject.layer==14)
        {
            controller.setParent(gameObject);//  Parentea el gameObject que lo contiene,
        }
    }

     public virtual void OnTriggerStay( Collider other )
    {
        if (other.gameObject.layer==14)
        {
            // Stay repeats the parenting for every physics step the collider remains inside.
            // isMatado is not checked here.
            controller.setParent(gameObject);
        }
    }

     public virtual void OnTriggerExit( Collider other )
    {
        if (other.gameObject.layer==14)
        {
            controller.parentOut();// Rompe el parenting
        }
    }
}

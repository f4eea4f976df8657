/*
 * Spins a gear about its local z axis by 1.5 times rotSpeed every 0.02 seconds and carries the
 * player while the player touches it.
 */
using UnityEngine;


[System.Serializable]
public class RotaGear : UnityEngine.MonoBehaviour
{
	public float rotSpeed = 0.5f;

	ThirdPersonController controller;

	UnityEngine.Transform myT;
	public virtual void Start()
	{
		controller = ((ThirdPersonController)UnityEngine.GameObject.Find("player").GetComponent("ThirdPersonController"));
		myT = gameObject.transform;
		rotSpeed *= 1.5f;
		InvokeRepeating("rotar", 0.1f, 0.02f);
	}
	public virtual void rotar()
	{
		myT.Rotate(0, 0, rotSpeed);
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// Layer 14 contacts parent the player to the gear unless isMatado reports true;
		// OnTriggerStay repeats this on every physics step.
		if ((other.gameObject.layer == 14) && !(controller.isMatado()))
		{
			controller.setParent(gameObject);
		}
	}
	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		// Any collider that leaves releases the player, whatever its layer.
		controller.parentOut();
	}
	public virtual void OnTriggerStay(UnityEngine.Collider other)
	{
		if ((other.gameObject.layer == 14) && !(controller.isMatado()))
		{
			controller.setParent(gameObject);
		}
	}
	public virtual void changeDir()
	{
		rotSpeed *= -1;
	}
	public virtual void Main()
	{
	}
}

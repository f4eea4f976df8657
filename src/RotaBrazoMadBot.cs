/*
 * Spins this object about its local x axis by 2.5 times rotSpeed per tick, at fifty ticks a
 * second; the default 0.5 gives 62.5 degrees a second.
 */
using UnityEngine;


[System.Serializable]
public class RotaBrazoMadBot : UnityEngine.MonoBehaviour
{
	public float rotSpeed = 0.5f;

	ThirdPersonController controller;
	public virtual void Start()
	{
		controller = ((ThirdPersonController)UnityEngine.GameObject.Find("player").GetComponent("ThirdPersonController"));
		rotSpeed *= 2.5f;
		InvokeRepeating("rotar", 0.1f, 0.02f);
	}
	public virtual void rotar()
	{
		transform.Rotate(rotSpeed, 0, 0);
	}
	public virtual void Main()
	{
	}
}

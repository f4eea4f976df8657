using UnityEngine;


/// <summary>
/// A bolt. It spins, registers with the camera, counts itself when the hero walks through it, and
/// flies to the hero when the camera hands it out for a repair.
/// </summary>
[System.Serializable]
public class rotaPerno : UnityEngine.MonoBehaviour
{
	public float rotSpeed = 3;

	public float speed = 8;

	PlayerCamera camScript;

	UnityEngine.Transform myT;

	UnityEngine.Transform destino;
	public virtual void Start()
	{
		myT = gameObject.transform;
		camScript = ((PlayerCamera)UnityEngine.Camera.main.GetComponent("PlayerCamera"));
		camScript.pushNut(gameObject);
		InvokeRepeating("rotar", 0.1f, 0.02f);
	}
	public virtual void rotar()
	{
		myT.Rotate(0, rotSpeed, 0);
	}
	/// <summary>
	/// While it has a destination the bolt flies there and turns off on arrival.
	/// </summary>
	public virtual void Update()
	{
		if (destino == null)
		{
			return;
		}
		myT.position = UnityEngine.Vector3.MoveTowards(myT.position, destino.position, speed * UnityEngine.Time.deltaTime);
		if (myT.position == destino.position)
		{
			destino = null;
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Only the hero (layer 14) picks it up, and not while it flies.
	/// </summary>
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if ((other.gameObject.layer == 14) && (destino == null))
		{
			camScript.sumaNut(gameObject);
			gameObject.SetActive(false);
		}
	}
	public virtual void setDestination(UnityEngine.Transform t)
	{
		destino = t;
		gameObject.SetActive(true);
	}
	public virtual void Main()
	{
	}
}

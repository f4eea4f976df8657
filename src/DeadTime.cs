/*
 * Shows the object on iniciar and hides it again deadTime seconds later, without destroying it.
 */
using UnityEngine;

[System.Serializable]
public class DeadTime : MonoBehaviour {
	public float deadTime;

	public virtual void Awake () {
	}

	public virtual void iniciar () {
		gameObject.SetActive(true);
		// Invoke finds the method by its name string, so renaming destruye silently breaks this
		// timer.
		Invoke("destruye",deadTime);
	}

	public virtual void destruye () {
		gameObject.SetActive(false);
	}

	public virtual void Main () {
	}
}

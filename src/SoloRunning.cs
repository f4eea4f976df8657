/*
 * Sets this object's animations to loop and blends in the run clip when Corre is called.
 */
using UnityEngine;

[System.Serializable]
public class SoloRunning : UnityEngine.MonoBehaviour
{

	public virtual void Awake()
	{
	}
	public virtual void Start()
	{
		animation.wrapMode = UnityEngine.WrapMode.Loop;
	}
	public virtual void Update()
	{
	}
	public virtual void Corre()
	{
		animation.Blend("run");
	}
	public virtual void Main()
	{
	}
}

/*
 * Scrolls this renderer's main texture horizontally. The offset is computed from total time, so
 * the default speed moves it 0.02 per second.
 */
using UnityEngine;


[System.Serializable]
public class SkyScroll : UnityEngine.MonoBehaviour
{
	public float scrollSpeed = 0.01f;

	float offset;

	UnityEngine.Material mat;
	public virtual void Start()
	{
		mat = gameObject.renderer.material;
		InvokeRepeating("scrollSky", 0.1f, 0.02f);
	}
	public virtual void scrollSky()
	{
		offset = UnityEngine.Time.time * scrollSpeed*2;
		mat.mainTextureOffset = new UnityEngine.Vector2(offset, 0);
	}
	public virtual void Main()
	{
	}
}

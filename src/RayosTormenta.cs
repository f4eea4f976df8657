/*
 * Plays random lightning strikes. A 0.1 second poll waits a random 2 to 4 seconds, then caeRayo
 * cancels the poll, flickers one random bolt 4 to 6 times and restarts the poll. LateUpdate gives
 * the light and front clouds the flash look while the current bolt is visible and near the main
 * camera; caeRayo restores the cached originals between flickers.
 */
using UnityEngine;


[System.Serializable]
public class RayosTormenta : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] rayos;

	public UnityEngine.GameObject nubesFront;

	public UnityEngine.GameObject mainLight;

	float tiempoEspera;

	float tiempoRayo;

	int rayoId;

	int flashes;

	int flash;

	float delay;

	UnityEngine.Material nubesMatFrontal;

	UnityEngine.Color nubesOriginalColor;

	UnityEngine.Color nubesFlashColor;

	bool seVeRayo;

	UnityEngine.Transform mainLightT;

	UnityEngine.Vector3 mainLightOriginalAngles;

	UnityEngine.Color mainLightOriginalColor;

	float mainLightOriginalIntensidad;
	public virtual void Start()
	{
		for (int i = 0; i < rayos.Length; i++)
		{
			rayos[i].SetActive(false);
		}
		nubesMatFrontal = nubesFront.renderer.material;
		nubesOriginalColor = nubesMatFrontal.GetColor("_Emission");
		mainLightT = mainLight.transform;
		mainLightOriginalAngles = mainLight.transform.eulerAngles;
		mainLightOriginalColor = mainLight.light.color;
		mainLightOriginalIntensidad = mainLight.light.intensity;
		nubesFlashColor = new UnityEngine.Color(1, 1, 1, 1);
		// Integer arguments make the maximum exclusive, giving whole waits of 2, 3 or 4 seconds.
		tiempoEspera = UnityEngine.Random.Range(2, 5);
		tiempoRayo = UnityEngine.Time.time;
		InvokeRepeating("esperaRayo", 0.1f, 0.1f);
	}
	public virtual System.Collections.IEnumerator caeRayo()
	{
		// Stops esperaRayo so that no second strike starts while this one runs.
		CancelInvoke();
		rayoId = UnityEngine.Random.Range(0, rayos.Length);
		flashes = UnityEngine.Random.Range(4, 7);
		for (flash = 0;flash<flashes;flash++)
		{
			rayos[rayoId].SetActive(true);
			delay = UnityEngine.Random.Range(0, 0.2f);
			yield return new UnityEngine.WaitForSeconds(delay);
			rayos[rayoId].SetActive(false);
			// Restoring the original emission also re-arms LateUpdate, which flashes only while
			// the emission matches it.
			nubesMatFrontal.SetColor("_Emission", nubesOriginalColor);
			mainLightT.eulerAngles = mainLightOriginalAngles;
			mainLight.light.color = mainLightOriginalColor;
			mainLight.light.intensity = mainLightOriginalIntensidad;
			delay = UnityEngine.Random.Range(0, 0.2f);
			yield return new UnityEngine.WaitForSeconds(delay);
		}
		tiempoEspera = UnityEngine.Random.Range(2, 5);
		tiempoRayo = UnityEngine.Time.time;
		InvokeRepeating("esperaRayo", 0.1f, 0.1f);
	}
	public virtual void LateUpdate()
	{
		// The 42 unit range limits flashes to bolts near the main camera.
		if (rayos[rayoId].renderer.isVisible && UnityEngine.Mathf.Abs(UnityEngine.Vector3.Distance(UnityEngine.Camera.main.transform.position, rayos[rayoId].transform.position)) < 42)
		{
			seVeRayo = true;
		}
		else
		{
			seVeRayo = false;
		}
		if ((seVeRayo) && (nubesMatFrontal.GetColor("_Emission") == nubesOriginalColor))
		{
			mainLightT.eulerAngles = new UnityEngine.Vector3(30, 180, 0);
			mainLight.light.color = nubesFlashColor;
			mainLight.light.intensity = 10;
			nubesMatFrontal.SetColor("_Emission", nubesFlashColor);
			// The thunder sound is not restarted while it is still playing.
			if (!audio.isPlaying)
			{
				audio.Play();
			}
		}
	}
	public virtual void esperaRayo()
	{
		// Compares the time since the last strike ended, or since Start, against the chosen wait.
		if ((UnityEngine.Time.time - tiempoRayo) > (tiempoEspera))
		{
			StartCoroutine(caeRayo());
		}
	}
	public virtual void Main()
	{
	}
}

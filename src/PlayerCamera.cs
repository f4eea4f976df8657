/*
 * Drives a side-following camera and the level flow around it. LateUpdate keeps the camera behind
 * and above the player, easing a horizontal lead toward the player's facing, and counts play time
 * only while following. Nuts are counted here, and those registered through pushNut can be sent
 * back to the player by descargaNuts. iTween fades call back by name into the ready, score and
 * scene-loading steps.
 */
using UnityEngine;


[System.Serializable]
public class PlayerCamera : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject player = null;

	public float distance = 10;

	public float retraso;

	public float altura;

	public UnityEngine.GameObject nutObj = null;

	public UnityEngine.Transform spawn = null;

	public string nextLevel;

	int nuts;

	private bool  caida;

	float gameTime;

	ThirdPersonController playerScript;

	float retrasoActivo;
	UnityEngine.Transform target;

	string level = "";

	bool camReady;

	bool following = true;
	public virtual string getTime()
	{
		// Rounds elapsed time up to whole seconds, then splits it into zero-padded minutes and
		// seconds; for gameTime 125.3, iSecs is 126, iMins is 2 and the result is "02:06".
		int iSecs = (int)UnityEngine.Mathf.Ceil(gameTime);
		int iMins = (int)UnityEngine.Mathf.Ceil(iSecs / 60);
		iSecs = iSecs - (iMins * 60);
		string minStr = ((iMins >= 10) ? string.Empty : "0") + iMins;
		string secsStr = ((iSecs >= 10) ? string.Empty : "0") + iSecs;
		return string.Empty + minStr + ":" + secsStr;
	}

	UnityEngine.Transform myT;

	UnityEngine.GameObject[] nutsGO;

	UnityEngine.Transform[] nutsT;

	bool controlled;

	GameInterfaz interfazScript;

	int idx;
	public virtual void Awake()
	{
		nutsGO = new UnityEngine.GameObject[1000];
		nutsT = new UnityEngine.Transform[1000];
	}
	public virtual void Start()
	{
		interfazScript = ((GameInterfaz)UnityEngine.GameObject.Find("Interfaz").GetComponent("GameInterfaz"));
		UnityEngine.Screen.sleepTimeout = -1;
		useGUILayout = false;
		float standardHeight = 1;
		// Both sides are integers, so the division truncates and the 40 degree field of view
		// applies whenever the width is at least the height and below twice it.
		float realRatio = UnityEngine.Screen.width / UnityEngine.Screen.height;
		if (standardHeight == realRatio)
		{
			gameObject.camera.fieldOfView = 40f;
		}
		myT = gameObject.transform;
		if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) && (UnityEngine.Screen.width > 800))
		{
			UnityEngine.Screen.SetResolution(700, 420, true);
		}
		target = player.transform;
		playerScript = ((ThirdPersonController)target.GetComponent("ThirdPersonController"));
		// Moves the player to the spawn point, then fades sound and picture in over two seconds;
		// finFadeCamara runs when the picture fade ends.
		target.position = spawn.position;
		iTween.AudioFrom(gameObject, iTween.Hash("volume", 0, "time", 2));
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(iTween.Hash("amount", 1, "time", 2, "oncomplete", "finFadeCamara", "oncompletetarget", gameObject));
		retrasoActivo = retraso;
	}
	public virtual void Cayendo()
	{
		caida = true;
	}
	public virtual void finCaida()
	{
		caida = false;
	}
	public virtual void LateUpdate()
	{
		UnityEngine.Vector3 targetPos = new UnityEngine.Vector3(target.position.x + (retrasoActivo / 1.5f), target.position.y, target.position.z);
		if (controlled)
		{
			return;
		}
		if (following)
		{
			// The camera sits retrasoActivo behind the player on x, altura above it and distance
			// back on z.
			myT.position = new UnityEngine.Vector3(target.position.x - retrasoActivo, myT.position.y, myT.position.z);
			myT.position = new UnityEngine.Vector3(myT.position.x, target.position.y + altura, myT.position.z);
			myT.position = new UnityEngine.Vector3(myT.position.x, myT.position.y, target.position.z - distance);
			myT.LookAt(targetPos);
			gameTime += UnityEngine.Time.deltaTime;
			// The lead eases toward retraso when the player moves right and toward -retraso when
			// moving left; with retraso 3, a lead of 0 and deltaTime 0.02, one frame moves it to
			// 0.072.
			if ((playerScript.GetDirection().x > 0) && (retrasoActivo < retraso))
			{
				retrasoActivo = UnityEngine.Mathf.Lerp(retrasoActivo, retraso, UnityEngine.Time.deltaTime * 1.2f);
			}
			else
			{
				if ((playerScript.GetDirection().x < 0) && (retrasoActivo > -retraso))
				{
					retrasoActivo = UnityEngine.Mathf.Lerp(retrasoActivo, -retraso, UnityEngine.Time.deltaTime * 1.2f);
				}
			}
		}
		else
		{
			myT.LookAt(targetPos);
		}
	}
	public virtual void setFollowing(bool b)
	{
		following = b;
	}
	public virtual void sumaNut(UnityEngine.GameObject g)
	{
		nuts++;
		interfazScript.sumaNutTotal();
	}
	public virtual void pushNut(UnityEngine.GameObject g)
	{
		nutsGO[idx] = g;
		nutsT[idx] = g.transform;
		idx++;
	}
	
	public virtual int getNuts()
	{
		return nuts;
	}
	public virtual void setNuts(int n)
	{
		nuts = n;
	}


	/// <summary>
	/// Releases up to i inactive registered nuts, one every 0.1 seconds, placing each near the
	/// camera and sending it toward the player. The stop test follows the first release, so an i of
	/// 0 or less still releases one.
	/// </summary>
	public virtual System.Collections.IEnumerator descargaNuts(int i)
	{
		int remaining = i;
		UnityEngine.Vector3 vec = transform.position;
		vec.x += 1.11f;
		vec.y += 0.57f;
		vec.z += 2;
		for (int counter = 0; counter < idx; ++counter)
		{
			UnityEngine.GameObject current = nutsGO[counter];
			if (current.activeSelf)
			{
				continue;
			}
			nutsT[counter].position = vec;
			rotaPerno rota = ((rotaPerno)current.GetComponent("rotaPerno"));
			rota.setDestination(target);
			nuts--;
			remaining -= 1;
			yield return new UnityEngine.WaitForSeconds(0.1f);
			if (nuts < 1 || remaining < 1) break;
		}
		yield break;
	}

	public virtual void cambiaNivel()
	{
		iTween.CameraFadeAdd();
		// Fades picture and sound out over two seconds; finFadeCambiaNivel then hides the player
		// and shows the score.
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2, "oncomplete", "finFadeCambiaNivel", "oncompletetarget", gameObject));
		iTween.AudioTo(gameObject, iTween.Hash("volume", 0, "time", 2));
	}
	public virtual void fadeBlack()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2, "oncomplete", "fadeIn", "oncompletetarget", gameObject));
	}
	public virtual void fadeIn()
	{
		iTween.CameraFadeFrom(iTween.Hash("amount", 1, "time", 2, "oncomplete", "finFadeCamara", "oncompletetarget", gameObject));
	}
	public virtual void finFadeCambiaNivel()
	{
		playerScript.HidePlayer();
		System.GC.Collect();
		interfazScript.showScore();
	}
	public virtual void goNextLevel()
	{
		// An empty nextLevel shows the credits menu instead of loading a scene.
		if (nextLevel != string.Empty)
		{
			interfazScript.ponLoading();
			UnityEngine.Application.LoadLevel(nextLevel);
		}
		else
		{
			interfazScript.setMenuCredits();
		}
	}
	public virtual void finFadeCamara()
	{
		iTween.CameraFadeDestroy();
		camReady = true;
	}
	public virtual UnityEngine.Vector3 getSpawnPoint()
	{
		return spawn.position;
	}
	public virtual void fadeOut(string lvl)
	{
		// An empty name reloads the current scene; goGame runs when the audio fade ends and loads
		// level.
		if (lvl != string.Empty)
		{
			level = lvl;
		}
		else
		{
			level = UnityEngine.Application.loadedLevelName;
		}
		iTween.AudioTo(gameObject, iTween.Hash("volume", 0, "time", 2, "oncomplete", "goGame"));
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2));
	}
	public virtual void goGame()
	{
		interfazScript.ponLoading();
		UnityEngine.Application.LoadLevel(level);
	}
	public virtual bool isReady()
	{
		return camReady;
	}
	public virtual void switchCam()
	{
		// While controlled is true, LateUpdate returns early and leaves the camera where other
		// code puts it.
		controlled = !controlled;
	}
	public virtual UnityEngine.GameObject[] getNutsArray()
	{
		return nutsGO;
	}
	public virtual void Main()
	{
	}
}

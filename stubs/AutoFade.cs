// Stand-in for the AutoFade scene-fade script: a tiny own replacement that waits out the fade and loads the scene; nothing is drawn.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoFade : MonoBehaviour
{
	static AutoFade instance;

	/// <summary>
	/// Waits fadeOutTime seconds of game time, loads the scene, waits fadeInTime, then goes.
	/// Ignored while a fade is already running. The colour is not used, as nothing is drawn.
	/// </summary>
	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (instance != null) return;
		GameObject go = new GameObject("AutoFade");
		Object.DontDestroyOnLoad(go);
		instance = go.AddComponent<AutoFade>();
		instance.StartCoroutine(instance.Fade(levelName, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade(string levelName, float fadeOutTime, float fadeInTime)
	{
		yield return new WaitForSeconds(fadeOutTime);
		SceneManager.LoadScene(levelName);
		yield return new WaitForSeconds(fadeInTime);
		instance = null;
		Destroy(gameObject);
	}
}

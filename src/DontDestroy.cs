using UnityEngine;

/// <summary>
/// Root of the object that every scene shares (music, sounds, buttons, settings, language, scene
/// fade). One is kept across loads; a copy made while it is kept goes at once, unless the kept one
/// has flag_singleton lowered, in which case the kept one goes and the copy takes over.
/// </summary>
public class DontDestroy : MonoBehaviour
{
	public static DontDestroy instance;
	public bool flag_singleton = true;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			if (instance.flag_singleton)
			{
				// Destroyed at once, so the copy's other scripts never Awake and take the singletons.
				DestroyImmediate(gameObject);
				return;
			}
			DestroyImmediate(instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

/*
 * Plays background music: the menu clip from Awake, then clips chosen each frame from the scene
 * name and the game state flags of TargetButton, Timer, GameController and Shop. Each switch
 * happens once, because its branch clears its trigger flag or checks the current clip first. Mute
 * follows the "music" PlayerPrefs value, which is re-read whenever flag_setMusic is set.
 */
using UnityEngine;

using UnityEngine.UI;

public class MusicController : MonoBehaviour {
	public static int music;
	public bool flag_thuThach;
	/// <summary>
	/// Set to true to make the next Update reload the mute setting.
	/// </summary>
	public bool flag_setMusic = true ;
	/// <summary>
	/// Allows one random in-game track per play, and is cleared once a track is picked.
	/// </summary>
	public bool flag_inGame = true;

	public AudioClip MusicGameMenu;
	public AudioClip MusicShop1;
	public AudioClip MusicShop2;
	public AudioClip NhacThuThach;
	public AudioClip MusicGameOver;
	public AudioClip MusicInGame1;
	public AudioClip MusicInGame2;
	public AudioClip MusicInGame3;
	public AudioClip MusicInGame4;

	public AudioSource _audioSoure;

	public int current_music;

	private int numMusicInGame = 1;
	private int numMusicShop = 1;
	public static MusicController instance = null;

	void Awake ()
	{
		instance = this;

		_audioSoure.clip = MusicGameMenu;
		_audioSoure.Play ();
	}

	// Use this for initialization
	void Start () {
		current_music = GetMusic ();
	}
	
	// Update is called once per frame
	void Update () {
		if (flag_setMusic == true)
		{
			flag_setMusic = false;

			current_music = GetMusic ();

			// A stored 1 mutes. Unset prefs read as 0, so music is on by default.
			if (current_music == 1)
			{
				_audioSoure.mute = true ;
			}
			else
			{
				_audioSoure.mute = false ;
			}
		}

		if (TargetButton.instance.nameScene == "GamePlay") 
		{
			if (flag_thuThach)
			{
				flag_thuThach = false;

				_audioSoure.Stop ();
				_audioSoure.clip = NhacThuThach;
				_audioSoure.loop = false;
				_audioSoure.Play ();
			}
			else if (Timer.instance.flag_time == true && flag_inGame == true && _audioSoure.isPlaying == false)
			{
				flag_inGame = false;
                numMusicInGame = Random.Range(1, 5);

                _audioSoure.Stop ();
				_audioSoure.loop = true;
                if (numMusicInGame == 1)
				{
					_audioSoure.volume = 1f;
					_audioSoure.clip = MusicInGame1;
				}
                else if (numMusicInGame == 2)
                {
                    _audioSoure.volume = 1f;
                    _audioSoure.clip = MusicInGame2;
                }
                else if (numMusicInGame == 3)
                {
                    _audioSoure.volume = 0.5f;
                    _audioSoure.clip = MusicInGame3;
                }
                else if (numMusicInGame == 4)
                {
                    _audioSoure.volume = 1f;
                    _audioSoure.clip = MusicInGame4;
                }
                _audioSoure.Play ();
			}

			// A time of -1 alone, with neither flag set, changes nothing here.
			if (Timer.instance.time == -1 || GameController.instance.flag_win || GameController.instance.flag_gameOver)
			{
				if (GameController.instance.flag_win)
				{
					// Clearing flag_win makes the win music start once rather than every frame.
					GameController.instance.flag_win = false;
                    numMusicShop = Random.Range(1, 3);

                    _audioSoure.Stop ();
					_audioSoure.loop = true;
					_audioSoure.volume = 1f;
                    if (numMusicShop == 1)
                    {
                        _audioSoure.clip = MusicShop1;
                    }
                    else
                    {
                        _audioSoure.clip = MusicShop2;
                    }
                    _audioSoure.Play ();
				}
				else if (GameController.instance.flag_gameOver && _audioSoure.clip.name != "nhac thua cuoc")
				{
					_audioSoure.Stop ();
					_audioSoure.loop = false;
					_audioSoure.volume = 1f;
					_audioSoure.clip = MusicGameOver;
					_audioSoure.Play ();
				}
			}
		}
		else if (TargetButton.instance.nameScene == "Shop")
		{
			// Switches only from no clip or a clip named "BG", so once a shop track is set this
			// does not repeat. loop keeps its previous setting here.
			if (_audioSoure.clip == null || _audioSoure.clip.name == "BG")
			{
				if (Shop.instance.stopMusic == false)
				{
                    numMusicShop = Random.Range(1, 3);

                    _audioSoure.Stop ();
					_audioSoure.volume = 1f;
                    if (numMusicShop == 1)
                    {
                        _audioSoure.clip = MusicShop1;
                    }
                    else
                    {
                        _audioSoure.clip = MusicShop2;
                    }
                    _audioSoure.Play ();
				}
			}
		}
	}

	/// <summary>
	/// Stores the value Update reads. Set flag_setMusic afterwards so the change takes effect.
	/// </summary>
	public static void SetMusic(int num)
	{
		PlayerPrefs.SetInt ("music", num);
		PlayerPrefs.Save ();
	}

	public static int GetMusic()
	{
		return PlayerPrefs.GetInt ("music");
	}
}

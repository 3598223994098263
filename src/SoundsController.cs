using UnityEngine;

/// <summary>
/// Sound effects. Other scripts raise a flag_*; Update clears it and plays its clip once on
/// _audioSoure. flag_complete stays raised as the level's state (goal reached). _audioSoure2 loops
/// the reel while the hook pulls back, and _audioSoure1 ticks the last seconds of the clock. A
/// saved "sounds" value of 1 means muted.
/// </summary>
public class SoundsController : MonoBehaviour {
	public static SoundsController instance = null;

	public bool flag_setSounds = true;
	public bool isMute;
	public bool activeSound3s = true;

	public bool flag_Button;
	public bool flag_ThaNeo;
	public bool flag_ThuNeo;
	public bool flag_KeoTruot;
	public bool flag_KhongKeoDuoc;
	public bool flag_ElectricHit;
	public bool flag_KeoTrung500Gold;
	public bool flag_KeoTrungGold;
	public bool flag_KeoTrungDa;
	public bool flag_KeoTrungKimCuong;
	public bool flag_KeoTrungPearl;
	public bool flag_KeoTrungAnimal;
	public bool flag_keoCa;
	public bool flag_keoCua;
	public bool flag_KeoTrungGiftRd;
	public bool flag_500GoldUp;
	public bool flag_500GoldDown;
	public bool flag_SoundStrength;
	public bool flag_TNT;
	public bool flag_complete;

	public AudioClip SoundButton;
	public AudioClip SoundThaNeo;
	public AudioClip SoundThuNeo;
	public AudioClip SoundKeoTruot;
	public AudioClip SoundKhongKeoDuoc;
	public AudioClip SoundElectricHit;
	public AudioClip SoundKeoTrung500Gold;
	public AudioClip SoundKeoTrungGold;
	public AudioClip SoundKeoTrungDa;
	public AudioClip SoundKeoTrungKimCuong;
	public AudioClip SoundKeoTrungPearl;
	public AudioClip SoundKeoTrungAnimal;
	public AudioClip SoundKeoCa;
	public AudioClip SoundKeoCua;
	public AudioClip SoundKeoTrungGiftRd;
	public AudioClip Sound500GoldUp;
	public AudioClip Sound500GoldDown;
	public AudioClip SoundStrength;
	public AudioClip SoundTNT;
	public AudioClip SoundComplete;
	public AudioClip SoundKeoNeo;
	public AudioClip Sound3s;

	public AudioSource _audioSoure;
	public AudioSource _audioSoure1;
	public AudioSource _audioSoure2;

	string currentScene;
	bool flag_completePlayed = false;
	int timeTick = -1;

	void Awake ()
	{
		instance = this;
	}

	void Update ()
	{
		// Mute is re-read from saved settings only when flag_setSounds is raised.
		if (flag_setSounds)
		{
			flag_setSounds = false;
			isMute = GetSounds () == 1;
			_audioSoure.mute = isMute;
			_audioSoure1.mute = isMute;
			_audioSoure2.mute = isMute;
		}

		// Each scene starts a new level state: the goal is not reached yet and the countdown may
		// tick again.
		if (currentScene != TargetButton.instance.nameScene)
		{
			currentScene = TargetButton.instance.nameScene;
			flag_complete = false;
			flag_completePlayed = false;
			activeSound3s = true;
			timeTick = -1;
		}

		PlaySound (ref flag_Button, SoundButton);
		PlaySound (ref flag_ThaNeo, SoundThaNeo);
		PlaySound (ref flag_ThuNeo, SoundThuNeo);
		PlaySound (ref flag_KeoTruot, SoundKeoTruot);
		PlaySound (ref flag_KhongKeoDuoc, SoundKhongKeoDuoc);
		PlaySound (ref flag_ElectricHit, SoundElectricHit);
		PlaySound (ref flag_KeoTrung500Gold, SoundKeoTrung500Gold);
		PlaySound (ref flag_KeoTrungGold, SoundKeoTrungGold);
		PlaySound (ref flag_KeoTrungDa, SoundKeoTrungDa);
		PlaySound (ref flag_KeoTrungKimCuong, SoundKeoTrungKimCuong);
		PlaySound (ref flag_KeoTrungPearl, SoundKeoTrungPearl);
		PlaySound (ref flag_KeoTrungAnimal, SoundKeoTrungAnimal);
		PlaySound (ref flag_keoCa, SoundKeoCa);
		PlaySound (ref flag_keoCua, SoundKeoCua);
		PlaySound (ref flag_KeoTrungGiftRd, SoundKeoTrungGiftRd);
		PlaySound (ref flag_500GoldUp, Sound500GoldUp);
		PlaySound (ref flag_500GoldDown, Sound500GoldDown);
		PlaySound (ref flag_SoundStrength, SoundStrength);
		PlaySound (ref flag_TNT, SoundTNT);

		// flag_complete is not cleared: GameController reads it for the rest of the level.
		if (flag_complete && !flag_completePlayed)
		{
			flag_completePlayed = true;
			_audioSoure.clip = SoundComplete;
			_audioSoure.Play ();
		}

		if (currentScene == "GamePlay")
		{
			// The reel loops while the hook pulls back and the clock runs (not while paused);
			// GameController switches the source off when the reel ends.
			if (GameController.instance.vector_Moneo == -1 && Timer.instance.flag_time)
			{
				if (!_audioSoure2.enabled)
					_audioSoure2.enabled = true;
				if (!_audioSoure2.isPlaying)
				{
					_audioSoure2.clip = SoundKeoNeo;
					_audioSoure2.loop = true;
					_audioSoure2.Play ();
				}
			}

			// One tick for each of the clock's last five seconds.
			if (activeSound3s && Timer.instance.flag_time && Timer.instance.time >= 1 && Timer.instance.time <= 5 && Timer.instance.time != timeTick)
			{
				timeTick = Timer.instance.time;
				_audioSoure1.clip = Sound3s;
				_audioSoure1.Play ();
			}
		}
	}

	void PlaySound (ref bool flag, AudioClip clip)
	{
		if (flag)
		{
			flag = false;
			_audioSoure.clip = clip;
			_audioSoure.Play ();
		}
	}

	public static void SetSounds(int num)
	{
		PlayerPrefs.SetInt ("sounds", num);
		PlayerPrefs.Save ();
	}

	public static int GetSounds()
	{
		return PlayerPrefs.GetInt ("sounds");
	}
}

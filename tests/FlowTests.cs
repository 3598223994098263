/*
 * End-to-end tests that drive whole sessions through the Play base class's string commands and
 * check scenes, panels, texts and saved values across winning, timing out, pausing and resuming,
 * missions and music. Most tests seed saved values before Open so the game starts from them.
 * Emptying Game.objectLists is how a test clears the map to win, and TimeOut and Reel advance play
 * to an expired clock or to a returned hook.
 */
using UnityEngine;
using Xunit;

public class FlowTests : Play
{
	/// <summary>
	/// Zeroing the clock and waiting two seconds lets the game notice the time is up; the tests
	/// then expect the Revive Panel.
	/// </summary>
	void TimeOut() { Timer.instance.time = 0; Do("wait 2"); }

	/// <summary>
	/// Waits in half-second steps while Game.vector_Moneo is not 0, the value HookAtRest in
	/// GamePlayTests requires at rest, for at most 20 steps (10 seconds), then one more second.
	/// </summary>
	void Reel()
	{
		for (int i = 0; i < 20 && Game.vector_Moneo != 0; i++)
			Do("wait 0.5");
		Do("wait 1");
	}

	/// <summary>
	/// Names a track even when its source is muted, since only isPlaying is checked; nothing
	/// playing gives an empty string.
	/// </summary>
	static string Music()
	{
		AudioSource music = MusicController.instance._audioSoure;
		return music.isPlaying ? music.clip.name : "";
	}

	[Fact]
	public void ClearingTheMapAtTheGoalWinsToTheShopAndTheLastLevelCongratulates()
	{
		PlayerPrefs.SetInt("current_score", 5000);
		Open();
		PlayLevel(1, 5);
		// An empty item list counts as a cleared map, which ends the level as a win within the
		// next second.
		Game.objectLists.Clear();
		Do("wait 1");
		Assert.True(Shown("Win Panel"));
		Assert.Equal("5000", Text("Win Score"));
		Assert.Equal(2, GameManager._get_level());
		Assert.Equal(5000, GameManager.GetHightScore());
		Do("wait 4");
		Assert.Equal("Shop", Scene());
		Do("key Escape", "click Yes Button", "wait 1");
		// Level 85 is the last: winning it keeps the scene at GamePlay and shows the
		// Congratulation Panel in place of the Win Panel.
		PlayLevel(85, 5);
		Game.objectLists.Clear();
		Do("wait 5");
		Assert.Equal("GamePlay", Scene());
		Assert.True(Shown("Congratulation Panel"));
		Assert.False(Shown("Win Panel"));
		Assert.Equal(1, GameManager.GetCongratulation());
		Do("click Main Menu Button", "wait 1", "key Escape");
		Assert.Equal("GameMenu", Scene());
		Assert.True(Shown("Exit Panel"));
		Assert.False(Shown("Setting Panel"));
	}

	[Fact]
	public void TimeOutOffersAReviveThatWinsAfterTheAdOrSkipsToGameOver()
	{
		PlayerPrefs.SetInt("num_ice", 2);
		Open();
		PlayLevel(1, 5);
		TimeOut();
		Assert.True(Shown("Revive Panel"));
		Assert.False(Shown("Skip Button"));
		Do("wait 1", "click Skip Button");
		Assert.True(Shown("Game Over Panel"));
		Do("wait 4");
		Assert.Equal("GameMenu", Scene());
		Assert.Equal(0, GameManager._get_level());
		Assert.Equal(0, GameManager._get_num_help("num_ice"));
		PlayLevel(1, 5);
		TimeOut();
		Do("click Yes Revive Button");
		Assert.True(Shown("Win Panel"));
		Assert.Equal(650, GameManager.Get_Current_Score());
		Assert.Equal(1, ReviveController._get_isUseRevive());
		Assert.Equal(6, ReviveController._get_countDown());
		Assert.Equal(2, GameManager._get_level());
	}

	[Fact]
	public void PauseMenuSavesTheLevelAndContinueResumesIt()
	{
		PlayerPrefs.SetInt("current_score", 120);
		Open();
		PlayLevel(1, 5);
		Do("click Pause Button");
		Assert.True(Shown("Setting Panel"));
		// The click's output is compared: in the pause menu the Next Level Button does nothing but
		// report that it is greyed out.
		Assert.Equal("Next Level Button is greyed out\n", Do("click Next Level Button"));
		Do("key Escape", "wait 1");
		Assert.False(Shown("Setting Panel"));
		Do("key Escape", "wait 1");
		Assert.True(Shown("Setting Panel"));
		int time = Timer.instance.time;
		Do("click Menu Button");
		Assert.True(Shown("Saving Panel"));
		Do("wait 4");
		Assert.Equal("GameMenu", Scene());
		Do("click Start Button", "click Continue Button", "wait 0.5");
		Assert.True(Shown("Loading Panel"));
		Do("wait 3");
		Assert.False(Shown("Loading Panel"));
		Assert.Equal("01", Text("Level"));
		Assert.Equal(time.ToString(), Text("Time"));
		Assert.Equal("120", Text("Score"));
		Do("key Escape", "click Menu Button", "wait 4", "click Start Button", "click New Game Button", "wait 1");
		Assert.True(Shown("Perform Panel"));
		Assert.Equal(59, Timer.instance.time);
	}

	[Fact]
	public void UsingIceCountsTheDailyMissionAndPaysItsReward()
	{
		ReadMission.SetMission("Use 1 Ice Cube");
		ReadMission.SetPrice("250$");
		ReadMission.SetGoalMission(1);
		ReadMission.SaveMissionCompleted("-0--1-");
		PlayerPrefs.SetInt("num_ice", 1);
		Open();
		PlayLevel(1, 5);
		Assert.Equal("Use 1 Ice Cube (0/1)", Text("Mission"));
		Assert.Equal("Reward: 250$", Text("Reward"));
		// The gold reaches the miner during the reward's one-second wait.
		ThrowAt("300 gold (1)", 3f);
		Do("wait 1.8", "click Ice Button", "wait 3");
		Assert.Equal(0, ReadMission.GetGoalMission());
		Assert.Equal("", ReadMission.GetMission());
		// 550 is the 300 gold plus the 250 reward.
		Assert.Equal(550, GameManager.Get_Current_Score());
		Assert.Equal("550", Text("Score"));
		Do("key Escape", "click Menu Button", "wait 4");
		PlayLevel(1, 5);
		Assert.Equal(550, GameManager.Get_Current_Score());
	}

	[Fact]
	public void MusicFollowsThePlayAndSavedMuteSilencesMusicAndSounds()
	{
		// A saved 1 means muted (see MenuTests.SettingsToggleVolumeAndMusic); muted tracks still
		// play, so Music() still names them and the tracks can be followed.
		MusicController.SetMusic(1);
		SoundsController.SetSounds(1);
		PlayerPrefs.SetInt("current_score", 650);
		Open();
		Assert.Equal("BG", Music());
		Do("type Level Input 1", "click Join Button", "wait 1", "click Play Button", "wait 2.5");
		Assert.Equal("nhac thu thach", Music());
		Do("wait 3");
		Assert.StartsWith("nhac game", Music());
		Game.objectLists.Clear();
		Do("wait 1");
		Assert.StartsWith("nhac shop", Music());
		// From the shop, Play starts the next level; running its clock out and skipping the revive
		// reaches the losing track.
		Do("wait 4", "click Play Button", "wait 5");
		TimeOut();
		Do("wait 1", "click Skip Button");
		Assert.Equal("nhac thua cuoc", Music());
		Assert.True(MusicController.instance._audioSoure.mute);
		SoundsController sounds = SoundsController.instance;
		Assert.True(sounds._audioSoure.mute && sounds._audioSoure1.mute && sounds._audioSoure2.mute);
	}

	[Fact]
	public void MissionCountsOnlyItsOwnKind()
	{
		PlayerPrefs.SetInt("num_ice", 2);
		PlayerPrefs.SetInt("num_dynamite", 1);
		Open();
		PlayLevel(81, 5);
		// Each case names the item to catch, the MissionType to set and how much the goal must
		// drop: 300 gold under type 3 takes 1000 to 700, while ruby 2 under type 6 leaves it at
		// 1000.
		var cases = new (string what, int type, int counted)[]
		{
			("300 gold (1)", 3, 300), ("ruby 2 (1)", 4, 1), ("ruby 2 (2)", 6, 0), ("cua 1 (1)", 5, 1), ("cua 3 (1)", 4, 0),
			("al 3 (1)", 6, 1), ("ice", 1, 1), ("ice", 2, 0), ("ruby 2 (3)", 2, 1),
		};
		foreach (var (what, type, counted) in cases)
		{
			MissionController.instance.MissionType = type;
			// Both the saved goal and the controller's copy are reset, so every case starts from
			// 1000 whatever the case before counted.
			ReadMission.SetGoalMission(1000);
			MissionController.instance.goalMission = 1000;
			// Ice cases press B, the ice key (see GamePlayTests), so type 1 counts an ice use and
			// type 2 does not.
			if (what == "ice")
				Do("key B");
			else if (type == 2)
			{
				// Type 2 cases throw at the item and blow it up with D, the dynamite key, so what
				// type 2 counts is the dynamite use.
				ThrowAt(what, 3f);
				Do("key D");
				Reel();
			}
			else
			{
				ThrowAt(what, 1.5f);
				Reel();
			}
			Assert.True(1000 - counted == ReadMission.GetGoalMission(), what + " as type " + type + ": " + ReadMission.GetGoalMission());
		}
	}

	[Fact]
	public void ResumeRebuildsTheRopeToTheHeldItemOrRestsItWhenIdle()
	{
		Open();
		PlayLevel(1, 5);
		ThrowAt("100 gold (1)", 2.5f);
		Do("key Escape");
		float rope = Game.chieudai_dayneo, angle = Game.transform.eulerAngles.z;
		Do("click Menu Button", "wait 4", "click Start Button", "click Continue Button", "wait 0.5");
		Assert.InRange(Game.chieudai_dayneo, rope - 0.05f, rope + 0.05f);
		Assert.InRange(Game.transform.eulerAngles.z, angle - 1, angle + 1);
		Assert.Equal("100 gold (1)", MoNeoCollision._instance.name_of_exploited_mineral);
		Assert.True(Vector3.Distance(Find("100 gold (1)").transform.position, Game.mo_neo.transform.position) < 0.5f);
		Do("wait 6");
		Assert.Equal(100, GameManager.Get_Current_Score());
		float right = 0;
		// Samples the swing for six seconds; angles under 180 are one side, since z wraps to near
		// 360 on the other, and the widest must be 70 to 81.
		for (int i = 0; i < 60; i++, Do("wait 0.1"))
			if (Game.transform.eulerAngles.z < 180) right = Mathf.Max(right, Game.transform.eulerAngles.z);
		Assert.InRange(right, 70, 81);
		Do("key Escape", "click Menu Button", "wait 4", "click Start Button", "click Continue Button", "wait 0.5");
		Assert.Equal(0.5f, Game.chieudai_dayneo);
		// The miner moved aside before the save; the resumed rope keeps its angle and length.
		Do("key Escape", "click Menu Button", "wait 4");
		PlayLevel(30, 5);
		Do("tilt 0.5", "wait 1", "tilt 0");
		while (Game.transform.eulerAngles.z > 45 && Game.transform.eulerAngles.z < 315) Do("wait 0.1");
		ThrowAt("300 gold (1)", 2.5f);
		Do("key Escape");
		rope = Game.chieudai_dayneo; angle = Game.transform.eulerAngles.z;
		Do("click Menu Button", "wait 4", "click Start Button", "click Continue Button", "wait 0.5");
		Assert.InRange(Game.chieudai_dayneo, rope - 0.05f, rope + 0.05f);
		Assert.InRange(Game.transform.eulerAngles.z, angle - 1, angle + 1);
	}

	[Fact]
	public void ResumeKeepsTakenItemsGoneAndAFinishedLevelStartsFresh()
	{
		PlayerPrefs.SetInt("current_score", 600);
		Open();
		PlayLevel(1, 5);
		ThrowAt("100 gold (1)", 1.5f);
		Do("wait 4", "key Escape", "click Menu Button", "wait 4", "click Start Button", "click Continue Button", "wait 3");
		Assert.DoesNotContain(Game.objectLists, g => g.name == "100 gold (1)");
		// Level 1 starts with 8 items (GamePlayTests counts 8 after an empty throw), so 7 means
		// only the caught gold is gone; 700 is 600 plus its 100.
		Assert.Equal(7, Game.objectLists.Count);
		Assert.Equal("700", Text("Score"));
		Game.objectLists.Clear();
		// After the win the saved level is 2, and Continue starts it fresh, with the intro and a
		// full clock, instead of resuming.
		Do("wait 5", "key Escape", "click Yes Button", "wait 1", "click Start Button", "click Continue Button", "wait 1");
		Assert.True(Shown("Perform Panel"));
		Assert.Equal("02", Text("Level"));
		Assert.Equal(59, Timer.instance.time);
		Assert.Equal(6, Game.objectLists.Count);
	}
}

/*
 * Tests the main menu and its panels (start, settings, tutorial, language, exit, starter pack) and
 * how the menu leads into a level, by seeding saved values, opening the game and sending string
 * commands. xUnit disposes each test's instance after it runs, so Dispose fails any test in which
 * the engine caught a script exception; a test that expects one must clear Engine.errors itself.
 * TouchOn turns an object's position into the screen pixels a touch command takes.
 */
using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play, IDisposable
{
	// A script exception that the engine caught fails the test.
	public void Dispose() { Assert.Empty(Engine.errors); }

	static float X(string name) { return Find(name).transform.localPosition.x; }

	// Screen pixels of an object's world point: camera orthographic 5, 1280x720.
	static string TouchOn(string name)
	{
		Vector3 w = Find(name).transform.position;
		// With the camera centred on the origin, half the view is 5 high and 5*1280/720 ≈ 8.89
		// wide. Each axis is scaled to -1..1, shifted to 0..2 and multiplied by half the pixels,
		// so x 4.44, y -2.5 gives touch 959 180.
		return "touch " + (int)((w.x / (5f * 1280 / 720) + 1) * 640) + " " + (int)((w.y / 5 + 1) * 360);
	}

	[Fact]
	public void ScoresShown()
	{
		GameManager.SetHightScore(1200);
		GameManager.Set_Current_Score(350);
		Open();
		Assert.Equal("1200", Text("High Score"));
		Assert.Equal("350", Text("Score"));
	}

	[Fact]
	public void StartOpensTheContinuePanelForASavedLevel()
	{
		// 85 is the highest saved level that Start resumes; 0 and 86 start over, as the next test
		// shows.
		GameManager._set_level(85);
		GameManager.Set_Current_Score(700);
		Open();
		Do("click Start Button");
		Assert.True(Shown("Start Panel"));
		Assert.True(Shown("Start Exit Button"));
		Assert.Equal("700$", Text("Money Text"));
		Assert.Equal("GameMenu", Scene());
	}

	[Theory, InlineData(0), InlineData(86)]
	public void StartOutsideLevels1To85StartsOverAtLevel1WithTheFirstPurchaseBonuses(int level)
	{
		GameManager._set_level(level);
		// Starting over adds each first-purchase bonus to what is held: ice 3 + 2 = 5, dynamite 1
		// + 4 = 5, score 100 + 300 = 400.
		PlayerPrefs.SetInt("num_ice", 3); PlayerPrefs.SetInt("firstIce_buy", 2);
		PlayerPrefs.SetInt("num_dynamite", 1); PlayerPrefs.SetInt("firstDynamite_buy", 4);
		PlayerPrefs.SetInt("current_score", 100); PlayerPrefs.SetInt("firstScore_buy", 300);
		Open();
		Do("click Start Button", "wait 1");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal("01", Text("Level"));
		Assert.Equal(5, GameManager._get_num_help("num_ice"));
		Assert.Equal(5, GameManager._get_num_help("num_dynamite"));
		Assert.Equal(400, GameManager.Get_Current_Score());
	}

	[Theory, InlineData(30), InlineData(59)]
	public void ContinueResumesTheSavedLevelOrStartsItFreshAt59(int time)
	{
		GameManager._set_level(7);
		GameManager.Save_Time_and_Gift(time);
		Open();
		Do("click Start Button", "click Continue Button", "wait 0.5");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal("07", Text("Level"));
		Assert.Equal(time, Timer.instance.time);
		// A saved time of 59, the full clock, counts as not yet played: the intro shows instead of
		// the Loading Panel.
		Assert.Equal(time != 59, Shown("Loading Panel"));
		Assert.Equal(time == 59, Shown("Perform Panel"));
	}

	[Fact]
	public void NewGameStartsLevel1WithTheFirstScoreBonus()
	{
		GameManager._set_level(30);
		GameManager.Set_Current_Score(5000);
		PlayerPrefs.SetInt("firstScore_buy", 300);
		Open();
		Do("click Start Button", "click New Game Button", "wait 1");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal("01", Text("Level"));
		Assert.Equal(1, GameManager._get_level());
		Assert.Equal(300, GameManager.Get_Current_Score());
	}

	[Fact]
	public void JoinATypedLevelThroughTheShopAfterATypo()
	{
		Open();
		Do("type Level Input 1a", "click Join Button", "wait 1");
		// Parsing 1a throws inside the game; the test checks that it is the only error and clears
		// the list so Dispose passes.
		Assert.IsType<FormatException>(Assert.Single(Engine.errors));
		Engine.errors.Clear();
		Assert.Equal("GameMenu", Scene());
		Do("type Level Input 12", "click Join Button", "wait 1");
		Assert.Equal("Shop", Scene());
		Assert.Equal("12", Text("Level Number Label"));
		Do("click Play Button", "wait 2");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal("12", Text("Level"));
	}

	[Fact]
	public void StartExitClosesTheContinuePanel()
	{
		GameManager._set_level(5);
		Open();
		Do("click Start Button", "wait 0.5");
		// The open Start Panel pushes the left group off to -1000; closing it brings both groups
		// back to 0.
		Assert.Equal(-1000, X("Objs Left"), 1);
		Do("click Start Exit Button", "wait 0.5");
		Assert.False(Shown("Start Exit Button"));
		Assert.Equal(Vector3.zero, Find("Start Panel").transform.localScale);
		Assert.Equal(-800, Find("Start Panel").transform.localPosition.y, 1);
		Assert.Equal(0, X("Objs Left"), 1);
		Assert.Equal(0, X("Objs Right"), 1);
	}

	[Fact]
	public void SettingsToggleVolumeAndMusic()
	{
		Open();
		Do("click Setting Button");
		Assert.True(Shown("Setting Panel"));
		// Each button toggles: the first click mutes and saves 1, the second unmutes and saves 0,
		// and the volume sprite follows.
		Do("click Volume Button", "click Music Button");
		Assert.Equal(1, SoundsController.GetSounds());
		Assert.True(SoundsController.instance._audioSoure.mute && SoundsController.instance._audioSoure2.mute);
		Assert.Equal("volume off", Find("Volume Button").GetComponent<Image>().sprite.name);
		Assert.Equal(1, MusicController.GetMusic());
		Assert.True(MusicController.instance._audioSoure.mute);
		Do("click Volume Button", "click Music Button");
		Assert.Equal(0, SoundsController.GetSounds());
		Assert.False(SoundsController.instance._audioSoure.mute);
		Assert.Equal("volume on", Find("Volume Button").GetComponent<Image>().sprite.name);
		Assert.False(MusicController.instance._audioSoure.mute);
	}

	[Fact]
	public void TutorialPagesMoveAndWrap()
	{
		Open();
		Do("click Setting Button", "click Tutorial Button");
		Assert.True(Shown("Page 1") && Shown("Next Page Button"));
		Assert.False(Shown("Back Page Button") || Shown("Setting Panel"));
		Do("click Next Page Button", "click Next Page Button");
		Assert.True(Shown("Page 3") && Shown("Back Page Button"));
		Assert.False(Shown("Page 2"));
		Do("click Next Page Button", "click Next Page Button", "click Next Page Button");
		Assert.True(Shown("Page 6"));
		Assert.NotEqual(Text("Page 5"), Text("Page 6"));
		Assert.False(Shown("Next Page Button"));
		Do("click Back Page Button");
		Assert.True(Shown("Page 5") && Shown("Next Page Button"));
		Do("click Next Page Button", "click Exit Button", "click Setting Button", "click Tutorial Button");
		Assert.True(Shown("Page 1") && Shown("Next Page Button"));
		Assert.False(Shown("Page 6"));
		Do("click Next Page Button", "click Next Page Button", "click Next Page Button", "click Next Page Button", "click Next Page Button");
		// Next is hidden on page 6, so its handler is called directly to show that going past the
		// last page wraps to page 1 with Back hidden.
		SettingController.instance._click_next_page_tutorials();
		Assert.True(Shown("Page 1"));
		Assert.False(Shown("Page 6") || Shown("Back Page Button"));
	}

	[Fact]
	public void ExitDialogReturnsFromTheShopClosesOnNoAndQuitsTheMenu()
	{
		Open();
		Do("click Join Button", "wait 1", "key Escape");
		Assert.True(Shown("Exit Panel"));
		Do("click Yes Button", "wait 1");
		Assert.Equal("GameMenu", Scene());
		Do("key Escape");
		Assert.True(Shown("Exit Panel"));
		Do("click No Button", "wait 0.5");
		Assert.False(Shown("Exit Panel"));
		// host.quit stays false after No and turns true only when Yes is clicked in the menu; from
		// the shop, Yes returned to GameMenu instead.
		Assert.False(host.quit);
		Do("key Escape", "click Yes Button");
		Assert.True(host.quit);
	}

	[Fact]
	public void EscapeClosesOnlyTheTopmostPanel()
	{
		Open();
		Do("click Setting Button", "click Tutorial Button", "click Setting Button");
		Do("key Escape", "wait 0.5");
		Assert.False(Shown("Setting Panel"));
		Assert.True(Shown("Tutorials Panel"));
		Do("key Escape");
		// Closing the last panel must not fall through to the Exit Panel; only Escape with nothing
		// open shows it.
		Assert.False(Shown("Tutorials Panel") || Shown("Exit Panel"));
		Do("key Escape");
		Assert.True(Shown("Exit Panel"));
		Do("key Escape", "wait 0.5");
		Assert.False(Shown("Exit Panel"));
	}

	[Fact]
	public void LanguageNextAndBackSwitchTheTexts()
	{
		Open();
		Do("click Setting Button", "wait 1");
		Assert.Equal("Yes", Text("Yes Text"));
		Do("click Next Language Button");
		Assert.Equal(1, SetLanguage.GetLanguageID());
		Assert.Equal("Có", Text("Yes Text"));
		Assert.Equal("Chạm màn hình để thả móc.", Text("Page 1"));
		Do("click Back Language Button");
		Assert.Equal(0, SetLanguage.GetLanguageID());
		Assert.Equal("Yes", Text("Yes Text"));
		Assert.Equal("Tap the screen to throw the hook.", Text("Page 1"));
		Do("click Next Language Button");
		// After Engine.Reset and a new Open, the saved language must be read back and applied
		// within the first second.
		Engine.Reset();
		Open();
		Do("wait 1");
		Assert.Equal(1, SetLanguage.GetLanguageID());
		Assert.Equal("Có", Text("Yes Text"));
	}

	[Fact]
	public void StarterPackSlidesTheMenuAside()
	{
		Open();
		Do("click Starter Pack Button", "wait 0.5");
		Assert.True(Shown("Starter Pack Panel"));
		// The starter pack pushes both groups aside, left to -1000 and right to 1000.
		Assert.Equal(-1000, X("Objs Left"), 1);
		Assert.Equal(1000, X("Objs Right"), 1);
		Do("click Starter Pack Exit Button", "wait 0.5");
		Assert.False(Shown("Starter Pack Panel"));
		Assert.Equal(0, X("Objs Left"), 1);
		Assert.Equal(0, X("Objs Right"), 1);
	}

	[Fact]
	public void StoreLinksOpenTheirAddresses()
	{
		Open();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Console output is captured during the clicks, since the opened addresses are written
		// there as open commands; finally restores the old writer even if a click throws.
		try { Do("click Google Play Button", "click Setting Button", "click About Button"); }
		finally { Console.SetOut(console); }
		Assert.Contains("open https://play.google.com/store/apps/dev?id=", output.ToString());
		Assert.Contains("open https://play.google.com/store/apps/details?id=", output.ToString());
	}

	[Fact]
	public void FingerEnlargesTheButtonUnderIt()
	{
		GameManager._set_level(5);
		Open();
		// A raw touch at the button's screen point, not a click, makes the press scaling run: 1.2
		// while held, back to 1 on release.
		Do(TouchOn("Start Button"));
		Assert.Equal(Vector3.one * 1.2f, Find("Start Button").transform.localScale);
		Do("release");
		Assert.Equal(Vector3.one, Find("Start Button").transform.localScale);
		Do("click Start Button", "wait 1", TouchOn("New Game Button"));
		Assert.Equal(Vector3.one * 1.2f, Find("New Game Button").transform.localScale);
	}

	[Fact]
	public void BackgroundsFillTheCameraView()
	{
		Open();
		Vector3 size = Find("Background").GetComponent<SpriteRenderer>().bounds.size;
		// The view is 10 high (twice the orthographic 5) and 10*1280/720 ≈ 17.78 wide, in the menu
		// and in GamePlay alike.
		Assert.Equal(17.78f, size.x, 2);
		Assert.Equal(10f, size.y, 2);
		Do("click Start Button", "wait 1");
		Assert.Equal("GamePlay", Scene());
		size = Find("Background").GetComponent<SpriteRenderer>().bounds.size;
		Assert.Equal(17.78f, size.x, 2);
		Assert.Equal(10f, size.y, 2);
	}

	[Fact]
	public void TodayImagePulses()
	{
		Open();
		int[] alpha = Enumerable.Range(0, 30).Select(i => { Do("wait 0.1"); return (int)Math.Round(Find("Today Image").GetComponent<Image>().color.a * 255); }).ToArray();
		// top is the first sample at 240 or more. low is the first at 145 or less, searched from
		// top, or from 0 if none was found, since FindIndex rejects a negative start. A later
		// return to 240 then shows a full bright, dim, bright cycle within 3 s.
		int top = Array.FindIndex(alpha, a => a >= 240), low = Array.FindIndex(alpha, Math.Max(top, 0), a => a <= 145);
		Assert.True(top >= 0 && low > top && alpha.Skip(low).Any(a => a >= 240));
		Assert.All(alpha, a => Assert.InRange(a, 129, 255));
	}

	[Fact]
	public void QKeyClearsThePearlAttachment()
	{
		Open();
		var skeleton = Find("Pearl Test").GetComponent<SkeletonAnimation>().skeleton;
		Assert.Equal("Ngoc trai3", skeleton.Attachments["Ngoc trai3"]);
		Do("key Q");
		Assert.Null(skeleton.Attachments["Ngoc trai3"]);
	}
}

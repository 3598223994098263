/*
 * Tests single-level play: what a level loads, the rope's swing and throw, catches that come back
 * empty, gift bags, dynamite, ice, strength and the clock. Join and Level reach the level through
 * the shop. UnderHook then rigs each catch by parking every child of the item's parent far off and
 * putting the chosen item on the rope's current line, so the next throw meets it. Until polls with
 * short waits, and HookAtRest is the state most tests wait for after a pull.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Play
{
	static Timer Clock { get { return Timer.instance; } }
	/// <summary>
	/// Maps eulerAngles.z from 0..360 to -180..180, so 350 reads as -10 and the two sides of the
	/// swing differ in sign.
	/// </summary>
	static float Angle() { float z = Game.transform.eulerAngles.z; return z > 180 ? z - 360 : z; }

	/// <summary>Joins level n from the menu and plays it from the shop: GamePlay with its intro shown.</summary>
	void Join(int n)
	{
		PlayerPrefs.SetInt("numDontBuy", 0);
		Open();
		PlayLevel(n, 2);
	}

	/// <summary>As Join, then waits out the intro: the clock runs and throws work.</summary>
	void Level(int n) { Join(n); Do("wait 2.5"); }

	/// <summary>
	/// Stops once done() holds, or after 600 steps (60 s with the default step) without failing, so
	/// callers assert the state themselves.
	/// </summary>
	void Until(Func<bool> done, string step = "wait 0.1") { for (int i = 0; i < 600 && !done(); i++) Do(step); }

	/// <summary>Puts the item on the rope's line at that distance from the pivot (a mover held there) and the other items aside.</summary>
	static GameObject UnderHook(string name, float distance)
	{
		GameObject item = Find(name);
		Transform items = item.transform.parent;
		for (int i = 0; i < items.childCount; i++) items.GetChild(i).position = new Vector3(40 + 5 * i, -40, 0);
		// The rotation times down is the rope's direction at its current angle, so the item lies
		// that distance along it: at angle 0 and distance 3 it sits three units straight below the
		// pivot.
		item.transform.position = Game.transform.position + Game.transform.rotation * Vector3.down * distance;
		if (item.GetComponent<Move>() is Move m) m.start_posX = m.finish_posX = item.transform.position.x;
		return item;
	}

	/// <summary>
	/// At rest no hook motion is left, the rope is back at 0.5 and secret_gift_bag is empty; it
	/// reads up while an empty hook returns.
	/// </summary>
	bool HookAtRest() { return Game.vector_Moneo == 0 && Game.chieudai_dayneo == 0.5f && MoNeoCollision.secret_gift_bag == ""; }

	[Fact]
	public void LevelLoadsItsMapGoalSkinAndClockWithShopClocks()
	{
		PlayerPrefs.SetInt("num_clock", 2);
		Join(59);
		Assert.True(Shown("Hot Player"));
		Assert.False(Shown("Basic Player") || Shown("Winter Player") || Shown("Beach Player"));
		Assert.Equal(Resources.Load<Attacks>("Map_59").Goal_score.ToString(), Text("Goal"));
		Assert.Equal(new[] { "TNT (1)", "TNT (2)", "ruby 1 (1)", "al 1 (1)", "al 3 (1)", "ruby 2 (1)", "ruby 2 (2)", "ruby 2 (3)" }, Game.objectLists.Select(g => g.name));
		Assert.NotNull(Find("stone (1)"));
		// 79 is 20 above the 59 a level starts with elsewhere, and both shop clocks are used up on
		// joining.
		Assert.Equal(79, Clock.time);
		Assert.Equal(0, PlayerPrefs.GetInt("num_clock"));
		// The intro is still showing, so the clock has not started and still reads 79.
		Do("wait 2");
		Assert.Equal("79", Text("Time"));
	}

	[Fact]
	public void RopeSwingsAndAThrowStraightDownReelsInTheGoldForItsScore()
	{
		Level(1);
		// 22 samples a quarter second apart span 5.5 s, enough for full swings both ways; each
		// side must pass 70 degrees and none may exceed 80.5.
		float[] angles = Enumerable.Range(0, 22).Select(_ => { Do("wait 0.25"); return Angle(); }).ToArray();
		Assert.True(angles.Max() > 70 && angles.Min() < -70 && angles.All(a => Math.Abs(a) <= 80.5f));
		Until(() => Math.Abs(Angle()) < 1, "wait 0.01");
		Do("click Throw Button");
		Assert.True(Game.chieudai_dayneo > 0.5f);
		Do("wait 6");
		Assert.True(HookAtRest());
		Assert.Equal("100", Text("Score"));
		Assert.Equal(100, PlayerPrefs.GetInt("current_score"));
		Assert.DoesNotContain(Game.objectLists, g => g.name == "100 gold (1)");
	}

	[Fact]
	public void BlockedCatchesReturnTheHookEmptyAndTheFishStuns()
	{
		foreach (var (level, names) in new[] { (10, new[] { "stone (1)", "TNT (1)" }), (46, new[] { "barrie (1)", "hedgehog (1)" }), (47, new[] { "close (1)", "fish 1 (1)" }) })
		{
			Level(level);
			foreach (string name in names)
			{
				int count = Game.objectLists.Count;
				GameObject item = UnderHook(name, 3f);
				Do("click Throw Button");
				Assert.Equal("up", MoNeoCollision.secret_gift_bag);
				Assert.Equal(0, MoNeoCollision._gift);
				Assert.Equal(name == "fish 1 (1)", Clock.flag_stunTime && Shown("Effect Electronic"));
				Until(HookAtRest);
				Assert.True(HookAtRest(), name);
				Assert.Equal("0", Text("Score"));
				Assert.Equal(0, PlayerPrefs.GetInt("current_score"));
				// The TNT blows up: 1.5 s later its object is gone and the list is one shorter,
				// while any other item stays listed.
				if (name == "TNT (1)") { Do("wait 1.5"); Assert.True(item == null && Game.objectLists.Count == count - 1); }
				else Assert.True(item.transform.position.x < 100 && Game.objectLists.Count == count, name);
			}
		}
	}

	[Fact]
	public void HookLeavingTheScreenReturnsEmptyAtTopSpeed()
	{
		Level(1);
		UnderHook("100 gold (1)", 40f); // the gold far off-screen on the rope's line, the rest aside
		Do("click Throw Button");
		Until(() => Game.vector_Moneo == -1, "wait 0.01");
		// The hook turns back only past the view's edge: orthographic size 5 puts the bottom at y
		// -5 and the sides near ±8.89 at 16:9, hence 8.8.
		Assert.True(Game.mo_neo.transform.position.y <= -5 || Math.Abs(Game.mo_neo.transform.position.x) >= 8.8f);
		Assert.Equal(0.15f, Game.speed);
		Assert.Equal("up", MoNeoCollision.secret_gift_bag);
		Until(HookAtRest);
		Assert.Equal(0, PlayerPrefs.GetInt("current_score"));
		Assert.Equal(8, Game.objectLists.Count);
	}

	[Fact]
	public void GiftBagGivesItsMoneyOrItsPowerUp()
	{
		foreach (string kind in new[] { "Money", "ice" })
		{
			PlayerPrefs.SetInt("current_score", 0);
			Level(5);
			GameObject bag = UnderHook("gift random (1)", 2.5f);
			bag.tag = kind;
			// The bag's payout is read from Game.scoreGift as its name followed by the amount, so
			// this entry makes it pay 250.
			if (kind == "Money") Game.scoreGift.Add(bag.name + "250");
			Do("click Throw Button");
			Until(() => !Game.objectLists.Contains(bag));
			Do("wait 2");
			Assert.Equal(kind == "Money" ? "250" : "0", Text("Score"));
			Assert.Equal(kind == "Money" ? 250 : 0, PlayerPrefs.GetInt("current_score"));
			Assert.Equal(kind == "ice" ? 1 : 0, PlayerPrefs.GetInt("num_ice"));
			Assert.Equal(kind == "ice" ? "x1" : "x0", Text("Ice Count"));
		}
	}

	[Fact]
	public void DynamiteBlowsUpTheHeavyCatchAndTheHookReturnsEmpty()
	{
		PlayerPrefs.SetInt("num_dynamite", 1);
		Level(1);
		GameObject gold = UnderHook("500 gold (1)", 4.5f);
		Do("click Throw Button");
		Until(() => Game.vector_Moneo == -1);
		Assert.True(Game.chieudai_dayneo > 1.5f && MoNeoCollision._gift == 500);
		Do("key D");
		Assert.Equal(0, PlayerPrefs.GetInt("num_dynamite"));
		Assert.Equal("x0", Text("Dynamite Count"));
		Until(HookAtRest);
		Do("wait 2");
		Assert.Equal("0", Text("Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("current_score"));
		Assert.DoesNotContain(gold, Game.objectLists);
		UnderHook("100 gold (1)", 2f);
		Do("click Throw Button", "wait 4");
		Assert.Equal(100, PlayerPrefs.GetInt("current_score"));
		// The pearl, caught from an open clam, is blown up as well.
		PlayerPrefs.SetInt("num_dynamite", 1);
		Level(47);
		Until(() => Find("Pearl").GetComponent<CircleCollider2D>().enabled);
		UnderHook("close (1)", 2.5f);
		Do("click Throw Button");
		Until(() => Game.vector_Moneo == -1);
		Assert.Equal("Pearl", MoNeoCollision._instance.name_of_exploited_mineral);
		Do("key D");
		Until(HookAtRest);
		Assert.Empty(Engine.errors);
		Assert.Equal(100, PlayerPrefs.GetInt("current_score"));
	}

	[Fact]
	public void IceFreezesTheClockAndTheTntFor16Ticks()
	{
		PlayerPrefs.SetInt("num_ice", 1);
		Level(11);
		GameObject tnt = Find("TNT (1)");
		Do("key B");
		Assert.True(Game.flag_clickIce);
		Assert.Equal("x0", Text("Ice Count"));
		Assert.Equal("10", tnt.tag);
		string time = Text("Time");
		// start is what Clock.time read when the countdown showed 15: time 50 with countdown 13
		// gives start 48. Meanwhile the shown Time stays frozen.
		int start = Clock.time - (15 - int.Parse(Text("Ice Countdown")));
		Do("wait 5");
		Assert.Equal(time, Text("Time"));
		Assert.Equal(start + 15 - int.Parse(Text("Ice Countdown")), Clock.time);
		Until(() => !Game.flag_clickIce);
		Assert.Equal(start + 1, Clock.time);
		Assert.Equal((start + 1).ToString(), Text("Time"));
		Assert.False(Find("Ice Countdown").GetComponent<Text>().enabled);
		Assert.Equal("TNT", tnt.tag);
	}

	[Fact]
	public void StrengthBoughtInTheShopSpeedsUpEveryPull()
	{
		PlayerPrefs.SetInt("num_streng", 1);
		Level(1);
		Assert.True(Game.flag_clickStreng);
		Assert.Equal(0, PlayerPrefs.GetInt("num_streng"));
		UnderHook("100 gold (1)", 3f);
		Do("click Throw Button");
		Until(() => Game.vector_Moneo == -1);
		// Strength adds 0.015 to the item's own reel speed, compared to four decimals.
		Assert.Equal(MoNeoCollision._instance._100_speed_up + 0.015f, Game.speed, 4);
	}

	[Fact]
	public void ClockGiftAddsTenSecondsAndTheClockKeepsOneTickASecond()
	{
		Level(5);
		UnderHook("gift random (1)", 2f).tag = "clock";
		Do("click Throw Button");
		int before = Clock.time;
		// before keeps the value from the step ahead of fontSize turning 25, the sign that the
		// gift has landed, so the jump is checked as exactly +10 even though the clock keeps
		// ticking.
		for (int i = 0; i < 600 && Clock.time_text.fontSize != 25; i++) { before = Clock.time; Do("wait 0.01"); }
		Assert.Equal(before + 10, Clock.time);
		int landed = Clock.time;
		Do("wait 3");
		Assert.InRange(landed - Clock.time, 2, 3);
		Assert.Equal(20, Clock.time_text.fontSize);
	}

	[Fact]
	public void ClockRunsDownAfterTheIntroAndRunningOutOffersTheRevive()
	{
		Join(1);
		Do("wait 1");
		Assert.True(Shown("Perform Panel"));
		Assert.Equal(59, Clock.time);
		Do("wait 3.5");
		Assert.False(Shown("Perform Panel"));
		// 4.5 s after joining, the clock has lost only 2 or 3 seconds, since it starts only when
		// the intro ends.
		Assert.InRange(Clock.time, 56, 57);
		Assert.Equal(Clock.time.ToString(), Text("Time"));
		Assert.False(Shown("Revive Panel"));
		Clock.time = 1;
		Do("wait 3");
		Assert.True(Clock.flag_endTime);
		Assert.True(Shown("Revive Panel"));
	}
}

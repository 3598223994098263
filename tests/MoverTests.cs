/*
 * Drives levels from the menu with scripted waits, key presses, tilts and throws, then checks how
 * moving creatures and items behave: walking and turning at path ends, grabbing or smashing loot,
 * freezing under ice, the clam's timing, chained TNT blasts, tilt-driven miner movement and the
 * dark-level flashlight. Each test saves any data it needs before Open, joins a level with Join
 * and reads objects by name through Find, X and Listed. Expected distances are speeds multiplied
 * by 20 or 30 and are compared to three decimals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MoverTests : Play
{
	/// <summary>Joins level n from the menu and returns when its clock starts.</summary>
	void Join(int n)
	{
		// Runs 3.5 s of game time after Play, then polls in 0.01 s steps until the Perform Panel
		// is gone, so every test's timings count from the same moment.
		PlayLevel(n, 3.5f);
		while (Shown("Perform Panel")) Do("wait 0.01");
	}

	static float X(string name) { return Find(name).transform.position.x; }
	/// <summary>
	/// Checks only the controller's object list, so an object can still be found in the scene after
	/// it has been unlisted.
	/// </summary>
	static bool Listed(string name) { return Game.objectLists.Any(g => g != null && g.name == name); }

	[Fact]
	public void MouseWalksToItsEndTurnsAndFreezesUnderIce()
	{
		// Saved before Open so the new host starts with one ice to use on key B.
		PlayerPrefs.SetInt("num_ice", 1);
		Open();
		Join(21);
		Transform mouse = Find("mouse 1 (1)").transform;
		Assert.Equal(1, mouse.localScale.x);
		Do("wait 2.2");
		// By 2.2 s the mouse has reached its far end and turned, which shows as the negative x
		// scale.
		Assert.InRange(mouse.position.x, 4.3f, 4.75f);
		Assert.Equal(-1, mouse.localScale.x);
		float x = mouse.position.x;
		Do("wait 0.4");
		// Walking back left, 20 × 0.0225 = 0.45 units over 0.4 s.
		Assert.Equal(x - 20 * 0.0225f, mouse.position.x, 3);
		Do("key B");
		x = mouse.position.x;
		Do("wait 1");
		// Under ice the mouse must not move at all for a whole second, and its first child is
		// switched on.
		Assert.Equal(x, mouse.position.x);
		Assert.True(mouse.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void Mouse3GrabsTheRubyAndRunsAtTopSpeed()
	{
		Open();
		Join(21);
		// The ruby's tag holds a number, and once the ruby is carried the mouse's tag becomes 80
		// plus it: a ruby tagged 5 gives "85".
		int ruby = int.Parse(Find("ruby 3 (1)").tag);
		Do("wait 0.5");
		Assert.Null(Find("ruby 3 (1)"));
		Assert.False(Listed("ruby 3 (1)"));
		Assert.Equal("" + (80 + ruby), Find("mouse 3 (1)").tag);
		float x = X("mouse 3 (1)");
		Do("wait 0.4");
		// Top speed: 20 × 7.5 × 0.005 = 0.75 units leftward in 0.4 s.
		Assert.Equal(x - 20 * 7.5f * 0.005f, X("mouse 3 (1)"), 3);
	}

	[Fact]
	public void HedgehogSmashesGoldThenWalksOn()
	{
		Open();
		Join(34);
		Move hog = Find("hedgehog (1)").GetComponent<Move>();
		Do("wait 0.8");
		// At 0.8 s the gold is out of the object list but still exists while the hedgehog plays
		// quoc_dat.
		Assert.False(Listed("100 gold (1)"));
		Assert.NotNull(Find("100 gold (1)"));
		Assert.Equal("quoc_dat", hog.skeletonanim.AnimationName);
		float x = X("hedgehog (1)");
		Do("wait 1");
		// The hedgehog holds still through the smash and walks on to a smaller x with waik only
		// once the gold is gone.
		Assert.Equal(x, X("hedgehog (1)"));
		Assert.NotNull(Find("100 gold (1)"));
		Do("wait 0.5");
		Assert.Null(Find("100 gold (1)"));
		Assert.Equal("waik", hog.skeletonanim.AnimationName);
		Assert.True(X("hedgehog (1)") < x);
	}

	[Fact]
	public void PearlClamOpensAfterCloseTimeAndClosesAfterOpenTime()
	{
		Open();
		Join(47);
		GameObject clam = Find("close (1)");
		Collider2D shell = clam.GetComponent<PolygonCollider2D>(), pearl = Find("Pearl").GetComponent<CircleCollider2D>();
		Do("wait 1.5");
		// Times count from the clock start: closed at 1.5 s, open by 2.5 s, closed again by 4.5 s,
		// with the shell and pearl colliders swapping each time.
		Assert.True(shell.enabled && !pearl.enabled);
		Do("wait 1");
		Assert.Equal("open", clam.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
		Assert.True(!shell.enabled && pearl.enabled);
		Do("wait 2");
		Assert.Equal("Close", clam.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
		Assert.True(shell.enabled && !pearl.enabled);
	}

	[Fact]
	public void HookedTntBlowsUpItsNeighbourWhichBlowsUpTheRuby()
	{
		Open();
		Join(21);
		Transform rope = Game.transform;
		// side is the rope's own right axis and tnt is the point 1.3 below the pivot along the
		// rope, the same point ThrowAt uses, so TNT (2) sits 1.6 and the ruby 2.8 to the side of
		// the hooked TNT.
		Vector3 side = rope.rotation * new Vector3(1, 0, 0), tnt = rope.position + rope.rotation * Vector3.down * 1.3f;
		Find("TNT (2)").transform.position = tnt + side * 1.6f;
		Find("ruby 2 (1)").transform.position = tnt + side * 2.8f;
		ThrowAt("TNT (1)", 1.3f);
		Do("wait 3");
		// Each link of the chain must be gone from the scene, the object list and the destroy
		// record.
		foreach (string name in new[] { "TNT (1)", "TNT (2)", "ruby 2 (1)" })
		{
			Assert.Null(Find(name));
			Assert.False(Listed(name));
			Assert.Contains(name, GameManager.Get_Destroy_Str());
		}
	}

	[Fact]
	public void TiltMovesTheMinerOnlyOnMovingLevels()
	{
		Open();
		Join(1);
		Do("tilt 0.5", "wait 1");
		// On level 1 a 0.5 tilt leaves the miner at -0.2 and shows no Move Icon.
		Assert.Equal(-0.2f, X("Player"), 3);
		Assert.False(Shown("Move Icon"));
		Do("tilt 0", "key Escape", "click Menu Button", "wait 4");
		Join(30);
		Assert.True(Shown("Move Icon"));
		// Tilts of ±0.15 leave the miner still with the icon up, while -0.2 moves it by 30 × 0.03
		// to -1.1 and hides the icon.
		Do("tilt 0.15", "tilt -0.15");
		Assert.Equal(-0.2f, X("Player"), 3);
		Assert.True(Shown("Move Icon"));
		Do("tilt -0.2");
		Assert.Equal(-0.2f - 30 * 0.03f, X("Player"), 3);
		Assert.False(Shown("Move Icon"));
		Do("tilt 0.5");
		// A 0.5 tilt adds 30 × 0.06 = 1.8 to reach 0.7, and one more second puts the miner at 2.5.
		Assert.Equal(-1.1f + 30 * 0.06f, X("Player"), 3);
		Do("wait 1");
		Assert.Equal(2.5f, X("Player"), 3);
	}

	[Fact]
	public void FlashlightLightsADarkLevel()
	{
		PlayerPrefs.SetInt("num_ice", 1);
		Open();
		Join(30);
		Assert.True(Shown("Shadow"));
		Assert.False(Shown("Den Pin Light"));
		// Ice holds the patrolling flashlight where it is put.
		Do("key B");
		ThrowAt("Den pin", 1.3f);
		Do("wait 1.5");
		// The catch must raise no engine errors; after it the light replaces the shadow, the
		// duration reads 3 and isDenPin is saved as 1.
		Assert.Empty(Engine.errors);
		Assert.True(Shown("Den Pin Light"));
		Assert.False(Shown("Shadow"));
		Assert.Equal(3f, Game.TdayNeo.duration);
		Assert.Equal(1, PlayerPrefs.GetInt("isDenPin"));
		Do("key Escape", "click Menu Button", "wait 4");
		Join(26);
		// Continuing into level 26 from the menu brings back the shadow without the light.
		Do("wait 2", "key Escape", "click Menu Button", "wait 4", "click Start Button", "click Continue Button", "wait 4");
		Assert.Equal("26", Text("Level"));
		Assert.True(Shown("Shadow"));
		Assert.False(Shown("Den Pin Light"));
	}

	[Fact]
	public void BarrieCrabsAndLightKeepTheirScaleWhenTurningOthersFlip()
	{
		Open();
		Join(31);
		// A mouse flips its scale when it turns, while the flashlight, barrie and crab keep
		// theirs.
		Turns("mouse 2 (1)", true);
		Turns("Den pin", false);
		Do("key Escape", "click Menu Button", "wait 4");
		Join(83);
		Turns("barrie (1)", false);
		Turns("cua 1 (1)", false);
	}

	void Turns(string name, bool flips)
	{
		Move m = Find(name).GetComponent<Move>();
		float sx = m.transform.localScale.x;
		bool right = m.flag_right;
		// Puts the object 0.01 inside the end it is heading to (finish_posX when moving right,
		// start_posX otherwise), so 0.1 s is enough for it to reach that end and reverse
		// flag_right.
		m.transform.position = new Vector3(right ? m.finish_posX - 0.01f : m.start_posX + 0.01f, m.transform.position.y);
		Do("wait 0.1");
		Assert.NotEqual(right, m.flag_right);
		Assert.Equal(flips ? -sx : sx, m.transform.localScale.x);
	}

	[Fact]
	public void RestingTntLeavesOtherItemsAndIceKeepsTheHookFromSettingItOff()
	{
		PlayerPrefs.SetInt("num_ice", 1);
		Open();
		Join(21);
		GameObject tnt = Find("TNT (2)");
		// With the ruby resting on the TNT, the ruby is still listed after 0.5 s and the TNT's
		// collider is still on.
		Find("ruby 2 (1)").transform.position = tnt.transform.position;
		Do("wait 0.5");
		Assert.True(Listed("ruby 2 (1)"));
		Assert.True(tnt.GetComponent<PolygonCollider2D>().enabled);
		Do("key B");
		ThrowAt("TNT (2)", 1.3f);
		Do("wait 0.5");
		// After ice and the throw, the TNT's first child stays off and the collision handler
		// records TNT (2) as the hooked mineral.
		Assert.False(tnt.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("TNT (2)", MoNeoCollision._instance.name_of_exploited_mineral);
	}
}

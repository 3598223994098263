/*
 * Checks the shop reached through the menu's Join Button: random prices, buying with and without
 * enough gold, free items, the rate prompt, the lucky spin, and how leaving without buying is
 * counted across visits until the shop closes and is reopened. Saved counts such as current_score,
 * numDontBuy, numCloseShop and rate info are set before Open or between visits. The helpers read
 * them back together with the keeper's animation, button states and the money icon's tint. Join
 * and BackToMenu assert the scene they land in, so a broken transition fails at once. AfterSpin
 * predicts the inventory a spin leaves from the gift the spin controller drew.
 */
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
	const string Closing = "You bought nothing. The shop is closing!";

	void Join()
	{
		Do("click Join Button", "wait 1");
		Assert.Equal("Shop", Scene());
	}

	// From the shop's Play: GamePlay, past the level's intro, then the settings' Menu Button.
	void BackToMenu()
	{
		// Five seconds clears the level's intro before Escape opens the settings.
		Do("wait 5", "key Escape", "click Menu Button", "wait 4");
		Assert.Equal("GameMenu", Scene());
	}

	static int Help(string key) { return GameManager._get_num_help(key); }
	static int Refusals() { return Shop.LoadNumDontBuy(); }
	static string Keeper() { return Find("Shop Keeper").GetComponent<SkeletonAnimation>().AnimationName; }
	static Rigidbody2D Body(string name) { return Find(name).GetComponent<Rigidbody2D>(); }
	static bool Usable(string name) { return Find(name).GetComponent<Button>().interactable; }
	/// <summary>
	/// A red tint shows as a green channel below 0.9 and marks a purchase refused for lack of gold.
	/// </summary>
	static bool MoneyRed() { return Find("Icon Money").GetComponent<Image>().color.g < 0.9f; }
	/// <summary>
	/// AfterSpin relies on this order: gold, dynamite, strength, clock, ice.
	/// </summary>
	static int[] Have() { return new[] { GameManager.Get_Current_Score(), Help("num_dynamite"), Help("num_streng"), Help("num_clock"), Help("num_ice") }; }

	// What a spin of the drawn gift leaves: 250 gold, 2 dynamite, +1 strength, +1 clock, 750 gold, +1 ice.
	static int[] AfterSpin(int[] had, int cost)
	{
		// Works on a copy so the caller's snapshot stays as it was; cost is 0 for a free spin.
		// Example: 500 gold, cost 500, gift 4 leaves 750.
		int[] want = (int[])had.Clone();
		want[0] -= cost;
		switch (SpinController.instance.gift)
		{
			case 0: want[0] += 250; break;
			case 1: want[1] += 2; break;
			case 2: want[2] += 1; break;
			case 3: want[3] += 1; break;
			case 4: want[0] += 750; break;
			case 5: want[4] += 1; break;
		}
		return want;
	}

	[Fact]
	public void RatePromptShowsAfterFiveWinsAndNeverKeepsItAway()
	{
		// One short of the count: the next win through Next Level brings the shop with the prompt,
		// and the count is reset to 0.
		RateController.SetRateInfo("CountLater", 4);
		PlayerPrefs.SetInt("current_score", 5000);
		Open();
		Do("type Level Input 3", "click Join Button", "wait 1");
		Assert.False(Shown("Rate Panel"));
		Do("click Play Button", "wait 5", "key Escape", "click Next Level Button", "wait 5");
		Assert.Equal("Shop", Scene());
		Assert.True(Shown("Rate Panel"));
		Assert.Equal(0, RateController.GetRateInfo("CountLater"));
		Do("click Never Button", "wait 1");
		Assert.False(Shown("Rate Panel"));
		// After Never, even a count past the trigger keeps the prompt hidden on the next visit.
		RateController.SetRateInfo("CountLater", 5);
		Do("key Escape", "click Yes Button", "wait 1", "click Join Button", "wait 1");
		Assert.Equal("Shop", Scene());
		Assert.False(Shown("Rate Panel"));
	}

	[Fact]
	public void RandomPricesSelectBuyAndNotEnoughMoney()
	{
		PlayerPrefs.SetInt("current_score", 100);
		Open();
		Join();
		Shop shop = Shop.instance;
		Assert.InRange(shop.price_Ice, 250, 1000);
		Assert.InRange(shop.price_Strength, 250, 1000);
		Assert.InRange(shop.price_Clock, 250, 1000);
		Assert.InRange(shop.price_Dynamite, 100, 750);
		// With the seed Play sets, none of the four prices equals the number paired with it.
		Assert.All(new[] { (shop.price_Ice, 700), (shop.price_Strength, 800), (shop.price_Clock, 400), (shop.price_Dynamite, 250) }, p => Assert.NotEqual(p.Item2, p.Item1));
		Do("click Ice Button");
		// Selecting an item swaps its sprite, lines the Buy Panel up with it and fills in the
		// price and description.
		Assert.Equal("click ice", Find("Ice Button").GetComponent<Image>().sprite.name);
		Assert.Equal(Find("Ice Button").transform.position.x, Find("Buy Panel").transform.position.x);
		Assert.Equal("" + shop.price_Ice, Text("Price"));
		Assert.Equal("Ice: freeze everything for 15 seconds. Price: " + shop.price_Ice + "$", Text("Information"));
		Do("click Buy Button");
		// With 100 gold the buy fails: the money icon turns red for under a second and neither
		// gold nor ice changes.
		Assert.True(MoneyRed());
		Assert.Equal(new[] { 100, 0 }, new[] { GameManager.Get_Current_Score(), Help("num_ice") });
		Do("wait 1");
		Assert.False(MoneyRed());
		GameManager.Set_Current_Score(1000);
		Do("click Buy Button", "wait 1");
		Assert.Equal(1000 - shop.price_Ice, GameManager.Get_Current_Score());
		Assert.Equal("" + (1000 - shop.price_Ice), Text("Money"));
		Assert.Equal(1, Help("num_ice"));
		Assert.Equal("x1", Text("Ice Count"));
		// One gold short of the clock the buy fails, yet after the earlier ice purchase leaving
		// plays vaytay and counts no refusal.
		GameManager.Set_Current_Score(shop.price_Clock - 1);
		Do("click Clock Button", "click Buy Button", "click Play Button");
		Assert.Equal(0, Help("num_clock"));
		Assert.Equal("vaytay", Keeper());
		Assert.Equal(0, Refusals());
	}

	[Fact]
	public void FreeItemIsGivenForTheAdWithoutCharge()
	{
		PlayerPrefs.SetInt("current_score", 100);
		Open();
		Join();
		// Clicking Free twice still gives only one dynamite and takes no gold.
		Do("click Dynamite Button", "click Free Button", "click Free Button");
		Assert.Equal(1, Help("num_dynamite"));
		Assert.Equal("x1", Text("Dynamite Count"));
		Assert.Equal(100, GameManager.Get_Current_Score());
	}

	[Fact]
	public void SecondRefusalShakesTheShopAndClosesItNextVisit()
	{
		// One refusal is already saved, so leaving now is the second.
		PlayerPrefs.SetInt("numDontBuy", 1);
		Open();
		Join();
		Do("click Play Button");
		Assert.Equal("dam_manh", Keeper());
		Assert.True(ShakeObj.instance.shouldShake);
		// On the second refusal the keeper plays dam_manh, the shop shakes and the buttons get
		// gravity 1, so the Ice Button falls over half a unit in 0.5 s; GamePlay follows within 2
		// s of Play.
		Assert.All(new[] { "Ice Button", "Dynamite Button", "Spin Button", "Buy Button" }, b => Assert.Equal(1, Body(b).gravityScale));
		Vector3 ice = Find("Ice Button").transform.position;
		Do("wait 0.5");
		Assert.True(Vector3.Distance(ice, Find("Ice Button").transform.position) > 0.5f);
		Do("wait 1.5");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal(2, Refusals());
		BackToMenu();
		Join();
		// On the next visit the shop is closed: a shaking keeper, unusable item buttons, Sorry in
		// place of Spin, and the closing message.
		Assert.True(Shown("Shop Keeper Shaking"));
		Assert.False(Shown("Shop Keeper"));
		Assert.All(new[] { "Ice Button", "Streng Button", "Clock Button", "Dynamite Button" }, b => Assert.False(Usable(b)));
		Assert.True(Shown("Sorry Button"));
		Assert.False(Shown("Spin Button"));
		Assert.Equal(Closing, Text("Information"));
		Do("click Play Button", "wait 2");
		BackToMenu();
		Join();
		// Leaving a closed shop still adds a refusal, and the shop stays closed.
		Assert.Equal(3, Refusals());
		Assert.False(Usable("Ice Button"));
		Assert.True(Shown("Sorry Button"));
	}

	[Fact]
	public void StillNeedMeNoCountsACloseAndYesReopensTheShop()
	{
		PlayerPrefs.SetInt("numDontBuy", 2);
		Open();
		Join();
		Do("click Sorry Button");
		Assert.True(Shown("Still Need Me Panel"));
		// Answering No counts one close; on the next visit Yes reopens the shop and clears the
		// refusals.
		Do("click Still No Button", "wait 1");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal(1, Shop.LoadNumCloseShop());
		BackToMenu();
		Join();
		Do("click Sorry Button", "click Still Yes Button", "wait 1");
		Assert.False(Shown("Still Need Me Panel"));
		Assert.True(Shown("Shop Keeper"));
		Assert.True(Usable("Ice Button"));
		Assert.True(Shown("Spin Button"));
		Assert.False(Shown("Sorry Button"));
		Assert.Equal(0, Refusals());
	}

	[Fact]
	public void LuckySpinBoughtOrFree()
	{
		PlayerPrefs.SetInt("current_score", 499);
		Open();
		Join();
		Do("click Spin Button");
		Assert.True(Shown("Spin Panel"));
		Do("click Buy Spin Button");
		Assert.True(MoneyRed());
		Do("wait 1");
		// With 499 gold the 500-gold spin is refused: the wheel stays at 0 and the gold is
		// unchanged.
		Assert.Equal(0f, Find("Wheel").transform.eulerAngles.z);
		Assert.Equal(499, GameManager.Get_Current_Score());
		int[] had = Have();
		// 5.5 s lets the spin finish and pay out its gift.
		Do("click Free Spin Button", "wait 5.5");
		Assert.Equal(AfterSpin(had, 0), Have());
		GameManager.Set_Current_Score(500);
		had = Have();
		Do("click Buy Spin Button", "wait 5.5");
		Assert.Equal(AfterSpin(had, 500), Have());
	}

	[Fact]
	public void RefusalsCountAcrossVisitsAndAPurchaseOrTwoClosesResetThem()
	{
		Open();
		Join();
		Do("click Play Button");
		Assert.Equal("bucboi", Keeper());
		// A first refusal plays bucboi and leaves the buttons without gravity.
		Assert.Equal(0, Body("Ice Button").gravityScale);
		Assert.Equal(1, Refusals());
		BackToMenu();
		// One saved close does not shut the shop, and a free clock counts as a purchase that
		// clears both counters.
		PlayerPrefs.SetInt("numCloseShop", 1);
		Join();
		Assert.True(Usable("Ice Button"));
		Do("click Clock Button", "click Free Button", "click Play Button");
		Assert.Equal("vaytay", Keeper());
		Assert.Equal(new[] { 0, 0 }, new[] { Refusals(), Shop.LoadNumCloseShop() });
		BackToMenu();
		PlayerPrefs.SetInt("numDontBuy", 2);
		// Two refusals with two closes give an open shop with both counters back at 0 on join.
		PlayerPrefs.SetInt("numCloseShop", 2);
		Join();
		Assert.True(Usable("Ice Button"));
		Assert.True(Shown("Spin Button"));
		Assert.Equal(new[] { 0, 0 }, new[] { Refusals(), Shop.LoadNumCloseShop() });
	}

	[Fact]
	public void SpinDrawFollowsTheWeightsAndTheWheelStopsInsideTheDrawnSector()
	{
		Open();
		Join();
		MethodInfo draw = typeof(SpinController).GetMethod("_random_spin", BindingFlags.NonPublic | BindingFlags.Instance);
		UnityEngine.Random.InitState(11);
		int[] count = new int[6];
		// Calls the private draw 3000 times; seed 11 makes the counts repeatable.
		for (int i = 0; i < 3000; i++) count[(int)draw.Invoke(SpinController.instance, null)]++;
		// count[i] / 30 is the percentage of 3000 draws: 540 draws give 18, which must lie within
		// 3 points of percent[i].
		for (int i = 0; i < 6; i++) Assert.InRange(count[i] / 30f, SpinController.instance.percent[i] - 3, SpinController.instance.percent[i] + 3);
		// Strength and clock equal how often 2 and 3 were drawn, so each direct draw also paid its
		// gift.
		Assert.Equal(count[2], Help("num_streng"));
		Assert.Equal(count[3], Help("num_clock"));
		Do("click Spin Button");
		for (int i = 0; i < 4; i++)
		{
			Do("click Free Spin Button", "wait 5.5");
			// stop = (360 - z) % 360 must fall at least 5° inside the gift's 60° sector: gift 2
			// with z = 200 gives 160, inside 125–175.
			float z = Find("Wheel").transform.eulerAngles.z, stop = (360 - z) % 360;
			int gift = SpinController.instance.gift;
			Assert.InRange(stop, gift * 60 + 5, gift * 60 + 55);
			Do("wait 0.2");
			// Once stopped, the wheel stays put.
			Assert.Equal(z, Find("Wheel").transform.eulerAngles.z);
		}
	}
}

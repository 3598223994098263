using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	[Fact]
	public void RatePromptShowsAfterFiveWinsAndNeverKeepsItAway()
	{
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
		RateController.SetRateInfo("CountLater", 5);
		Do("key Escape", "click Yes Button", "wait 1", "click Join Button", "wait 1");
		Assert.Equal("Shop", Scene());
		Assert.False(Shown("Rate Panel"));
	}
}

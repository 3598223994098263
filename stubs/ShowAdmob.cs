// Stand-in for the ad service (ShowAdmob): a tiny own replacement; no ads are shown.
using UnityEngine;
using UnityEngine.Events;

public class ShowAdmob
{
	static ShowAdmob instance;

	public static ShowAdmob Instance
	{
		get
		{
			if (instance == null) instance = new ShowAdmob();
			return instance;
		}
	}

	/// <summary>Shows nothing.</summary>
	public void ShowInterstitial()
	{
		Debug.Log("interstitial skipped");
	}

	/// <summary>Plays no ad and reports it watched to the end by invoking the reward event.</summary>
	public void ShowAd(UnityEvent rewardEvent)
	{
		rewardEvent.Invoke();
	}
}

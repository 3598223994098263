/*
 * Chooses and persists the current mission, its reward and its numeric goal in PlayerPrefs, taking
 * texts from the "Mission" JSON in Resources. One instance survives scene loads. Start maps the
 * stored texts to missionID and priceID and calls SetMission when no mission is stored. SetMission
 * picks an id not in the completed list, saves the texts and starts Waiting, which parses the goal
 * number from the saved mission text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ReadMission : MonoBehaviour {
	public static ReadMission instance;

	public static string Mission = "";
	public static string Price = "";

	public static string listMissionCompleted = "-0-";
	public static int GoalMission;

	public int missionID = 1;
	public int priceID = 1;

	public bool flagKtrMission;
	public string listMcompleted = "";

	public string mission = "";
	public string price = "";
	JsonData ItemData;
	string jsonString;

	public int goalMission;
	string currentScene;

	TextAsset textAsset;

	/// <summary>
	/// Duplicates destroy themselves so only the first instance persists. Destroy is deferred, so a
	/// duplicate still runs the line after this block.
	/// </summary>
	void Awake(){
		if (instance == null) 
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else 
		{
			Destroy (gameObject);
		}
		mission = GetMission ();
	}

	// Use this for initialization
	void Start () {
		int times = 0;
		string priceName = GetPrice ();

		// Text that matches none of these leaves missionID, and below it priceID, at their current
		// values.
		if (mission == "Use 1 Ice Cube") {
			missionID = 1;
		} else if (mission == "Use 3 Ice Cubes") {
			missionID = 2;
		} else if (mission == "Use 3 Dynamites") {
			missionID = 3;
		} else if (mission == "Use 5 Dynamites") {
			missionID = 4;
		} else if (mission == "Collect 3000$") {
			missionID = 5;
		} else if (mission == "Collect 5000$") {
			missionID = 6;
		} else if (mission == "Collect 3 Diamonds") {
			missionID = 7;
		} else if (mission == "Collect 5 Diamonds") {
			missionID = 8;
		} else if (mission == "Collect 3 Animals") {
			missionID = 9;
		} else if (mission == "Collect 5 Animals") {
			missionID = 10;
		} else if (mission == "Collect 3 Stones") {
			missionID = 11;
		} else if (mission == "Collect 5 Stones") {
			missionID = 12;
		}

		if (priceName == "1 Dynamite") {
			priceID = 1;
		} else if (priceName == "2 Dynamites") {
			priceID = 2;
		} else if (priceName == "1 Ice") {
			priceID = 3;
		} else if (priceName == "250$") {
			priceID = 4;
		} else if (priceName == "500$") {
			priceID = 5;
		} else if (priceName == "750$") {
			priceID = 6;
		} else if (priceName == "1000$") {
			priceID = 7;
		}

		textAsset = Resources.Load ("Mission", typeof(TextAsset)) as TextAsset;
		jsonString = textAsset.text;
		ItemData = JsonMapper.ToObject (jsonString);

		// SetMission saves the mission text straight away, so this loop normally ends on the first
		// read. After 2000 empty reads, a fixed mission is used in memory only and is not saved.
		if (mission == "" || mission == null)
		{
			SetMission ();
			Debug.Log (1);
			while((mission == "" || mission == null) && times < 2000)
			{
				times ++;
				mission = GetMission ();
			}
			if (times >= 2000)
			{
				Debug.Log (10);
				mission = "Use 1 Ice Cube";
			}
		}
		else 
		{
			listMcompleted = LoadMissionCompleted ();
			goalMission = GetGoalMission ();
		}
	}

	public void SetMission()
	{
		int times = 0;
		listMcompleted = LoadMissionCompleted ();
		flagKtrMission = false;

		// The list is "-0-" followed by one "-id-" per used mission. With all twelve ids it is 3 +
		// 9 × 3 + 3 × 4 = 42 characters, so it resets once every mission has been used, or when
		// "-0-" is missing.
		if (listMcompleted.Length >= 42 || listMcompleted.IndexOf ("-0-") == -1) 
		{
			SaveMissionCompleted ("-0-");
			listMcompleted = "-0-";
		}

		// Draws ids 1 to 12 until one is absent from the list, starting from the current
		// missionID. The dashes on both sides keep "-1-" from matching inside "-11-".
		while (listMcompleted.IndexOf ("-"+missionID + "-") != -1 && times < 20000)
		{
			times++;
			missionID = UnityEngine.Random.Range (1, 13);
		}

		if (times >= 20000) {
			missionID = 1;
		}

		SaveMissionCompleted (listMcompleted + "-" + missionID + "-");
		// GetItem returns null for an id absent from the JSON, and indexing that null throws.
		SetMission (GetItem ("MissionList", "" + missionID) ["Mission"].ToString ());

		// The reward id is drawn from 1 to 7 with no completed-list check.
		priceID = UnityEngine.Random.Range (1, 8);
		SetPrice (GetItem ("Reward", "" + priceID) ["price"].ToString ());

		StartCoroutine (Waiting ());
	}

	/// <summary>
	/// Cuts the saved mission text at its keyword, then strips "Use" or "Collect" and spaces: "Use
	/// 3 Ice Cubes" becomes "3" and "Collect 3000$" becomes "3000". Text with no keyword leaves the
	/// stored goal unchanged, and a non-numeric remainder makes int.Parse throw.
	/// </summary>
	IEnumerator Waiting()
	{
		yield return new WaitForSeconds (0.2f);
		mission = GetMission();

		if (mission.IndexOf ("Use") != -1) 
		{
			if (mission.IndexOf ("Ice") != -1) {
				SetGoalMission (int.Parse (mission.Remove (mission.IndexOf ("Ice")).Replace ("Use", "").Replace (" ", "")));
			} else if (mission.IndexOf ("Dynamite") != -1) {
				SetGoalMission (int.Parse (mission.Remove (mission.IndexOf ("Dynamite")).Replace ("Use", "").Replace (" ", "")));
			}
		} 
		else if (mission.IndexOf ("$") != -1) 
		{
			SetGoalMission (int.Parse (mission.Remove (mission.IndexOf ("$")).Replace ("Collect", "").Replace (" ", "")));
		} 
		else if (mission.IndexOf ("Diamond") != -1) 
		{
			SetGoalMission (int.Parse (mission.Remove (mission.IndexOf ("Diamond")).Replace ("Collect", "").Replace (" ", "")));
		} 
		else if (mission.IndexOf ("Animal") != -1) 
		{
			SetGoalMission (int.Parse (mission.Remove (mission.IndexOf ("Animal")).Replace ("Collect", "").Replace (" ", "")));
		} 
		else if (mission.IndexOf ("Stone") != -1) 
		{
			SetGoalMission (int.Parse (mission.Remove (mission.IndexOf ("Stone")).Replace ("Collect", "").Replace (" ", "")));
		}
		goalMission = GetGoalMission ();
	}

	/// <summary>
	/// Linear search of ItemData[type] comparing each id field as text. Returns the first match, or
	/// null.
	/// </summary>
	JsonData GetItem(string type, string id)
	{
		for (int i = 0; i < ItemData[type].Count; i++) 
		{
			if (ItemData [type][i]["id"].ToString () == id) 
			{
				return ItemData [type][i];
			}
		}
		return null;
	}

	public static void SetMission(string mission)
	{
		PlayerPrefs.SetString ("Mission", mission);
		PlayerPrefs.Save ();
	}

	public static string GetMission()
	{
		return PlayerPrefs.GetString ("Mission");
	}

	public static void SetPrice(string price)
	{
		PlayerPrefs.SetString ("Price", price);
		PlayerPrefs.Save ();
	}

	public static string GetPrice()
	{
		return PlayerPrefs.GetString ("Price");
	}

	public static void SaveMissionCompleted(string list)
	{
		PlayerPrefs.SetString ("listMissionCompleted", list);
		PlayerPrefs.Save ();
	}

	public static string LoadMissionCompleted()
	{
		return PlayerPrefs.GetString ("listMissionCompleted");
	}

	public static void SetGoalMission(int value)
	{
		PlayerPrefs.SetInt ("GoalMission", value);
		PlayerPrefs.Save ();
	}
	public static int GetGoalMission()
	{
		return PlayerPrefs.GetInt ("GoalMission");
	}
}

/*
 * Tracks the active mission during play and pays out its reward once the goal count reaches zero.
 * Start loads the saved goal and mission from ReadMission and maps the mission ID to a type. Each
 * frame, Update checks goalMission; when it reaches zero, Update clears the stored mission and
 * starts Reward. Reward parses the price string, adds score, dynamite or ice through GameManager,
 * animates the change with Demdiem and then slides the reward panel away. When no mission is held,
 * Update asks ReadMission to pick a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine.UI;

public class MissionController : MonoBehaviour {
	public static MissionController instance;
	public static int GoalMission;
	[HideInInspector]
	public int MissionType;
	[SerializeField] GameObject Reward_Mission;
	[SerializeField] GameObject Score_text;
	[SerializeField] GameObject num_Dynamite;
	[SerializeField] GameObject num_Ice;

	JsonData ItemData;
	string jsonString;

	[HideInInspector]
	public int goalMission;
	[HideInInspector]
	public int bonus;
	public static string listMissionCompleted = "-0-";
	string listMcompleted = string.Empty;
	public static string Mission = string.Empty;
	public static string Price = string.Empty;
	string mission = string.Empty;
	string price = string.Empty;
	float posY = -1.5f;
	TweenPosition TwpReward;
	float timeMove;
	int LanguageID;
	void Awake () {
		instance = this;
		TwpReward = Reward_Mission.GetComponent<TweenPosition>();
		LanguageID = SetLanguage.GetLanguageID();
	}
	void Start () {
		listMcompleted = ReadMission.LoadMissionCompleted();
		goalMission = ReadMission.GetGoalMission();
		mission = ReadMission.GetMission();

		// IDs come in pairs, so 1–2 become type 1 and 11–12 type 6; any other ID leaves
		// MissionType at 0, which Update reads as no mission to reward.
		switch(ReadMission.instance.missionID) {
			case 1: MissionType = 1; 
			break;
			case 2: MissionType = 1; 
			break;
			case 3: MissionType = 2;
			break;
			case 4: MissionType = 2;
			break;
			case 5: MissionType = 3;
			break;
			case 6: MissionType = 3; 
			break;
			case 7: MissionType = 4;
			break;
			case 8: MissionType = 4;
			break;
			case 9: MissionType = 5;
			break;
			case 10: MissionType = 5;
			break;
			case 11: MissionType = 6;
			break;
			case 12: MissionType = 6;
			break;
		}
	}
	
	void Update () {
		// All three checks must hold; the non-empty mission check stops the reward from starting
		// again once mission has been re-read as empty.
		if(goalMission <= 0 && MissionType != 0 && mission != string.Empty) {
			ReadMission.SetMission(string.Empty);
			price = ReadMission.GetPrice();
			mission = ReadMission.GetMission();
			StartCoroutine(Reward());
		}

		// With no mission held, a new one is requested only while ReadMission's flagKtrMission is
		// raised.
		if(mission == string.Empty && ReadMission.instance.flagKtrMission) {
			ReadMission.instance.SetMission();
		}
	}

	IEnumerator Reward() {
		TwpReward.enabled = true;
		yield return new WaitForSeconds(1f);
		int score = GameManager.Get_Current_Score();
		int num_ice = GameManager._get_num_help("num_ice");
		int num_dynamite = GameManager._get_num_help("num_dynamite");
		SoundsController.instance.flag_500GoldDown = true;
		// The reward kind comes from the first marker found, checked in the order "$", "Dynamite",
		// "Ice"; the amount is the text before it with spaces removed, so "500 $" gives a bonus of
		// 500. A price with none of these markers grants nothing.
		if(price.IndexOf("$") != -1) {
			bonus = int.Parse(price.Remove(price.IndexOf("$")).Replace(" ",string.Empty));
			GameManager.Set_Current_Score(score + bonus);
			StartCoroutine(Demdiem(Score_text.GetComponent<Text>(), score, score + bonus, 1f));
			GameController.instance.currentScore = score + bonus;
		}
		else if(price.IndexOf("Dynamite") != -1) {
			bonus = int.Parse(price.Remove(price.IndexOf("Dynamite")).Replace(" ",string.Empty));
			GameManager._set_num_help("num_dynamite", num_dynamite + bonus);
			StartCoroutine(Demdiem(num_Dynamite.GetComponent<Text>(), num_dynamite, num_dynamite + bonus, 1f));
		}
		else if(price.IndexOf("Ice") != -1) {
			bonus = int.Parse(price.Remove(price.IndexOf("Ice")).Replace(" ",string.Empty));
			GameManager._set_num_help("num_ice", num_ice + bonus);
			StartCoroutine(Demdiem(num_Ice.GetComponent<Text>(), num_ice, num_ice + bonus, 1f));
		}

		// Waits until the 1-second counters have finished, then retargets the panel tween from y
		// -280 to y -510 and plays it.
		yield return new WaitForSeconds(1.2f);
		TwpReward.to = -Vector3.up * 510f;
		TwpReward.from = -Vector3.up * 280f;
		TwpReward.enabled = true;
		TwpReward.PlayForward();
		TwpReward.ResetToBeginning();
	}

	IEnumerator Demdiem(Text mText, int from, int to, float time) {
		float timeStart = Time.time;
		int value = 0;
		// Runs 100 steps of time/100 seconds, 0.01 s each for time 1, setting the value from the
		// elapsed fraction; once the time is used up, later steps just write the last value again.
		for(int i = 0; i < 100; i++) {
			if(Time.time - timeStart < time) {
				yield return new WaitForSeconds(time / 100);
				value = (int)Mathf.Lerp(from, to, (Time.time - timeStart)/time);
			}
			
			// Changes smaller than 5 are shown as counts with an "x" prefix, so ice going from 2
			// to 4 reads "x2" up to "x4", while a score change of 500 shows plain numbers.
			mText.text = (Mathf.Abs(to - from) < 5) ? "x" + value : "" + value;
		}
	}
}

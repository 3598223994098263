/*
 * Fills the gameplay screen's labels with localized text at load and keeps the ice effect's sound
 * in step with the global mute setting. Awake reads the level and language ID and picks a font for
 * every label. Start then pulls each caption from LoadLanguage, fills the tip labels with random
 * tips, builds the mission and reward lines and chooses the goal caption by level. Update acts
 * only while GameController reports that the ice was clicked.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class UpdateTextGamePlay : MonoBehaviour {
	public static bool updateText = false;
	[SerializeField] private GameObject EffectIce;
	[SerializeField] Text timeText;
	[SerializeField] Text levelText;
	[SerializeField] Text performText;
	[SerializeField] Text loadText;
	[SerializeField] Text saveText;
	[SerializeField] Text tipsText;
	[SerializeField] Text missionText;
	[SerializeField] Text winText;
	[SerializeField] Text gameOverText;
	[SerializeField] Text tipsWin;
	[SerializeField] Text tipsGameOver;
	[SerializeField] Text tipsSaving;
	[SerializeField] Text tipsLoading;
	[SerializeField] Text mission;
	[SerializeField] Text reward;
	[SerializeField] Text reviveText;
	[SerializeField] Text yesRevive;
	[SerializeField] Text skipRevive;
	[SerializeField] Text CongratulationText;
	[SerializeField] Text CongratulationTipsText;
	[SerializeField] Text MainMenuText;
	[SerializeField] Text MoreGameText;
	[SerializeField] Font Vanill;
	[SerializeField] Font TV;
	int current_LanguageID;
	int currentLevel = 1;
	AudioSource SoundIce;
	void Awake () {
		currentLevel = GameManager._get_level();
		current_LanguageID = SetLanguage.GetLanguageID();
		// Language IDs 0 and 2 use the Vanill font and 1 uses TV; any other ID leaves the fonts
		// set in the editor.
		if(current_LanguageID == 0) {
			SwitchFont(Vanill);
		}
		else if(current_LanguageID == 1) {
			SwitchFont(TV);
		}
		else if(current_LanguageID == 2) {
			SwitchFont(Vanill);
		}
		SoundIce = EffectIce.GetComponent<AudioSource>();
	}
	
	void Start () {
		levelText.text   = LoadLanguage.instance.GetText("GameMenu", "2")["Level"].ToString();
		timeText.text    = LoadLanguage.instance.GetText("GamePlay", "1")["time"].ToString();
		winText.text     = LoadLanguage.instance.GetText("GamePlay", "4")["Win"].ToString();
		gameOverText.text= LoadLanguage.instance.GetText("GamePlay", "4")["Lose"].ToString();
		missionText.text = LoadLanguage.instance.GetText("GamePlay", "2")["Mission"].ToString();
		yesRevive.text   = LoadLanguage.instance.GetText("YesNO", "1")["Yes"].ToString();
		skipRevive.text  = LoadLanguage.instance.GetText("GamePlay", "6")["Skip"].ToString();
		reviveText.text  = LoadLanguage.instance.GetText("GamePlay", "6")["Revive"].ToString();
		saveText.text    = LoadLanguage.instance.GetText("GamePlay", "7")["Save"].ToString();
		loadText.text    = LoadLanguage.instance.GetText("GamePlay", "7")["Load"].ToString();
		MainMenuText.text    = LoadLanguage.instance.GetText("GamePlay", "8")["Menu"].ToString();
		MoreGameText.text    = LoadLanguage.instance.GetText("GamePlay", "8")["More"].ToString();
		CongratulationText.text    = LoadLanguage.instance.GetText("GamePlay", "8")["Congratulation"].ToString();
		CongratulationTipsText.text    = LoadLanguage.instance.GetText("GamePlay", "8")["Tips"].ToString();
		RandomTips(tipsWin);
		RandomTips(tipsText);
		RandomTips(tipsGameOver);
		RandomTips(tipsSaving);
		RandomTips(tipsLoading);
		Mission_Reward();
		// Level 1 gets the "First Goal" caption and every later level the "Next Goal" one.
		if(currentLevel == 1) {
			performText.text = LoadLanguage.instance.GetText("GamePlay", "3")["First Goal"].ToString();
		}
		else {
			performText.text = LoadLanguage.instance.GetText("GamePlay", "3")["Next Goal"].ToString();
		}
	}
	void Update() {
		// While the ice flag is set, the effect's AudioSource is muted or unmuted to match
		// SoundsController, and it is written only when it differs.
		if(GameController.instance.flag_clickIce) {
			if(SoundsController.instance.isMute) {
				if(SoundIce.mute == false) SoundIce.mute = true;
			}
			else if(SoundsController.instance.isMute == false && SoundIce.mute == true) SoundIce.mute = false;
		}
	}
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so i is 1 to 6 and the label gets one of
	/// the keys Tips1 through Tips6; each call draws on its own, so two labels can show the same
	/// tip.
	/// </summary>
	void RandomTips(Text textObj) {
		int i = Random.Range(1,7);
		textObj.text = LoadLanguage.instance.GetText("GamePlay", "5")["Tips" + i].ToString();
	}
	void Mission_Reward() {
		// goal is the full target for the mission ID and goalLeft is what remains, so the shown
		// progress is goal minus goalLeft; for mission 5 with 1200 left this reads "(1800/3000)".
		// An unknown ID keeps goal at 1.
		int goal = 1;
		int goalLeft = ReadMission.GetGoalMission();
		switch(ReadMission.instance.missionID) {
			case 1: goal = 1;break;
			case 2: goal = 3;break;
			case 3: goal = 3;break;
			case 4: goal = 5;break;
			case 5: goal = 3000;break;
			case 6: goal = 5000;break;
			case 7: goal = 3;break;
			case 8: goal = 5;break;
			case 9: goal = 3;break;
			case 10: goal = 5;break;
			case 11: goal = 3;break;
			case 12: goal = 5;break;
		}
		// Language 0 shows ReadMission's own mission text with an English "Reward: " prefix; other
		// languages look up both lines in the Reward and MissionList tables by price and mission
		// ID.
		if(current_LanguageID == 0) {
			reward.text = "Reward: " + ReadMission.GetPrice();
			mission.text = ReadMission.instance.mission + " (" + (goal - goalLeft) + "/" + goal + ")";
		}
		else {
			reward.text = LoadLanguage.instance.GetText("Reward",ReadMission.instance.priceID+"")["price"].ToString();
			mission.text = LoadLanguage.instance.GetText("MissionList",ReadMission.instance.missionID+"")["Mission"].ToString() + " (" + (goal - goalLeft) + "/" + goal + ")";
		}
	}
	/// <summary>
	/// Covers every label that Start or Mission_Reward writes, so a new label must be added here as
	/// well to get the language's font.
	/// </summary>
	void SwitchFont(Font font) {
		levelText.font = font;
		timeText.font = font;
		mission.font = font;
		missionText.font = font;
		performText.font = font;
		winText.font = font;
		gameOverText.font = font;
		tipsWin.font = font;
		tipsText.font = font;
		tipsGameOver.font = font;
		tipsSaving.font = font;
		tipsLoading.font = font;
		reward.font = font;
		reviveText.font = font;
		yesRevive.font = font;
		skipRevive.font = font;
		saveText.font = font;
		loadText.font = font;
		CongratulationText.font = font;
		CongratulationTipsText.font = font;
		MainMenuText.font = font;
		MoreGameText.font = font;
	}
}

/*
 * Fills the shop screen's labels in the current language and picks what the information line says.
 * Awake sets the font by language ID and, for ID 1, also nudges the level object up. Start writes
 * the fixed captions and the zero-padded level number, then calls ManText. Other code can set the
 * static updateText flag to have Update rerun ManText on the next frame.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class UpdateTextShop : MonoBehaviour {
	/// <summary>
	/// Read and cleared by Update, so each raise causes one refresh of the information line.
	/// </summary>
	public static bool updateText = false;
	[SerializeField] GameObject Level;
	[SerializeField] Text infomationText;
	[SerializeField] Text levelText;
	[SerializeField] Text numLevel;
	[SerializeField] Text stillNeedMeText;
	[SerializeField] Text LuckySpinText;
	[SerializeField] Text FreeText;
	[SerializeField] Text BuyText;
	[SerializeField] Text FREE_Text;
	[SerializeField] Text YesStillNeedMe;
	[SerializeField] Text NoStillNeedMe;
	[SerializeField] Text CloseStillNeedMe;
	[SerializeField] Text RatePanelText;
	[SerializeField] Text RateTips;
	[SerializeField] Text RateButtonText;
	[SerializeField] Text LaterButtonText;
	[SerializeField] Text NeverButtonText;
	[SerializeField] Font Vanill;
	[SerializeField] Font TV;
	int current_LanguageID;
	void Awake() {
		current_LanguageID = SetLanguage.GetLanguageID();
		if(current_LanguageID == 0) {
			SwitchFont(Vanill);
		}
		else if(current_LanguageID == 1) {
			SwitchFont(TV);
			// Only the language using the TV font shifts the level object, by 0.06 world units
			// upward.
			Transform TransLevel = Level.GetComponent<Transform>();
			TransLevel.position = new Vector3(TransLevel.position.x, TransLevel.position.y + 0.06f, TransLevel.position.z);
		}
		else if(current_LanguageID == 2) {
			SwitchFont(Vanill);
		}
		
	}
	void Start () {
		// Levels below 10 get a leading zero, so level 7 shows "07" and level 12 shows "12".
		numLevel.text 			= (GameManager._get_level() < 10) ? "0" + GameManager._get_level() : "" + GameManager._get_level();
		levelText.text   		= LoadLanguage.instance.GetText("GameMenu", "2")["Level"].ToString();
		BuyText.text  			= LoadLanguage.instance.GetText("Shop", "7")["Buy"].ToString();
		FreeText.text  			= LoadLanguage.instance.GetText("Shop", "7")["Free"].ToString();
		FREE_Text.text  		= LoadLanguage.instance.GetText("Shop", "7")["Free"].ToString();
		LuckySpinText.text 		= LoadLanguage.instance.GetText("Shop", "7")["LuckySpin"].ToString();
		stillNeedMeText.text 	= LoadLanguage.instance.GetText("Shop", "8")["Still"].ToString();
		NoStillNeedMe.text 		= LoadLanguage.instance.GetText("YesNO", "2")["No"].ToString();
		YesStillNeedMe.text		= LoadLanguage.instance.GetText("YesNO", "1")["Yes"].ToString();
		CloseStillNeedMe.text 	= LoadLanguage.instance.GetText("Shop", "8")["Close"].ToString();
		RatePanelText.text 		= LoadLanguage.instance.GetText("Shop", "9")["RatePanel"].ToString();
		RateTips.text 			= LoadLanguage.instance.GetText("Shop", "9")["RateTips"].ToString();
		RateButtonText.text 	= LoadLanguage.instance.GetText("Shop", "9")["RateButton"].ToString();
		LaterButtonText.text 	= LoadLanguage.instance.GetText("Shop", "9")["LaterButton"].ToString();
		NeverButtonText.text 	= LoadLanguage.instance.GetText("Shop", "9")["NeverButton"].ToString();
		ManText();
	}

	void Update() {
		if(updateText) {
			updateText = false;
			ManText();
		}
	}

	void ManText() {
		// The checks run in order and only the first match applies: when Shop.LoadNumDontBuy() is
		// 2 or more, the Close message wins before any item flag is looked at.
		if(Shop.LoadNumDontBuy() >= 2) {
			infomationText.text = LoadLanguage.instance.GetText("Shop", "5")["Close"].ToString();
		}
		else if(Shop.instance.flag_click_clock == true) {
			// Each item flag is cleared when it is read, so its description shows once per click.
			Shop.instance.flag_click_clock = false;
			// The localized text holds a fixed figure that is swapped for the current price, so a
			// clock price of 500 turns "400" into "500"; the other items do the same with 250, 700
			// and 800.
			infomationText.text = LoadLanguage.instance.GetText("Shop", "6")["Clock"].ToString().Replace("400",Shop.instance.price_Clock + "");
		}
		else if(Shop.instance.flag_click_dynamite == true) {
			Shop.instance.flag_click_dynamite = false;
			infomationText.text = LoadLanguage.instance.GetText("Shop", "6")["Dynamite"].ToString().Replace("250",Shop.instance.price_Dynamite + "");
		}
		else if(Shop.instance.flag_click_ice == true) {
			Shop.instance.flag_click_ice = false;
			infomationText.text = LoadLanguage.instance.GetText("Shop", "6")["Ice"].ToString().Replace("700",Shop.instance.price_Ice + "");
		}
		else if(Shop.instance.flag_click_str == true) {
			Shop.instance.flag_click_str = false;
			infomationText.text = LoadLanguage.instance.GetText("Shop", "6")["Strength"].ToString().Replace("800",Shop.instance.price_Strength + "");
		}
		else{
			// Range(1,5) gives 1 to 4, choosing the Infomation entry from Shop sections "1" to
			// "4".
			int i = Random.Range(1,5);
			infomationText.text = LoadLanguage.instance.GetText("Shop",i+"")["Infomation"].ToString();
		}
	}
	void SwitchFont(Font font) {
		numLevel.font = font;
		BuyText.font = font;
		FreeText.font = font;
		levelText.font = font;
		FREE_Text.font = font;
		LuckySpinText.font = font;
		infomationText.font = font;
		stillNeedMeText.font = font;
		YesStillNeedMe.font = font;
		NoStillNeedMe.font = font;
		CloseStillNeedMe.font = font;
		RatePanelText.font = font;
		RateTips.font = font;
		RateButtonText.font = font;
		LaterButtonText.font = font;
		NeverButtonText.font = font;
	}
}

/*
 * Shows the settings panel's labels in the current language and redraws them when the language
 * changes. Start and Update both read the language ID and start WaitUpdateText, which after 0.4
 * seconds sets the font and pulls each caption from LoadLanguage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpdateTextSetting : MonoBehaviour {
	[SerializeField] Text page1;
	[SerializeField] Text page2;
	[SerializeField] Text page3;
	[SerializeField] Text page4;
	[SerializeField] Text page5;
	[SerializeField] Text page6;
	[SerializeField] Text GiftRd;
	[SerializeField] Text exitPanel;
	[SerializeField] Text yes_text;
	[SerializeField] Text no_text;
	[SerializeField] Font Vanill;
	[SerializeField] Font TV;

	int current_LanguageID;
	void Start () {
		current_LanguageID = SetLanguage.GetLanguageID();
		StartCoroutine(WaitUpdateText());
	}
	void Update() {
		// SetLanguage raises isSetLanguage on a switch, and clearing it here makes each switch
		// trigger one redraw; the null check covers scenes that have no SetLanguage instance.
		if(SetLanguage.instance != null && SetLanguage.instance.isSetLanguage) {
			SetLanguage.instance.isSetLanguage = false;
			current_LanguageID = SetLanguage.GetLanguageID();
			StartCoroutine(WaitUpdateText());
		}
		
	}
	void UpdateText() {
		// IDs 0 and 2 map to Vanill and 1 to TV; other IDs keep the current fonts.
		if(current_LanguageID == 0) {
			SwitchFont(Vanill);
		}
		else if(current_LanguageID == 1) {
			SwitchFont(TV);
		}
		else if(current_LanguageID == 2) {
			SwitchFont(Vanill);
		}
		page1.text      = LoadLanguage.instance.GetText("Setting", "1")["Page 1"].ToString();
		page2.text      = LoadLanguage.instance.GetText("Setting", "1")["Page 2"].ToString();
		page3.text      = LoadLanguage.instance.GetText("Setting", "1")["Page 3"].ToString();
		page4.text      = LoadLanguage.instance.GetText("Setting", "1")["Page 4"].ToString();
		page5.text      = LoadLanguage.instance.GetText("Setting", "1")["Page 5"].ToString();
		page6.text      = LoadLanguage.instance.GetText("Setting", "1")["Page 6"].ToString();
		GiftRd.text     = LoadLanguage.instance.GetText("Setting", "1")["Gift"].ToString();
		no_text.text    = LoadLanguage.instance.GetText("YesNO", "2")["No"].ToString();
		yes_text.text   = LoadLanguage.instance.GetText("YesNO", "1")["Yes"].ToString();
		exitPanel.text  = LoadLanguage.instance.GetText("Setting", "2")["Exit Panel"].ToString();
		
	}
	/// <summary>
	/// The ID is read before the delay, so the text applied afterwards uses the language that was
	/// current when the wait began.
	/// </summary>
	IEnumerator WaitUpdateText() {
		yield return new WaitForSeconds(0.4f);
		UpdateText();
		
	}
	void SwitchFont(Font font) {
		page1.font = font;
		page2.font = font;
		page3.font = font;
		page4.font = font;
		page5.font = font;
		page6.font = font;
		GiftRd.font = font;
		no_text.font = font;
		yes_text.font = font;
		exitPanel.font = font;
	}
}

using UnityEngine;
using LitJson;

/// <summary>
/// Texts of the current language, from the TextAsset "Language_" + language id:
/// { "Section": [ { "id": "1", "Key": "text", ... }, ... ], ... }.
/// </summary>
public class LoadLanguage : MonoBehaviour
{
	public static LoadLanguage instance;
	JsonData ItemData;
	int languageID = -1;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Returns the entry of the section whose id matches, or null. The file is read again when the
	/// stored language has changed since it was read.
	/// </summary>
	public JsonData GetText(string section, string id)
	{
		if (ItemData == null || languageID != SetLanguage.GetLanguageID())
		{
			languageID = SetLanguage.GetLanguageID();
			TextAsset textAsset = Resources.Load("Language_" + languageID, typeof(TextAsset)) as TextAsset;
			ItemData = JsonMapper.ToObject(textAsset.text);
		}
		for (int i = 0; i < ItemData[section].Count; i++)
		{
			if (ItemData[section][i]["id"].ToString() == id)
				return ItemData[section][i];
		}
		return null;
	}
}

using UnityEngine;

/// <summary>
/// Starter pack panel of the menu. Opening and closing it raise the flags that GameMenu reads to
/// slide the menu aside and back.
/// </summary>
public class StarterPackController : MonoBehaviour
{
	public static StarterPackController instance;
	public bool flag_click_StarterPack, flag_click_exit;
	[SerializeField] GameObject StarterPack_Panel;

	void Awake()
	{
		instance = this;
	}

	public void _click_StarterPack()
	{
		SoundsController.instance.flag_Button = true;
		StarterPack_Panel.SetActive(true);
		flag_click_StarterPack = true;
		TargetButton.flag_scanButton = true;
		TargetButton.instance.isWaitScan = true;
	}

	public void _click_exit()
	{
		SoundsController.instance.flag_Button = true;
		StarterPack_Panel.SetActive(false);
		flag_click_exit = true;
		TargetButton.flag_scanButton = true;
		TargetButton.instance.isWaitScan = true;
	}
}

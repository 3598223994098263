/*
 * Shows a rate prompt when the menu starts, but only if the player has never chosen Rate or Never
 * and the stored CountLater value has reached 5. The panel slides in from the left. Each button
 * slides it out to the right and hides it when the tween ends. Rate and Never save a flag that
 * stops the prompt for good. All values are kept in PlayerPrefs through SetRateInfo and
 * GetRateInfo.
 */
using UnityEngine;

public class RateController : MonoBehaviour
{
    public static RateController instance = null;
    [SerializeField] GameObject Black;
    [SerializeField] GameObject Bang_Rate;
    [SerializeField] GameObject Rate_Panel;
    public static int isNever;
    public static int CountLater;

    public bool flag_clickRate;
    
    TweenPosition TwpRatePanel;
    int count_Later;
    int count_Never;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        count_Never = RateController.GetRateInfo("isNever");
        if (count_Never == 0)
        {
            count_Later = RateController.GetRateInfo("CountLater");
            // Reaching 5 resets the counter to 0, so the prompt appears once and the count starts
            // over.
            if (count_Later >= 5)
            {
                RateController.SetRateInfo("CountLater", 0);
                // The tween is created here at run time, so TwpRatePanel only exists after this
                // branch has run. The click handlers depend on that.
                Bang_Rate.AddComponent<TweenPosition>();
                TwpRatePanel = Bang_Rate.GetComponent<TweenPosition>();
                TwpRatePanel.to = new Vector3(0, 0, 0);
                TwpRatePanel.from = new Vector3(-1500, 0, 0);
                TwpRatePanel.animationCurve.AddKey(0.3f, -0.03f);
                TwpRatePanel.animationCurve.AddKey(0.6f, 0.95f);
                
                Black.SetActive(true);
                Rate_Panel.SetActive(true);

                TargetButton.flag_scanButton = true;
                TargetButton.instance.isWaitScan = true;
            }
        }
    }
    void UnActive()
    {
        Black.SetActive(false);
        Bang_Rate.SetActive(false);
        Rate_Panel.SetActive(false);
        TargetButton.flag_scanButton = true;
        TargetButton.instance.isWaitScan = true;
    }
    void _exit()
    {
        // The exit tween reuses the entry component, moving from the centre to 1500 on the right.
        // UnActive runs when it finishes and hides the backdrop and the panel.
        TwpRatePanel.to = new Vector3(1500, 0, 0);
        TwpRatePanel.from = new Vector3(0, 0, 0);
        TwpRatePanel.PlayForward();
        TwpRatePanel.ResetToBeginning();
        TwpRatePanel.AddOnFinished(() =>
        {
            UnActive();
        });
    }
    public void _click_Rate()
    {
        SoundsController.instance.flag_Button = true;
        flag_clickRate = true;
        _exit();
        // Saving isNever as 1 stops Start from ever showing the prompt again. Later does not save
        // it.
        RateController.SetRateInfo("isNever", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.minermaster");
    }
    public void _click_Later()
    {
        SoundsController.instance.flag_Button = true;
        _exit();
    }
    public void _click_Never()
    {
        SoundsController.instance.flag_Button = true;
        _exit();
        RateController.SetRateInfo("isNever", 1);
    }
    public static void SetRateInfo(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Save writes to storage right away, so the choice is kept even if the app closes without
        // quitting normally.
        PlayerPrefs.Save();
    }

    public static int GetRateInfo(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}

/*
 * Drives the main menu: it shows the saved high score and current score, slides two groups of side
 * objects off and back on screen, and either drops in a start panel or resets the saved run before
 * loading GamePlay. Awake caches the tween components before Start adds overshoot keys to their
 * curves and begins measuring deltaX. Update polls click flags on StarterPackController and
 * SettingController, plays the matching slide, then clears those flags so each slide runs once.
 * Every button handler sets the shared sound flag first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour
{
    public static GameMenu instance = null;
    public static bool flag_resume;
    public static bool flag_click_setting;
    public GameObject Start_Panel;
    public GameObject Exit_Button;
    public GameObject DontDestroy;
    public GameObject ObjsLeft;
    public GameObject ObjsRight;
    public Text High_Score_text;
    public Text _current_level_text;
    public Text _current_money_text;
    public Text current_score_text;
    public Text levelText;
    TweenPosition TweenPosStartPanel;
    TweenPosition TwPosObjsLeft;
    TweenPosition TwPosObjsRight;
    TweenScale TwsStartPanel;
    RectTransform StartPanelPos;
    bool isCongratulation;
    public float deltaX;
    int level;
    void Awake()
    {
        // Awake runs before any Start, so other scripts can use instance from their own Start.
        instance = this;
        Instantiate(DontDestroy);
        TwsStartPanel = Start_Panel.GetComponent<TweenScale>();
        TweenPosStartPanel = Start_Panel.GetComponent<TweenPosition>();
        StartPanelPos = Start_Panel.GetComponent<RectTransform>();
        TwPosObjsLeft = ObjsLeft.GetComponent<TweenPosition>();
        TwPosObjsRight = ObjsRight.GetComponent<TweenPosition>();
        // The level is read once here, so _click_start branches on the value saved when the menu
        // loaded.
        level = GameManager._get_level();
    }

    void Start()
    {
        High_Score_text.text = "" + GameManager.GetHightScore();
        current_score_text.text = "" + GameManager.Get_Current_Score();
        // The extra keys pull the curve slightly below zero at 30% and near its end value at 60%,
        // so the side objects dip back a little before they slide.
        TwPosObjsLeft.animationCurve.AddKey(0.3f, -0.03f);
        TwPosObjsLeft.animationCurve.AddKey(0.6f, 0.95f);
        TwPosObjsRight.animationCurve.AddKey(0.3f, -0.03f);
        TwPosObjsRight.animationCurve.AddKey(0.6f, 0.95f);
        // A stored value of exactly 1 means true; any other value means false.
        isCongratulation = GameManager.GetCongratulation() == 1;
        StartCoroutine(GetDeltaX());
    }

    void Update()
    {
        // Move-out requests are checked first, so if a move-in request arrives in the same frame
        // it waits until the next Update.
        if (StarterPackController.instance.flag_click_StarterPack || SettingController.instance.isExitPanel)
        {
            SetTweenPos("move out");
            SettingController.instance.isExitPanel = false;
            StarterPackController.instance.flag_click_StarterPack = false;
        }
        else if (StarterPackController.instance.flag_click_exit || SettingController.instance.flag_click_exit)
        {
            SetTweenPos("move in");
            SettingController.instance.flag_click_exit = false;
            StarterPackController.instance.flag_click_exit = false;
        }
        // The panel is switched off only once it sits past x = 9.8 in world space.
        if (StartPanelPos.position.x > 9.8f)
        {
            Start_Panel.SetActive(false);
        }
        // The label is rewritten only when its parsed number differs from the stored score.
        if (int.Parse (current_score_text.text) != GameManager.Get_Current_Score ())
        {
            current_score_text.text = "" + GameManager.Get_Current_Score();
        }
    }
    public void _click_setting()
    {
        SoundsController.instance.flag_Button = true;
        flag_click_setting = true;
        SetTweenPos("move out");
    }
    public void _click_GGPlay()
    {
        SoundsController.instance.flag_Button = true;
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void _click_Join()
    {
        SoundsController.instance.flag_Button = true;
        GameManager.Set_Destroy_Str("");
        MoNeoCollision._gift = 0;
        MoNeoCollision.secret_gift_bag = "";
        // The level shown in levelText is saved before the Shop scene loads.
        PlayerPrefs.SetInt("level", int.Parse(levelText.text));
        flag_resume = false;
        AutoFade.LoadLevel("Shop", 0.5f, 0, Color.clear);
    }
    public void _click_start()
    {
        SoundsController.instance.flag_Button = true;
        TargetButton.flag_scanButton = true;
        TargetButton.instance.isWaitScan = true;
        // Only levels 1 to 85 show the start panel. Level 0, negative levels and levels from 86 up
        // reset the run and go straight to GamePlay.
        if (level > 0 && level < 86)
        {
            _current_money_text.text = "" + GameManager.Get_Current_Score() + "$";
            Start_Panel.SetActive(true);
            Exit_Button.SetActive(true);
            // The panel drops from 800 units above to the centre while it scales from 0 to 1.
            // ResetToBeginning makes each tween start again from its new from value.
            TweenPosStartPanel.from = new Vector3(0, 800, 0);
            TweenPosStartPanel.to = new Vector3(0, 0, 0);
            TweenPosStartPanel.ResetToBeginning();
            TweenPosStartPanel.PlayForward();
            TwsStartPanel.from = new Vector3(0, 0, 0);
            TwsStartPanel.to = new Vector3(1, 1, 1);
            TwsStartPanel.ResetToBeginning();
            TwsStartPanel.PlayForward();
            SetTweenPos("move out");
        }
        else
        {
            // Turning off the pressed button stops it from starting a second reset during the
            // fade.
            EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;
            GameManager.Set_Destroy_Str("");
            MoNeoCollision._gift = 0;
            MoNeoCollision.secret_gift_bag = "";
            ReviveController._set_countDown(0);
            ReviveController._set_isUseRevive(0);
            Shop.SaveNumCloseShop(0);
            Shop.SaveNumDontBuy(0);
            // Unlike _click_newGame, this branch adds the first-buy amounts to the current stock
            // and score instead of overwriting them.
            PlayerPrefs.SetInt("num_ice", PlayerPrefs.GetInt("firstIce_buy") + PlayerPrefs.GetInt("num_ice"));
            PlayerPrefs.SetInt("num_dynamite", PlayerPrefs.GetInt("firstDynamite_buy") + PlayerPrefs.GetInt("num_dynamite"));
            PlayerPrefs.SetInt("level", 1);
            PlayerPrefs.SetInt("current_score", PlayerPrefs.GetInt("firstScore_buy") + PlayerPrefs.GetInt("current_score"));
            PlayerPrefs.Save();
            BatHieuUngChuyenScene.instance.ActiveBlackOutTwA();
            StartCoroutine(Wait());
        }
    }
    public void _click_exit()
    {
        SoundsController.instance.flag_Button = true;
        TargetButton.flag_scanButton = true;
        TargetButton.instance.isWaitScan = true;
        // This mirrors _click_start: the panel leaves downward to -800 and shrinks back to scale
        // 0.
        TweenPosStartPanel.to = new Vector3(0, -800, 0);
        TweenPosStartPanel.from = new Vector3(0, 0, 0);
        TweenPosStartPanel.ResetToBeginning();
        TweenPosStartPanel.PlayForward();
        TwsStartPanel.from = new Vector3(1, 1, 1);
        TwsStartPanel.to = new Vector3(0, 0, 0);
        TwsStartPanel.ResetToBeginning();
        TwsStartPanel.PlayForward();
        Exit_Button.SetActive(false);
        SetTweenPos("move in");
    }
    public void _click_resume()
    {
        SoundsController.instance.flag_Button = true;
        if (GameManager.Load_Time_and_Gift("time") == 59) //check time nếu hoàn thành hay giữa thời gian
        {
            flag_resume = false;
        }
        else
        {
            flag_resume = true;
        }
        BatHieuUngChuyenScene.instance.ActiveBlackOutTwA();
        StartCoroutine(Wait());
    }
    public void _click_newGame()
    {
        SoundsController.instance.flag_Button = true;
        // Everything saved for the run is overwritten: stock and score are set to the first-buy
        // values and the level goes back to 1.
        ReadMission.instance.SetMission();
        GameManager.Set_Destroy_Str("");
        MoNeoCollision._gift = 0;
        MoNeoCollision.secret_gift_bag = "";
        ReviveController._set_countDown(0);
        ReviveController._set_isUseRevive(0);
        Shop.SaveNumCloseShop(0);
        Shop.SaveNumDontBuy(0);
        PlayerPrefs.SetInt("num_ice", PlayerPrefs.GetInt("firstIce_buy"));
        PlayerPrefs.SetInt("num_dynamite", PlayerPrefs.GetInt("firstDynamite_buy"));
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("current_score", PlayerPrefs.GetInt("firstScore_buy"));
        PlayerPrefs.Save();
        BatHieuUngChuyenScene.instance.ActiveBlackOutTwA();
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        // The 0.5-second wait gives the fade started by ActiveBlackOutTwA time to play before the
        // scene changes.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadSceneAsync("GamePlay", LoadSceneMode.Single);
    }
    private void SetTweenPos(string key)
    {
        // Keys other than "move out" and "move in" keep the old endpoints, and the tweens still
        // replay. Example for "move out" with deltaX 250: the left group moves from -250 to -1250
        // and the right group from 250 to 1250.
        if (key == "move out")
        {
            TwPosObjsLeft.to = new Vector3(-1000f - deltaX, 0f, 0f);
            TwPosObjsLeft.from = new Vector3(0f - deltaX, 0f, 0f);
            TwPosObjsRight.to = new Vector3(1000f + deltaX, 0f, 0f);
            TwPosObjsRight.from = new Vector3(deltaX, 0f, 0f);
        }
        else if (key == "move in")
        {
            TwPosObjsLeft.to = new Vector3(0f - deltaX, 0f, 0f);
            TwPosObjsLeft.from = new Vector3(-1000f - deltaX, 0f, 0f);
            TwPosObjsRight.to = new Vector3(deltaX, 0f, 0f);
            TwPosObjsRight.from = new Vector3(1000f + deltaX, 0f, 0f);
        }
        TwPosObjsLeft.ResetToBeginning();
        TwPosObjsLeft.PlayForward();
        TwPosObjsRight.ResetToBeginning();
        TwPosObjsRight.PlayForward();
    }
    IEnumerator GetDeltaX()
    {
        yield return new WaitForSeconds(0.2f);
        // deltaX is 100 times the world x of ObjsRight. For example, x = 2.5 gives 250. Slides
        // that run within the first 0.2 seconds use whatever deltaX was set in the inspector.
        deltaX = 100 * ObjsRight.GetComponent<Transform>().position.x;
    }
}

/*
 * Controls the settings, exit-confirmation and tutorial panels used in the menu, shop and gameplay
 * scenes. Update polls one-shot flags from other controllers and the Escape key, and the click
 * handlers react to buttons. Both open and close panels by playing tweens, and a panel is switched
 * off once its slide-out carries it past the screen. The settings and exit panels each reuse one
 * position tween for both directions, rewriting its endpoints before resetting and replaying it.
 * In gameplay the settings panel doubles as the pause screen: it stops the timer and audio, and
 * closing it resumes them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SettingController : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance; other code reaches this controller through
    /// it.
    /// </summary>
    public static SettingController instance;

    public GameObject GameSeting_Panel;
    public GameObject Exit_Panel;
    public GameObject Exit_Button;
    public GameObject About_Button;
    public GameObject NextLevel_Button;

    public GameObject SetVol_Button, SetMusic_Button, SetLanguage_Button;
    public GameObject mLanguage;

    public GameObject Tutorials_Panel;
    public GameObject Tutorial_page1, Tutorial_page2, Tutorial_page3, Tutorial_page4, Tutorial_page5, Tutorial_page6;
    public GameObject NextPageTutorial_Button, BackPageTutorial_Button;
    /// <summary>
    /// Current tutorial page, kept between 1 and tutorial_pageMax by the next and back handlers,
    /// which wrap around at both ends.
    /// </summary>
    private int tutorial_page = 1;
    private int tutorial_pageMax = 6;

    /// <summary>
    /// These flags are only ever set to true in this class and are never reset here, so other code
    /// must read and clear them.
    /// </summary>
    public bool flag_clickNextLevel, flag_clickBackMenu, flag_click_exit;
    /// <summary>
    /// Set to true when Escape opens the exit panel; nothing in this class sets it back to false.
    /// </summary>
    public bool isExitPanel = false;
    private Vector2 SettingPanel_posMin, SettingPanel_posMax;

    private RectTransform RectTrGameSettingPanel, RectrExitPanel;
    private Image Vol_img, Music_img, Language_img, NextLevel_img;
    private TweenPosition exitPanelTweenPos;
    private TweenPosition gameSettingPanelTweenPos;
    private TweenScale gameSettingPanelTweenScale;


    void Awake()
    {
        instance = this;

        // All referenced objects must be assigned and carry these components before Awake runs,
        // since every later method uses the cached references directly.
        RectrExitPanel = Exit_Panel.GetComponent<RectTransform>();
        RectTrGameSettingPanel = GameSeting_Panel.GetComponent<RectTransform>();
        Vol_img = SetVol_Button.GetComponent<Image>();
        Music_img = SetMusic_Button.GetComponent<Image>();
        Language_img = SetLanguage_Button.GetComponent<Image>();
        NextLevel_img = NextLevel_Button.GetComponent<Image>();

        exitPanelTweenPos = Exit_Panel.GetComponent<TweenPosition>();
        gameSettingPanelTweenScale = GameSeting_Panel.GetComponent<TweenScale>();
        gameSettingPanelTweenPos = GameSeting_Panel.GetComponent<TweenPosition>();

        // Fixes the frame rate at 60 and the screen at 720 pixels high in full screen, with a
        // width that keeps the aspect ratio. For example, a 1920x1080 screen has ratio 1.777...,
        // so the width becomes 1280.
        Application.targetFrameRate = 60;
        float deltaRatio = (float)Screen.width / Screen.height;
        Screen.SetResolution(Mathf.RoundToInt(720 * deltaRatio), 720, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Slide-out tweens carry a panel far to the right, and once its world x passes 9.5 it is
        // deactivated here. This is what finally hides a panel that only had its tween played.
        if (RectTrGameSettingPanel.position.x > 9.5f) GameSeting_Panel.SetActive(false);
        if (RectrExitPanel.position.x > 9.5f) Exit_Panel.SetActive(false);

        #region Click Setting
        // GameMenu raises this flag, and it is cleared at once so the panel opens a single time
        // per click. This menu form shows About and hides Next Level, unlike the pause form
        // further down.
        if (GameMenu.flag_click_setting)
        {
            TargetButton.flag_scanButton = true;

            TargetButton.instance.isWaitScan = true;

            GameMenu.flag_click_setting = false;

            Exit_Panel.SetActive(false);
            Exit_Button.SetActive(true);
            About_Button.SetActive(true);
            NextLevel_Button.SetActive(false);
            GameSeting_Panel.SetActive(true);

            // The panel slides in from beyond the left edge, pushed further by deltaX, to the
            // centre while growing from zero scale. ResetToBeginning makes the tween restart from
            // the new from value.
            gameSettingPanelTweenPos.from = new Vector3(-1000f - GameMenu.instance.deltaX, 16f, 0f);
            gameSettingPanelTweenPos.to = new Vector3(0f, 16f, 0f);
            gameSettingPanelTweenPos.ResetToBeginning();
            gameSettingPanelTweenPos.PlayForward();

            gameSettingPanelTweenScale.from = Vector3.zero;
            gameSettingPanelTweenScale.to = Vector3.one;
            gameSettingPanelTweenScale.ResetToBeginning();
            gameSettingPanelTweenScale.PlayForward();

            // Passing true only refreshes the sprites from the stored settings; the controllers'
            // apply flags are not raised.
            _setButtonImg("Music", true);
            _setButtonImg("Volume", true);
        }
        #endregion

        // In gameplay, Escape first resumes the timer, time scale and audio no matter what
        // follows. The else-if chain then closes the topmost open panel in the order settings,
        // tutorials, exit. With nothing open, it opens the exit panel in menu and shop, or the
        // pause panel in gameplay, which pauses again what was just resumed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TargetButton.flag_scanButton = true;

            if (TargetButton.instance.nameScene == "GamePlay")
            {
                Timer.instance.flag_time = true;
                Time.timeScale = 1;
                GameController.instance.flag_pause = false;
                // Only the first sound source is checked, but all three sound sources are played
                // when it is idle.
                if (!MusicController.instance._audioSoure.isPlaying) MusicController.instance._audioSoure.Play();
                if (!SoundsController.instance._audioSoure.isPlaying)
                {
                    SoundsController.instance._audioSoure.Play();
                    SoundsController.instance._audioSoure1.Play();
                    SoundsController.instance._audioSoure2.Play();
                }
            }

            if (GameSeting_Panel.activeInHierarchy)
            {
                flag_click_exit = true;

                TargetButton.instance.isWaitScan = true;
                Exit_Button.SetActive(false);

                // The tween is enabled again, then reversed: the panel slides from the centre to
                // beyond the right edge while shrinking to zero. Update deactivates it once it
                // passes x 9.5.
                gameSettingPanelTweenPos.enabled = true;
                gameSettingPanelTweenPos.to = new Vector3(1000f + GameMenu.instance.deltaX, 16f, 0f);
                gameSettingPanelTweenPos.from = new Vector3(0f, 16f, 0f);
                gameSettingPanelTweenPos.ResetToBeginning();
                gameSettingPanelTweenPos.PlayForward();

                gameSettingPanelTweenScale.from = Vector3.one;
                gameSettingPanelTweenScale.to = Vector3.zero;
                gameSettingPanelTweenScale.ResetToBeginning();
                gameSettingPanelTweenScale.PlayForward();
            }
            else if (Tutorials_Panel.activeInHierarchy)
            {
                flag_click_exit = true;

                Tutorials_Panel.SetActive(false);
                Exit_Button.SetActive(false);
            }
            else if (Exit_Panel.activeInHierarchy)
            {
                flag_click_exit = true;
                Exit_Button.SetActive(false);

                exitPanelTweenPos.from = new Vector3(0, 0, 0);
                exitPanelTweenPos.to = new Vector3(1000 + GameMenu.instance.deltaX, 0, 0);
                exitPanelTweenPos.ResetToBeginning();
                exitPanelTweenPos.PlayForward();

                TargetButton.flag_scanButton = true;
                TargetButton.instance.isWaitScan = true;
            }
            else if (TargetButton.instance.nameScene == "GameMenu" || TargetButton.instance.nameScene == "Shop")
            {
                // With no panel open in the menu or shop, Escape asks for exit confirmation. The
                // exit panel slides in from the left and the settings and tutorial panels are
                // hidden.
                isExitPanel = true;
                Exit_Panel.SetActive(true);
                GameSeting_Panel.SetActive(false);
                Tutorials_Panel.SetActive(false);
                Exit_Button.SetActive(true);

                mLanguage.SetActive(true);

                exitPanelTweenPos.from = new Vector3(-1000 - GameMenu.instance.deltaX, 0, 0);
                exitPanelTweenPos.to = new Vector3(0, 0, 0);
                exitPanelTweenPos.ResetToBeginning();
                exitPanelTweenPos.PlayForward();

                TargetButton.flag_scanButton = true;
                TargetButton.instance.isWaitScan = true;
            }
            else if (TargetButton.instance.nameScene == "GamePlay")
            {
                if (Tutorials_Panel.activeInHierarchy)
                {
                    Tutorials_Panel.SetActive(false);
                    Exit_Button.SetActive(false);
                }
                else if (!GameController.instance._perform_panel.activeInHierarchy && Timer.instance.time > 0)
                {
                    // Pausing requires the perform panel to be hidden and time left on the timer.
                    // It stops the timer, disables TdayNeo and pauses all four audio sources, then
                    // opens the gameplay form of the settings panel with Next Level shown and
                    // mLanguage hidden.
                    Timer.instance.flag_time = false;
                    GameController.instance.TdayNeo.enabled = false;
                    MusicController.instance._audioSoure.Pause();
                    SoundsController.instance._audioSoure.Pause();
                    SoundsController.instance._audioSoure1.Pause();
                    SoundsController.instance._audioSoure2.Pause();

                    Exit_Panel.SetActive(false);
                    Exit_Button.SetActive(true);
                    About_Button.SetActive(false);
                    NextLevel_Button.SetActive(true);
                    GameSeting_Panel.SetActive(true);

                    mLanguage.SetActive(false);

                    gameSettingPanelTweenPos.from = new Vector3(-1000f - GameMenu.instance.deltaX, 16f, 0f);
                    gameSettingPanelTweenPos.to = new Vector3(0f, 16f, 0f);
                    gameSettingPanelTweenPos.ResetToBeginning();
                    gameSettingPanelTweenPos.PlayForward();

                    gameSettingPanelTweenScale.from = Vector3.zero;
                    gameSettingPanelTweenScale.to = Vector3.one;
                    gameSettingPanelTweenScale.ResetToBeginning();
                    gameSettingPanelTweenScale.PlayForward();

                    _setButtonImg("Music", true);
                    _setButtonImg("Volume", true);
                    // Next Level gets its sprite and clickability from the current score compared
                    // with the level goal.
                    _setButtonImg("Next Level", false);

                    TargetButton.flag_scanButton = true;
                    TargetButton.instance.isWaitScan = true;
                }
            }
        }

        // A pause raised elsewhere through GameController.flag_pause opens the same panel.
        // Requiring the settings and tutorial panels to be inactive stops this block from running
        // again every frame once the panel is up. Unlike the Escape path, it does not raise the
        // scan flags.
        if (TargetButton.instance.nameScene == "GamePlay" && !GameController.instance._perform_panel.activeInHierarchy && Timer.instance.time > 0 && GameController.instance.flag_pause && !GameSeting_Panel.activeInHierarchy && !Tutorials_Panel.activeInHierarchy)
        {
            Timer.instance.flag_time = false;
            GameController.instance.TdayNeo.enabled = false;
            MusicController.instance._audioSoure.Pause();
            SoundsController.instance._audioSoure.Pause();
            SoundsController.instance._audioSoure1.Pause();
            SoundsController.instance._audioSoure2.Pause();

            Exit_Panel.SetActive(false);
            Exit_Button.SetActive(true);
            About_Button.SetActive(false);
            NextLevel_Button.SetActive(true);
            GameSeting_Panel.SetActive(true);

            mLanguage.SetActive(false);

            gameSettingPanelTweenPos.from = new Vector3(-1000f - GameMenu.instance.deltaX, 16f, 0f);
            gameSettingPanelTweenPos.to = new Vector3(0f, 16f, 0f);
            gameSettingPanelTweenPos.ResetToBeginning();
            gameSettingPanelTweenPos.PlayForward();

            gameSettingPanelTweenScale.from = Vector3.zero;
            gameSettingPanelTweenScale.to = Vector3.one;
            gameSettingPanelTweenScale.ResetToBeginning();
            gameSettingPanelTweenScale.PlayForward();

            _setButtonImg("Music", true);
            _setButtonImg("Volume", true);
            _setButtonImg("Next Level", false);
        }
    }

    /// <summary>
    /// Toggles the stored sound setting between 1 and 0; a stored 1 is shown with the "volume off"
    /// sprite and 0 with "volume on". The sprite goes onto the currently selected UI object, so
    /// this relies on being called from that button's click. The closing _setButtonImg call sets
    /// the same sprite on the cached image and raises flag_setSounds.
    /// </summary>
    public void _click_set_volume()
    {
        SoundsController.instance.flag_Button = true;

        if (SoundsController.GetSounds() == 1)
        {
            SoundsController.SetSounds(0);
            EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("volume on");
        }
        else
        {
            SoundsController.SetSounds(1);
            EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("volume off");
        }

        _setButtonImg("Volume", false);
    }

    /// <summary>
    /// Works the same way as the volume toggle, but acts on the music setting and
    /// MusicController.flag_setMusic.
    /// </summary>
    public void _click_set_music()
    {
        SoundsController.instance.flag_Button = true;

        if (MusicController.GetMusic() == 1)
        {
            MusicController.SetMusic(0);
            EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("music on");
        }
        else
        {
            MusicController.SetMusic(1);
            EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("music off");
        }

        _setButtonImg("Music", false);
    }

    /// <summary>
    /// Calls for an interstitial, restores the clicked button's scale to one, and replaces the
    /// settings panel with the tutorials panel at page 1. The panel's scale tween is replayed from
    /// its start each time.
    /// </summary>
    public void _click_Tutorial()
    {
        ShowAdmob.Instance.ShowInterstitial();
        SoundsController.instance.flag_Button = true;

        EventSystem.current.currentSelectedGameObject.GetComponent<Transform>().localScale = Vector3.one;

        tutorial_page = 1;
        TutorialPage();

        Tutorials_Panel.GetComponent<TweenScale>().ResetToBeginning();
        Tutorials_Panel.GetComponent<TweenScale>().PlayForward();

        Exit_Button.SetActive(true);
        Tutorials_Panel.SetActive(true);
        GameSeting_Panel.SetActive(false);
        TargetButton.flag_scanButton = true;

        TargetButton.instance.isWaitScan = true;
    }


    public void _click_next_page_tutorials()
    {
        SoundsController.instance.flag_Button = true;

        // Wraps forward, so a next click on page 6 shows page 1.
        tutorial_page++;

        if (tutorial_page > tutorial_pageMax) tutorial_page = 1;

        TutorialPage();
    }

    public void _click_back_page_tutorials()
    {
        SoundsController.instance.flag_Button = true;

        // Wraps backward, so a back click on page 1 shows page 6.
        tutorial_page--;

        if (tutorial_page < 1) tutorial_page = tutorial_pageMax;


        TutorialPage();
    }

    /// <summary>
    /// Shows only the current page. Page 1 hides the Back button and shows Next, page 6 hides the
    /// Next button. Pages 3 and 4 leave both buttons as they were, so the state depends on which
    /// neighbour was visited before. A value outside 1 to 6 changes nothing.
    /// </summary>
    private void TutorialPage()
    {
        switch (tutorial_page)
        {
            case 1:
                BackPageTutorial_Button.SetActive(false);
                NextPageTutorial_Button.SetActive(true);

                TargetButton.flag_scanButton = true;
                Tutorial_page1.SetActive(true);
                Tutorial_page2.SetActive(false);
                Tutorial_page3.SetActive(false);
                Tutorial_page4.SetActive(false);
                Tutorial_page5.SetActive(false);
                Tutorial_page6.SetActive(false);
                break;
            case 2:
                BackPageTutorial_Button.SetActive(true);

                TargetButton.flag_scanButton = true;
                Tutorial_page1.SetActive(false);
                Tutorial_page2.SetActive(true);
                Tutorial_page3.SetActive(false);
                Tutorial_page4.SetActive(false);
                Tutorial_page5.SetActive(false);
                Tutorial_page6.SetActive(false);
                break;

            case 3:
                Tutorial_page1.SetActive(false);
                Tutorial_page2.SetActive(false);
                Tutorial_page3.SetActive(true);
                Tutorial_page4.SetActive(false);
                Tutorial_page5.SetActive(false);
                Tutorial_page6.SetActive(false);
                break;
            case 4:
                Tutorial_page1.SetActive(false);
                Tutorial_page2.SetActive(false);
                Tutorial_page3.SetActive(false);
                Tutorial_page4.SetActive(true);
                Tutorial_page5.SetActive(false);
                Tutorial_page6.SetActive(false);
                break;
            case 5:
                NextPageTutorial_Button.SetActive(true);

                TargetButton.flag_scanButton = true;
                Tutorial_page1.SetActive(false);
                Tutorial_page2.SetActive(false);
                Tutorial_page3.SetActive(false);
                Tutorial_page4.SetActive(false);
                Tutorial_page5.SetActive(true);
                Tutorial_page6.SetActive(false);
                break;
            case 6:
                NextPageTutorial_Button.SetActive(false);

                TargetButton.flag_scanButton = true;
                Tutorial_page1.SetActive(false);
                Tutorial_page2.SetActive(false);
                Tutorial_page3.SetActive(false);
                Tutorial_page4.SetActive(false);
                Tutorial_page5.SetActive(false);
                Tutorial_page6.SetActive(true);
                break;
        }
    }

    public void _click_Rate()
    {
        SoundsController.instance.flag_Button = true;

        // Apart from the button sound, this only opens a fixed store listing address.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenvazo.minermaster");
    }

    /// <summary>
    /// Ends the level as a win. It stops the timer, saves fixed time and gift values, clears the
    /// destroy string and the static gift state in MoNeoCollision, and sets flag_win with pause
    /// cleared and time scale 1.
    /// </summary>
    public void _click_Next_Level()
    {
        ShowAdmob.Instance.ShowInterstitial();
        flag_clickNextLevel = true;
        Timer.instance.flag_time = false;
        SoundsController.instance.flag_Button = true;

        GameManager.Save_Time_and_Gift(59, 0);
        GameManager.Set_Destroy_Str(string.Empty);

        // The high score only ever rises: with a high score of 800, a current 950 stores 950,
        // while a current 700 leaves 800.
        if (GameManager.GetHightScore() < GameManager.Get_Current_Score()) GameManager.SetHightScore(GameManager.Get_Current_Score());

        MoNeoCollision._gift = 0;
        MoNeoCollision.secret_gift_bag = string.Empty;

        Time.timeScale = 1;

        GameController.instance.flag_pause = false;
        GameController.instance.flag_win = true;

        GameSeting_Panel.SetActive(false);
        Exit_Button.SetActive(false);
    }

    /// <summary>
    /// Restores normal time scale and clears DontDestroy.instance.flag_singleton; other code is
    /// left to act on flag_clickBackMenu.
    /// </summary>
    public void _click_Back_Menu()
    {
        ShowAdmob.Instance.ShowInterstitial();

        SoundsController.instance.flag_Button = true;
        flag_clickBackMenu = true;

        GameSeting_Panel.SetActive(false);
        Exit_Button.SetActive(false);

        Time.timeScale = 1;

        DontDestroy.instance.flag_singleton = false;
    }

    /// <summary>
    /// Confirms the exit panel. In the shop it loads GameMenu through AutoFade, in the menu it
    /// quits the application, and in any other scene it only hides the panel.
    /// </summary>
    public void _click_Yes()
    {
        SoundsController.instance.flag_Button = true;

        Exit_Panel.SetActive(false);
        Exit_Button.SetActive(false);

        if (TargetButton.instance.nameScene == "Shop")
        {
            DontDestroy.instance.flag_singleton = false;
            AutoFade.LoadLevel("GameMenu", 0.5f, 0f, Color.clear);
        }
        else if (TargetButton.instance.nameScene == "GameMenu")
            Application.Quit();
    }

    public void _click_No()
    {
        // Declining the exit takes the same path as the close button.
        _click_exit();
    }

    /// <summary>
    /// Closes whichever panel is open. If the exit panel is active, it slides out; otherwise the
    /// settings panel slides right and shrinks. Update later deactivates whichever panel slid out.
    /// </summary>
    public void _click_exit()
    {
        SoundsController.instance.flag_Button = true;

        TargetButton.flag_scanButton = true;

        TargetButton.instance.isWaitScan = true;
        flag_click_exit = true;

        Tutorials_Panel.SetActive(false);
        Exit_Button.SetActive(false);

        if (!Exit_Panel.activeInHierarchy)
        {
            gameSettingPanelTweenPos.to = new Vector3(1000f + GameMenu.instance.deltaX, 16f, 0f);
            gameSettingPanelTweenPos.from = new Vector3(0f, 16f, 0f);
            gameSettingPanelTweenPos.ResetToBeginning();
            gameSettingPanelTweenPos.PlayForward();

            gameSettingPanelTweenScale.from = Vector3.one;
            gameSettingPanelTweenScale.to = Vector3.zero;
            gameSettingPanelTweenScale.ResetToBeginning();
            gameSettingPanelTweenScale.PlayForward();
        }
        else
        {
            exitPanelTweenPos.from = new Vector3(0, 0, 0);
            exitPanelTweenPos.to = new Vector3(1000 + GameMenu.instance.deltaX, 0, 0);
            exitPanelTweenPos.ResetToBeginning();
            exitPanelTweenPos.PlayForward();
        }

        // In gameplay, closing also resumes the game: time scale 1, timer running, pause cleared
        // and all four audio sources played whether or not they were paused.
        if (TargetButton.instance.nameScene == "GamePlay")
        {
            Time.timeScale = 1;
            Timer.instance.flag_time = true;
            GameController.instance.flag_pause = false;
            MusicController.instance._audioSoure.Play();
            SoundsController.instance._audioSoure.Play();
            SoundsController.instance._audioSoure1.Play();
            SoundsController.instance._audioSoure2.Play();
        }
    }

    /// <summary>
    /// Sets a button sprite from stored state. For Music and Volume, a stored 1 maps to the "off"
    /// sprite and anything else to "on", and setOnlyImg false also raises the controller's apply
    /// flag. Next Level ignores setOnlyImg: with a score of 300 and Goal_score 500 it gets "next
    /// level off" and is not clickable, while 500 or more turns it on and clickable.
    /// </summary>
    private void _setButtonImg(string key, bool setOnlyImg)
    {
        Image img = Music_img;
        string sprite = string.Empty;
        if (key == "Music")
        {
            img = Music_img;
            if (MusicController.GetMusic() == 1) sprite = "music off"; else sprite = "music on";
            if (!setOnlyImg) MusicController.instance.flag_setMusic = true;
        }
        else if (key == "Volume")
        {
            img = Vol_img;
            if (SoundsController.GetSounds() == 1) sprite = "volume off"; else sprite = "volume on";
            if (!setOnlyImg) SoundsController.instance.flag_setSounds = true;
        }
        else if (key == "Next Level")
        {
            img = NextLevel_img;
            if (GameManager.Get_Current_Score() >= GameController.instance.attacks.Goal_score) sprite = "next level on"; else sprite = "next level off";
            NextLevel_Button.GetComponent<Button>().interactable = GameManager.Get_Current_Score() >= GameController.instance.attacks.Goal_score;
        }

        img.sprite = SourcesSprite._mSourceSprites(sprite);
    }
}

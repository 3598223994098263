/*
 * Runs the shop scene shown between levels. Players pick one of four helper items, pay for it with
 * their score or by watching an ad, then press play to load the GamePlay scene. Awake restores a
 * "closed shop" state from two PlayerPrefs counters, and Start rolls random prices. Update polls
 * flags that the spin, rate, sorry-panel and Spine event singletons set, clearing each flag before
 * acting so each reward or reopen happens once. Item clicks store the selection in buyID and
 * update button sprites. The buy paths spend that selection, and the Demdiem coroutine animates
 * the changed number on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Spine.Unity;
using System;
public class Shop : MonoBehaviour
{
    /// <summary>
    /// Selected item code: 1 ice, 2 dynamite, 3 strength, 4 clock. -1 means nothing is selected,
    /// and every successful purchase resets it to -1.
    /// </summary>
    [HideInInspector]
    public int buyID = -1;
    /// <summary>
    /// These inspector defaults only last until Start, which replaces all four prices with random
    /// values before any click can be handled.
    /// </summary>
    public int price_Ice = 700;
    public int price_Strength = 800;
    public int price_Dynamite = 250;
    public int price_Clock = 400;

    public Text myMoney_text;
    public Text information_text;
    public Text numIce_text;
    public Text numDynamite_text;
    public Text level_text;

    public static int numDontBuy = 0;
    public static int numCloseShop = 0;

    [HideInInspector]
    public bool stopMusic = false;
    [HideInInspector]
    public bool isCloseShop = false;
    [HideInInspector]
    public bool flag_click_ice = false;
    [HideInInspector]
    public bool flag_click_dynamite = false;
    [HideInInspector]
    public bool flag_click_str = false;
    [HideInInspector]
    public bool flag_click_clock = false;
    /// <summary>
    /// Set by _click_Buy whenever no purchase branch matches, which includes having no item
    /// selected as well as having too little score.
    /// </summary>
    [HideInInspector]
    public bool notEnoughMoney = false;

    public GameObject Black;

    [SerializeField] GameObject manShop;
    [SerializeField] GameObject Spin_panel;
    [SerializeField] GameObject Ice_button;
    [SerializeField] GameObject Streng_button;
    [SerializeField] GameObject Clock_button;
    [SerializeField] GameObject Dynamite_button;
    [SerializeField] GameObject Spin_Button;
    [SerializeField] GameObject Sorry_Button;
    [SerializeField] GameObject Bang_Close;
    [SerializeField] GameObject EffectNutBan;
    [SerializeField] GameObject manShake;
    /// <summary>
    /// Records whether anything was bought or granted in this visit; _click_Play uses it to choose
    /// between the friendly exit and the refusal counter.
    /// </summary>
    bool flag_buy = false;
    bool flag_play = false;
    [SerializeField]
    private Image CaiBanNut;

    [SerializeField]
    SpriteRenderer LopDen;

    [SerializeField] Button ice, strength, clock, dynamite, play;

    SkeletonAnimation skeletonanim;
    // Time play
    float timeDelay;

    [SerializeField] GameObject IconMoney, IconIce, IconDynamite;
    TweenScale TwsIconMoney, TwsIconIce, TwsIconDynamite;
    /// <summary>
    /// Assigns instance here, so other scripts can reach it from their own Start onward.
    /// </summary>
    void Awake()
    {
        instance = this;
        BatHieuUngChuyenScene.instance.ActiveBlackInTwA();

        TargetButton.instance.nameScene = SceneManager.GetActiveScene().name;

        skeletonanim = manShop.GetComponent<SkeletonAnimation>();
        
        TwsIconIce = IconIce.GetComponent<TweenScale>();
        TwsIconMoney = IconMoney.GetComponent<TweenScale>();
        TwsIconDynamite = IconDynamite.GetComponent<TweenScale>();

        // If the close counter reads exactly 2, both counters are zeroed and the shop opens
        // normally. Otherwise, two or more visits without buying put the shop into the closed
        // state below. GetInt returns 0 for a missing key, so a first run opens normally.
        if (LoadNumCloseShop() == 2)
        {
            SaveNumCloseShop(0);
            SaveNumDontBuy(0);
        }
        else
        {
            if (LoadNumDontBuy() >= 2)
            {
                // Closed state: the shaking keeper replaces the normal one, the four item buttons
                // go inert, the dark overlay shows, and the spin button gives way to the sorry
                // button and the closed sign. The StillNeedMePanel branch in Update reverses every
                // one of these steps.
                isCloseShop = true;
                manShake.SetActive(true);
                manShop.SetActive(false);
                ice.interactable = false;
                strength.interactable = false;
                clock.interactable = false;
                dynamite.interactable = false;
                LopDen.enabled = true;
                Spin_Button.SetActive(false);
                Sorry_Button.SetActive(true);
                Bang_Close.SetActive(true);
            }
        }

        // The labels are filled directly here; later changes are animated by Demdiem instead.
        myMoney_text.text = "" + GameManager.Get_Current_Score();
        numIce_text.text = "x" + GameManager._get_num_help("num_ice");
        numDynamite_text.text = "x" + GameManager._get_num_help("num_dynamite");
    }
    void Start()
    {
        // Random.Range with int arguments excludes the upper bound, so ice, strength and clock
        // cost 250 to 1000, and dynamite costs 100 to 750.
        price_Ice = UnityEngine.Random.Range(250, 1001);
        price_Strength = UnityEngine.Random.Range(250, 1001);
        price_Dynamite = UnityEngine.Random.Range(100, 751);
        price_Clock = UnityEngine.Random.Range(250, 1001);
    }

    /// <summary>
    /// Actions queued from callbacks that run outside Update, such as the ad success listener, wait
    /// here so that their Unity object and UI work happens during this component's Update. Both the
    /// enqueue and the drain take the same lock.
    /// </summary>
    public Queue<System.Action> ExecuteOnMainThread = new Queue<System.Action>();
    void Update()
    {
        // Every queued action runs in the same frame, before any of the flag checks below.
        lock (ExecuteOnMainThread)
            while (ExecuteOnMainThread.Count > 0)
            {
                ExecuteOnMainThread.Dequeue()();
            }

        // A bought spin costs a flat 500. The score is saved immediately, while the label counts
        // down over one second.
        if (SpinController.instance.flag_buySpin == true)
        {
            SpinController.instance.flag_buySpin = false;

            int temp_num = GameManager.Get_Current_Score();
            // Demdiem starts before the score is saved, but its first label write only comes after
            // its first wait, so the order makes no visible difference.
            StartCoroutine(Demdiem(myMoney_text, temp_num, temp_num - 500, 1.0f));
            GameManager.Set_Current_Score(temp_num - 500);
        }

        // Rating grants a flat 500 and pops the money icon.
        if (RateController.instance.flag_clickRate == true)
        {
            RateController.instance.flag_clickRate = false;

            int temp_num = GameManager.Get_Current_Score();
            // PlayForward, ResetToBeginning, then enabled = true restarts the scale tween from its
            // first frame each time. Demdiem disables the tween again when its count ends.
            TwsIconMoney.PlayForward();
            TwsIconMoney.ResetToBeginning();
            TwsIconMoney.enabled = true;
            StartCoroutine(Demdiem(myMoney_text, temp_num, temp_num + 500, 1.0f));
            GameManager.Set_Current_Score(temp_num + 500);
        }

        if (SpinController.instance.flag_spinned == true)
        {
            SpinController.instance.flag_spinned=false;
            int temp_num = 0;
   
            // Only gift codes 4, 0, 1 and 5 have an effect here (750 score, 250 score, 2 dynamite,
            // 1 ice). Any other code clears the flag and grants nothing.
            if (SpinController.instance.gift == 4)
            {
                temp_num = GameManager.Get_Current_Score();
                StartCoroutine(Demdiem(myMoney_text, temp_num, temp_num+750, 1.0f));
                GameManager.Set_Current_Score(temp_num+750);

                TwsIconMoney.PlayForward();
                TwsIconMoney.ResetToBeginning();
                TwsIconMoney.enabled = true;
            }
            else if (SpinController.instance.gift == 0)
            {
                temp_num = GameManager.Get_Current_Score();
                StartCoroutine(Demdiem(myMoney_text, temp_num, temp_num + 250, 1.0f));
                GameManager.Set_Current_Score(temp_num + 250);
                
                TwsIconMoney.PlayForward();
                TwsIconMoney.ResetToBeginning();
                TwsIconMoney.enabled = true;
            }
            else if (SpinController.instance.gift == 1)
            {
                temp_num = GameManager._get_num_help("num_dynamite");
                // With a change of 2, Demdiem shows the count with an "x" prefix, matching how
                // Awake formats these labels.
                StartCoroutine(Demdiem(numDynamite_text, temp_num, temp_num + 2, 1.0f));
                GameManager._set_num_help("num_dynamite", temp_num + 2);

                TwsIconDynamite.PlayForward();
                TwsIconDynamite.ResetToBeginning();
                TwsIconDynamite.enabled = true;
            }
            else if (SpinController.instance.gift == 5)
            {
                temp_num = GameManager._get_num_help("num_ice");
                StartCoroutine(Demdiem(numIce_text, temp_num, temp_num + 1, 1.0f));
                GameManager._set_num_help("num_ice", temp_num + 1);

                TwsIconIce.PlayForward();
                TwsIconIce.ResetToBeginning();
                TwsIconIce.enabled = true;
            }
        }

        // _click_Play only raises this flag, so the scene-load coroutine starts on the next
        // Update.
        if (flag_play == true)
        {
            flag_play = false;
            StartCoroutine(LoadSceneGamePlay(timeDelay));
        }

        // While the normal keeper is visible, the keeper shakes and the broken-button image and
        // effect appear only when flag_veryBucBoi is set and flag_bucboi is clear.
        if (manShop.activeInHierarchy)
        {
            if (SpineEvents.instance.flag_bucboi == false)
            {
                if (SpineEvents.instance.flag_veryBucBoi == true)
                {
                    ShakeObj.instance.shouldShake = true;
                    CaiBanNut.enabled = true;
                    EffectNutBan.SetActive(true);
                }
            }

        }

        // Reopens a closed shop: it undoes every change Awake made in the closed state and zeroes
        // the refusal counter, so the next visit opens normally.
        if (StillNeedMePanel.flag_Yes == true)
        {
            StillNeedMePanel.flag_Yes = false;

            manShake.SetActive(false);
            manShop.SetActive(true);

            ice.interactable = true;
            strength.interactable = true;
            clock.interactable = true;
            dynamite.interactable = true;
            LopDen.enabled = false;

            Spin_Button.SetActive(true);
            Sorry_Button.SetActive(false);
            Bang_Close.SetActive(false);

            SaveNumDontBuy(0);
            UpdateTextShop.updateText = true;
        }
    }
    /// <summary>
    /// Handles the play button. The button is disabled at once, so only one exit sequence can
    /// start.
    /// </summary>
    public void _click_Play()
    {
        // The counter is read before it is incremented, so the first refusal sees 0.
        int temp_count = LoadNumDontBuy();

        SoundsController.instance.flag_Button = true;
        MusicController.instance._audioSoure.clip = null;
        MusicController.instance.flag_inGame = true;
        play.interactable = false;

        // After a purchase, both counters are reset and the keeper waves. With timeDelay 1.5,
        // LoadSceneGamePlay waits 0.5 s before fading and starts loading at 1.0 s.
        if (flag_buy == true)
        {
            SaveNumDontBuy(0);
            SaveNumCloseShop(0);

            timeDelay = 1.5f;
            skeletonanim.state.SetAnimation(0, "vaytay", false);
        }
        else
        {
            // With no purchase, the refusal counter goes up by one. A count of 0 plays "bucboi"
            // with a 1.5 s delay, and 1 plays "dam_manh" with 2.5 s, so the load starts at 2.0 s.
            // A count of 2 or more sets no animation and leaves timeDelay unchanged.
            SaveNumDontBuy(temp_count + 1);
            if (temp_count == 0)
            {
                timeDelay = 1.5f;
                skeletonanim.state.SetAnimation(0, "bucboi", false);
            }
            else if (temp_count == 1)
            {
                timeDelay = 2.5f;
                skeletonanim.state.SetAnimation(0, "dam_manh", false);
            }
        }
        flag_play = true;
        stopMusic = true;
    }
    /// <summary>
    /// Buys the item selected in buyID with the current score. Each branch checks the balance again
    /// against that item's current random price.
    /// </summary>
    public void _click_Buy()
    {
        SoundsController.instance.flag_Button = true;

        int temp_Num = GameManager.Get_Current_Score();
        
        // Example: with a score of 900 and ice priced at 700, the score drops to 200, num_ice goes
        // up by one, and the money label counts from 900 down to 200.
        if (buyID == 1 && GameManager.Get_Current_Score() >= price_Ice)
        {
            buyID = -1;
            SoundsController.instance.flag_500GoldDown = true;
            flag_buy = true;

            TwsIconMoney.PlayForward();
            TwsIconMoney.ResetToBeginning();
            TwsIconMoney.enabled = true;

            TwsIconIce.PlayForward();
            TwsIconIce.ResetToBeginning();
            TwsIconIce.enabled = true;

            StartCoroutine(Demdiem(myMoney_text, temp_Num, temp_Num-price_Ice, 1.0f));
            GameManager.Set_Current_Score(temp_Num - price_Ice);
            GameManager._set_num_help("num_ice", GameManager._get_num_help("num_ice") + 1);
            numIce_text.text = "x" + GameManager._get_num_help("num_ice");

            // The purchased item's button is moved to the world position (99, 99, 99), and the buy
            // panel is pointed at that same position.
            Ice_button.GetComponent<RectTransform>().position = Vector3.one * 99;
            BuyPanel.instance.setBuyPanel_pos = Ice_button.GetComponent<RectTransform>().position;
        }
        else if (buyID == 2 && GameManager.Get_Current_Score() >= price_Dynamite)
        {
            buyID = -1;
            SoundsController.instance.flag_500GoldDown = true;
            flag_buy = true;
            
            TwsIconMoney.PlayForward();
            TwsIconMoney.ResetToBeginning();
            TwsIconMoney.enabled = true;

            TwsIconDynamite.PlayForward();
            TwsIconDynamite.ResetToBeginning();
            TwsIconDynamite.enabled = true;

            StartCoroutine(Demdiem(myMoney_text, temp_Num, temp_Num - price_Dynamite, 1.0f));
            GameManager.Set_Current_Score(temp_Num - price_Dynamite);
            GameManager._set_num_help("num_dynamite", GameManager._get_num_help("num_dynamite") + 1);
            numDynamite_text.text = "x" + GameManager._get_num_help("num_dynamite");

            Dynamite_button.GetComponent<RectTransform>().position = Vector3.one * 99;
            BuyPanel.instance.setBuyPanel_pos = Dynamite_button.GetComponent<RectTransform>().position;
        }
        else if (buyID == 3 && GameManager.Get_Current_Score() >= price_Strength)
        {
            buyID = -1;
            SoundsController.instance.flag_500GoldDown = true;
            flag_buy = true;

            TwsIconMoney.PlayForward();
            TwsIconMoney.ResetToBeginning();
            TwsIconMoney.enabled = true;

            StartCoroutine(Demdiem(myMoney_text, temp_Num, temp_Num - price_Strength, 1.0f));
            GameManager.Set_Current_Score(temp_Num - price_Strength);
            // Strength and clock have no count label here, so only ice and dynamite refresh a text
            // field after purchase.
            GameManager._set_num_help("num_streng", GameManager._get_num_help("num_streng") + 1);

            Streng_button.GetComponent<RectTransform>().position = Vector3.one * 99;
            BuyPanel.instance.setBuyPanel_pos = Streng_button.GetComponent<RectTransform>().position;
        }
        else if (buyID == 4 && GameManager.Get_Current_Score() >= price_Clock)
        {
            buyID = -1;
            SoundsController.instance.flag_500GoldDown = true;
            flag_buy = true;

            TwsIconMoney.PlayForward();
            TwsIconMoney.ResetToBeginning();
            TwsIconMoney.enabled = true;

            StartCoroutine(Demdiem(myMoney_text, temp_Num, temp_Num - price_Clock, 1.0f));
            GameManager.Set_Current_Score(temp_Num - price_Clock);
            GameManager._set_num_help("num_clock", GameManager._get_num_help("num_clock") + 1);

            Clock_button.GetComponent<RectTransform>().position = Vector3.one * 99;
            BuyPanel.instance.setBuyPanel_pos = Clock_button.GetComponent<RectTransform>().position;
        }
        else
        {
            // This branch also catches a buyID of -1, so pressing buy twice without a new
            // selection reports not enough money.
            notEnoughMoney = true;
        }

        // Shows the final balance at once. Any Demdiem started above then overwrites the label
        // with intermediate values until its count finishes.
        myMoney_text.text = "" + GameManager.Get_Current_Score();
    }

    //Free Buy
    public void _click_Free()
    {
        SoundsController.instance.flag_Button = true;

        UnityEngine.Events.UnityEvent successEvent = new UnityEngine.Events.UnityEvent();
        successEvent.AddListener(callsuccessclickfree);
        ShowAdmob.Instance.ShowAd(successEvent);
    }

    public void callsuccessclickfree()
    {
        // buyID is read when the queued action runs in Update, not when the ad was requested. A
        // selection changed during the ad is therefore the one granted, and a buyID of -1 grants
        // nothing.
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
        {
            if (buyID == 1)
            {
                buyID = -1;
                flag_buy = true;
                GameManager._set_num_help("num_ice", GameManager._get_num_help("num_ice") + 1);
                numIce_text.text = "x" + GameManager._get_num_help("num_ice");

                Ice_button.GetComponent<RectTransform>().position = Vector3.one * 99;
                BuyPanel.instance.setBuyPanel_pos = Ice_button.GetComponent<RectTransform>().position;
            }
            else if (buyID == 2)
            {
                buyID = -1;
                flag_buy = true;
                GameManager._set_num_help("num_dynamite", GameManager._get_num_help("num_dynamite") + 1);
                numDynamite_text.text = "x" + GameManager._get_num_help("num_dynamite");

                Dynamite_button.GetComponent<RectTransform>().position = Vector3.one * 99;
                BuyPanel.instance.setBuyPanel_pos = Dynamite_button.GetComponent<RectTransform>().position;
            }
            else if (buyID == 3)
            {
                buyID = -1;
                flag_buy = true;
                GameManager._set_num_help("num_streng", GameManager._get_num_help("num_streng") + 1);

                Streng_button.GetComponent<RectTransform>().position = Vector3.one * 99;
                BuyPanel.instance.setBuyPanel_pos = Streng_button.GetComponent<RectTransform>().position;
            }
            else if (buyID == 4)
            {
                buyID = -1;
                flag_buy = true;
                GameManager._set_num_help("num_clock", GameManager._get_num_help("num_clock") + 1);

                Clock_button.GetComponent<RectTransform>().position = Vector3.one * 99;
                BuyPanel.instance.setBuyPanel_pos = Clock_button.GetComponent<RectTransform>().position;
            }
        });
    }
    /// <summary>
    /// The four item handlers differ only in the buyID code and the click flag they set. Each also
    /// asks UpdateTextShop to refresh and then updates the button sprites.
    /// </summary>
    public void _click_Ice()
    {
        SoundsController.instance.flag_Button = true;

        UpdateTextShop.updateText = true;

        flag_click_ice = true;

        buyID = 1;
        _set_sprite_btn();
    }
    public void _click_Dynamite()
    {
        SoundsController.instance.flag_Button = true;

        UpdateTextShop.updateText = true;

        flag_click_dynamite = true;

        buyID = 2;
        _set_sprite_btn();
    }
    public void _click_Streng()
    {
        SoundsController.instance.flag_Button = true;

        UpdateTextShop.updateText = true;

        flag_click_str = true;

        buyID = 3;
        _set_sprite_btn();
    }
    public void _click_Clock()
    {
        SoundsController.instance.flag_Button = true;

        UpdateTextShop.updateText = true;

        flag_click_clock = true;

        buyID = 4;
        _set_sprite_btn();
    }
    /// <summary>
    /// Opens the spin panel with the dark backdrop and asks TargetButton to scan its buttons.
    /// </summary>
    public void _click_Spin()
    {
        SoundsController.instance.flag_Button = true;
        Spin_panel.SetActive(true);
        TargetButton.flag_scanButton = true;
        Black.SetActive(true);
    }
    /// <summary>
    /// Gives every listed item button other than the clicked one its normal sprite, gives the
    /// clicked item its highlighted sprite, and moves the buy panel onto the clicked item. Buttons
    /// are matched by GameObject name.
    /// </summary>
    void _set_sprite_btn()
    {
        // The clicked button is assumed not to be null; a click that selects no object would
        // throw here.
        GameObject clicked = EventSystem.current.currentSelectedGameObject;

        for (int i = 0; i < TargetButton.instance.button.Count; i++)
        {
            if (TargetButton.instance.button[i] != null)
            {
                // When the clicked object is the play or buy button, every entry falls into the
                // else branch. Since that branch only reacts to item button names, no sprite
                // changes.
                if (TargetButton.instance.button[i].name != clicked.name && clicked.name != "Play Button" && clicked.name != "Buy Button")
                {
                    if (TargetButton.instance.button[i].name == "Ice Button")
                    {
                        if (TargetButton.instance.button[i].GetComponent<Image>().sprite.name != "ice_img")
                        {
                            TargetButton.instance.button[i].GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("ice_img");
                        }
                    }
                    else if (TargetButton.instance.button[i].name == "Dynamite Button")
                    {
                        if (TargetButton.instance.button[i].GetComponent<Image>().sprite.name != "TNT_img")
                        {
                            TargetButton.instance.button[i].GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("TNT_img");
                        }
                    }
                    else if (TargetButton.instance.button[i].name == "Streng Button")
                    {
                        if (TargetButton.instance.button[i].GetComponent<Image>().sprite.name != "streng_img")
                        {
                            TargetButton.instance.button[i].GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("streng_img");
                        }
                    }
                    else if (TargetButton.instance.button[i].name == "Clock Button")
                    {
                        if (TargetButton.instance.button[i].GetComponent<Image>().sprite.name != "clock_img")
                        {
                            TargetButton.instance.button[i].GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("clock_img");
                        }
                    }
                }
                else
                {
                    if (clicked.name == "Ice Button")
                    {
                        clicked.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("click ice");
                        BuyPanel.instance.setBuyPanel_pos = clicked.GetComponent<RectTransform>().position;
                    }
                    else if (clicked.name == "Dynamite Button")
                    {
                        clicked.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("click TNT");
                        BuyPanel.instance.setBuyPanel_pos = clicked.GetComponent<RectTransform>().position;
                    }
                    else if (clicked.name == "Streng Button")
                    {
                        clicked.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("click streng");
                        BuyPanel.instance.setBuyPanel_pos = clicked.GetComponent<RectTransform>().position;
                    }
                    else if (clicked.name == "Clock Button")
                    {
                        clicked.GetComponent<Image>().sprite = SourcesSprite._mSourceSprites("click clock");
                        BuyPanel.instance.setBuyPanel_pos = clicked.GetComponent<RectTransform>().position;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Animates a number label from `from` to `to` over `time` seconds in up to 100 steps. Each
    /// step waits time/100 and then sets the value by the elapsed fraction, cast to int. Example:
    /// for 1000 to 300, half a second into a one-second run gives Lerp = 650.
    /// </summary>
    IEnumerator Demdiem(Text mText, int from, int to, float time)
    {
        float timeStart = Time.time;
        int value = 0;
        for (int i = 0; i < 100; i++)
        {
            // Once the elapsed time reaches `time`, the remaining iterations skip the wait and
            // rewrite the last computed value. Lerp clamps its fraction at 1, so a late step lands
            // exactly on `to`.
            if (Time.time - timeStart < time)
            {
                yield return new WaitForSeconds(time / 100);
                value = (int)Mathf.Lerp(from, to, (Time.time - timeStart) / time);
            }
            // A change smaller than 5 gets the "x" prefix used by item counts. Score changes here
            // are always at least 100, because of the price ranges and fixed rewards, so they show
            // as plain numbers.
            mText.text = Mathf.Abs(to - from) < 5 ? "x" + value.ToString() : value.ToString();
        }

        // Every run disables all three icon tweens when it finishes, including ones started by a
        // different, still-running count.
        TwsIconIce.enabled = false;
        TwsIconMoney.enabled = false;
        TwsIconDynamite.enabled= false;
    }

    /// <summary>
    /// PlayerPrefs.Save writes the value to disk right away, so the counter survives if the app is
    /// closed before the next scene.
    /// </summary>
    public static void SaveNumDontBuy(int num)
    {
        PlayerPrefs.SetInt("numDontBuy", num);
        PlayerPrefs.Save();
    }
    public static int LoadNumDontBuy()
    {
        return PlayerPrefs.GetInt("numDontBuy");
    }

    public static void SaveNumCloseShop(int num)
    {
        PlayerPrefs.SetInt("numCloseShop", num);
        PlayerPrefs.Save();
    }
    public static int LoadNumCloseShop()
    {
        return PlayerPrefs.GetInt("numCloseShop");
    }

    /// <summary>
    /// Waits delay − 1 seconds, starts the fade-out, and waits 0.5 s more before loading. The fade
    /// therefore always gets half a second before the async load begins.
    /// </summary>
    IEnumerator LoadSceneGamePlay(float delay)
    {
        yield return new WaitForSeconds(delay - 1f);
        BatHieuUngChuyenScene.instance.ActiveBlackOutTwA();
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadSceneAsync("GamePlay");
    }
    /// <summary>
    /// Set in Awake, and holds the most recently awakened Shop.
    /// </summary>
    public static Shop instance = null;
}

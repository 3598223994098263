/*
 * Runs a prize wheel. A paid spin, which needs a current score of at least 500, or a free spin
 * granted through an ad callback draws a weighted prize index. The physics loop then turns the
 * wheel through many full turns, slowing in steps, until it rests inside that prize's sector. The
 * ad callback queues its work, and Update runs it. Finishing raises flag_spinned and a sound flag,
 * and a failed purchase or the shop's not-enough-money signal plays a short warning on the money
 * icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class SpinController : MonoBehaviour
{
    public static SpinController instance;

    [SerializeField] private GameObject Spin_sprite, IconMoney;
    [SerializeField] private GameObject spin;
    [SerializeField] private GameObject PriceSpin;

    private TweenScale TwsIconMoney;
    private Image IconMoneyImg;
    private Transform mSpin;
    /// <summary>
    /// goc is the wheel's current z angle and is driven negative, while finish_goc is the total
    /// angle to travel; their sum is the angle still to go.
    /// </summary>
    private float goc, finish_goc;
    private bool flag_spinning, Set_finish_goc;

    private Vector3 finishPos;

    public int giftCount = 6;
    public int safe_distance = 5;
    /// <summary>
    /// Prize weights in percent, in wheel order; their running sum is compared with a draw between
    /// 0 and 100.
    /// </summary>
    public List<float> percent;

    public bool flag_spinned = false;
    public bool flag_buySpin;
    public int gift = -1;
    public int valueActive = -1;
    public List<GameObject> Gift;

    /// <summary>
    /// Holds work handed over by callbacks until Update runs it; every access locks on the queue
    /// itself.
    /// </summary>
    public Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    void Awake()
    {
        instance = this;
    }


    void Start()
    {
        mSpin = Spin_sprite.GetComponent<Transform>();
        IconMoneyImg = IconMoney.GetComponent<Image>();
        TwsIconMoney = IconMoney.GetComponent<TweenScale>();
    }

    void FixedUpdate()
    {
        if (Set_finish_goc)
        {
            Set_finish_goc = false;
            goc = 0;
            // The target angle is a random offset inside the prize's sector, kept safe_distance
            // degrees from both edges, plus the sector's start angle, plus 40 full turns. With 6
            // gifts each sector is 60 degrees, so gift 2 with an offset of 30 gives 30 + 120 +
            // 14400 = 14550.
            finish_goc = Random.Range(safe_distance, (360f / giftCount) - safe_distance) + (gift * 360f / giftCount) + (360f * 40);
        }


        if (flag_spinning)
        {
            // Steps shrink with the angle left, so the wheel slows down: 80 degrees per step while
            // more than 800 remain, down to 1 per step while more than 1 remains. Every step
            // leaves more than 0 behind, so the wheel stops with at most 1 degree left, inside the
            // drawn sector.
            if (finish_goc + goc > 800)
            {
                goc -= 80f;
            }
            else if (finish_goc + goc > 700)
            {
                goc -= 70f;
            }
            else if (finish_goc + goc > 600)
            {
                goc -= 60f;
            }
            else if (finish_goc + goc > 500)
            {
                goc -= 50f;
            }
            else if (finish_goc + goc > 400)
            {
                goc -= 40f;
            }
            else if (finish_goc + goc > 300)
            {
                goc -= 30f;
            }
            else if (finish_goc + goc > 200)
            {
                goc -= 20f;
            }
            else if (finish_goc + goc > 100)
            {
                goc -= 10f;
            }
            else if (finish_goc + goc > 50)
            {
                goc -= 5f;
            }
            else if (finish_goc + goc > 20)
            {
                goc -= 2f;
            }
            else if (finish_goc + goc > 1)
            {
                goc -= 1;
            }
            else
            {
                // Raises flag_spinned and flag_500GoldDown for other controllers; the angle
                // assignment below still runs on this last step.
                flag_spinning = false;
                flag_spinned = true;
                SoundsController.instance.flag_500GoldDown = true;
            }
            mSpin.eulerAngles = Vector3.forward * goc;
        }

    }

    private void Update()
    {
        // Runs the queued actions in order under the same lock used when they were enqueued.
        lock (ExecuteOnMainThread)
            while (ExecuteOnMainThread.Count > 0)
            {
                ExecuteOnMainThread.Dequeue()();
            }

        // This one-shot flag from the shop is cleared before the warning starts, so the warning
        // plays once per signal.
        if (Shop.instance.notEnoughMoney)
        {
            Shop.instance.notEnoughMoney = false;
            StartCoroutine(NotEnoughMoney());
        }
    }

    /// <summary>
    /// Weighted draw: with percent {30, 30, 20, 10, 10}, a roll of 65 passes sums 30 and 60 and
    /// stops at 80, returning index 2. If the weights add up to less than the roll, -1 is returned.
    /// </summary>
    private int _random_spin()
    {
        float mRandom = Random.Range(0f, 100f);
        float sum = 0;
        for (int i = 0; i < percent.Count; i++)
        {
            sum += percent[i];
            if (sum >= mRandom)
            {
                // Prizes 3 and 4 are awarded here, when drawn, before the wheel stops: one more
                // strength or clock.
                if (i + 1 == 3)
                    GameManager._set_num_help("num_streng", 1 + GameManager._get_num_help("num_streng"));
                else if (i + 1 == 4)
                    GameManager._set_num_help("num_clock", 1 + GameManager._get_num_help("num_clock"));
                return i;
            }
        }
        return -1;
    }

    IEnumerator FinishedMove()
    {
        yield return new WaitForSeconds(0.1f);
        SetActive(-1);
    }

    /// <summary>
    /// Shows only Gift[numObj], so -1 hides them all. Gift must hold at least giftCount entries.
    /// </summary>
    private void SetActive(int numObj)
    {
        for (int i = 0; i < giftCount; i++)
        {
            if (i == numObj)
                Gift[i].SetActive(true);
            else
                Gift[i].SetActive(false);
        }
    }

    IEnumerator _delay(float t)
    {
        yield return new WaitForSeconds(t);
    }


    public void _click_exit()
    {
        // Ignored while the wheel is turning, so the wheel cannot be hidden mid-spin.
        if (!flag_spinning)
        {
            SoundsController.instance.flag_Button = true;
            Shop.instance.Black.SetActive(false);
            spin.SetActive(false);
        }
    }

    public void _click_freeSpin()
    {
        if (!flag_spinning)
        {
            // Only requests the ad; the spin starts from callsuccessfreespin, which is registered
            // as the event's listener.
            UnityEngine.Events.UnityEvent unityEvent = new UnityEngine.Events.UnityEvent();
            unityEvent.AddListener(callsuccessfreespin);
            ShowAdmob.Instance.ShowAd(unityEvent);

        }
    }
    public void callsuccessfreespin()
    {
        // The wheel flags and the draw, including any item it awards, are deferred through the
        // queue so they change during Update.
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
        {
            flag_spinning = true;
            flag_spinned = false;
            Set_finish_goc = true;
            SoundsController.instance.flag_Button = true;
            gift = _random_spin();
        });

    }

    public void _click_buySpin()
    {
        if (!flag_spinning)
        {
            int score = GameManager.Get_Current_Score();
            SoundsController.instance.flag_Button = true;

            // A paid spin needs a current score of at least 500. This method raises flag_buySpin
            // but does not subtract any score; below 500 the warning animation plays instead.
            if (score >= 500)
            {
                flag_spinning = true;
                flag_spinned = false;
                Set_finish_goc = true;
                flag_buySpin = true;
                gift = _random_spin();

            }
            else
            {
                StartCoroutine(NotEnoughMoney());
            }
        }
    }

    IEnumerator NotEnoughMoney()
    {
        // Tints the money icon and plays its scale tween from 0.9 for one second, then stops the
        // tween and restores scale one and white.
        IconMoneyImg.color = new Color32(255, 158, 158, 255);
        TwsIconMoney.from = Vector3.one * 0.9f;
        TwsIconMoney.PlayForward();
        TwsIconMoney.ResetToBeginning();
        TwsIconMoney.enabled = true;

        yield return new WaitForSeconds(1);
        TwsIconMoney.enabled = false;
        IconMoney.GetComponent<Transform>().localScale = Vector3.one;
        IconMoneyImg.color = new Color32(255, 255, 255, 255);
    }
}

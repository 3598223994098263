/*
 * Counts level time down by one per second while flag_time is set and GameController still lists
 * objects. It shows the time as two digits and sets flag_endTime once it drops below zero. Each
 * change of time makes Update start one CountDown, so each tick schedules the next. In ice mode
 * each tick also lowers iceTime and adds 2 to time. For example, from time 30, sixteen ice ticks
 * reach 46 and the closing -15 leaves 31. The ice visuals are then hidden, TNT-sprite objects
 * tagged "10" are retagged TNT, and the ice button is re-enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public static Timer instance;
    public bool flag_time= false;
    public bool flag_endTime= false;
    public bool flag_stunTime= false;
    public int time;
    public Text time_text;
    public Text countDownIce;
    [SerializeField] GameObject VienBang;
    [SerializeField] GameObject EffectIce;
    [SerializeField] GameObject ButtonIce;
    int before_time;
    int stunTime = 0;
    int iceTime = 15;
    bool oneEnable = true;
    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        // oneEnable keeps a second Stun_Time from starting while one is pending.
        if(flag_stunTime == true && oneEnable == true)
        {
            oneEnable = false;
            StartCoroutine(Stun_Time());
        }
        if(time >=0 || GameController.instance.flag_clickIce == true)
        {
            if(GameController.instance.objectLists.Count>0)
            {
                // A tick starts only when time has changed since the last one, which prevents
                // several coroutines from counting at once.
                if(time!=before_time&&flag_time==true)
                {
                    before_time=time;
                    StartCoroutine(CountDown());
                    // While ice is active the label is left alone, and countDownIce shows iceTime
                    // instead.
                    if(GameController.instance.flag_clickIce==false)
                        time_text.text = ((time<10)?"0"+time:""+time);
                }
            }
        }
        if(GameController.instance.flag_clickIce == true)
        {
            if( VienBang.activeInHierarchy == false)
            {
                VienBang.SetActive(true);
                EffectIce.SetActive(true);
            }
            if( countDownIce.enabled == false)
            {
                countDownIce.enabled = true;
            }
            countDownIce.text = "" + iceTime;
        }
    }
    IEnumerator CountDown()
    {
        // A pending clock click cancels this tick and clears the flag. Because time is unchanged,
        // Update starts no further tick until time changes elsewhere.
        if(GameController.instance.flag_clickClock)
        {
            GameController.instance.flag_clickClock=false;
            yield break;
        }
        yield return new WaitForSeconds(1);
        before_time=time;
        time--;
        if(time <0 && GameController.instance.flag_clickIce==false)
        {
            flag_endTime=true;

        }
        if(time_text.fontSize==25 && GameController.instance.flag_clickIce==false)
        {
            time_text.fontSize = 20;
        }
        if(GameController.instance.flag_clickIce == true)
        {
            iceTime--; 
            time+=2; 
            // iceTime runs 15 down to -1, which makes 16 ice ticks before it resets to 15.
            if(iceTime <= -1)
            {
                iceTime = 15;
                time-=15;
                VienBang.SetActive(false);
                EffectIce.SetActive(false);
                GameController.instance.flag_clickIce=false;
                GameObject[] tntClone = GameObject.FindGameObjectsWithTag("10");
                for(int i = 0; i<tntClone.Length; i++)
                {
                    if(tntClone[i].GetComponent<SpriteRenderer>().sprite.name=="TNT")
                    {
                        tntClone[i].tag = "TNT";
                    }
                }
                countDownIce.enabled = false;
                ButtonIce.GetComponent<Button>().interactable=true;
                yield break;
            }
        }
    }
    /// <summary>
    /// Clears the stun after two seconds and plays the sound controller's audio source.
    /// </summary>
    IEnumerator Stun_Time()
    {
        yield return new WaitForSeconds(2);
        flag_stunTime = false;
        oneEnable = true;
        SoundsController.instance._audioSoure.Play();

    }
}

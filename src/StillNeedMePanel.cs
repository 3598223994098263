/*
 * Animates a popup panel in from the left and out to the right with paired position and scale
 * tweens, and handles its four buttons: open, close, watch an ad through ShowAdmob, or fade out
 * and load the GamePlay scene. The ad's success callback does not touch the tweens itself. It
 * enqueues the close animation into ExecuteOnMainThread, and Update drains that queue under the
 * same lock. Each close appends an onFinished handler that deactivates the panel root once the
 * slide ends.
 */
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Assertions;
using Facebook.Unity;
using UnityEngine.UI;

public class StillNeedMePanel : MonoBehaviour
{
    [SerializeField] Text information_text;
    [SerializeField] GameObject StillNeedMe_Panel;
    
    [SerializeField] GameObject stillneedmePanel;
    RectTransform RectTrStillNeedMePanel;
    /// <summary>
    /// Set when the ad succeeds. Being static, it keeps its value across scene loads until other
    /// code resets it.
    /// </summary>
    public static bool flag_Yes = false;

    TweenPosition StillNeedMePanelTweenPos;
    TweenScale StillNeedMePanelTweenScale;
    public Queue<System.Action> ExecuteOnMainThread = new Queue<System.Action>();
    /// <summary>
    /// Plays the position tween from its beginning on load, using whatever from/to values the
    /// component already holds, because no button has set them yet.
    /// </summary>
    void Awake()
    {
        StillNeedMePanelTweenPos=StillNeedMe_Panel.GetComponent<TweenPosition>();
        StillNeedMePanelTweenScale=StillNeedMe_Panel.GetComponent<TweenScale>();
        StillNeedMePanelTweenPos.ResetToBeginning();
        StillNeedMePanelTweenPos.PlayForward();
        RectTrStillNeedMePanel = StillNeedMe_Panel.GetComponent<RectTransform>();
    }

    void UnActive()
    {
        stillneedmePanel.SetActive(false);
    }
    /// <summary>
    /// Opening also makes TargetButton rescan the buttons, and isWaitScan makes that rescan use its
    /// 1-second delay instead of 0.1 seconds.
    /// </summary>
    public void _click_Sorry()
    {
        SoundsController.instance.flag_Button = true;
        TargetButton.flag_scanButton = true;
        TargetButton.instance.isWaitScan = true;
        stillneedmePanel.SetActive(true);
        
        StillNeedMePanelTweenPos.from = new Vector3(-1000, 0, 0);
        StillNeedMePanelTweenPos.to = new Vector3(0, 0, 0);
        StillNeedMePanelTweenScale.from = new Vector3(0, 0, 0);
        StillNeedMePanelTweenScale.to = new Vector3(1, 1, 1);

        StillNeedMePanelTweenScale.ResetToBeginning();
        StillNeedMePanelTweenScale.PlayForward();
        StillNeedMePanelTweenPos.ResetToBeginning();
        StillNeedMePanelTweenPos.PlayForward();
        // Drops any UnActive handlers left by an earlier close, so the opening slide does not
        // deactivate the panel when it finishes.
        StillNeedMePanelTweenPos.onFinished.Clear();

        
    }

    public void _click_exit()
    {
        SoundsController.instance.flag_Button = true;
        StillNeedMePanelTweenPos.from = new Vector3(0, 0, 0);
        StillNeedMePanelTweenPos.to = new Vector3(1000, 0, 0);
        StillNeedMePanelTweenScale.from = new Vector3(1, 1, 1);
        StillNeedMePanelTweenScale.to = new Vector3(0, 0, 0);

        StillNeedMePanelTweenScale.ResetToBeginning();
        StillNeedMePanelTweenScale.PlayForward();
        StillNeedMePanelTweenPos.ResetToBeginning();
        StillNeedMePanelTweenPos.PlayForward();
        // Deactivation waits until the panel has slid to x = 1000 and shrunk to zero scale.
        StillNeedMePanelTweenPos.AddOnFinished (delegate { UnActive(); });

    }
    public void _click_Yes()
    {
        SoundsController.instance.flag_Button = true;
        UnityEngine.Events.UnityEvent e = new UnityEngine.Events.UnityEvent();
        e.AddListener(callsuccessclickyes);
        // callsuccessclickyes runs only when ShowAd invokes this event.
        ShowAdmob.Instance.ShowAd(e);

    }
    public void callsuccessclickyes()
    {
        // The close is deferred so the tweens are changed only from Update. The lock keeps an
        // enqueue from racing the drain.
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() => {
            flag_Yes = true;
            StillNeedMePanelTweenPos.from = new Vector3(0, 0, 0);
            StillNeedMePanelTweenPos.to = new Vector3(1000, 0, 0);
            StillNeedMePanelTweenScale.from = new Vector3(1, 1, 1);
            StillNeedMePanelTweenScale.to = new Vector3(0, 0, 0);

            StillNeedMePanelTweenScale.ResetToBeginning();
            StillNeedMePanelTweenScale.PlayForward();
            StillNeedMePanelTweenPos.ResetToBeginning();
            StillNeedMePanelTweenPos.PlayForward();
            StillNeedMePanelTweenPos.AddOnFinished (delegate { UnActive(); });

            
        });

        
    }
    public void _click_No()
    {
        SoundsController.instance.flag_Button = true;
        // Raises the stored count of shop closes by one before leaving.
        Shop.SaveNumCloseShop(Shop.LoadNumCloseShop()+1);
        MusicController.instance.flag_inGame=true;
        BatHieuUngChuyenScene.instance.ActiveBlackOutTwA();
        // Gives the black-out effect half a second before the GamePlay scene starts loading
        // asynchronously.
        StartCoroutine(Wait());
    }
    IEnumerator Wait(){
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadSceneAsync("GamePlay");
    }
    void Update()
    {
        // Runs queued actions in order. The lock is re-entrant, so an action that enqueues another
        // on this thread also runs that one in the same frame.
        lock (ExecuteOnMainThread)
            while (ExecuteOnMainThread.Count > 0)
            {
                ExecuteOnMainThread.Dequeue().Invoke();
            }
        
    }
}

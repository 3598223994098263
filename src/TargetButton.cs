/*
 * Enlarges a UI button to 1.2 while the first touch is over it and returns it to 1 otherwise.
 * Every object tagged "button" is cached along with two world-space corners. Rescans happen at
 * Start, when nameScene differs from the last seen value, or when other code sets the static
 * flag_scanButton. A rescan waits 1 second if isWaitScan was set and 0.1 seconds otherwise. Each
 * frame the touch point is converted to world space and tested against each cached rectangle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TargetButton : MonoBehaviour
{
    public static TargetButton instance;
    public List<GameObject> button;
    /// <summary>
    /// Holds two entries per button: index 2i is the transformed rect max and 2i+1 the transformed
    /// rect min.
    /// </summary>
    public List<Vector2> btnPos;
    public static bool flag_scanButton = false;
    public string nameScene;
    public bool isWaitScan = false;
    Vector2 mousePos;
    string currentScene;
    void Awake()
    {
        instance = this;
        // currentScene starts equal to nameScene, so only a later change to the public nameScene
        // triggers a rescan from Update.
        nameScene = SceneManager.GetActiveScene().name;
        currentScene = nameScene;
    }
    void Start()
    {
        _scanAllButton();
    }
    void Update()
    {

        if(flag_scanButton||currentScene!=nameScene){
                currentScene = nameScene;
                flag_scanButton = false;
                StartCoroutine(WaitingScan(WaitTime()));
            }
        if(Input.touchCount>0)
        {
            Touch touch = Input.GetTouch(0);

            switch(touch.phase)
            {
                case TouchPhase.Began:
                    mousePos = Camera.main.ScreenToWorldPoint(touch.position);
                    break;
                case TouchPhase.Moved:
                    mousePos = Camera.main.ScreenToWorldPoint(touch.position);
                    break;
                case TouchPhase.Ended:
                    // On touch end the tested point moves to (99,99), so any button not covering
                    // that point drops back to scale 1 in the same frame.
                    mousePos = new Vector2(99,99);
                    break;
            }
        }
        _targetScale();
    }
    /// <summary>
    /// Consumes isWaitScan, so only the first scan after it is set gets the 1-second delay.
    /// </summary>
    float WaitTime(){
        if(isWaitScan){
            isWaitScan = false;
            return 1f;
        }
        return 0.1f;
    }
    IEnumerator WaitingScan(float t){
        yield return new WaitForSeconds(t);
        _scanAllButton();
    }
    public void _scanAllButton()
    {
        // The lists are rebuilt from scratch, which keeps button index i aligned with corners 2i
        // and 2i+1.
        if(button.Count>0)
        {
            button.Clear();
            btnPos.Clear();
        }
        if(button.Count==0)
        {
            GameObject[] buttons = GameObject.FindGameObjectsWithTag("button");
            foreach(GameObject btn in buttons)
            {
                
                button.Add(btn);
                btnPos.Add(btn.GetComponent<RectTransform>().TransformPoint(btn.GetComponent<RectTransform>().rect.max));
                btnPos.Add(btn.GetComponent<RectTransform>().TransformPoint(btn.GetComponent<RectTransform>().rect.min));
            }
        }
    }
    public void _targetScale()
    {
        if(Input.touchCount>0)
        {
            for(int i=0;i<button.Count;i++)
            {
                // The test is strict. With corners (2,1) and (-2,-1), the point (0,0) is inside
                // but (2,0) on the edge is not.
                if(mousePos.x<btnPos[2*i+0].x&&mousePos.x>btnPos[2*i+1].x
                &&mousePos.y<btnPos[2*i+0].y&&mousePos.y>btnPos[2*i+1].y)
                {
                    // Only a button at exactly scale 1 is enlarged. The null checks skip buttons
                    // destroyed since the last scan.
                    if(button[i]!=null&&button[i].GetComponent<RectTransform>().localScale==Vector3.one)
                    {
                        button[i].GetComponent<RectTransform>().localScale = new Vector3(1.2F,1.2F,1.2F);
                    }

                }
                else
                {
                    if(button[i]!=null&&button[i].GetComponent<RectTransform>().localScale!=Vector3.one)
                    {
                        button[i].GetComponent<RectTransform>().localScale = Vector3.one;
                    }
                }
            }
        }
        else if(Input.touchCount==0)
        {
            for(int i=0;i<button.Count;i++)
            {
                if(button[i]!=null&&button[i].GetComponent<RectTransform>().localScale!=Vector3.one)
                    {
                        button[i].GetComponent<RectTransform>().localScale = Vector3.one;
                    }
            }
        }
    }
}

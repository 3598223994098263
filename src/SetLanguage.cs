/*
 * Keeps a language index of 0, 1 or 2 in PlayerPrefs and slides the Content panel to that index's
 * fixed x. Update polls the stored index and sets a target x when it changes, and FixedUpdate then
 * moves Content 0.2 units per step until it reaches the target. The Next and Back buttons cycle
 * the index; otherwise a touch picks it from the zone that Content's x lies in.
 */
using UnityEngine;

public class SetLanguage : MonoBehaviour
{
    public static SetLanguage instance;
    public bool isSetLanguage;
    [SerializeField]
    GameObject Content;

    /// <summary>
    /// Starts at 0, so a stored 0 at launch triggers no slide and finishPosX keeps its default of
    /// 0.
    /// </summary>
    int currentLanguageID;

    float finishPosX;

    /// <summary>
    /// Set by the buttons and cleared only when FixedUpdate snaps Content onto finishPosX.
    /// </summary>
    bool flag_clickSet = false;
    bool isActive = false;
    public static int LanguageID = 0;

    RectTransform Content_recT;
    // Start is called before the first frame update
    private void Start()
    {
        instance = this;
        Content_recT = Content.GetComponent<RectTransform>();
    }

    private void FixedUpdate()
    {
        Debug.Log(Content_recT.position);
        // With no touch this also pulls Content back to the chosen index's x once the finger
        // lifts.
        if(isActive || Input.touchCount == 0)
        {
            if (finishPosX > Content_recT.position.x)
            {
                // Sliding from x 0 toward -4.1, twenty steps reach about -4.0 and the twenty-first
                // reaches -4.2, which passes the target and is snapped back to -4.1.
                Content_recT.position = new Vector3(Content_recT.position.x + 0.2f, Content_recT.position.y, Content_recT.position.z);
                if (Content_recT.position.x > finishPosX)
                {
                    isActive = false;
                    flag_clickSet = false;
                    Content_recT.position = new Vector3(finishPosX, Content_recT.position.y, Content_recT.position.z);
                }
            }
            else if (finishPosX < Content_recT.position.x)
            {
                Content_recT.position = new Vector3(Content_recT.position.x - 0.2f, Content_recT.position.y, Content_recT.position.z);
                if (Content_recT.position.x < finishPosX)
                {
                    isActive = false;
                    flag_clickSet = false;
                    Content_recT.position = new Vector3(finishPosX, Content_recT.position.y, Content_recT.position.z);
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if(currentLanguageID != GetLanguageID())
        {
            isActive = true;
            isSetLanguage = true;
            currentLanguageID = GetLanguageID();
            // Any other stored value leaves finishPosX at its previous target.
            if(currentLanguageID == 0)
            {
                finishPosX = 0f;
            }
            else if(currentLanguageID == 1)
            {
                finishPosX = -4.1f;
            }
            else if (currentLanguageID == 2)
            {
                finishPosX = 4.1f;
            }
        }

        // Only a drag picks a zone, and not while a button-driven slide is running, so passing
        // through a zone on the way does not overwrite the stored or clicked choice.
        if (!flag_clickSet && Input.touchCount > 0)
        {
            // Content x between -1.5 and 1.5 picks 0, between 1.5 and 3 picks 2, and between -3
            // and -1.5 picks 1; exactly ±1.5, or anything beyond ±3, picks nothing.
            if (Content_recT.position.x < 1.5f)
            {
                if (Content_recT.position.x > -1.5)
                {
                    SetLanguageID(0);
                }
            }
            if (Content_recT.position.x > 1.5f)
            {
                if (Content_recT.position.x < 3)
                {
                    SetLanguageID(2);
                }
            }
            if (Content_recT.position.x < -1.5f)
            {
                if (Content_recT.position.x > -3)
                {
                    SetLanguageID(1);
                }
            }
        }
    }

    /// <summary>
    /// Wraps 2 back to 0, and Back mirrors this by wrapping 0 to 2.
    /// </summary>
    public void _click_Next()
    {
        flag_clickSet = true;
        if(GetLanguageID() == 2)
        {
            SetLanguageID(0);
        }
        else
        {
            SetLanguageID(GetLanguageID() + 1);
        }
    }

    public void _click_Back()
    {
        flag_clickSet = true;
        if (GetLanguageID() == 0)
        {
            SetLanguageID(2);
        }
        else
        {
            SetLanguageID(GetLanguageID() - 1);
        }
    }

    public static void SetLanguageID(int ID)
    {
        PlayerPrefs.SetInt("LanguageID", ID);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// GetInt returns 0 when the key was never set, so a first launch uses index 0.
    /// </summary>
    public static int GetLanguageID()
    {
        return PlayerPrefs.GetInt("LanguageID");
    }
}

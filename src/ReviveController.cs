/*
 * Runs the revive countdown ring. When no objects remain or the timer has ended, and revive is
 * unused, it fills the ring each physics step. It raises flag_outTime once the ring is full and
 * shows the skip button after 100 counted steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveController : MonoBehaviour {
	public static int useRevive;
	public static int countDown;

	public static bool flag_outTime = false;

	[SerializeField] private GameObject hinhTronGhi;
	[SerializeField] private GameObject SkipButton;
	[SerializeField] private float time;

	private Image hinhTronGhi_img;
	private float fillStep;
	private int stepCount = 0;
    private bool isUseRevive;
    // Use this for initialization
    void Start () {
		// Fill per step that reaches 1 in time seconds at a 0.02 s fixed step. For example, time =
		// 5 gives 0.004 per step, which takes 250 steps.
		fillStep = 0.02f / time;
		hinhTronGhi_img = hinhTronGhi.GetComponent<Image> ();

        isUseRevive = _get_isUseRevive() != 0;
    }
	
	void FixedUpdate () {
		if (GameController.instance.objectLists.Count == 0 || Timer.instance.flag_endTime) {
            if (isUseRevive == false)
            {
                if (hinhTronGhi_img.fillAmount < 1)
                {
                    hinhTronGhi_img.fillAmount += fillStep;
                }
                else
                {
                    flag_outTime = true;
                }

                stepCount++;
                // Appears on the 101st counted step, about 2 s at 0.02 s per step.
                if (stepCount > 100)
                {
                    SkipButton.SetActive(true);
                }
            }
		}
	}

	public static void _set_isUseRevive(int value)
	{
		PlayerPrefs.SetInt ("useRevive", value);
		PlayerPrefs.Save ();
	}

	public static int _get_isUseRevive()
	{
		return PlayerPrefs.GetInt ("useRevive");
	}

	public static void _set_countDown(int value)
	{
		PlayerPrefs.SetInt ("countDown", value);
		PlayerPrefs.Save ();
	}

	public static int _get_countDown()
	{
		return PlayerPrefs.GetInt ("countDown");
	}
}

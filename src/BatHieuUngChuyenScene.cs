using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene change effect: a black overlay fades away as a scene opens and fades in before one leaves.
/// </summary>
public class BatHieuUngChuyenScene : MonoBehaviour
{
	public static BatHieuUngChuyenScene instance;
	[SerializeField] GameObject Black;
	Image Black_img;
	float duration = 0.5f;

	void Awake()
	{
		instance = this;
		Black_img = Black.GetComponent<Image>();
	}

	public void ActiveBlackInTwA()
	{
		StopAllCoroutines();
		Black.SetActive(true);
		StartCoroutine(Alpha(1f, 0f, true));
	}

	public void ActiveBlackOutTwA()
	{
		StopAllCoroutines();
		Black.SetActive(true);
		// Stays shown; the next scene fades it away again.
		StartCoroutine(Alpha(0f, 1f, false));
	}

	IEnumerator Alpha(float from, float to, bool hide)
	{
		float timeStart = Time.time;
		Black_img.color = new Color(0f, 0f, 0f, from);
		while (Time.time - timeStart < duration)
		{
			yield return new WaitForSeconds(0.02f);
			Black_img.color = new Color(0f, 0f, 0f, Mathf.Lerp(from, to, (Time.time - timeStart) / duration));
		}
		Black_img.color = new Color(0f, 0f, 0f, to);
		if (hide)
			Black.SetActive(false);
	}
}

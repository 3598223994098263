/*
 * Randomizes a pickup's value at Start by rewriting its tag. For rubies the tag is numeric text,
 * which Move sums with int.Parse.
 */
using UnityEngine;

public class RandomPriceObjects : MonoBehaviour {
	public static RandomPriceObjects instance;

	[SerializeField] private bool ruby1;
	[SerializeField] private bool ruby2;
	[SerializeField] private bool ruby3;
	[SerializeField] private bool gift_random;

	public int scoreGift = 10;
	void Awake()
	{
		instance = this;
	}
	void Start () {
		// j is 0 to 3, so each ruby gets its higher value one time in four. For example, ruby1
		// becomes "1000" 25% of the time and "500" otherwise.
		int j = Random.Range (0, 4);
		if (ruby1)
		{
			gameObject.tag = (j == 0 ? "1000" : "500");
		}
		else if (ruby2)
		{
			gameObject.tag = (j == 0 ? "1600" : "800");
		}
		else if (ruby3)
		{
			gameObject.tag = (j == 0 ? "600" : "300");
		}
		else if (gift_random)
		{
			// Half of the gifts become money worth 1 to 800. The other half re-roll and get one of
			// four item tags, 12.5% each.
			if (j < 2)
            {
                scoreGift = Random.Range(1, 801);
                gameObject.tag = "Money";
            }
			else
			{
                j = Random.Range(0, 4);
                if (j == 0)
                {
                    gameObject.tag = "ice";
                }
                else if (j == 1)
                {
                    gameObject.tag = "streng";
                }
                else if (j == 2)
                {
                    gameObject.tag = "clock";
                }
                else if (j == 3)
                {
                    gameObject.tag = "dynamite";
                }
            }
		}
	}
}

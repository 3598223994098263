using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Watches the shop keeper's animations: "bucboi" (the first refusal) raises flag_bucboi,
/// "dam_manh" (the second) lowers it and raises flag_veryBucBoi.
/// </summary>
public class SpineEvents : MonoBehaviour
{
	public static SpineEvents instance;
	public bool flag_bucboi, flag_veryBucBoi;
	[SerializeField] SkeletonAnimation skeletonAnimation;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		skeletonAnimation.state.Start += delegate (TrackEntry entry)
		{
			if (entry.Animation.Name == "bucboi")
				flag_bucboi = true;
			else if (entry.Animation.Name == "dam_manh")
			{
				flag_bucboi = false;
				flag_veryBucBoi = true;
			}
		};
	}
}

/*
 * Moves a Spine-animated scene object back and forth between start_posX and finish_posX, with its
 * behaviour chosen by the first true kind flag. Awake turns that flag into a mode number and a
 * speed. FixedUpdate, Update and OnTriggerEnter2D branch on the mode, and they are linked through
 * the shared flag_stop and flag_waitDestr flags. While GameController.flag_clickIce is set,
 * movement stops, the ice overlay shows and the animation track is cleared. Modes 2 and 3 pick up
 * objects named in allow_collision_with. Mode 5 stays in place and opens and closes on a timer
 * through _pearlTime and SetPearl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Spine.Unity;

public class Move : SetSpeed {

	/// <summary>
	/// Holds whichever Move ran Awake last, so with several of these in a scene it refers to only
	/// one of them.
	/// </summary>
	public static Move instance1;
	/// <summary>
	/// Current direction: true moves toward finish_posX, false toward start_posX. FixedUpdate flips
	/// it at each bound.
	/// </summary>
	public bool flag_right;
	/// <summary>
	/// Patrol bounds in world x. FixedUpdate snaps the object back onto a bound when it overshoots,
	/// so start_posX is expected below finish_posX.
	/// </summary>
	public float start_posX;
	public float finish_posX;
	/// <summary>
	/// Seconds the mode 5 object stays closed (close_time) and open (open_time) in each _pearlTime
	/// cycle.
	/// </summary>
	public float close_time;
	public float open_time;
	/// <summary>
	/// Substrings matched against the names of colliders that modes 2 and 3 enter. Any object whose
	/// name contains an entry is picked up. Some "mo neo" contacts clear the list so nothing more
	/// is taken.
	/// </summary>
	public List<string> allow_collision_with;

    /// <summary>
    /// Awake reads these in declaration order, and the first true one sets mode (0 to 12) and
    /// speed. With none set, mode stays 0 and speed stays 0.
    /// </summary>
    public bool mouse1;
    public bool mouse2;
    public bool mouse3;
    public bool hedgehog;
    public bool barrie;
    public bool pearl;
    public bool cua1;
    public bool cua2;
    public bool cua3;
    public bool fish1;
    public bool fish2;
    public bool fish3;
    public bool _light;

    [SerializeField] private GameObject Object;
	[SerializeField] private GameObject mPearl;
	[SerializeField] private GameObject da1;

	[SerializeField] private GameObject Icing;
	[SerializeField] private GameObject EffectIce;

	[SerializeField] private GameObject EffectDestroyGold;
	[SerializeField] private GameObject EffectTargetGold;
	[SerializeField] private GameObject EffectDestroyDiamond;
	[SerializeField] private GameObject EffectTargetDiamond;

	/// <summary>
	/// World units moved per FixedUpdate step. For example, 4.5f * 0.005f = 0.0225, which at
	/// Unity's default 0.02 s fixed step is 1.125 units per second. mouse3_MaxSpeed replaces the
	/// mode 2 speed after its pickup.
	/// </summary>
	private float mouse1_speed = 4.5f * 0.005f;
	private float mouse2_speed = 6f * 0.005f;
	private float mouse3_MaxSpeed = 7.5f * 0.005f;
	private float mouse3_speed = 5.25f * 0.005f;
	private float hedgehog_speed = 4.5f * 0.005f;
	private float barrie_speed = 7.5f * 0.005f;
    private float cua1_speed = 3.75f * 0.005f;
    private float cua2_speed = 4.5f * 0.005f;
    private float cua3_speed = 4.5f * 0.005f;
    private float fish1_speed = 3f * 0.005f;
    private float fish2_speed = 3.75f * 0.005f;
    private float fish3_speed = 5.25f * 0.005f;
    private float Light_speed = 4.5f * 0.005f;

	/// <summary>
	/// flag_stop holds movement. flag_waitDestr keeps it held while a mode 3 pickup plays out.
	/// flag_pearl and flag_open are the state of the mode 5 open/close cycle.
	/// </summary>
	private bool flag_stop;
	private bool flag_pearl;
	private bool flag_open;
	private bool flag_waitDestr;
	private Transform mTransform;
	[HideInInspector] public SkeletonAnimation skeletonanim;
    private bool isUp;

    /// <summary>
    /// Kind code every method branches on: 12 has no ice objects, 4 gets no animation calls in
    /// Update, 5 stays put and cycles, and 2 and 3 pick things up. Mode 2 becomes -1 after its
    /// first pickup.
    /// </summary>
    private float mode;
	private float speed;
	private int dem;

	private AudioSource SoundIce;
	private AudioSource SoundDapVang;
	private AudioSource SoundPhaHuyVang;
	private AudioSource SoundDapDiamond;
	private AudioSource SoundPhaHuyDiamond;

    private SpriteRenderer IceSprR;

	/// <summary>
	/// Set to true to have the next Update copy the global mute state onto this object's sounds
	/// once.
	/// </summary>
	public bool isSetSound = true;

	void Awake ()
	{
		instance1 = this;

        // Objects whose name contains "barrie" get no SkeletonAnimation reference, so skeletonanim
        // stays null for them.
        if (gameObject.name.IndexOf("barrie") == -1)
            skeletonanim = GetComponent<SkeletonAnimation>();

        mTransform = gameObject.GetComponent<Transform>();

		if (mouse1)
		{
			mode = 0;
			speed = mouse1_speed;
		}
		else if (mouse2)
		{
			mode = 1;
			speed = mouse2_speed;
			if (this.gameObject.tag == "50")
				skeletonanim.Skeleton.SetAttachment("Da quy 2", null);
			else
				skeletonanim.Skeleton.SetAttachment("Vang2", null);
		}
		else if (mouse3)
		{
			mode = 2;
			speed = mouse3_speed;
			if (da1 != null)
				da1.SetActive(false);
			skeletonanim.Skeleton.SetAttachment("Da quy 2", null);
			skeletonanim.Skeleton.SetAttachment("Da quy 5", null);
			skeletonanim.Skeleton.SetAttachment("Da quy 6", null);
		}
		else if (hedgehog)
		{
			mode = 3;
			speed = hedgehog_speed;

			// Only mode 3 caches these four sources, and SetSound touches them only for mode 3.
			SoundDapVang = EffectTargetGold.GetComponent<AudioSource>();
			SoundPhaHuyVang = EffectDestroyGold.GetComponent<AudioSource>();
			SoundDapDiamond = EffectTargetDiamond.GetComponent<AudioSource>();
			SoundPhaHuyDiamond = EffectDestroyDiamond.GetComponent<AudioSource>();
		}
		else if (barrie)
		{
			mode = 4;
			speed = barrie_speed;
        }
		else if (pearl)
		{
			mode = 5;
		}
        else if (cua1)
        {
            mode = 6;
            speed = cua1_speed;
        }
        else if (cua2)
        {
            mode = 7;
            speed = cua2_speed;
        }
        else if (cua3)
        {
            mode = 8;
            speed = cua3_speed;
        }
        else if (fish1)
        {
            mode = 9;
            speed = fish1_speed;
        }
        else if (fish2)
        {
            mode = 10;
            speed = fish2_speed;
        }
        else if (fish3)
        {
            mode = 11;
            speed = fish3_speed;
        }
        else if (_light)
        {
            mode = 12;
            speed = Light_speed;
        }

        // Every mode except 12 needs EffectIce and Icing assigned, because Update, SetSound and
        // OnTriggerEnter2D use these cached components.
        if (mode != 12)
        {
            SoundIce = EffectIce.GetComponent<AudioSource>();
            IceSprR = Icing.GetComponent<SpriteRenderer>();
        }
    }

	void FixedUpdate()
    {
        // Nothing moves unless the timer is running, time is not negative and the ice freeze is
        // off, so a freeze halts the object where it is.
        if (Timer.instance.flag_time && Timer.instance.time >= 0 && GameController.instance.flag_clickIce == false)
        {
			if(flag_right && !flag_stop)
			    mTransform.position += new Vector3 (speed, 0, 0);
			else if (!flag_right && !flag_stop)
			    mTransform.position -= new Vector3 (speed, 0, 0);

			// An overshoot snaps x back to the bound (z to 0), reverses direction and sets
			// flag_stop. Modes 4, 6, 7, 8 and 12 keep their facing, while the others mirror
			// localScale.x. Mode 5 never bounces.
			if (mTransform.position.x > finish_posX && flag_right && mode != 5)
			{
				flag_stop = true;
				mTransform.position = new Vector3 (finish_posX, mTransform.position.y, 0);
				flag_right = !flag_right;
                if (mode != 12 && mode != 4 && mode != 6 && mode != 7 && mode != 8)
                    mTransform.localScale = new Vector3(-mTransform.localScale.x, mTransform.localScale.y, mTransform.localScale.z);
            }
			else if (mTransform.position.x < start_posX && !flag_right && mode != 5)
			{
				flag_stop = true;
				mTransform.position = new Vector3 (start_posX, mTransform.position.y, 0);
				flag_right = !flag_right;
                if (mode != 12 && mode != 4 && mode != 6 && mode != 7 && mode != 8)
                    mTransform.localScale = new Vector3(-mTransform.localScale.x, mTransform.localScale.y, mTransform.localScale.z);
            }
            else if (mode == 5 && !isUp)
			{
				StartCoroutine (_pearlTime ());
			}

			// While a mode 3 pickup is pending, dem only cycles 0 to 19, and flag_stop stays set
			// until TimeDestr clears both flags.
			if (flag_waitDestr)
			{
				dem ++;
				if (dem >= 20)
					dem = 0;
			}
			else if (flag_stop)
			{
				dem ++;
				// dem is never negative here, so this test always passes. flag_stop therefore
				// clears on the step after it was set, and a bounce or a "mo neo" hit pauses the
				// object for one step only.
				if (dem >= 0)
				{
					dem = 0;
					flag_stop = false;
				}
			}
		}
	}

	void Update()
	{
		SetSound ();

		// Freeze on: show the ice overlay and clear track 0 so the animation stops. Once the
		// freeze ends, the null AnimationName check below restarts a looping animation.
		if (GameController.instance.flag_clickIce) 
		{
            if (mode != 12)
            {
                EffectIce.SetActive(true);
                Icing.SetActive(true);
            }
            if (mode != 4 && mode != 12)
            {
                skeletonanim.state.ClearTrack(0);
            }
		}
		else if (mode != 12)
		{
			EffectIce.SetActive (false);
			Icing.SetActive (false);
			// Modes 4 and 5 are not restarted here, because mode 5's animation is driven by
			// _pearlTime. Mode 3 loops "waik", and every other mode, including -1, loops
			// "animation".
			if (mode != 4 && mode != 5)
			{
				if (skeletonanim.AnimationName == null)
				{
					if (mode == 3)
						skeletonanim.state.SetAnimation (0, "waik", true);
					else
						skeletonanim.state.SetAnimation (0, "animation", true);
				}
			}
		}
	}

	void SetSound()
	{
		if (isSetSound == true)
		{
			isSetSound = false;

            // The four mode 3 sources follow SoundIce and change only when SoundIce's mute differs
            // from the global flag, so they stay in step with it.
            if (mode != 12)
            {
                if (SoundsController.instance.isMute)
                {
                    if (SoundIce.mute == false)
                    {
                        SoundIce.mute = true;

                        if (mode == 3)
                        {
                            SoundDapVang.mute = true;
                            SoundPhaHuyVang.mute = true;
                            SoundDapDiamond.mute = true;
                            SoundPhaHuyDiamond.mute = true;
                        }
                    }
                }
                else if (!SoundsController.instance.isMute)
                {
                    if (SoundIce.mute)
                    {
                        SoundIce.mute = false;

                        if (mode == 3)
                        {
                            SoundDapVang.mute = false;
                            SoundPhaHuyVang.mute = false;
                            SoundDapDiamond.mute = false;
                            SoundPhaHuyDiamond.mute = false;
                        }
                    }
                }
            }
        }
	}

	void OnTriggerEnter2D(Collider2D collision)
    {
		// A "mo neo" contact pauses movement through flag_stop, normally for one FixedUpdate step.
		if  (collision.tag == "mo neo") 
		{
			flag_stop = true;
		}
		
		if (mode == 2 || mode == 3)
        {
            // Matching is by substring, so an entry such as "ruby" matches "ruby 1", "ruby 2" and
            // "ruby 3". Destroy is deferred to the end of the frame, so collision.name stays
            // readable for the rest of the loop.
            foreach (string name in allow_collision_with) 
			{
				if (collision.name.IndexOf (name) != -1) 
				{
					if (mode == 2)
					{
						// Both tags must be integer text, or int.Parse throws FormatException. The
						// sum becomes this object's tag: tags "50" and "500" give "550", which is
						// 100 or more, so the attachment swap runs instead of showing da1.
						int i = int.Parse(this.gameObject.tag) + int.Parse(collision.tag);
						this.gameObject.tag = ""+i;
						if (i < 100)
						{
							da1.SetActive (true);
						}
						else if (collision.name.IndexOf ("ruby 3") != -1) {
							skeletonanim.Skeleton.SetAttachment ("Da quy 2", "Da quy 1");
						} else if (collision.name.IndexOf ("ruby 2") != -1) {
							skeletonanim.Skeleton.SetAttachment ("Da quy 6", "Da quy 4");
						} else if (collision.name.IndexOf ("ruby 1") != -1) {
							skeletonanim.Skeleton.SetAttachment ("Da quy 5", "Da quy 3");
						}
						// The picked object is removed from GameController.objectLists before it
						// is destroyed, so the list keeps no reference to it.
						GameController.instance.objectLists.Remove (collision.gameObject);
						Destroy (collision.gameObject);

						// Mode -1 matches neither branch, so this object picks up only once and
						// moves at mouse3_MaxSpeed from then on.
						mode = -1;
						speed = mouse3_MaxSpeed;
					}
					else if (mode == 3) 
					{
						// The target leaves objectLists immediately while the object halts and
						// loops "quoc_dat". TimeDestr later destroys the target, resumes "waik"
						// and clears both flags.
						flag_waitDestr = true;
						flag_stop = true;
						skeletonanim.state.SetAnimation (0, "quoc_dat", true);
						GameController.instance.objectLists.Remove (collision.gameObject);

						if (collision.name.IndexOf ("ruby") != -1)
						{
							// Both coroutines run together. The target effect flashes twice over 2
							// × 0.567 = 1.134 s, which finishes before the 1.334 s destroy. "ruby"
							// is tested first, so names containing it get the diamond effects.
							StartCoroutine (TargetGold_Diamond (EffectTargetDiamond, 0.567f));
							StartCoroutine (TimeDestr (collision.gameObject, EffectDestroyDiamond, 1.334f));
						}
						else if (collision.name.IndexOf ("gold") != -1)
						{
							StartCoroutine (TargetGold_Diamond (EffectTargetGold, 0.567f));
							StartCoroutine (TimeDestr (collision.gameObject, EffectDestroyGold, 1.334f));
						}
					}
				}
			}

			// Emptying the list ends pickups: mode 2 does so on any "mo neo" contact, and mode 3
			// only while the freeze is on.
			if (mode == 2 && collision.tag == "mo neo") 
			{
				allow_collision_with.Clear ();
			}
			else if (mode == 3 && collision.tag == "mo neo" && GameController.instance.flag_clickIce)
			{
				allow_collision_with.Clear ();
			}
		}

		// Freeze plus "mo neo": mode 4 loses its polygon collider and drops to sorting order 0 on
		// levels 25 to 33. Mode 5 sets isUp, which stops its cycle. The ice sprite moves to
		// sorting order 2.
		if (GameController.instance.flag_clickIce && collision.tag == "mo neo")
        {
			if (mode == 4)
			{
				if (GameController.instance.currentLevel > 24 && GameController.instance.currentLevel < 34)
					gameObject.GetComponent<Renderer>().sortingOrder = 0;
				
				gameObject.GetComponent<PolygonCollider2D> ().enabled = false;
			}
			if (mode == 5)
				isUp = true; 

            if (mode != 12)
                IceSprR.sortingOrder = 2;
        }
	}

	/// <summary>
	/// flag_pearl and flag_open form the cycle state. Both false starts a closed wait of
	/// close_time, and both true starts an open wait of open_time. Mixed values end the call at
	/// once. After the open wait the object closes, and after the closed wait it opens if mPearl is
	/// set and isUp is false. If the freeze is on when the call starts, nothing happens.
	/// </summary>
	IEnumerator _pearlTime ()
	{
		if (GameController.instance.flag_clickIce)
		{

		}
		else
		{
			if (flag_open && flag_pearl)
			{
				flag_pearl = false;
				yield return new WaitForSeconds (open_time);
				flag_open = false;

				if (GameController.instance.flag_clickIce == false )
				{
					if (mPearl != null)
					{
						skeletonanim.state.SetAnimation (0, "Close", false);
						StartCoroutine (SetPearl ("Close"));
					}
					else if (skeletonanim.AnimationName == null)
					{
						flag_open = true;
						skeletonanim.state.SetAnimation (0, "Close", false);
						this.gameObject.GetComponent<PolygonCollider2D> ().enabled = true;
					}
				}
			}
			else if (!flag_open && !flag_pearl)
			{
				flag_pearl = true ;
				yield return new WaitForSeconds (close_time);
				flag_open = true;

				if (mPearl != null && GameController.instance.flag_clickIce == false && isUp == false)
				{
					skeletonanim.state.SetAnimation (0, "open", false);
					StartCoroutine (SetPearl ("open"));
				}
			}
		}
	}

	/// <summary>
	/// Swaps which collider is live around a delay of 11.1 * 0.03 = 0.333 s. "Close" enables the
	/// shell's PolygonCollider2D and disables the pearl's CircleCollider2D at once. Any other key
	/// waits first and then does the reverse, so the pearl becomes hittable a third of a second
	/// into opening.
	/// </summary>
	IEnumerator SetPearl (string key)
	{
		if (key == "Close")
		{
			this.gameObject.GetComponent<PolygonCollider2D> ().enabled = true;
			if (mPearl != null)
				mPearl.GetComponent<CircleCollider2D> ().enabled = false;
		}

		yield return new WaitForSeconds (11.1f * 0.03f);

		if (key != "Close")
		{
			this.gameObject.GetComponent<PolygonCollider2D> ().enabled = false;
			if (mPearl != null)
				mPearl.GetComponent<CircleCollider2D> ().enabled = true;
		}
	}

	/// <summary>
	/// Flashes obj twice, each time hidden for 0.2 s and then shown for t - 0.2 s. With t = 0.567,
	/// each flash is visible for 0.367 s.
	/// </summary>
	IEnumerator TargetGold_Diamond(GameObject obj, float t)
	{
		yield return new WaitForSeconds (0.2f);
		obj.SetActive (true);
		yield return new WaitForSeconds (t - 0.2f);
		obj.SetActive (false);

		yield return new WaitForSeconds (0.2f);
		obj.SetActive (true);
		yield return new WaitForSeconds (t - 0.2f);
		obj.SetActive (false);
	}

	/// <summary>
	/// After t seconds, shows the destroy effect, returns the object to its "waik" loop, releases
	/// the movement flags and destroys obj. The effect is hidden again 0.5 s later.
	/// </summary>
	IEnumerator TimeDestr(GameObject obj, GameObject effect, float t)
	{
		yield return new WaitForSeconds (t);
		effect.SetActive (true);

		skeletonanim.state.SetAnimation (0, "waik", true);

		flag_waitDestr = false;
		flag_stop = false;
		Destroy (obj);

		yield return new WaitForSeconds (0.5f);
		effect.SetActive (false);
	}
}

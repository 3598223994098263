/*
 * Runs one level of a hook-and-rope mining game. Awake loads the level's map asset and gathers the
 * objects that can be caught. It picks the player skin and tilt movement by level range, and on a
 * resume it restores the saved rope length, angle and caught object. Update drains queued actions,
 * swings the rope while idle, lengthens it while vector_Moneo is 1 and shortens it while it is -1,
 * then ends the level when objectLists is empty or the timer runs out. Catch state is shared
 * through MoNeoCollision's static fields, and progress is persisted through GameManager and
 * PlayerPrefs. Start relies on attacks and skeletonanim, which Awake sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	// Singleton
	public static GameController instance = null;
	[HideInInspector]
	public float speed = 0.08f;
	[HideInInspector]
	public float chieudai_dayneo = 0.5f;

	public static int isStrength, isDenPin;

	[HideInInspector]
	public List<GameObject> objectLists = new List<GameObject>();
	[HideInInspector]
	public bool flag_clickClock = false, flag_clickStreng = false, flag_clickIce = false, flag_pause = false, flag_useDynamite = false, flag_win = false, flag_gameOver = false;
	[HideInInspector]
	public bool isDynamite = false;
	[HideInInspector]
	public Vector3 GetPosition_moNeo;
	[HideInInspector]
	public int mineral_count = 0, score = 0;
	[HideInInspector]
	public GameObject mineral_being_exploited = null;
	[HideInInspector]
	public int _50Gold_count = 0, _100Gold_count = 0, _250Gold_count = 0, _500Gold_count = 0, _Diamond_count = 0, _Mouse_count = 0, _Mouse_Diamond_count = 0, _TNT_count = 0, _Bone1_count = 0, _Bone2_count = 0, _Stone1_count = 0, _Stone2_count = 0, _Gift_random_count = 0;
	[HideInInspector]
	public Quaternion _goc;
	[HideInInspector]
	public float goc, deltaX;
	[HideInInspector]
	public Attacks attacks;
	[HideInInspector]
	public int currentLevel;
	[HideInInspector]
	public Text Score_text, GoalScore_text, numIce_text, numDynamite_text, numStreng_text, numClock_text, _printfGift, Perform_text, PfScore_text, Level_text, Tips_text, WinScore_text, OverCurrentScore_text, OverGoalScore_text;
	[HideInInspector]
	public GameObject day_neo, mo_neo, _win_panel, _gameOver_panel, _perform_panel, _revive_canvas, _saving_panel, Congratulation, _loading_panel, Shadow, DenPin, MoveAllObjPlayer;
	// Các Object Gameplay
	[SerializeField]
	private GameObject basicPlayer, beachPlayer, winterPlayer, hotPlayer, moNeoObj, Itemp_HamMo, Itemp_TauNgam, Itemp_Thuyen, VienBoom;
	[HideInInspector]
	public Animator moNeo_anim;
	[HideInInspector]
	public SkeletonAnimation skeletonanim;
	[HideInInspector]
	public PolygonCollider2D moneoPolygonCollider2D;
	[SerializeField]
	private GameObject Obj;
	[SerializeField]
	private Canvas _PerformCanvas, _InformationCanvas;
	// Biến lưu điểm hiện tại
	[HideInInspector]
	public int currentScore;
	// Biến chỉ vector có trỏ vào vàng hay k
	[HideInInspector]
	public int vector_Moneo;
	[HideInInspector]
	public TweenRotation TdayNeo;
	private Transform TrfDayNeo, TrfMoNeo;
	private LineRenderer DayNeo_LineRenderer;
	private int dem = 0;
	private int flag_pos;
	// Mảng các vàng
	private GameObject[] Diamond, _500Gold, _250Gold, _100Gold, _50Gold, _Mouse, _Mouse_and_Diamond, _TNT, _Bone1, _Bone2, _Stone1, _Stone2, _Dynamite, _Streng;
	/// <summary>
	/// In an orthographic camera, orthographicSize is half the view height. The width follows from
	/// the aspect, e.g. size 5 at 1920x1080 gives about 8.89.
	/// </summary>
	private float halfworldHeight, halfworldWidth;
	// Biến lưu vị trí của đầu day neo
	[HideInInspector]
	public Vector3 _dayNeo, _moNeo;
	/// <summary>
	/// flag_nextLevel lets _next_level start only once while Update keeps seeing the win condition.
	/// waitNextLevel is true while Demdiem counts. flag_onFinishedAdded keeps the tween callbacks
	/// from being registered twice.
	/// </summary>
	private bool flag_vector = false, flag_click = false, flag_nextLevel = true, flag_moveMoneo = false, flag_revive = false, isComplete = false, waitNextLevel = false, flag_onFinishedAdded = false;
	// Cac hieu ung
	[SerializeField]
	private GameObject Effect_CompleteGoalScore, IconMovePlayer, ObjsPlayer, Thuyen, VienBang, QuaMin, win_panel, gameOver_panel, perform_panel, saving_panel, loading_panel, _Congratulation;
	private TweenPosition TwpPlayer, TwpPrinfGift;
	private TweenScale TwsPrinftGift;
	/// <summary>
	/// Destination of the gift text's second flight, which GD2 starts once the scale pop ends.
	/// </summary>
	private Vector3 TwpPrinfGift_to = new Vector3(-100,270,0);
	private SkeletonAnimation AnimThuyen;

	[HideInInspector]
	public List<string> scoreGift;
	
	/// <summary>
	/// Actions queued from outside Update, such as the rewarded-ad callback. Update runs them under
	/// the same lock so they execute on the main thread.
	/// </summary>
	public Queue<Action> ExecuteOnMainThread = new Queue<Action>();

	private void Awake()
	{
		instance = this;
		currentLevel = GameManager._get_level();
		// These singletons must already exist in the scene when Awake runs.
		BatHieuUngChuyenScene.instance.ActiveBlackInTwA();
		MusicController.instance.flag_thuThach = true;
		TargetButton.instance.nameScene = SceneManager.GetActiveScene().name;
		AnimThuyen = Thuyen.GetComponent<SkeletonAnimation>();
		DayNeo_LineRenderer = day_neo.GetComponent<LineRenderer>();
		TrfDayNeo = day_neo.GetComponent<Transform>();
		TrfMoNeo = mo_neo.GetComponent<Transform>();
		TwpPlayer = ObjsPlayer.GetComponent<TweenPosition>();
		TwpPrinfGift = _printfGift.GetComponent<TweenPosition>();
		TwsPrinftGift = _printfGift.GetComponent<TweenScale>();
		moneoPolygonCollider2D = mo_neo.GetComponent<PolygonCollider2D>();
		moNeo_anim = moNeoObj.GetComponent<Animator>();
		TdayNeo = gameObject.GetComponent<TweenRotation>();
		halfworldHeight = Camera.main.orthographicSize;
		halfworldWidth = halfworldHeight * Screen.width / Screen.height;

		// Needs a Resources asset named after the level, e.g. "Map_7" for level 7. attacks.Map is
		// used straight after.
		attacks = Resources.Load<Attacks>("Map_" + currentLevel);
		// Removes any map already tagged in the scene at once, so it is gone before the new
		// instance is searched.
		GameObject obj = GameObject.FindWithTag("Map");
		if (obj != null)
			DestroyImmediate(obj);
		GameObject map = Instantiate(attacks.Map, attacks.Map.transform.position, Quaternion.identity);
		map.SetActive(true);
		// GetComponentInChildren also checks the map root itself. Children of the first
		// RectTransform found are the catchable objects.
		int amountAttack = map.GetComponentInChildren(typeof(RectTransform)).transform.childCount;

		for (int i = 0; i < amountAttack; i++)
		{
			// Names containing "stone" are skipped, so stones never count toward clearing the
			// level.
			if (map.GetComponentInChildren(typeof(RectTransform)).transform.GetChild(i).gameObject.name.IndexOf("stone") == -1)
				objectLists.Add(map.GetComponentInChildren(typeof(RectTransform)).transform.GetChild(i).gameObject);
		}

		// Prices and gift contents are rolled before the resume step removes objects that were
		// already taken.
		SetPriceGiftRandom_Ruby(objectLists);

		// Each level range hides the unused player objects and picks the skeleton to animate. Tilt
		// movement is on in every range except 56-63 and the default.
		if (currentLevel >= 25 && currentLevel <= 33)
		{
			flag_moveMoneo = true;
			IconMovePlayer.SetActive(true);

			Itemp_HamMo.SetActive(true);
			Itemp_TauNgam.SetActive(false);
			Itemp_Thuyen.SetActive(false);
			Shadow.SetActive(true);
			winterPlayer.SetActive(false);
			beachPlayer.SetActive(false);
			hotPlayer.SetActive(false);
			TwpPlayer.enabled = true;
			skeletonanim = basicPlayer.GetComponent<SkeletonAnimation>();
		}
		else if (currentLevel >= 34 && currentLevel <= 46)
		{
			flag_moveMoneo = true;
			IconMovePlayer.SetActive(true);
			Itemp_HamMo.SetActive(false);
			Itemp_TauNgam.SetActive(false);
			Itemp_Thuyen.SetActive(false);
			basicPlayer.SetActive(false);
			beachPlayer.SetActive(false);
			hotPlayer.SetActive(false);
			skeletonanim = winterPlayer.GetComponent<SkeletonAnimation>();
		}
		else if (currentLevel >= 47 && currentLevel <= 55)
		{
			flag_moveMoneo = true;
			IconMovePlayer.SetActive(true);
			Itemp_TauNgam.SetActive(true);
			Itemp_Thuyen.SetActive(false);
			Itemp_HamMo.SetActive(false);
			winterPlayer.SetActive(false);
			beachPlayer.SetActive(false);
			hotPlayer.SetActive(false);
			// Levels 47-55 shrink the player to 0.8 and bob it between y 0.135 and 0.2.
			ObjsPlayer.GetComponent<Transform>().localScale = Vector3.one * 0.8f;
			ObjsPlayer.GetComponent<Transform>().localPosition = new Vector3(0, 0.135f, 0);
			TwpPlayer.@from = new Vector3(0, 0.135f, 0);
			TwpPlayer.to = new Vector3(0, 0.2f, 0);
			TwpPlayer.enabled = true;
			skeletonanim = basicPlayer.GetComponent<SkeletonAnimation>();
		}
		else if (currentLevel >= 56 && currentLevel <= 63)
		{
			flag_moveMoneo = false;
			winterPlayer.SetActive(false);
			basicPlayer.SetActive(false);
			beachPlayer.SetActive(false);
			Itemp_HamMo.SetActive(false);
			Itemp_TauNgam.SetActive(false);
			Itemp_Thuyen.SetActive(false);
			skeletonanim = hotPlayer.GetComponent<SkeletonAnimation>();
		}
		else if (currentLevel >= 64 && currentLevel <= 71)
		{
			flag_moveMoneo = true;
			IconMovePlayer.SetActive(true);
			Itemp_Thuyen.SetActive(true);
			Itemp_HamMo.SetActive(false);
			Itemp_TauNgam.SetActive(false);
			winterPlayer.SetActive(false);
			basicPlayer.SetActive(false);
			hotPlayer.SetActive(false);
			TwpPlayer.enabled = true;
			skeletonanim = beachPlayer.GetComponent<SkeletonAnimation>();
		}
		else
		{
			flag_moveMoneo = false;
			Itemp_HamMo.SetActive(false);
			Itemp_TauNgam.SetActive(false);
			Itemp_Thuyen.SetActive(false);
			winterPlayer.SetActive(false);
			beachPlayer.SetActive(false);
			hotPlayer.SetActive(false);
			skeletonanim = basicPlayer.GetComponent<SkeletonAnimation>();
		}

		// Resume path: rebuilds the state that SaveGame wrote before the scene was left.
		if (GameMenu.flag_resume)
		{
			string _save_Obj_Destroy = GameManager.Get_Destroy_Str();
			// Iterates a copy because matching objects are removed from objectLists inside the
			// loop.
			foreach (GameObject o in objectLists.ToArray())
			{
				// Each name in the saved destroy string ends in ";", so only a whole name matches.
				if ((";" + _save_Obj_Destroy).IndexOf(";" + o.name + ";") != -1)
				{
					Destroy(o);
					objectLists.Remove(o);
				}
			}

			Timer.instance.time = GameManager.Load_Time_and_Gift("time");
			speed = GameManager.Load_Position_and_Speed("_speed");
			string name_mineral_eploited = GameManager.Load_name_mineral();
			// These offsets turn the saved hook position into a vector from the rope pivot. The
			// +0.2 matches the -0.2 player offset, since SaveGame already removed deltaX. E.g.
			// halfworldHeight 5 and saved (1.0, -3.0) give x 1.2 and y -6.7.
			float x = GameManager.Load_Position_and_Speed("mineral_being_exploited_position_x") + 0.2f;
			float y = GameManager.Load_Position_and_Speed("mineral_being_exploited_position_y") - halfworldHeight + 1.3f;
			// A cast that was in progress gets the pivot-to-hook distance as its rope length,
			// about 6.81 in that example. An idle save returns to 0.5.
			if (GameManager.Load_vector() != 0)
				chieudai_dayneo = Mathf.Sqrt(x * x + y * y);
			else
				chieudai_dayneo = 0.5f;
			// Vector3.Angle is unsigned, from 0 to 180. For x at or below 0, negating w turns the
			// z rotation into its mirror, so the rope points left.
			if (x > 0)
				_goc = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.down, new Vector3(x, y, 0)));
			else
			{
				_goc = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.down, new Vector3(x, y, 0)));
				_goc.w *= -1;
			}
			day_neo.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0, -chieudai_dayneo, 0));
			_dayNeo = day_neo.GetComponent<LineRenderer>().GetPosition(1);
			mo_neo.GetComponent<Transform>().localPosition = new Vector3(0, -chieudai_dayneo);
			// A saved object name means something was on the hook. It is found by name and put
			// back at the rope end with the same rotation.
			if (name_mineral_eploited != string.Empty && name_mineral_eploited != null)
			{
				GameObject mineral_eploited = GameObject.Find(name_mineral_eploited);
				mineral_eploited.GetComponent<Transform>().SetPositionAndRotation(new Vector3(0, -chieudai_dayneo), _goc);
				Obj.GetComponent<Transform>().rotation = _goc;
				MoNeoCollision._gift = GameManager.Load_Time_and_Gift("_gift");
				// eulerAngles.z runs from 0 to 360, so the left side is shifted to a negative
				// angle, e.g. 330 becomes -30, to suit the swing tween's -80..80 range.
				TdayNeo.@from.z = x < 0 ? mineral_eploited.GetComponent<Transform>().eulerAngles.z - 360 : mineral_eploited.GetComponent<Transform>().eulerAngles.z;
				moneoPolygonCollider2D.enabled = true;
			}
			else
			{
				Obj.GetComponent<Transform>().rotation = _goc;
				TdayNeo.@from.z = x < 0 ? Obj.GetComponent<Transform>().eulerAngles.z - 360 : Obj.GetComponent<Transform>().eulerAngles.z;
			}
			//Animation Daynew lúc hiện Perform panel
			if (TdayNeo.@from.z != -80f)
			{
				TdayNeo.to.z = -80;
				TdayNeo.duration = (TdayNeo.duration / 161) * (80 + TdayNeo.@from.z);
			}
		}
		else
		{
			// A fresh level resets every saved value to its default: 59 seconds, resting speed
			// 0.08, no caught object and no stored buffs.
			Timer.instance.time = 59;
			flag_clickStreng = false;
			GameManager.Save_Time_and_Gift(59);
			GameManager._set_level(currentLevel);
			GameManager.Set_Destroy_Str(string.Empty);
			GameManager.Save_vector(0);
			GameManager.Save_Position_and_Speed(0, 0, 0.08f);
			GameManager.Save_name_mineral(string.Empty);
			SaveDenPin(0);
			SaveStrength(0);
		}
		Timer.instance.flag_endTime = false;
		// A stored level of 0 is treated as level 1.
		if (GameManager._get_level() == 0)
			GameManager._set_level(1);
		currentScore = GameManager.Get_Current_Score();
		// Pads to two digits, e.g. 7 shows as "07".
		Level_text.text = GameManager._get_level() < 10 ? "0" + GameManager._get_level() : "" + GameManager._get_level();
		Score_text.text = "" + currentScore;
		numIce_text.text = "x" + GameManager._get_num_help("num_ice");
		numDynamite_text.text = "x" + GameManager._get_num_help("num_dynamite");
	}

	private void Start()
	{
		// Both coroutines end by setting Timer.instance.flag_time, which gates all gameplay in
		// Update.
		if (GameMenu.flag_resume)
			StartCoroutine(LoadGame());
		else
			StartCoroutine(Perform_delay());

		//Hiệu ứng sức mạnh mua ở shop
		if (GameManager._get_num_help("num_streng") > 0)
		{
			flag_clickStreng = true;
			speed = 0.08f;
			GameManager._set_num_help("num_streng", 0);
			skeletonanim.state.AddAnimation(0, "strenght", false, 3f);
			skeletonanim.state.AddAnimation(0, "Iddle", true, 1.1f);
			StartCoroutine(StrengthBuyShop());
		}


		//Hiệu ứng đồng hồ mua ở shop
		skeletonanim.timeScale = 1;
		// Each bought clock adds 10 seconds, e.g. 2 clocks give 79.
		int n_clock = GameManager._get_num_help("num_clock");
		if (n_clock > 0)
		{
			Timer.instance.time = 59 + n_clock * 10;
			GameManager._set_num_help("num_clock", 0);
		}

		PfScore_text.text = "" + attacks.Goal_score;
		GoalScore_text.text = "" + attacks.Goal_score;
		// A score carried over from earlier can already meet the goal. The effect then shows after
		// the intro.
		if (currentScore >= attacks.Goal_score && !Effect_CompleteGoalScore.activeInHierarchy)
			StartCoroutine(DelayEffectComplete(3.5f));
	}

	private void Update()
	{
		// The lock matches the one in callsuccessrevive, so queueing and draining never overlap.
		lock (ExecuteOnMainThread)
			while (ExecuteOnMainThread.Count > 0)
			{
				ExecuteOnMainThread.Dequeue().Invoke();
			}
		// Keyboard shortcuts for the two item buttons.
		if (Input.GetKeyDown(KeyCode.D))
			_clickDynamite();
		else if (Input.GetKeyDown(KeyCode.B))
			_clickIce();
		// Once the rope is back at rest and no dynamite is in flight, the collider that the edge
		// bounce turned off is switched back on.
		if (chieudai_dayneo <= 0.5f && !isDynamite && !moneoPolygonCollider2D.isActiveAndEnabled)
			moneoPolygonCollider2D.enabled = true;
		// Hàm Chờ
		if (!flag_click && objectLists.Count > 0 && Timer.instance.flag_time && !Timer.instance.flag_endTime)
			_wait();

		else if (flag_click && Timer.instance.flag_time && !Timer.instance.flag_stunTime)
		{
			//Hàm keo moNeo
			if (MoNeoCollision._gift == 0 && MoNeoCollision.secret_gift_bag == string.Empty && !flag_useDynamite)
			{
				if (vector_Moneo == 1)
					chieudai_dayneo += speed;

			}

			//Hàm keo y/v
			else
			{
				if (vector_Moneo == -1)
					chieudai_dayneo -= speed * 0.75f;
				// Fully retracted: the rope snaps to 0.5, speed and animation reset, and the catch
				// is resolved.
				if (chieudai_dayneo <= 0.5f)
				{
					SoundsController.instance._audioSoure2.enabled = false;
					skeletonanim.state.SetAnimation(0, "Iddle", true);
					skeletonanim.timeScale = 1;
					vector_Moneo = 0;
					speed = 0.08f;
					if (flag_clickStreng)
					{
						speed = 0.08f;
					}
					chieudai_dayneo = 0.5f;
					// A catch with value, a "Den pin" object or a real gift bag is flagged for
					// destruction. An empty return just frees the hook.
					if (MoNeoCollision._gift > 0 || MoNeoCollision._instance.name_of_exploited_mineral == "Den pin" || (MoNeoCollision.secret_gift_bag != string.Empty && MoNeoCollision.secret_gift_bag != "up"))
						MoNeoCollision.flag_destroy = true;
					else
						flag_click = false;
					// Printf_Gift_Score frees the hook itself after 0.7 seconds, so only the other
					// path clears flag_click here.
					if (!flag_useDynamite && (MoNeoCollision._instance.name_of_exploited_mineral == "Den pin" || MoNeoCollision._gift > 0 || (MoNeoCollision.secret_gift_bag != "up" && MoNeoCollision.secret_gift_bag != string.Empty)))
						StartCoroutine(Printf_Gift_Score());
					else
					{
						flag_click = false;
						moNeo_anim.SetBool("isKep", false);
					}
					// Clears the shared catch state so the next cast starts empty.
					MoNeoCollision._gift = 0;
					MoNeoCollision.secret_gift_bag = string.Empty;
				}
			}
			_moNeo = TrfMoNeo.position;
			GetPosition_moNeo = _moNeo;
			// The hook has passed the bottom or a side of the view. Setting the bag to "up" forces
			// an empty retraction at 0.15, and the collider is turned off so nothing is caught on
			// the way back.
			if (_moNeo.y <= -halfworldHeight || Mathf.Abs(_moNeo.x) >= halfworldWidth)
			{
				SoundsController.instance.flag_KeoTruot = true;
				MoNeoCollision.secret_gift_bag = "up";
				vector_Moneo = -1;
				skeletonanim.state.SetAnimation(0, "keo_vat_nhe", true);
				skeletonanim.timeScale = 1;
				moneoPolygonCollider2D.enabled = false;
				speed = 0.15f;
			}

			// The rope end is moved first, then the hook is placed on it.
			_dayNeo.x = 0;
			_dayNeo.y = -chieudai_dayneo;
			DayNeo_LineRenderer.SetPosition(1, _dayNeo);
			TrfMoNeo.localPosition = DayNeo_LineRenderer.GetPosition(1);
		}

		// While the swing heads to -80, reaching 279-286 degrees (about -81 to -74) restarts it as
		// a full -80 to 80 swing. The swing lasts 3 seconds while DenPin is shown, otherwise 2.75.
		if (TdayNeo.to.z == -80)
		{
			if (TrfMoNeo.rotation.eulerAngles.z > 279)
			{
				if (TrfMoNeo.rotation.eulerAngles.z < 286)
				{
					TdayNeo.duration = DenPin.activeInHierarchy ? 3f : 2.75f;
					TdayNeo.@from.z = -80;
					TdayNeo.to.z = 80;
					TdayNeo.ResetToBeginning();
					TdayNeo.PlayForward();
				}
			}
		}

		// Hàm next_game hoặc gameOver
		if (objectLists.Count == 0 || Timer.instance.flag_endTime)
		{
			Timer.instance.flag_time = false;
			GameManager.Set_Destroy_Str(string.Empty);
			if (TdayNeo.enabled)
				TdayNeo.enabled = false;
			// Meeting the goal wins the level. Otherwise the revive state decides: 1 means a
			// revive is already active and leads to game over, and 0 offers the revive canvas.
			if (currentScore >= attacks.Goal_score)
			{
				if (flag_nextLevel)
				{
					flag_nextLevel = false;
					StartCoroutine(_next_level());
				}
			}
			else
			{
				if (ReviveController._get_isUseRevive() == 1 && !flag_gameOver && !_win_panel.activeInHierarchy)
				{
					flag_revive = true;
					StartCoroutine(_GameOver());
				}
				else if (!flag_revive && ReviveController._get_isUseRevive() == 0)
				{
					_revive_canvas.SetActive(true);
					SoundsController.instance._audioSoure2.enabled = false;
				}

				// ReviveController.flag_outTime is consumed once and takes the same path as
				// declining the revive.
				if (ReviveController.flag_outTime)
				{
					ReviveController.flag_outTime = false;
					_gameOver_panel.SetActive(true);
					_revive_canvas.SetActive(false);
					flag_revive = true;
					StartCoroutine(_GameOver());
				}
			}
		}

		// Check button set
		if (SettingController.instance.flag_clickNextLevel)
		{
			SettingController.instance.flag_clickNextLevel = false;
			StartCoroutine(_next_level());
		}
		else if (SettingController.instance.flag_clickBackMenu)
		{
			SettingController.instance.flag_clickBackMenu = false;
			StartCoroutine(SaveGame());
		}
	}

	/// <summary>
	/// Object tags carry prices. value is 0 to 3, so each ruby has a 1 in 4 chance of the higher
	/// price, e.g. "ruby 2" gets "1600" or "800".
	/// </summary>
	private void SetPriceGiftRandom_Ruby(List<GameObject> list)
	{
		int value = 0;
		foreach (var item in list)
		{
			value = UnityEngine.Random.Range(0, 4);
			if (item.name.IndexOf("ruby 1") != -1)
				item.tag = value == 0 ? "1000" : "500";
			else if (item.name.IndexOf("ruby 2") != -1)
				item.tag = value == 0 ? "1600" : "800";
			else if (item.name.IndexOf("ruby 3") != -1)
				item.tag = value == 0 ? "600" : "300";
			else if (item.name.IndexOf("gift random") != -1)
			{
				// Half of random gifts become money, with the amount kept in scoreGift. The rest
				// pick one of four items with equal chance.
				if (value < 2)
				{
					scoreGift.Add(item.name + "" + UnityEngine.Random.Range(1, 801));
					item.tag = "Money";
				}
				else
				{
					value = UnityEngine.Random.Range(0, 4);
					if (value == 0)
						item.tag = "ice";
					else if (value == 1)
						item.tag = "streng";
					else if (value == 2)
						item.tag = "clock";
					else if (value == 3)
						item.tag = "dynamite";

				}
			}
		}
	}

	// Hàm deltaX
	private void _moNeo_deltaX()
	{	
		// Tilt beyond 0.15 moves the player 0.03 per frame, and tilt of 0.3 or more moves it 0.06.
		// Inside ±0.15 nothing moves.
		float tiltX = Input.acceleration.x;
		if (flag_moveMoneo)
		{
			if (tiltX > 0.15f && tiltX < 0.3f) deltaX += 0.03f;
			else if (tiltX >= 0.3f) deltaX += 0.06f;
			else if (tiltX < -0.15f && tiltX > -0.3f) deltaX -= 0.03f;
			else if (tiltX <= -0.3f) deltaX -= 0.06f;
			if (deltaX > 2.7f) deltaX = 2.7f;
			else if (deltaX < -2.6f) deltaX = -2.6f;

			// The move hint hides for good once the player has moved more than 0.75 from center.
			if (Mathf.Abs(deltaX) > 0.75f)
				IconMovePlayer.SetActive(false);

			// Strong tilt restarts the bobbing tween in every moving range. In the boat range it
			// also switches the boat to "mai_cheo", which goes back to "iddle" 2 seconds after the
			// tilt ends.
			if (Mathf.Abs(tiltX) > 0.15)
			{
				if (currentLevel >= 25 && currentLevel <= 33)
				{
					TwpPlayer.enabled = true;
					TwpPlayer.PlayForward();
					TwpPlayer.ResetToBeginning();
				}
				else if (currentLevel >= 34 && currentLevel <= 46)
				{
					TwpPlayer.enabled = true;
					TwpPlayer.PlayForward();
					TwpPlayer.ResetToBeginning();
				}
				else if (currentLevel >= 47 && currentLevel <= 55)
				{
					TwpPlayer.enabled = true;
					TwpPlayer.PlayForward();
					TwpPlayer.ResetToBeginning();
				}
				else if (currentLevel >= 64 && currentLevel <= 71)
				{
					TwpPlayer.enabled = true;
					TwpPlayer.PlayForward();
					TwpPlayer.ResetToBeginning();
					if (AnimThuyen.AnimationName == "iddle")
						AnimThuyen.state.SetAnimation(0, "mai_cheo", true);
				}
			}
			else
			{
				if (AnimThuyen.AnimationName == "mai_cheo")
					AnimThuyen.state.AddAnimation(0, "iddle", true, 2f);
			}

			// sua loi day player khi bam phim A
			if (Input.GetKeyDown(KeyCode.A))
				AnimThuyen.state.SetAnimation(0, "mai_cheo", true);

			// Only x follows deltaX, shifted by -0.2, and the player keeps its current y.
			MoveAllObjPlayer.GetComponent<Transform>().position = new Vector3(deltaX - 0.2f, MoveAllObjPlayer.GetComponent<Transform>().position.y);
		}
	}

	/// <summary>
	/// The state is written between the two waits, while the saving panel hides the scene. The
	/// saved x leaves out deltaX, so Awake can rebuild the rope angle from the pivot.
	/// </summary>
	IEnumerator SaveGame()
	{
		_saving_panel.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		if (flag_clickStreng)
			SaveStrength(1);

		GameManager.Save_vector(vector_Moneo);
		GameManager.Save_Time_and_Gift(Timer.instance.time, MoNeoCollision._gift);
		GameManager.Save_Position_and_Speed(GetPosition_moNeo.x - deltaX, GetPosition_moNeo.y, speed);
		// Awake looks this name up with GameObject.Find to reattach the object on resume.
		GameManager.Save_name_mineral(MoNeoCollision._instance.name_of_exploited_mineral);

		yield return new WaitForSeconds(1.5f);
		AutoFade.LoadLevel("GameMenu",0.5f,0,Color.clear);
	}

	IEnumerator LoadGame()
	{
		// The loading panel covers the 1.5 seconds in which the swing is held still, so restored
		// positions settle first.
		_loading_panel.SetActive(true);
		_perform_panel.SetActive(false);
		TdayNeo.enabled = false;
		yield return new WaitForSeconds(1.5f);
		TdayNeo.enabled = true;

		if (LoadStrength() == 1)
			flag_clickStreng = true;
		else flag_clickStreng = false;

		// A nonzero direction means the save happened mid-cast. The swing then stays off and the
		// animation matches the direction.
		vector_Moneo = GameManager.Load_vector();
		if (vector_Moneo == 0)
		{
			flag_click = false;
			skeletonanim.state.SetAnimation(0, "Iddle", true);
		}
		else
		{
			flag_click = true;
			TdayNeo.enabled = false;
			if (vector_Moneo == 1)
				skeletonanim.state.SetAnimation(0, "tha_neo", false);
			else
			{
				// The pull animation is picked from the restored speed: below 0.03 is the
				// heaviest, below 0.05 is heavy, anything else is light.
				if (speed < 0.03f)
					skeletonanim.state.SetAnimation(0, "keo_vat_rat_nang", true);
				else if (speed < 0.05f)
					skeletonanim.state.SetAnimation(0, "keo_vat_nang", true);
				else
					skeletonanim.state.SetAnimation(0, "keo_vat_nhe", true);
			}

		}
		// The lamp is restored only for levels 25-33.
		if (LoadDenPin() == 1 && (currentLevel > 24 && currentLevel < 34))
		{
			TdayNeo.duration = 3;
			DenPin.SetActive(true);
			Shadow.SetActive(false);
		}
		yield return new WaitForSeconds(1.5f);
		_loading_panel.SetActive(false);
		_InformationCanvas.enabled = true;
		Timer.instance.flag_time = true;
		MusicController.instance._audioSoure.clip = null;
		// Clearing the flag makes the next scene load start a fresh level.
		GameMenu.flag_resume = false;
	}

	IEnumerator StrengthBuyShop()
	{
		// The 3-second wait lines up with the 3-second delay on the strength animation queued in
		// Start.
		yield return new WaitForSeconds(3f);
		_printfGift.text = "Strength";
		SoundsController.instance.flag_SoundStrength = true;
		yield return new WaitForSeconds(1f);
		_printfGift.text = string.Empty;
	}

	IEnumerator Printf_Gift_Score()
	{
		int _score = 0;
		// The text starts at the hook position scaled by 100 into canvas units, flies to
		// (-100,270) in 0.3 seconds, and GD1 and GD2 chain the next steps.
		TwpPrinfGift.to = new Vector3(-100,270,0);
		TwpPrinfGift.@from = _moNeo * 100;
		TwpPrinfGift.duration = 0.3f;
		TwpPrinfGift.PlayForward();
		TwpPrinfGift.ResetToBeginning();
		TwpPrinfGift.enabled = true;

		// Tween callbacks stay for the life of the tween, so they are added only on the first
		// call.
		if (!flag_onFinishedAdded)
		{
			flag_onFinishedAdded = true;
			TwpPrinfGift.AddOnFinished(() =>
			{
				GD1();
			});
			TwsPrinftGift.AddOnFinished(() =>
			{
				GD2();
			});
		}

		// A random gift is resolved by its bag: ice and dynamite add one to their stock, strength
		// gives the buff, clock gives 10 seconds, and anything else is a number string read as
		// money.
		if (MoNeoCollision.flag_gift_random)
		{
			_Gift_random_count++;
			switch (MoNeoCollision.secret_gift_bag)
			{
				case "ice": // Đá tan
					GameManager._set_num_help("num_ice", GameManager._get_num_help("num_ice") + 1);
					_printfGift.text = string.Empty;
					VienBang.SetActive(true);
					TwpPrinfGift_to = new Vector3(-380,230,0);
					break;
				case "dynamite":// Da sap
					GameManager._set_num_help("num_dynamite", GameManager._get_num_help("num_dynamite") + 1);
					_printfGift.text = string.Empty;
					QuaMin.SetActive(true);
					TwpPrinfGift_to = new Vector3(-550,230,0);
					break;
				case "streng":// Create streng
					flag_clickStreng = true;
					SoundsController.instance.flag_SoundStrength = true;
					speed = 0.08f;
					_printfGift.text = "Strength";
					skeletonanim.state.SetAnimation(0, "strenght", false);
					skeletonanim.state.AddAnimation(0, "Iddle", true, 1.1f);
					skeletonanim.timeScale = 1;
					TwpPrinfGift_to = new Vector3(-100, 270);
					TwsPrinftGift.enabled = false;
					break;
				case "clock":// Create clock
					Timer.instance.time += 10;
					Timer.instance.time_text.fontSize = 25;
					flag_clickClock = true;
					_printfGift.text = "+ 10s ";
					TwpPrinfGift.to = new Vector3(100,270,0);
					TwpPrinfGift_to = new Vector3(490,270,0);
					break;
				default:
					if (MoNeoCollision.secret_gift_bag != string.Empty)
					{
						// int.Parse throws if the bag holds text that is not a whole number.
						_score = int.Parse(MoNeoCollision.secret_gift_bag);
						_printfGift.text = "+ " + _score + "$";
						TwpPrinfGift_to = new Vector3(-500,320,0);

						// Mission type 3 counts collected money down toward its goal.
						if (MissionController.instance.MissionType == 3)
						{
							ReadMission.SetGoalMission(ReadMission.GetGoalMission() - _score);
							MissionController.instance.goalMission = ReadMission.GetGoalMission();
						}
						// The persisted score is written from the old currentScore plus this
						// catch, before currentScore itself is raised below.
						GameManager.Set_Current_Score(currentScore + _score);
					}
					break;
			}
			MoNeoCollision.flag_gift_random = false;
		}
		else if (MoNeoCollision._instance.name_of_exploited_mineral == "Den pin")
		{
			TdayNeo.duration = 3;
			
			DenPin.SetActive(true);
			Shadow.SetActive(false);
		}
		else
		{
			_score = MoNeoCollision._gift;
			_printfGift.text = "+ " + _score + "$";
			TwpPrinfGift_to = new Vector3(-500,320,0);
			GameManager.Set_Current_Score(currentScore + _score);

			if (MissionController.instance.MissionType == 3)
			{
				ReadMission.SetGoalMission(ReadMission.GetGoalMission() - _score);
				MissionController.instance.goalMission = ReadMission.GetGoalMission();
			}
		}
		currentScore += _score;
		// The catch sound plays only until the goal effect has fired, with 500 as the threshold
		// between the two sounds.
		if (!SoundsController.instance.flag_complete)
		{
			if (_score >= 500)
				SoundsController.instance.flag_500GoldUp = true;
			else
				SoundsController.instance.flag_500GoldDown = true;
		}
		// The hook is freed after 0.7 seconds. The text is cleared and the score count starts 0.8
		// seconds later.
		yield return new WaitForSeconds(0.7f);
		flag_click = false;
		moNeo_anim.SetBool("isKep", false);
		yield return new WaitForSeconds(0.8f);
		TwpPrinfGift.to = new Vector3(-500,320,0);
		_printfGift.text = string.Empty;
		VienBang.SetActive(false);
		QuaMin.SetActive(false);
		StartCoroutine(Demdiem(Score_text, currentScore - _score, currentScore, 1f));
		numIce_text.text = "x" + GameManager._get_num_help("num_ice");
		numDynamite_text.text = "x" + GameManager._get_num_help("num_dynamite");
	}

	private void GD1()
	{
		// The pop runs only after the first flight, whose target x is -100 or, for a clock, 100.
		// Later flights end elsewhere and skip it.
		if (TwpPrinfGift.to.x == -100 || TwpPrinfGift.to.x == 100)
		{
			TwsPrinftGift.PlayForward();
			TwsPrinftGift.ResetToBeginning();
			TwsPrinftGift.enabled = true;
		}
	}

	private void GD2()
	{
		// "Strength" just disappears after the pop. Any other text flies on to its item or score
		// slot in 0.8 seconds.
		if (_printfGift.text == "Strength")
			_printfGift.text = string.Empty;
		else
		{
			TwpPrinfGift.from = TwpPrinfGift.to;
			TwpPrinfGift.to = TwpPrinfGift_to;
			TwpPrinfGift.duration = 0.8f;
			TwpPrinfGift.PlayForward();
			TwpPrinfGift.ResetToBeginning();
			TwpPrinfGift.enabled = true;
		}
	}

	/// <summary>
	/// Counts in up to 100 steps of time/100, each showing the value reached by elapsed time, e.g.
	/// 100 to 600 over 1 second shows 350 at 0.5 seconds. Steps left after the time has passed just
	/// rewrite the last value.
	/// </summary>
	IEnumerator Demdiem(Text mText, int from, int to, float time)
	{
		float timeStart = Time.time;
		int value = 0;
		waitNextLevel = true;
		for (int i = 0; i < 100; i++)
		{
			if (Time.time - timeStart < time)
			{ 
				yield return new WaitForSeconds(time / 100);
				value = (int)Mathf.Lerp(from, to, (Time.time - timeStart) / time);
				// Fires the goal effect as soon as the counting value passes the goal, but only
				// while the timer is running.
				if (value >= attacks.Goal_score && !Effect_CompleteGoalScore.activeInHierarchy && Timer.instance.flag_time)
					StartCoroutine(DelayEffectComplete(0.1f));
			}
			mText.text = value.ToString();
		}
		waitNextLevel = false;
	}

	IEnumerator DelayEffectComplete(float t)
	{
		yield return new WaitForSeconds(t);
		isComplete = true;
		SoundsController.instance.flag_complete = true;
		Effect_CompleteGoalScore.SetActive(true);
		// Highlights the score in yellow once the goal is met.
		Score_text.color = new Color32(234, 255, 36, 255);
	}

	IEnumerator Perform_delay()
	{
		// The intro panel shows the goal for 3 seconds before the timer starts.
		yield return new WaitForSeconds(3f);
		_perform_panel.SetActive(false);
		_InformationCanvas.enabled = true;
		Timer.instance.flag_time = true;
		MusicController.instance._audioSoure.clip = null;
	}

	IEnumerator _next_level()
	{
		// Gives a running score count time to finish before the win panel shows.
		if (waitNextLevel)
			yield return new WaitForSeconds(1.5f);
		flag_win = true;
		SoundsController.instance.activeSound3s = false;
		SoundsController.instance._audioSoure2.enabled = false;
		_win_panel.SetActive(true);
		WinScore_text.text = "" + currentScore;
		if (currentScore > GameManager.GetHightScore())
			GameManager.SetHightScore(currentScore);
		ReadMission.instance.flagKtrMission = true;
		SaveDenPin(0);
		SaveStrength(0);
		GameManager.Save_Time_and_Gift(59);
		// Stores the next level and default state at once, so quitting during the 3-second wait
		// still moves on.
		GameManager._set_level(GameManager._get_level() + 1);
		GameManager.Set_Destroy_Str(string.Empty);
		GameManager.Save_vector(0);
		GameManager.Save_Position_and_Speed(0, 0, 0.08f);
		GameManager.Save_name_mineral(string.Empty);

		RateController.SetRateInfo("CountLater", RateController.GetRateInfo("CountLater") + 1);
		yield return new WaitForSeconds(3f);

		// Each level won after a revive uses up one of its 6 counts. At 0 the revive state clears.
		if (ReviveController._get_isUseRevive() == 1)
		{
			ReviveController._set_countDown(ReviveController._get_countDown() - 1);
			if (ReviveController._get_countDown() == 0)
				ReviveController._set_isUseRevive(0);
		}
		MoNeoCollision._gift = 0;
		MoNeoCollision.secret_gift_bag = string.Empty;

		// Level 85 is the last: it shows the congratulation instead of loading the shop.
		if (currentLevel == 85)
		{
			_win_panel.SetActive(false);
			Congratulation.SetActive(true);
			GameManager.SetCongratulation(1);
		}
		else
		{
			AutoFade.LoadLevel("Shop",0.5f,0,Color.clear);
		}
	}

	IEnumerator _GameOver()
	{
		// Shows an interstitial ad, then wipes progress: items, level 0, and a score reset to the
		// "firstScore_buy" value.
		ShowAdmob.Instance.ShowInterstitial();
		flag_gameOver = true;
		_gameOver_panel.SetActive(true);
		ReadMission.instance.flagKtrMission = true;
		ReadMission.instance.SetMission();
		SoundsController.instance._audioSoure2.enabled = false;
		OverCurrentScore_text.text = "" + currentScore;
		OverGoalScore_text.text = "" + attacks.Goal_score;
		yield return new WaitForSeconds(3f);
		GameManager.Save_name_mineral(string.Empty);
		GameManager.Set_Destroy_Str(string.Empty);
		MoNeoCollision._gift = 0;
		MoNeoCollision.secret_gift_bag = string.Empty;
		DontDestroy.instance.flag_singleton = false;
		PlayerPrefs.SetInt("num_ice", 0);
		PlayerPrefs.SetInt("num_dynamite", 0);
		PlayerPrefs.SetInt("num_clock", 0);
		PlayerPrefs.SetInt("num_streng", 0);
		PlayerPrefs.SetInt("level", 0);
		PlayerPrefs.SetInt("current_score", PlayerPrefs.GetInt("firstScore_buy"));
		ReviveController._set_countDown(0);
		ReviveController._set_isUseRevive(0);
		AutoFade.LoadLevel("GameMenu",0.5f,0,Color.clear);
	}

	public void _click_MainMenu()
	{
		SoundsController.instance.flag_Button = true;
		DontDestroy.instance.flag_singleton = false;
		AutoFade.LoadLevel("GameMenu",0.5f,0,Color.clear);
	}

	public void _click_MoreGame()
	{
		SoundsController.instance.flag_Button = true;
		Application.OpenURL("https://moregames.example/developer");
	}

	/// <summary>
	/// Takes the same path as running out of revive time.
	/// </summary>
	public void _click_no_revive()
	{
		SoundsController.instance.flag_Button = true;
		_gameOver_panel.SetActive(true);
		_revive_canvas.SetActive(false);
		flag_revive = true;
		StartCoroutine(_GameOver());
	}

	public void _click_yes_revive()
	{
		SoundsController.instance.flag_Button = true;
		// The reward callback runs callsuccessrevive when the ad pays out.
		UnityEngine.Events.UnityEvent _RewardedEvent = new UnityEngine.Events.UnityEvent();
		_RewardedEvent.AddListener(callsuccessrevive);
		ShowAdmob.Instance.ShowAd(_RewardedEvent);
	}

	public void callsuccessrevive()
	{
		// Queued so that Update applies it on the main thread. Raising the score to the goal makes
		// the next end check take the win path.
		lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
		{
			waitNextLevel = false;
			currentScore = attacks.Goal_score;
			GameManager.Set_Current_Score(attacks.Goal_score);
			ReviveController._set_countDown(6);
			ReviveController._set_isUseRevive(1);
			_revive_canvas.SetActive(false);
		});
	}

	// Ham wait
	private void _wait()
	{
		_moNeo_deltaX();

		if (!TdayNeo.enabled)
			TdayNeo.enabled = true;

		// A non-identity _goc is left from the last cast. The rope and hook are reset to the
		// resting spot 0.5 below the pivot, and _goc is cleared so this runs once.
		if (_goc.z != 0)
		{
			_goc = Quaternion.identity;
			DayNeo_LineRenderer.SetPosition(1, Vector3.down * 0.5f);
			TrfMoNeo.localRotation = _goc;
			TrfMoNeo.localPosition = Vector3.down * 0.5f;
		}
	}

	// Hàm click - tha neo
	public void _click()
	{
		// Casts only when idle, unpaused, with objects left and the timer live. The current swing
		// angle is captured in _goc before the swing stops.
		if (!flag_click && Time.timeScale == 1 && objectLists.Count > 0 && !Timer.instance.flag_endTime && Timer.instance.flag_time)
		{
			SoundsController.instance.flag_ThaNeo = true;
			TdayNeo.enabled = false;
			_goc = Quaternion.Euler(0, 0, TrfDayNeo.rotation.eulerAngles.z);
			skeletonanim.state.SetAnimation(0, "tha_neo", false);
			skeletonanim.timeScale = 1;
			flag_click = true;
			vector_Moneo = 1;
			_dayNeo = DayNeo_LineRenderer.GetPosition(1);
		}
	}
	public void _clickDynamite()
	{
		// Needs rope longer than 1.5, a stock of dynamite and a catch with value. Setting the bag
		// to "up" keeps the retraction going empty after the catch is dropped.
		if (chieudai_dayneo > 1.5f && GameManager._get_num_help("num_dynamite") > 0)
		{
			if (MoNeoCollision._gift > 0 || (MoNeoCollision.secret_gift_bag != string.Empty && MoNeoCollision.secret_gift_bag != "up"))
			{
				isDynamite = true;
				flag_useDynamite = true;
				MoNeoCollision._gift = 0;
				MoNeoCollision.secret_gift_bag = "up";
				skeletonanim.state.SetAnimation(0, "nem_bom", false);
				skeletonanim.timeScale = 2;
				StartCoroutine(NemDynamite());
				GameManager._set_num_help("num_dynamite", GameManager._get_num_help("num_dynamite") - 1);
				numDynamite_text.text = "x" + GameManager._get_num_help("num_dynamite");
				// Mission type 2 counts dynamite use, and mission type 1 counts ice use in
				// _clickIce.
				if (MissionController.instance.MissionType == 2)
				{
					ReadMission.SetGoalMission(ReadMission.GetGoalMission() - 1);
					MissionController.instance.goalMission = ReadMission.GetGoalMission();
				}
			}
		}
	}

	IEnumerator NemDynamite()
	{
		yield return new WaitForSeconds(.3f);
		// The blast effect appears 0.3 seconds in, to line up with the throw animation; it takes the
		// catch, and a second later the hook is free for the next throw.
		Instantiate(VienBoom, new Vector3(-70, 200, 0), Quaternion.identity);
		MoNeoCollision.flag_destroy = true;
		yield return new WaitForSeconds(1f);
		flag_useDynamite = false;
		isDynamite = false;
	}

	public void _clickClock()
	{
		// Uses up all stored clocks at once and sets flag_clickClock.
		if (GameManager._get_num_help("num_clock") > 0)
		{
			flag_clickClock = true;
			Timer.instance.time_text.fontSize = 25;
			GameManager._set_num_help("num_clock", 0);
		}
	}

	public void _clickIce()
	{
		if (GameManager._get_num_help("num_ice") > 0)
		{
			flag_clickIce = true;
			Timer.instance.time_text.fontSize = 25;
			GameManager._set_num_help("num_ice", GameManager._get_num_help("num_ice") - 1);
			numIce_text.text = "x" + GameManager._get_num_help("num_ice");
			// Retags every TNT object as "10", the same tag form as the price tags set in
			// SetPriceGiftRandom_Ruby.
			GameObject[] Tnt = GameObject.FindGameObjectsWithTag("TNT");
			for (int i = 0; i < Tnt.Length; i++)
				Tnt[i].tag = "10";
			if (MissionController.instance.MissionType == 1)
			{
				ReadMission.SetGoalMission(ReadMission.GetGoalMission() - 1);
				MissionController.instance.goalMission = ReadMission.GetGoalMission();
			}
		}
	}

	public void _clickStreng()
	{
		// Strength can only be used while the rope is at rest.
		if (GameManager._get_num_help("num_streng") > 0 && vector_Moneo == 0)
		{
			flag_clickStreng = true;
			if (flag_clickStreng)
				speed = 0.08f;
			GameManager._set_num_help("num_streng", GameManager._get_num_help("num_streng") - 1);
			numStreng_text.text = "x" + GameManager._get_num_help("num_streng");
		}
	}

	public void _click_Pause()
	{
		SoundsController.instance.flag_Button = true;
		TargetButton.flag_scanButton = true;
		TargetButton.instance.isWaitScan = true;
		// flag_pause keeps a second press from pausing again. It stops the swing, the timer and
		// both audio sources.
		if (!flag_pause)
		{
			flag_pause = true;
			if (TdayNeo.isActiveAndEnabled)
				TdayNeo.enabled = false;
			Timer.instance.flag_time = false;
			MusicController.instance._audioSoure.Pause();
			SoundsController.instance._audioSoure.Pause();
		}
	}

	/// <summary>
	/// Stored as 0 or 1 and saved at once. LoadStrength and LoadDenPin read 0 when the key was
	/// never set.
	/// </summary>
	public static void SaveStrength(int value)
	{
		PlayerPrefs.SetInt("isStrength", value);
		PlayerPrefs.Save();
	}

	public static int LoadStrength()
	{
		return PlayerPrefs.GetInt("isStrength");
	}

	public static void SaveDenPin(int value)
	{
		PlayerPrefs.SetInt("isDenPin", value);
		PlayerPrefs.Save();
	}

	public static int LoadDenPin()
	{
		return PlayerPrefs.GetInt("isDenPin");
	}
}

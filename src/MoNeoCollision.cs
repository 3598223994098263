/*
 * Attaches whatever the hook touches, picks how fast and with which animation and sound it is
 * reeled in, keeps it fixed to the hook while it rises, and removes it once the pull ends.
 * OnTriggerEnter2D passes the caught object to _set_speed, which sets GameController speed by name
 * substring and may drop the catch by nulling _object and setting secret_gift_bag to "up". A kept
 * object gets a FixedJoint2D to the hook, offset by FixConnectedAnchor, and GrabAndPull starts a
 * short rotation run that FixedUpdate advances through the shared time field. Afterwards flag_move
 * lets Update reposition listed items each frame with FixAnchor, and when the static flag_destroy
 * turns true, WaitDestroy records the name, updates mission goals and parks the object. Start
 * rebuilds the same attached state when a saved game resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speed values such as _500_speed_up, al1_speed_up and TNT_speed_up come from the SetSpeed base
/// class; this class only chooses among them.
/// </summary>
public class MoNeoCollision : SetSpeed
{
    /// <summary>
    /// The four effect objects are shown for a moment by TimeResetEffect; Effect_gold also supplies
    /// the TweenScale and Image cached in Awake.
    /// </summary>
    [SerializeField]
    GameObject Effect_lapLanh;
    [SerializeField]
    GameObject Effect_tiaLua;
    [SerializeField]
    GameObject Effect_gold;
    [SerializeField]
    GameObject Effect_Electronic;

    /// <summary>
    /// Parsed from the caught object's tag; any non-zero value, like a non-empty secret_gift_bag,
    /// stops OnTriggerEnter2D from taking another catch.
    /// </summary>
    public static int _gift;
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one reachable through _instance.
    /// </summary>
    public static MoNeoCollision _instance;
    /// <summary>
    /// Name of the held object; Start uses it with GameObject.Find when resuming, and WaitDestroy
    /// appends it to the saved destroy string and then clears it.
    /// </summary>
    public string name_of_exploited_mineral;
    /// <summary>
    /// Empty while nothing special is held; "up" when the catch was dropped or is the "Den pin"
    /// item, which makes Update keep vector_Moneo at -1; otherwise the gift object's tag or the
    /// text taken from scoreGift.
    /// </summary>
    public static string secret_gift_bag = string.Empty;
    /// <summary>
    /// When true, Update moves the held item to the hook every frame through FixAnchor instead of
    /// leaving it to the joint.
    /// </summary>
    bool flag_move = false;
    GameObject _object;
    FixedJoint2D FixedJoint2D_Object;
    PolygonCollider2D Obj_Collider2D;
    Rigidbody2D Obj_Rigibody2D;
    /// <summary>
    /// TimeDelayAnim holds the delay before the light-pull animation is queued; it is 2 only after
    /// the "fish 1" stun and is reset to 0 once used.
    /// </summary>
    float TimeDelayAnim = 0, rotationZ;
    Transform TrsfObj, TrsfMoNeo;
    /// <summary>
    /// -1 means idle; GrabAndPull sets it to 0 and FixedUpdate raises it while it is at most 1,
    /// giving the rotation progress.
    /// </summary>
    float time = -1;
    Vector3 delta_pos = Vector3.zero;
    Transform TrsfEffectGold;
    // Effect_gold
    TweenScale T_effectGold;
    Image Effect_gold_Img;
    /// <summary>
    /// flag_destroy is read and cleared in Update to start WaitDestroy; flag_gift_random is set
    /// when a "gift random" item is caught or restored.
    /// </summary>
    public static bool flag_destroy, flag_gift_random;
    private void Awake()
    {
        _instance = this;
        // Both components must exist on Effect_gold, because _set_speed and Alpha use them without
        // a null check.
        T_effectGold = Effect_gold.GetComponent<TweenScale>();
        Effect_gold_Img = Effect_gold.GetComponent<Image>();
    }
    void Start()
    {
        // Only a resumed game rebuilds a held item here; a fresh game only caches TrsfMoNeo below.
        if (GameMenu.flag_resume)
        {
            name_of_exploited_mineral = GameManager.Load_name_mineral();
            if (name_of_exploited_mineral.IndexOf("gift random") != -1)
                flag_gift_random = true;
            if (name_of_exploited_mineral != string.Empty)
            {
                _object = GameObject.Find(name_of_exploited_mineral);
                // Sorting order 0 is set the same way a live catch sets it in OnTriggerEnter2D.
                _object.GetComponent<SpriteRenderer>().sortingOrder = 0;

                TrsfObj = _object.GetComponent<Transform>();
                // "Pearl" objects carry their own FixedJoint2D, so only its connected body is set;
                // other objects get a new joint unless one is already there.
                if (_object.name.IndexOf("Pearl") != -1)
                {
                    _object.GetComponent<FixedJoint2D>().connectedBody = GameController.instance.mo_neo.GetComponent<Rigidbody2D>();
                    FixedJoint2D_Object = _object.GetComponent<FixedJoint2D>();
                    Obj_Rigibody2D = _object.GetComponent<Rigidbody2D>();
                }
                else if (_object.GetComponent<FixedJoint2D>() == null)
                {
                    // As on a catch, the held item's collider goes off, so the hook at rest does
                    // not catch it again.
                    Obj_Collider2D = _object.GetComponent<PolygonCollider2D>();
                    Obj_Collider2D.enabled = false;
                    _object.AddComponent<FixedJoint2D>();
                    FixedJoint2D_Object = _object.GetComponent<FixedJoint2D>();
                    // With auto-configure off and the anchor at zero, FixConnectedAnchor alone
                    // decides where the item hangs below the hook.
                    FixedJoint2D_Object.autoConfigureConnectedAnchor = false;
                    FixedJoint2D_Object.connectedAnchor = Vector2.zero;
                    FixedJoint2D_Object.connectedBody = GameController.instance.mo_neo.GetComponent<Rigidbody2D>();
                    Obj_Rigibody2D = _object.GetComponent<Rigidbody2D>();
                }
                // Runs after the joint exists, since FixConnectedAnchor writes through
                // GetComponent<FixedJoint2D>().
                FixConnectedAnchor(_object);

                if (_object != null)
                {
                    // For these names the joint is removed at once and flag_move is set, so Update
                    // places the item by position from the first frame, matching what GrabAndPull
                    // does after a live catch.
                    if (_object.name.IndexOf("gold") != -1 || _object.name.IndexOf("al") != -1 ||
                        _object.name.IndexOf("ruby") != -1 || _object.name.IndexOf("Pearl") != -1 ||
                        _object.name.IndexOf("gift random") != -1 || _object.name.IndexOf("barrie") != -1 ||
                        _object.name.IndexOf("close999") != -1)
                    {
                        flag_move = true;
                        Destroy(FixedJoint2D_Object);
                    }
                }
                GameController.instance.moNeo_anim.SetBool("isKep", true);
                // Turning off the hook's collider keeps it from triggering OnTriggerEnter2D again
                // while it carries the item.
                GameController.instance.mo_neo.GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
        // DeltaXYZ reads this transform's angle, so FixAnchor depends on Start having run.
        TrsfMoNeo = GameController.instance.day_neo.GetComponent<Transform>();
    }
    void FixedUpdate()
    {
        // Steps only between 0 and 1. The gold, "al", gift and TNT branch adds 0.4 per fixed step
        // (0, 0.4, 0.8, then 1.2 ends it); the other branch adds 0.2, so the lerp factor climbs in
        // fifths toward 1.
        if (time != -1 && time <= 1)
        {
            if (_object.name.IndexOf("gold") != -1 || _object.name.IndexOf("al") != -1 ||
                    _object.name.IndexOf("gift") != -1 || _object.name.IndexOf("TNT") != -1)
            {
                // Lerp with t = 1 returns rotationZ itself, so these items take the full angle at
                // once; the z and w components are written straight into the quaternion.
                _object.GetComponent<Transform>().rotation = new Quaternion(0, 0, Mathf.Lerp(0, rotationZ, 1f), GameController.instance._goc.w);
                time += .4f;
            }
            else
            {
                // Here z grows with time, e.g. with rotationZ 0.3 and time 0.4, z is 0.12.
                _object.GetComponent<Transform>().rotation = new Quaternion(0, 0, Mathf.Lerp(0, rotationZ, time), GameController.instance._goc.w);
                time += .2f;
            }
        }
    }

    void Update()
    {
        // While dynamite is in use, the held item's collider is switched back on.
        if (GameController.instance.flag_useDynamite && _object != null)
        {
            if (Obj_Collider2D != null && Obj_Collider2D.enabled == false)
                Obj_Collider2D.enabled = true;
        }

        // Timer.instance.flag_time must also be true, so positioning pauses whenever it is false.
        if (_object != null && flag_move && Timer.instance.flag_time)
        {
            if (_object.name.IndexOf("gold") != -1 || _object.name.IndexOf("al") != -1 || _object.name.IndexOf("ruby") != -1 ||
                    _object.name.IndexOf("Pearl") != -1 || _object.name.IndexOf("gift random") != -1 ||
                    _object.name.IndexOf("barrie") != -1 || _object.name.IndexOf("hedgehog") != -1
                    || _object.name.IndexOf("TNT") != -1 || _object.name.IndexOf("Den pin") != -1)
                FixAnchor(_object);
        }

        // The electric effect switched on by a "fish 1" stun is hidden as soon as the stun flag
        // clears.
        if (!Timer.instance.flag_stunTime)
            if (Effect_Electronic.activeInHierarchy)
                Effect_Electronic.SetActive(false);

        // Checked every frame, so any code that changes vector_Moneo is overridden while the bag
        // holds "up".
        if (secret_gift_bag == "up")
            GameController.instance.vector_Moneo = -1;

        if (flag_destroy)
        {
            // Clearing the flag first keeps a second WaitDestroy from starting on the next frame.
            flag_destroy = false;
            // After a removal, a later Start no longer treats the scene as resumed.
            GameMenu.flag_resume = false;
            StartCoroutine(WaitDestroy());
        }
    }
    IEnumerator WaitDestroy()
    {
        // The 0.7 s wait comes before every step below, including the counters.
        yield return new WaitForSeconds(.7f);
        if (name_of_exploited_mineral != string.Empty)
        {
            // Names are joined with ";" so a saved list "a;" becomes "a;b;" after item b.
            GameManager.Set_Destroy_Str(GameManager.Get_Destroy_Str() + name_of_exploited_mineral + ";");
            name_of_exploited_mineral = string.Empty;
        }
        // The count and list change even when _object is already null, e.g. after _set_speed
        // dropped the catch.
        GameController.instance.mineral_count--;
        GameController.instance.objectLists.Remove(_object);

        if (_object != null)
        {
            // Kills made with dynamite never count toward a mission goal.
            if (!GameController.instance.flag_useDynamite)
            {
                // int.Parse on the tag runs only when the name contains "mouse 3", because &&
                // short-circuits; an "al" name matches without parsing. A "mouse 3" tagged 80
                // during mission type 5 fails here and in the next test, then counts in the third.
                if ((_object.name.IndexOf("al") != -1 || (_object.name.IndexOf("mouse 3") != -1 && int.Parse(_object.tag) == 80)) && MissionController.instance.MissionType == 6)
                {
                    ReadMission.SetGoalMission(ReadMission.GetGoalMission() - 1);
                    MissionController.instance.goalMission = ReadMission.GetGoalMission();
                }
                else if ((_object.name.IndexOf("ruby") != -1 || (_object.name.IndexOf("mouse 2") != -1 && int.Parse(_object.tag) >300) ||
                        (_object.name.IndexOf("mouse 3") != -1 && int.Parse(_object.tag) > 300)) && MissionController.instance.MissionType == 4)
                {
                    ReadMission.SetGoalMission(ReadMission.GetGoalMission() - 1);
                    MissionController.instance.goalMission = ReadMission.GetGoalMission();
                }
                else if (_object.name.IndexOf("cua") != -1 || _object.name.IndexOf("fish") != -1 ||
                        _object.name.IndexOf("mouse") != -1 || _object.name.IndexOf("hedgehog") != -1)
                    if (MissionController.instance.MissionType == 5)
                    {
                        ReadMission.SetGoalMission(ReadMission.GetGoalMission() - 1);
                        MissionController.instance.goalMission = ReadMission.GetGoalMission();
                    }
            }

            // Hides the sparkle effect in case its one-second timer has not ended yet.
            Effect_lapLanh.SetActive(false);
            if (FixedJoint2D_Object != null)
                Destroy(FixedJoint2D_Object);
            // The object is parked at (999, 999, 0) instead of being destroyed, and its
            // Rigidbody2D is removed below.
            _object.GetComponent<Transform>().position = Vector2.one * 999;

            // Retagging means a later check for the "TNT" tag no longer matches the removed item.
            if (_object.tag == "TNT")
                _object.tag = "Untagged";

            flag_move = false;
            Destroy(Obj_Rigibody2D);
        }
    }

    /// <summary>
    /// Tests run top to bottom and the first substring match wins, so order matters: "_50 gold"
    /// keeps "150 gold" out of that branch. If nothing matches, speed keeps its last value.
    /// </summary>
    void _set_speed()
    {
        if (_object.name.IndexOf("500 gold") != -1)
        {
            GameController.instance.speed = _500_speed_up;

            T_effectGold.from = Vector2.one * 2.7f;
            T_effectGold.to = Vector2.one * 4.45f;
            // The scale tween grows with the item value, from 1.7–3.1 for "150 gold" to 2.7–4.45
            // for "500 gold".
            T_effectGold.PlayForward();
            T_effectGold.ResetToBeginning();
            StartCoroutine(TimeResetEffect(Effect_gold, new Vector3(0, -2.45f, 0), Vector3.one * 1.1f, 2));
            // Fades the gold image from 255 to 0 over 0.7 s while the effect stays shown for 2 s.
            StartCoroutine(Alpha(Effect_gold_Img, 255, 0, .7f));
        }
        else if (_object.name.IndexOf("300 gold") != -1)
        {
            GameController.instance.speed = _300_speed_up;

            T_effectGold.from = Vector2.one * 2.2f;
            T_effectGold.to = Vector2.one * 3.6f;
            T_effectGold.PlayForward();
            T_effectGold.ResetToBeginning();
            StartCoroutine(TimeResetEffect(Effect_gold, new Vector3(0, -2.05f, 0), Vector3.one * .9f, 2));
            StartCoroutine(Alpha(Effect_gold_Img, 255, 0, .7f));
        }
        else if (_object.name.IndexOf("150 gold") != -1)
        {
            GameController.instance.speed = _150_speed_up;

            T_effectGold.from = Vector2.one * 1.7f;
            T_effectGold.to = Vector2.one * 3.1f;
            T_effectGold.PlayForward();
            T_effectGold.ResetToBeginning();
            StartCoroutine(TimeResetEffect(Effect_gold, new Vector3(0, -1.65f, 0), Vector3.one * .7f, 2));
            StartCoroutine(Alpha(Effect_gold_Img, 255, 0, .7f));
        }
        else if (_object.name.IndexOf("100 gold") != -1)
        {
            GameController.instance.speed = _100_speed_up;
            StartCoroutine(TimeResetEffect(Effect_lapLanh, new Vector3(.7f, -.8f, 0), Vector3.one, 1));
        }
        else if (_object.name.IndexOf("_50 gold") != -1)
        {
            GameController.instance.speed = _50_speed_up;
        }
        else if (_object.name.IndexOf("30 gold") != -1)
        {
            GameController.instance.speed = _30_speed_up;
        }
        else if (_object.name.IndexOf("al 1") != -1)
        {
            GameController.instance.speed = al1_speed_up;
        }
        else if (_object.name.IndexOf("al 2") != -1)
        {
            GameController.instance.speed = al2_speed_up;
        }
        else if (_object.name.IndexOf("al 3") != -1)
        {
            GameController.instance.speed = al3_speed_up;
        }
        else if (_object.name.IndexOf("ruby 1") != -1)
        {
            GameController.instance.speed = ruby1_speed_up;
            StartCoroutine(TimeResetEffect(Effect_lapLanh, new Vector3(.5f, -.6f, 0), Vector3.one, 1));
        }
        else if (_object.name.IndexOf("ruby 2") != -1)
        {
            GameController.instance.speed = ruby2_speed_up;
            StartCoroutine(TimeResetEffect(Effect_lapLanh, new Vector3(.5f, -.6f, 0), Vector3.one, 1));
        }
        else if (_object.name.IndexOf("ruby 3") != -1)
        {
            GameController.instance.speed = ruby3_speed_up;
            StartCoroutine(TimeResetEffect(Effect_lapLanh, new Vector3(.5f, -.6f, 0), Vector3.one, 1));
        }
        else if (_object.name.IndexOf("mouse 1") != -1)
        {
            GameController.instance.speed = mouse1_speed_up;
        }
        else if (_object.name.IndexOf("mouse 2") != -1)
        {
            GameController.instance.speed = mouse2_speed_up;
        }
        else if (_object.name.IndexOf("mouse 3") != -1)
        {
            GameController.instance.speed = mouse3_speed_up;
        }
        else if (_object.name.IndexOf("gift random") != -1)
        {
            // A "gift random" item gets a speed drawn from 0.01 to 0.03, so the heavy animations
            // below are likely unless strength is on.
            GameController.instance.speed = Random.Range(.01f, .03f);
        }
        else if (_object.name.IndexOf("hedgehog") != -1)
        {
            // Without flag_clickIce, these items are dropped: _object becomes null, so
            // OnTriggerEnter2D attaches nothing, and "up" keeps the hook retracting at a fixed
            // speed.
            if (GameController.instance.flag_clickIce == false)
            {
                _object = null;
                secret_gift_bag = "up";
                GameController.instance.speed = .1f;
            }
            else
                GameController.instance.speed = hedgehog_speed_up;
        }
        else if (_object.name.IndexOf("barrie") != -1)
        {
            if (GameController.instance.flag_clickIce == false)
            {
                _object = null;
                secret_gift_bag = "up";
                GameController.instance.speed = .1f;
                // A larger spark effect plays when flag_clickStreng is set, and the same choice is
                // made for "stone".
                if (GameController.instance.flag_clickStreng == true)
                    StartCoroutine(TimeResetEffect(Effect_tiaLua, new Vector3(0, -.9f, 0), Vector3.one * 2, .5f));
                else
                    StartCoroutine(TimeResetEffect(Effect_tiaLua, new Vector3(0, -.9f, 0), Vector3.one, .5f));
            }
            else
                GameController.instance.speed = barrie_speed_up;
        }
        else if (_object.name.IndexOf("close") != -1)
        {
            if (GameController.instance.flag_clickIce == false)
            {
                _object = null;
                secret_gift_bag = "up";
                GameController.instance.speed = .1f;
            }
            else
                GameController.instance.speed = close_speed_up;
        }
        else if (_object.name.IndexOf("Pearl") != -1)
        {
            GameController.instance.speed = pearl_speed_up;
            StartCoroutine(TimeResetEffect(Effect_lapLanh, new Vector3(.25f, -.6f, 0), Vector3.one, 1));
        }
        else if (_object.name.IndexOf("fish 1") != -1)
        {
            if (GameController.instance.flag_clickIce == false)
            {
                // An unfrozen "fish 1" stuns the hook: electric animation, flag_stunTime, and a 2
                // s delay before the light-pull animation takes over.
                _object = null;
                secret_gift_bag = "up";
                Effect_Electronic.SetActive(true);
                GameController.instance.speed = 0.06f;
                GameController.instance.skeletonanim.state.SetAnimation(0, "electric_hit", true);
                TimeDelayAnim = 2f;
                Timer.instance.flag_stunTime = true;
            }
            else
                GameController.instance.speed = fish1_speed_up;
        }
        else if (_object.name.IndexOf("fish 2") != -1)
        {
            GameController.instance.speed = fish2_speed_up;
        }
        else if (_object.name.IndexOf("fish 3") != -1)
        {
            GameController.instance.speed = fish3_speed_up;
        }
        else if (_object.name.IndexOf("cua 1") != -1)
        {
            GameController.instance.speed = cua1_speed_up;
        }
        else if (_object.name.IndexOf("cua 2") != -1)
        {
            GameController.instance.speed = cua2_speed_up;
        }
        else if (_object.name.IndexOf("cua 3") != -1)
        {
            GameController.instance.speed = cua3_speed_up;
        }
        else if (_object.name.IndexOf("stone") != -1)
        {
            // "stone" is always dropped, whatever flag_clickIce says.
            _object = null;
            GameController.instance.speed = .15f;
            secret_gift_bag = "up";
            if (GameController.instance.flag_clickStreng == true)
                StartCoroutine(TimeResetEffect(Effect_tiaLua, new Vector3(0, -.9f, 0), Vector3.one * 2, .5f));
            else
                StartCoroutine(TimeResetEffect(Effect_tiaLua, new Vector3(0, -.9f, 0), Vector3.one, .5f));
        }
        else if (_object.name.IndexOf("TNT") != -1)
        {
            if (GameController.instance.flag_clickIce == false)
            {
                _object = null;
                GameController.instance.speed = .15f;
                secret_gift_bag = "up";
            }
            else
                GameController.instance.speed = TNT_speed_up;
        }
        else if (_object.name.IndexOf("Den pin") != -1)
        {
            // "Den pin" keeps _object but still sets "up", which blocks any other catch until the
            // bag is cleared.
            GameController.instance.speed = .04f;
            secret_gift_bag = "up";
        }

        // Strength adds 0.015 after every branch, e.g. a gift at 0.02 becomes 0.035 and gets the
        // light animation.
        if (GameController.instance.flag_clickStreng)
            GameController.instance.speed += 0.015f;

        // Speed below 0.015 plays the heaviest pull and below 0.03 the heavy one; these replace
        // the current track, while the light one is queued with AddAnimation.
        if (GameController.instance.speed < 0.015f)
            GameController.instance.skeletonanim.state.SetAnimation(0, "keo_vat_rat_nang", true);

        else if (GameController.instance.speed < 0.03f)
            GameController.instance.skeletonanim.state.SetAnimation(0, "keo_vat_nang", true);

        else
        {
            // With the "fish 1" stun, speed 0.06 reaches this branch and the light animation waits
            // 2 s behind the looping electric one.
            GameController.instance.skeletonanim.state.AddAnimation(0, "keo_vat_nhe", true, TimeDelayAnim);
            TimeDelayAnim = 0f;
        }
    }
    /// <summary>
    /// Every contact raises the sound flag flag_ThuNeo, but only a hook holding nothing (_gift 0,
    /// empty bag) catches.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        SoundsController.instance.flag_ThuNeo = true;
        if (_gift == 0 && secret_gift_bag == string.Empty)
        {
            _object = collision.gameObject;
            Obj_Rigibody2D = _object.GetComponent<Rigidbody2D>();
            // _set_speed may set _object to null, so everything after tests _object before using
            // it.
            _set_speed();
            //********************************
            // Sounds.
            if (collision.name.IndexOf("stone") != -1 || (collision.name.IndexOf("hedgehog") != -1 && GameController.instance.flag_clickIce == false)
                    || (collision.name.IndexOf("barrie") != -1 && GameController.instance.flag_clickIce == false) || (collision.name.IndexOf("close") != -1 && GameController.instance.flag_clickIce == false))
                SoundsController.instance.flag_KhongKeoDuoc = true;
            else if (collision.name.IndexOf("fish 1") != -1 && GameController.instance.flag_clickIce == false)
                SoundsController.instance.flag_ElectricHit = true;
            else if (collision.name.IndexOf("500 gold") != -1)
                SoundsController.instance.flag_KeoTrung500Gold = true;
            else if (collision.name.IndexOf("al") != -1)
                SoundsController.instance.flag_KeoTrungDa = true;
            else if (collision.name.IndexOf("ruby") != -1)
                SoundsController.instance.flag_KeoTrungKimCuong = true;
            else if (collision.name.IndexOf("gold") != -1)
                SoundsController.instance.flag_KeoTrungGold = true;
            else if (collision.name.IndexOf("Pearl") != -1)
                SoundsController.instance.flag_KeoTrungPearl = true;
            else if (collision.name.IndexOf("mouse") != -1 || (collision.name.IndexOf("hedgehog") != -1 && GameController.instance.flag_clickIce == true))
                SoundsController.instance.flag_KeoTrungAnimal = true;
            else if (collision.name.IndexOf("fish 2") != -1 || collision.name.IndexOf("fish 3") != -1
                || (collision.name.IndexOf("fish 1") != -1 && GameController.instance.flag_clickIce == true))
                SoundsController.instance.flag_keoCa = true;
            else if (collision.name.IndexOf("cua") != -1 || (collision.name.IndexOf("close") != -1 && GameController.instance.flag_clickIce == true))
                SoundsController.instance.flag_keoCua = true;
            else if (collision.name.IndexOf("gift random") != -1)
                SoundsController.instance.flag_KeoTrungGiftRd = true;
            //********************************

            if (_object != null)
            {
                GameController.instance.moNeo_anim.SetBool("isKep", true);

                TrsfObj = _object.GetComponent<Transform>();

                // "barrie", "close" and "stone" keep their sorting order even when caught under
                // ice.
                if (collision.name.IndexOf("barrie") == -1 && collision.name.IndexOf("close") == -1 && collision.name.IndexOf("stone") == -1)
                {
                    // Animals are reached through the base Renderer type, other items through
                    // SpriteRenderer.
                    if (collision.name.IndexOf("cua") == -1 && collision.name.IndexOf("fish") == -1
                        && collision.name.IndexOf("mouse") == -1 && collision.name.IndexOf("hedgehog") == -1)
                        _object.GetComponent<SpriteRenderer>().sortingOrder = 0;
                    else
                        _object.GetComponent<Renderer>().sortingOrder = 0;
                }

                // Every other item needs a tag that int.Parse can read; "gift random" and "Vien
                // bom" store the tag as text instead.
                if (collision.name.IndexOf("Den pin") != -1)
                    GameController.SaveDenPin(1);
                else if (collision.name.IndexOf("gift random") == -1 && collision.name.IndexOf("Vien bom") == -1)
                    _gift = int.Parse(collision.tag);
                else
                {
                    secret_gift_bag = _object.tag;
                    flag_gift_random = true;
                    // For "Money" bags, the bag takes the text after the first ")" of a scoreGift
                    // entry containing the object name, e.g. "(gift random 1)250" gives "250"; the
                    // last match wins because the loop does not stop.
                    if (secret_gift_bag == "Money")
                        foreach (string e in GameController.instance.scoreGift)
                            if (e.IndexOf(_object.name) != -1)
                                secret_gift_bag = e.Substring(e.IndexOf(")") + 1);
                }

                // Gắn khớp - CHUỘT
                if (_object.name.IndexOf("Pearl") != -1)
                {
                    _object.GetComponent<FixedJoint2D>().connectedBody = GameController.instance.mo_neo.GetComponent<Rigidbody2D>();
                    FixedJoint2D_Object = _object.GetComponent<FixedJoint2D>();
                }
                else
                {
                    // The caught item's own collider is switched off so it stops triggering
                    // collisions while attached.
                    Obj_Collider2D = _object.GetComponent<PolygonCollider2D>();
                    Obj_Collider2D.enabled = false;

                    _object.AddComponent<FixedJoint2D>();
                    FixedJoint2D_Object = _object.GetComponent<FixedJoint2D>();
                    FixedJoint2D_Object.autoConfigureConnectedAnchor = false;
                    FixedJoint2D_Object.connectedAnchor = Vector2.zero;
                    FixedJoint2D_Object.connectedBody = GameController.instance.mo_neo.GetComponent<Rigidbody2D>();
                }
                // Overrides the zero anchor set above with a per-item offset.
                FixConnectedAnchor(_object);

                name_of_exploited_mineral = _object.name;

                // Started only for a kept catch; the hook's collider is turned off below in both
                // cases.
                StartCoroutine(GrabAndPull());
            }
            GameController.instance.moneoPolygonCollider2D.enabled = false;
        }
    }
    /// <summary>
    /// Drives the grab sequence through the time field, which FixedUpdate advances.
    /// </summary>
    IEnumerator GrabAndPull()
    {
        time = 0;
        rotationZ = GameController.instance._goc.z;

        // The joint is removed at time 0.4 for listed items, after which Update positions them by
        // hand.
        yield return new WaitUntil(() => time >= .4f);
        if (_object.name.IndexOf("gold") != -1 || _object.name.IndexOf("al") != -1 || _object.name.IndexOf("ruby") != -1 ||
                    _object.name.IndexOf("Pearl") != -1 || _object.name.IndexOf("gift random") != -1 || _object.name.IndexOf("barrie") != -1 ||
                    _object.name.IndexOf("hedgehog") != -1 || _object.name.IndexOf("TNT") != -1 || _object.name.IndexOf("Den pin") != -1)
            Destroy(FixedJoint2D_Object);
        // FixedUpdate adds past 1 before it stops, so this wait always ends once the rotation run
        // has begun.
        yield return new WaitUntil(() => time >= 1f);
        time = -1;
        flag_move = true;
        // Pull-back begins only after rotation; time is reset to -1 so FixedUpdate stops.
        GameController.instance.vector_Moneo = -1;
    }
    /// <summary>
    /// Shows Obj at a local position and scale for `during` seconds, then hides it; overlapping
    /// calls on the same object end it at the first timeout.
    /// </summary>
    IEnumerator TimeResetEffect(GameObject Obj, Vector3 pos, Vector3 scale, float during)
    {
        Obj.SetActive(true);
        Obj.GetComponent<Transform>().localPosition = pos;
        Obj.GetComponent<Transform>().localScale = scale;
        yield return new WaitForSeconds(during);
        Obj.SetActive(false);
    }
    /// <summary>
    /// Shared by all running Alpha coroutines.
    /// </summary>
    byte alphaByte;
    /// <summary>
    /// Fades img from `from` to `to` over `time` seconds in at most 100 waits of time/100. For
    /// 255→0 over 0.7 s, halfway gives about 127. If parsing into a byte fails, alphaByte becomes 0.
    /// </summary>
    IEnumerator Alpha(Image img, int from, int to, float time)
    {
        float timeStart = Time.time;
        float value = 0;
        for (int i = 0; i < 100; i++)
        {
            if (Time.time - timeStart < time)
            {
                yield return new WaitForSeconds(time / 100f);
                // Lerp clamps t, so a wait that overruns `time` still ends at `to`.
                value = (int)Mathf.Lerp(from, to, (Time.time - timeStart) / time);
                byte.TryParse(value.ToString(), out alphaByte);
            }
            // Once `time` has passed, the remaining iterations skip the wait and finish in the
            // same frame, reapplying the last alpha.
            img.color = new Color32(255, 255, 255, alphaByte);
        }
    }

    /// <summary>
    /// Returns an offset of height valueY along the rope angle: (-tan(angle)·valueY, valueY, 0). At
    /// 30° with valueY -0.1, x is about 0.058; at 0° the offset is straight down; near ±90° x grows
    /// very large.
    /// </summary>
    Vector3 DeltaXYZ(float valueY)
    {
        float valueX = 0, valueZ = 0, corner = TrsfMoNeo.rotation.eulerAngles.z;
        // Maps Unity's 0–360 angle to -180–180, e.g. 330 becomes -30.
        corner = (corner > 180) ? (corner - 360) : corner;

        valueZ = valueY;
        valueX = -Mathf.Tan((Mathf.PI * corner) / 180) * valueZ;
        return new Vector3(valueX, valueZ, 0);
    }
    /// <summary>
    /// Places the held item at the hook point _moNeo plus an offset per kind; "ruby" uses a fixed
    /// upward 0.05 that ignores the angle, and unmatched names are left alone.
    /// </summary>
    void FixAnchor(GameObject Obj)
    {
        if (Obj.name.IndexOf("barrie") != -1)   // gắn anchor agri
            TrsfObj.position = GameController.instance._moNeo + DeltaXYZ(-.07f);
        else if (Obj.name.IndexOf("gold") != -1)  // gắn anchor Gold
            TrsfObj.position = GameController.instance._moNeo;
        else if (Obj.name.IndexOf("al") != -1)  // gắn anchor al
            TrsfObj.position = GameController.instance._moNeo + DeltaXYZ(-.03f);
        else if (Obj.name.IndexOf("gift random") != -1)  // gắn anchor gift random
            TrsfObj.position = GameController.instance._moNeo;
        else if (Obj.name.IndexOf("hedgehog") != -1)
            TrsfObj.position = GameController.instance._moNeo + DeltaXYZ(-.8f);
        else if (Obj.name.IndexOf("Pearl") != -1)
            TrsfObj.position = GameController.instance._moNeo + DeltaXYZ(-.1f);
        else if (Obj.name.IndexOf("ruby") != -1)
            TrsfObj.position = GameController.instance._moNeo + new Vector3(0, .05f);
        else if (Obj.name.IndexOf("TNT") != -1)
            TrsfObj.position = GameController.instance._moNeo + DeltaXYZ(-.4f);
        else if (Obj.name.IndexOf("Den pin") != -1)
            TrsfObj.position = GameController.instance._moNeo + DeltaXYZ(-0.08f);
        else // gắn anchor mouse
            return;
    }
    /// <summary>
    /// Sets the joint's connectedAnchor, which lies in the hook body's local space, so the item
    /// hangs that far below it; the object must already have a FixedJoint2D.
    /// </summary>
    void FixConnectedAnchor(GameObject Obj)
    {
        if (Obj.name.IndexOf("barrie") != -1)   // gắn connectedAnchor agri
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .5f;
        else if (Obj.name.IndexOf("30 gold") != -1)  // gắn connectedAnchor gold
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .3f;
        else if (Obj.name.IndexOf("_50 gold") != -1)  // gắn connectedAnchor gold
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .3f;
        else if (Obj.name.IndexOf("100 gold") != -1)  // gắn connectedAnchor gold
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .25f;
        else if (Obj.name.IndexOf("150 gold") != -1)  // gắn connectedAnchor gold
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .2f;
        else if (Obj.name.IndexOf("300 gold") != -1)  // gắn connectedAnchor gold
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .15f;
        else if (Obj.name.IndexOf("500 gold") != -1)  // gắn connectedAnchor gold
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .15f;
        else if (Obj.name.IndexOf("al 1") != -1)  // gắn connectedAnchor al
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .25f;
        else if (Obj.name.IndexOf("al 2") != -1)  // gắn connectedAnchor al
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .25f;
        else if (Obj.name.IndexOf("al 3") != -1)  // gắn connectedAnchor al
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .25f;
        else if (Obj.name.IndexOf("gift random") != -1)  // gắn connectedAnchor gift random
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .1f;
        else if (Obj.name.IndexOf("close") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = new Vector2(-.35f, -3.4f);
        else if (Obj.name.IndexOf("Pearl") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .9f;
        else if (Obj.name.IndexOf("fish 1") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 3.9f;
        else if (Obj.name.IndexOf("fish 2") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 2.9f;
        else if (Obj.name.IndexOf("fish 3") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 2.6f;
        else if (Obj.name.IndexOf("cua 1") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .65f;
        else if (Obj.name.IndexOf("cua 2") != -1 || Obj.name.IndexOf("cua 3") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .65f;
        else if (Obj.name.IndexOf("mouse 1") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 1.6f;
        else if (Obj.name.IndexOf("mouse 2") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 1.8f;
        else if (Obj.name.IndexOf("mouse 3") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * .65f;
        else if (Obj.name.IndexOf("hedgehog") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 3;
        else if (Obj.name.IndexOf("TNT") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 1.9f;
        else if (Obj.name.IndexOf("Den pin") != -1)
            Obj.GetComponent<FixedJoint2D>().connectedAnchor = -Vector2.up * 0.55f;
        else
            return;
    }
}

/*
 * Holds a fixed set of per-item float rates behind a static instance reference, so other scripts
 * can read them through SetSpeed.instance instead of hard-coding the numbers; nothing in this
 * class reads or changes them.
 */
using UnityEngine;

public class SetSpeed : MonoBehaviour
{
    public static SetSpeed instance;
    /// <summary>
    /// HideInInspector hides these fields from the Inspector but leaves them serialized, so a value
    /// already saved in a scene or prefab can override the initializer written here.
    /// </summary>
    [HideInInspector]
    public float _500_speed_up = 0.01f;
    [HideInInspector]
    public float _300_speed_up = 0.0175f;
    [HideInInspector]
    public float _150_speed_up = 0.0275f;
    [HideInInspector]
    public float _100_speed_up = 0.0325f;
    [HideInInspector]
    public float _50_speed_up = 0.045f;
    [HideInInspector]
    public float _30_speed_up = 0.06f;
    [HideInInspector]
    public float ruby1_speed_up = 0.045f;
    [HideInInspector]
    public float ruby2_speed_up = 0.06f;
    [HideInInspector]
    public float ruby3_speed_up = 0.025f;
    [HideInInspector]
    public float al1_speed_up = 0.0175f;
    [HideInInspector]
    public float al2_speed_up = 0.0125f;
    [HideInInspector]
    public float al3_speed_up = 0.0075f;
    [HideInInspector]
    public float TNT_speed_up = 0.03f;
    [HideInInspector]
    public float pearl_speed_up = 0.045f;
    [HideInInspector]
    public float close_speed_up = 0.035f;
    [HideInInspector]
    public float mouse1_speed_up = 0.035f;
    [HideInInspector]
    public float mouse2_speed_up = 0.025f;
    [HideInInspector]
    public float mouse3_speed_up = 0.02f;
    [HideInInspector]
    public float hedgehog_speed_up = 0.025f;
    [HideInInspector]
    public float barrie_speed_up = 0.02f;
    [HideInInspector]
    public float cua1_speed_up = 0.035f;
    [HideInInspector]
    public float cua2_speed_up = 0.015f;
    [HideInInspector]
    public float cua3_speed_up = 0.03f;
    [HideInInspector]
    public float fish1_speed_up = 0.0225f;
    [HideInInspector]
    public float fish2_speed_up = 0.02f;
    [HideInInspector]
    public float fish3_speed_up = 0.025f;
    [HideInInspector]
    public float Light_speed_up = 0.03f;
    /// <summary>
    /// Assigned in Awake so the reference is ready before any Start reads it; a second SetSpeed in
    /// the scene replaces it.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }
}

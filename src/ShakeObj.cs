/*
 * Jitters this object's local position around its starting spot while shouldShake is on, then
 * restores the position and the duration. During a shake it also watches a flag on
 * SpineEvents.instance. When the flag is set, it clears it, gives eight rigidbodies gravity and a
 * random upward push, and sets HopQua's sorting order to 1.
 */
using UnityEngine;

public class ShakeObj : MonoBehaviour
{
    public static ShakeObj instance;
    public Transform ObjTransform;
    public bool shouldShake;
    public float power = 0.2f;
    public float dur = 1f;
    public float slowDownAmount = 1f;

    [SerializeField]
    Rigidbody2D iceRg2D;
    [SerializeField]
    Rigidbody2D strengthRg2D;
    [SerializeField]
    Rigidbody2D clockRg2D;
    [SerializeField]
    Rigidbody2D dynamiteRg2D;
    [SerializeField]
    Rigidbody2D spinRg2D;
    [SerializeField]
    Rigidbody2D freeRg2D;
    [SerializeField]
    Rigidbody2D buyRg2D;
    [SerializeField]
    Rigidbody2D arowRg2D;

    [SerializeField]
    GameObject HopQua;

    Vector3 startPos;
    float initalDur;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Replaces any Inspector value with this object's own transform and records the rest
        // position and duration for every later shake to restore.
        ObjTransform = gameObject.transform;
        startPos = ObjTransform.localPosition;
        initalDur = dur;
    }

    void Update()
    {        
        if (shouldShake)
        {
            if (dur > 0)
            {
                // Moves the object at most power units (0.2 by default) from startPos in any
                // direction, z included.
                ObjTransform.localPosition = startPos + Random.insideUnitSphere * power;
                // With dur 1 and slowDownAmount 1 the shake lasts about one second; a
                // slowDownAmount of 2 halves that.
                dur -= Time.deltaTime * slowDownAmount;
            }
            else
            {
                shouldShake = false;
                dur = initalDur;
                ObjTransform.localPosition = startPos;
            }

            // Checked only while shouldShake is true, so a flag raised between shakes waits for
            // the next one; clearing it first gives one burst per flag.
            if (SpineEvents.instance.flag_veryBucBoi)
            {
                SpineEvents.instance.flag_veryBucBoi = false;
                iceRg2D.gravityScale = 1;
                strengthRg2D.gravityScale = 1;
                clockRg2D.gravityScale = 1;
                dynamiteRg2D.gravityScale = 1;
                spinRg2D.gravityScale = 1;
                freeRg2D.gravityScale = 1;
                buyRg2D.gravityScale = 1;
                arowRg2D.gravityScale = 1;
                HopQua.GetComponent<Renderer>().sortingOrder = 1;
                // x comes from -1 to 1 and y from 0 to 1, so each push of up to 300 per axis never
                // points downward.
                iceRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
                strengthRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
                clockRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
                dynamiteRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
                spinRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
                freeRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
                buyRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
                arowRg2D.AddForce(new Vector2(Random.Range(-1f, 1f), Random.Range(0f, 1f)) * 300);
            }
        }
    }
}

/*
 * Turns an object into an explosive that reacts to colliders tagged TNT or "mo neo". Its sprite is
 * hidden, and its polygon collider is swapped for a circle collider that FixedUpdate grows by 0.1
 * per step up to MaxRadius. Other colliders entering that circle are destroyed, logged in
 * GameManager's destroy string and removed from GameController's object list. A second later the
 * TNT removes itself the same way and updates the counters. While GameController's ice flag is
 * set, nothing explodes, and the Icing overlay's sound follows the global mute setting.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TNT : MonoBehaviour
{
    /// <summary>
    /// Each TNT overwrites this on Awake, so with several in a scene only the last one to wake is
    /// reachable through it.
    /// </summary>
    public static TNT instance;
    [SerializeField] GameObject Effect_No;
    [SerializeField] GameObject Effect_Ice;
    [SerializeField] GameObject Icing;
    GameObject _TNT;
    bool flag_TNT = false;
    bool flag_TNT_first = false;

    public float MaxRadius;

    CircleCollider2D firstTNTCollider;
    CircleCollider2D TNTCollider;

    /// <summary>
    /// Stays true until this object is set off. While true, colliders touching it are not destroyed
    /// by it.
    /// </summary>
    public bool flag_dontDestroy_byTNT = true;

    AudioSource SoundIce;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SoundIce = Effect_Ice.GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {

        if(flag_TNT==true)
        {
            // Grows by a fixed 0.1 per physics step, so going from radius 0.5 to a MaxRadius of 2
            // takes about 15 steps.
            TNTCollider.radius+=0.1f;
            
            if(TNTCollider.radius>=MaxRadius)
            {
                flag_TNT =false;
                // Disabling the circle stops new victims during the one-second wait before
                // removal.
                TNTCollider.enabled = false;
                StartCoroutine(_destroyTNT());

            }
        }
        
    }
    void Update()
    {
        // In ice mode, shows the overlay and copies the global mute state onto the ice sound every
        // frame.
        if(GameController.instance.flag_clickIce == true)
        {
            if(Icing.activeInHierarchy == false)
            {
                Effect_Ice.SetActive(true);
                Icing.SetActive(true);
            }
            if(SoundsController.instance.isMute == true)
            {
                if(SoundIce.mute == false)
                {
                    SoundIce.mute = true;
                }
            }
            else if(SoundsController.instance.isMute == false)
            {
                if(SoundIce.mute == true)
                {
                    SoundIce.mute = false;
                }
            }
        }
        else
        {
            if(Icing.activeInHierarchy == true)
            {
                Effect_Ice.SetActive(false);
            Icing.SetActive(false);
            }
            
        }
    }
    IEnumerator _destroyTNT()
    {
        yield return new WaitForSeconds(1);
        // Appends this object's name with a ";" separator, the same format used for its victims.
        GameManager.Set_Destroy_Str(GameManager.Get_Destroy_Str() + gameObject.name + ";");
        GameController.instance.objectLists.Remove(this.gameObject);
        Destroy(this.gameObject);
        GameController.instance._TNT_count++;
        GameController.instance.mineral_count--;
        MoNeoCollision.flag_destroy = false;
        flag_dontDestroy_byTNT =true;

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(GameController.instance.flag_clickIce==false)
        {
            if(collision.tag=="TNT" || collision.tag=="mo neo")
            {
                flag_TNT = true;
                Effect_No.SetActive(true);
                 SoundsController.instance.flag_TNT = true;
                _TNT = this.gameObject;
                // The circle collider becomes the blast area that FixedUpdate grows.
                _TNT.GetComponent<CircleCollider2D>().enabled = true;
                _TNT.GetComponent<PolygonCollider2D>().enabled = false; 
                 _TNT.GetComponent<SpriteRenderer>().sprite=null;       
                TNTCollider =_TNT.GetComponent<CircleCollider2D>();
                flag_dontDestroy_byTNT =false;
            }
            else
            {
                // Other colliders are destroyed only after this object has been set off, so the
                // growing circle's trigger entries do the clearing.
                if(flag_dontDestroy_byTNT==false)
                {
                    if(flag_TNT==true || flag_TNT_first==true)
                    {
                        GameManager.Set_Destroy_Str(GameManager.Get_Destroy_Str() + collision.name + ";");
                        GameController.instance.objectLists.Remove(collision.gameObject);
                        Destroy(collision.gameObject);
                        GameController.instance.mineral_count--;
                    }
                }
            }
        }
        else
        {
            // In ice mode only "mo neo" contact does anything, and that is raising the overlay's
            // sorting order.
            if(collision.tag=="mo neo")
            {
                Icing.GetComponent<SpriteRenderer>().sortingOrder = 2;
            }
        }
    }
}

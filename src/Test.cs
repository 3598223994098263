using UnityEngine;
using Spine.Unity;
/// <summary>
/// Pressing Q clears the "Ngoc trai3" attachment on this Spine skeleton.
/// </summary>
public class Test : MonoBehaviour
{
    public GameObject a;
    SkeletonAnimation anim;
    void Awake()
    {
        anim= GetComponent<SkeletonAnimation>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Log(1123);
            anim.skeleton.SetAttachment("Ngoc trai3",null);
        }
    }
    public void _click()
    {
        
    } 
}

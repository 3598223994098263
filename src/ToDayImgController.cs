using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the image's alpha pulse between about 130 and 255.
/// </summary>
public class ToDayImgController : MonoBehaviour
{
    bool flag_up;
    byte temp;
    Image mImg;
    int x = 255;
    void Start()
    {
        mImg = gameObject.GetComponent<Image>();
        mImg.SetNativeSize();
    }

    void FixedUpdate()
    {
        if(flag_up)
        {
            // Steps of 3 run one past the bounds (258 or 129); at 258 the byte parse fails, so
            // temp becomes 0 and that frame is fully transparent.
            x+=3;
        }
        else
        {
            x-=3;
        }
        byte.TryParse(x.ToString(), out temp);
        mImg.color = new Color32(255, 255, 255, temp);
        if(x>=255)
        {
            flag_up = false;
        }
        if(x<=130)
        {
            flag_up = true;
        }
    }
}

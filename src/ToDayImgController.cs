using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the image's alpha pulse between about 130 and 255.
/// </summary>
public class ToDayImgController : MonoBehaviour
{
    bool flag_up;
    byte alphaByte;
    Image mImg;
    int alpha = 255;
    void Start()
    {
        mImg = gameObject.GetComponent<Image>();
        mImg.SetNativeSize();
    }

    void FixedUpdate()
    {
        if(flag_up)
        {
            // Steps of 3 go from 255 down to 129, one step past the lower bound, and back up to 255.
            alpha+=3;
        }
        else
        {
            alpha-=3;
        }
        byte.TryParse(alpha.ToString(), out alphaByte);
        mImg.color = new Color32(255, 255, 255, alphaByte);
        if(alpha>=255)
        {
            flag_up = false;
        }
        if(alpha<=130)
        {
            flag_up = true;
        }
    }
}

/*
 * On wake, fits an optional background camera to the design aspect ratio with a pixel rect that
 * covers the whole screen.
 */
using UnityEngine;

public class TPBackgroundManager : MonoBehaviour 
{
    public Camera m_bgCamera;

    void Awake () 
	{
        if (m_bgCamera)
        {
            AdaptationCamera();
        }
	}

    //摄像机参数适配
    void AdaptationCamera()
    {
        float ratio = TPCommonManager.s_MyStandardWidth / TPCommonManager.s_MyStandardHeight;

        float w = 0;
        float h = 0;

        // Narrow screens keep full height and spill past the right edge; wide ones keep full width
        // and spill past the top.
        if ((float)Screen.width / Screen.height < ratio)
        {
            //宽高比小于适配值
            h = Screen.height;
            w = Screen.height * ratio;
        }
        else
        {
            w = Screen.width;
            h = Screen.width / ratio;
        }

        m_bgCamera.aspect = ratio;
        m_bgCamera.pixelRect = new Rect(0, 0, w, h);
    }
}

/*
 * On wake, reads the screen size once and enlarges the attached camera's orthographic size on
 * screens narrower than the design aspect ratio.
 */
using UnityEngine;

public class TPCameraManager : MonoBehaviour 
{
    private Camera m_camera;

    void Awake()
    {
        m_camera = this.gameObject.GetComponent<Camera>();

        m_device_width = Screen.width;
       m_device_height = Screen.height;
        SetCameraSize();
    }

    private float m_standard_width = TPCommonManager.s_MyStandardWidth;
    private float m_standard_height = TPCommonManager.s_MyStandardHeight;
    private float m_device_width;
    private float m_device_height;

    private void SetCameraSize()//适配时获得竖屏情况下的摄像机尺寸  
    {

        float ratio = m_standard_width / m_standard_height;//获得宽高比  
        float ratio2 = m_device_width / m_device_height;//获得手机宽高比  
        // Wider or equal screens keep the scene's size; e.g. a design ratio of 0.5625 on a 0.5
        // screen sets 1.125.
        if (ratio2 < ratio)
        {
            this.camera.orthographicSize =  ratio / ratio2;

        }

    }

}

/*
 * Scrolls this background up each frame by its own speed times frame time, but only while the
 * fight camera's scroll speed is non-zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TPMoveBG : MonoBehaviour 
{
    private Transform m_tf;
    private TPMoveCamera m_cam;
    public float m_cameraSpeed = 1f;//背景速度

    void Awake () 
	{
        m_tf = this.transform;//获取位移
        // Needs TPCommonManager.m_FightCamera set, carrying a TPMoveCamera, before this wakes.
        m_cam = TPCommonManager.m_FightCamera.GetComponent<TPMoveCamera>();//获取相机
	}
    IEnumerator Start()
    {
            while (true)//相机在移动时背景随之移动
            {
                if (m_cam.m_cameraSpeed != 0f)
                {
                    m_tf.localPosition += new Vector3(0, m_cameraSpeed * Time.deltaTime, 0);
                }
            yield return 0;
            }      
    }
}

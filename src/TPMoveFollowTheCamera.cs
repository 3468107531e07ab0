/*
 * While m_isFollowCamera is set, moves the object up each frame by the fight camera's speed
 * multiplied by the frame time and the background scale.
 */
using UnityEngine;

public class TPMoveFollowTheCamera : MonoBehaviour
{	
	[HideInInspector]
	public bool m_isFollowCamera;

	private TPMoveCamera m_camera;
	private Transform m_tf;

	void Start()
	{
		m_tf = transform;
		
		m_camera = TPCommonManager.m_FightCamera.GetComponent<TPMoveCamera>();
	}

	void Update()
	{
		if(!m_isFollowCamera)
			return;
		
		m_tf.localPosition += new Vector3(0,m_camera.m_cameraSpeed * Time.deltaTime * TPCommonManager.s_bgScale,0);

	}
}

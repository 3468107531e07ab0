/*
 * Makes the transform wander between random points around the fight camera, offset by
 * m_skewingToCamera, while also rising at the camera's current speed. Init records the z depth.
 * The first Execute caches the camera, the TPPlane move speed when m_speed is zero, and the start
 * time. Each run re-reads the camera speed, then either moves towards the current point or marks
 * it reached. The node succeeds once m_lastTime seconds have passed.
 */
using UnityEngine;
public class TPWanderBehaviour:TPBehaviourTreeNode {

	public Transform m_transform;
	public float m_width;
	public float m_height;
	public float m_lastTime = 0;
	public float m_speed = 0;
	public Vector3 m_skewingToCamera;

	private Transform m_camera;
	private float m_now;
	private Vector3 m_arrivce;
	private Vector3 m_dir;
	private float m_tempTime;
	private float m_currentTime;
	private float m_CameraSpeed;
	private bool m_isArrive = true;
	private bool m_flag;
	private float z;

	private TPMoveCamera tempCamera;
	public override void Init ()
	{
		base.Init ();
		m_flag = false;
		// Every chosen point keeps this starting z, so the wandering stays in one depth plane.
		z = m_transform.position.z;

	}
	
	protected virtual void ExecuteForOneTime()
	{
		m_camera = TPCommonManager.m_FightCamera.transform;

		tempCamera = TPCommonManager.m_FightCamera.GetComponent<TPMoveCamera>();
		if(tempCamera != null)
		{
			m_CameraSpeed = tempCamera.m_cameraSpeed;
		}

		// Only a zero m_speed is replaced; if there is no TPPlane it stays zero.
		if(m_speed == 0 && m_transform.GetComponent<TPPlane>() != null)
		{
			m_speed = m_transform.GetComponent<TPPlane>().m_speedOfMove;
		}

		if(m_lastTime != 0)
		{
			// With m_lastTime zero, m_now stays 0, so the check in Execute passes as soon as
			// Time.time is above 0.
			m_now = Time.time;
		}
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		if(m_flag == false)
		{
			ExecuteForOneTime();
			m_flag = true;
		}

		if(tempCamera != null)
		{
			// Re-read every run, so camera speed changes made by other nodes take effect at once.
			m_CameraSpeed = tempCamera.m_cameraSpeed;
		}

		OnMove ();
		if(Time.time - m_now > m_lastTime)
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		else
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.RUNNING;
		}
	}

	private void OnMove()
	{
		if(m_isArrive)
		{
			// The point is placed around where the camera is at the moment of picking; later
			// camera movement does not shift it.
			m_arrivce = OnRandomVec (m_camera.position + m_skewingToCamera);
			m_dir = OnCalcDir (m_arrivce);
			m_tempTime = OnCalcTime (m_arrivce);
			m_isArrive = false;
			m_currentTime = Time.time;
		}
		// The run on which time runs out does not move; the next run picks a new point. Example: 6
		// units at speed 3 gives 2 s of travel.
		if(Time.time - m_currentTime > m_tempTime)
		{
			m_isArrive = true;
		}
		else
		{
			// Two moves per frame: one along m_dir in world space, and one upward by the scaled
			// camera speed in local space.
			m_transform.position += m_dir * m_speed * Time.deltaTime;
			m_transform.localPosition += new Vector3 (0,m_CameraSpeed * Time.deltaTime * TPCommonManager.s_bgScale,0);
		}
	}

	private Vector3 OnRandomVec(Vector3 pos)
	{
		float x = Random.Range (pos.x - m_width, pos.x + m_width);
		float y = Random.Range (pos.y - m_height, pos.y + m_height);
		return new Vector3 (x, y, z);
	}

	private Vector3 OnCalcDir(Vector3 arrive)
	{
		Vector3 dir = (arrive - m_transform.position).normalized;
		// Dropping z keeps the movement flat.
		dir.z = 0;
		return dir;
	}

	private float OnCalcTime(Vector3 arrive)
	{
		// Distance ignores z, to match the flattened direction.
		return Vector2.Distance (m_transform.position, arrive) / m_speed;
	}
}

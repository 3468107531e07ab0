using UnityEngine;

/// <summary>
/// Holds an enemy in place on screen by moving it up at the camera speed read in Init, with
/// optional wandering around an anchor. It sets m_static so the base class never moves it along its
/// heading, and it aims the steered heading straight down. In wander mode it picks random points
/// within m_offsiteWidth by m_offsiteHeight of the anchor and drifts to each one at m_offsiteSpeed,
/// while the anchor rises with the camera.
/// </summary>
public class TPStayBehaviour :TPMotionBehaviour{
	private float m_CameraSpeed;

	public bool m_isWander;
	public float m_offsiteWidth;
	public float m_offsiteHeight;
	public float m_offsiteSpeed;

	private Vector3 m_dir;
	private Vector3 m_anchorPos;
	private Vector3 m_arrive;

	private float m_tempTime;
	private float m_currentTime;
	private bool m_isArrive = true;
	public override void Init ()
	{
		base.Init ();

		// The camera speed is copied once, so later speed changes are not followed, unlike
		// TPWanderBehaviour.
		TPMoveCamera temp = TPCommonManager.m_FightCamera.GetComponent<TPMoveCamera>();
		if(temp != null)
		{
			m_CameraSpeed = temp.m_cameraSpeed;
		}
		// Set after the base Init, so it overrides any value from the inspector.
		m_static = true;
		m_targetDirection = new Vector3(0.0f,-1.0f,0.0f);
	}

	protected override void CaculateTargetDirection ()
	{

	}

	protected override void ExecuteForOneTime ()
	{
		base.ExecuteForOneTime ();
		// The anchor is the local position on the first run after Init.
		m_anchorPos = m_transform.localPosition;
	}

	protected override void ExecuteForSubClass ()
	{
		if(m_isWander)
		{
			OnMove();
			m_transform.localPosition += m_dir * m_offsiteSpeed * Time.deltaTime;
			Vector3 temp = m_CameraSpeed * TPCommonManager.s_bgScale * Vector3.up * Time.deltaTime;
			m_transform.localPosition += temp;
			// The anchor takes the same camera step, so the wander area scrolls with the screen.
			m_anchorPos += temp;
		}
		else
		{
			m_transform.localPosition += m_CameraSpeed * TPCommonManager.s_bgScale * Vector3.up * Time.deltaTime;
		}
	}

	private void OnMove()
	{
		if(m_isArrive)
		{
			m_arrive = OnRandomVec (m_anchorPos);
			// Direction and travel time are measured from the current position, not from the
			// anchor.
			m_dir = OnCalcDir(m_transform.localPosition,m_arrive);
			m_tempTime = OnCalcTime(m_transform.localPosition,m_arrive);
			m_isArrive = false;
			m_currentTime = Time.time;
		}

		// Travel time is distance over speed: 3 units at 2 per second gives 1.5 s. The 0.01 s
		// margin picks the next point slightly early.
		if(Time.time - m_currentTime > m_tempTime - 0.01f)
		{
			m_isArrive = true;
		}
	}

	private float OnCalcTime(Vector3 m_initPos, Vector3 m_targetPos)
	{
		return Vector3.Distance (m_initPos, m_targetPos) / m_offsiteSpeed;
	}

	private Vector3 OnCalcDir(Vector3 m_initPos, Vector3 m_targetPos)
	{	
		return (m_targetPos - m_initPos).normalized;
	}

	private Vector3 OnRandomVec(Vector3 m_anchorPos)
	{
		float x = Random.Range(m_anchorPos.x - m_offsiteWidth, m_anchorPos.x + m_offsiteWidth);
		float y = Random.Range(m_anchorPos.y - m_offsiteHeight, m_anchorPos.y + m_offsiteHeight);
		return new Vector3 (x, y, m_anchorPos.z);
	}
}

/*
 * Base node for smoothly steered enemy movement. Init reads the move and turn speeds from the
 * plane's TPEnemyPlane and finds the Player-tagged object. Each run moves along the plane's
 * current heading, lets a subclass choose a target heading, then eases the shared m_curDirection
 * towards it and rotates the transform to match. With a nonzero m_lastTime the node succeeds once
 * that many seconds have passed; otherwise it keeps running.
 */
using UnityEngine;

public class TPMotionBehaviour : TPBehaviourTreeNode
{
	public Transform m_transform;
	public bool m_static;
	/// <summary>
	/// Zero means no time limit.
	/// </summary>
	public float m_lastTime = 0;

	protected float m_speed;
	protected float m_rotate;
	protected Transform m_target;
	protected TPEnemyPlane m_tempTPenemyPlane;

	private float m_now;
	private bool m_flag;
	protected Vector3 m_targetDirection;
	protected float m_speedForRotation = 180f;

	public override void Init ()
	{
		// The transform must carry a TPEnemyPlane; its m_curDirection is the heading that all
		// steering reads and writes.
		m_tempTPenemyPlane = m_transform.GetComponent<TPEnemyPlane>();
		m_speed = m_tempTPenemyPlane.m_speedOfMove;
		m_rotate = m_tempTPenemyPlane.m_speedOfRotate;
		if(GameObject.FindGameObjectWithTag("Player") != null)
		{
			m_target = GameObject.FindGameObjectWithTag("Player").transform;
		}
		m_flag = false;
	}
	
	protected virtual void ExecuteForOneTime()
	{
		// The clock only starts when a limit is set.
		if(m_lastTime != 0)
		{
			m_now = Time.time;
		}
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		// m_flag makes the one-time hook run only on the first Execute after Init.
		if(m_flag == false)
		{
			ExecuteForOneTime();
			m_flag = true;
		}
		OnMotion (m_transform, m_target);
		ExecuteForSubClass ();
		// Example: with m_lastTime 3 and a start at 10 s, the first run after 13 s succeeds, and
		// that run still moves the plane.
		if(m_lastTime != 0 && (Time.time - m_now) > m_lastTime)
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.RUNNING;
	}

	protected virtual void ExecuteForSubClass()
	{
	
	}

	protected virtual void CaculateTargetDirection()
	{
		m_targetDirection = m_tempTPenemyPlane.m_curDirection;
	}

	protected virtual void OnMotion(Transform m_initTransform,Transform m_target)
	{
		if(!m_static)
		{
			// The move uses last frame's heading, because turning comes after it; m_static skips
			// the move but still turns.
			m_transform.position = m_transform.position + m_speed * TPCommonManager.s_bgScale * Time.deltaTime * m_tempTPenemyPlane.m_curDirection;
		}
		CaculateTargetDirection ();
		Vector3 perDirec = m_tempTPenemyPlane.m_curDirection;
		// Lerp closes deltaTime × turn speed of the gap on each run; 0.02 s at a turn speed of 5
		// moves the heading 10% of the way.
		m_tempTPenemyPlane.m_curDirection = Vector2.Lerp (m_tempTPenemyPlane.m_curDirection, m_targetDirection, Time.deltaTime * m_rotate);
		float angle = Vector2.Angle (perDirec, m_tempTPenemyPlane.m_curDirection);
		// Vector2.Angle has no sign, so the z of the cross product chooses the rotation direction.
		if(Vector3.Cross(perDirec,m_tempTPenemyPlane.m_curDirection).z < 0)
		{
			m_transform.Rotate(Vector3.back,angle);
		}
		else
		{
			m_transform.Rotate(Vector3.forward, angle);
		}
	}
}

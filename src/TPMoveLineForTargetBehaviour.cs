/*
 * Moves the transform in a straight line at constant speed towards the fixed point m_target and
 * succeeds once close enough. The direction is taken once, on the first run after Init, and is
 * never re-aimed. No turning is applied.
 */
using UnityEngine;

public class TPMoveLineForTargetBehaviour : TPBehaviourTreeNode {

	public Transform m_transform;
	public float m_speed;
	public Vector3 m_target;
	protected TPEnemyPlane m_tempTPenemyPlane;
	protected Vector3 m_dir;
	private bool m_flag;

	public override void Init ()
	{
		base.Init();
		m_tempTPenemyPlane = m_transform.GetComponent<TPEnemyPlane>();
		// A zero speed falls back to the plane's own move speed, so in that case the transform
		// must carry a TPEnemyPlane.
		if(m_speed == 0)
		{
			m_speed = m_tempTPenemyPlane.m_speedOfMove;
		}
		m_flag = false;
	}

	private void ExecuteForOneTime()
	{
		// Uses full 3D positions, so any difference in z is part of the direction.
		m_dir = (m_target - m_transform.position).normalized;
	}
	
	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		if(!m_flag)
		{
			ExecuteForOneTime();
			m_flag = true;
		}

		// Stops within 5 units of the target, or within one step of it when a step is longer.
		if(Vector3.Distance(m_transform.position, m_target) < Mathf.Max(5, m_speed * Time.deltaTime))
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		m_transform.position += m_dir * m_speed * Time.deltaTime;
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.RUNNING;
	}
}

/*
 * Base node for movement without steering. Init sets the speed and the Player-tagged target. The
 * first Execute runs the one-time hook. Each run checks the optional time limit before calling the
 * per-run hook, so the run that succeeds does not move.
 */
using UnityEngine;
public class TPNoSmoothMotionBehaviour:TPBehaviourTreeNode {

	public Transform m_transform;
	public float m_speed;
	public float m_lastTime = 0;

	protected Transform m_target;
	protected TPEnemyPlane m_tempTPenemyPlane;
	
	protected float m_now;
	private bool m_flag;
	public override void Init ()
	{
		// With no transform, Init returns early and leaves the speed, target and m_flag as they
		// were.
		if(m_transform == null)
		{
			return;
		}
		m_tempTPenemyPlane = m_transform.GetComponent<TPEnemyPlane>();
		// A zero speed means use the plane's move speed.
		if(m_speed == 0)
		{
			m_speed = m_tempTPenemyPlane.m_speedOfMove;
		}
		if(GameObject.FindGameObjectWithTag("Player") != null)
		{
			m_target = GameObject.FindGameObjectWithTag("Player").transform;
		}
		m_flag = false;
	}
	
	protected virtual void ExecuteForOneTime()
	{
		if(m_lastTime != 0)
		{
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
		// Checked before the move here, whereas TPMotionBehaviour moves first and checks
		// afterwards.
		if(m_lastTime != 0 && (Time.time - m_now) > m_lastTime)
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		ExecuteForSubClass ();
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.RUNNING;
	}
	
	protected virtual void ExecuteForSubClass()
	{
		
	}
}

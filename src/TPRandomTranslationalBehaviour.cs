/*
 * Sways the transform out by a random distance and back again, m_timesForRandom times, then
 * succeeds. Each cycle begins with a setup-only run that picks a width up to m_width and flips the
 * side. Later runs move at m_speed, turn back once the width is covered, and snap to the start
 * position after twice the width.
 */
using UnityEngine;

public class TPRandomTranslationalBehaviour : TPBehaviourTreeNode {
	public Transform m_transform;
	public float m_width;
	public float m_speed;
	public int m_timesForRandom;

	private int m_tempForTimes;
	private float m_NowWidth;
	private Vector3 m_dir;
	private bool m_leftOrRight = true;
	private bool m_finish = true;
	private bool m_finishOfHaft = true;
	private Vector3 m_initMove;
	private float m_totalMove;
	private Vector3 m_initPos;
	public override void Init ()
	{
		base.Init ();
		if(m_speed == 0)
		{
			m_speed = m_transform.GetComponent<TPEnemyPlane>().m_speedOfMove;
		}
		m_tempForTimes = m_timesForRandom;
		// The start position is recorded once, at Init.
		m_initPos = m_transform.position;
	}
	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		base.Execute ();
		return OnMoveRandomTrans();
	}

	private TPBehaviourTreeNode.E_BEHAVIOUR_STATUS OnMoveRandomTrans()
	{
		if(m_finish)
		{
			if(m_tempForTimes <= 0)
			{
				// With a count of zero or less, the node succeeds on its first run without moving.
				return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
			}
			m_tempForTimes -- ;
			m_finish = false;
			m_finishOfHaft = false;
			m_NowWidth = OnRandomWidth();
			// m_leftOrRight starts true, so the first cycle goes right, the next goes left, and so
			// on alternately.
			m_leftOrRight = !m_leftOrRight;
			m_dir = m_leftOrRight ? Vector3.left : Vector3.right;
			m_totalMove = 0;
		}
		else
		{
			m_initMove = m_speed * m_dir * Time.deltaTime;
			m_transform.position += m_initMove;
			m_totalMove += m_speed * Time.deltaTime;
			// Example: width 2 and speed 4 at 0.1 s per frame. After 5 moving runs the total
			// reaches about 2 and it turns; after 10 it reaches 4 and the cycle ends.
			if(!m_finishOfHaft && m_totalMove >= m_NowWidth)
			{
				m_finishOfHaft = true;
				m_dir = m_dir == Vector3.left?Vector3.right:Vector3.left;
			}
			else if(m_totalMove >= 2 * m_NowWidth)
			{
				m_finish = true;
				// Snapping back removes any overshoot from the last step.
				m_transform.position = m_initPos;
			}
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.RUNNING;
	}

	private float OnRandomWidth()
	{
		return Random.Range(0,m_width);
	}
}

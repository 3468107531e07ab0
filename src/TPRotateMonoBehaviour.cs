/*
 * Spins the transform about the z axis at m_speed degrees per second, with m_isCW choosing the
 * axis sign. In directional mode it turns through about m_angle degrees and then succeeds.
 * Otherwise it runs until m_lastTime seconds have passed, or forever when m_lastTime is zero. The
 * base Execute is called only for its one-time hook, and its result is not used.
 */
using UnityEngine;
public class TPRotateMonoBehaviour:TPNoSmoothMotionBehaviour {

	public bool m_isDirecCionalMovement;
	public float m_angle;
	public bool m_isCW;
	
	private float m_totalAngle;
	private bool m_finish;
	private float m_nowForRotate;
	public override void Init ()
	{
		m_nowForRotate = Time.time;
		base.Init ();
	}

	/// <summary>
	/// Replaces the base hook, so this class keeps its own start time in m_nowForRotate.
	/// </summary>
	protected override void ExecuteForOneTime ()
	{
		m_totalAngle = 0;
		m_finish = false;
		if(m_lastTime != 0)
		{
			m_nowForRotate = Time.time;
		}
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		base.Execute ();
		if(!m_isDirecCionalMovement)
		{
			return OnRotation ();
		}
		else if(!m_finish)
		{
			// The angle is counted before rotating. Example: m_angle 90 at 180°/s with 0.1 s
			// frames; the fifth run brings the count to 90, which is not below m_angle, so it
			// succeeds without turning.
			m_totalAngle += m_speed * Time.deltaTime;
			if(m_angle > m_totalAngle)
			{
				return OnRotation ();
			}
			else
			{
				m_finish = true;
				return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
			}
		}
		else
		{
			// Once finished, later runs report running and do not turn.
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.RUNNING;
		}
	}

	private TPBehaviourTreeNode.E_BEHAVIOUR_STATUS OnRotation()
	{
		if(!m_isCW)
		{
			m_transform.Rotate (Vector3.forward, m_speed * Time.deltaTime);
		}
		else
		{
			m_transform.Rotate(Vector3.back, m_speed * Time.deltaTime);
		}
		if(m_lastTime != 0 && (Time.time - m_nowForRotate) > m_lastTime)
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		else
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.RUNNING;
		}
	}
}

/*
 * Motion node that steers the plane towards one random heading at a multiplied speed.
 */
using UnityEngine;

public class TPEscapeBehaviour:TPMotionBehaviour {

	public float m_multiply;
	private float m_angle;
	public override void Init ()
	{
		base.Init ();
		// Example: a plane speed of 4 with m_multiply 2.5 gives 10.
		m_speed = m_speed * m_multiply;
		// An angle from 0 to 180 degrees gives a heading with non-negative y, anywhere from right
		// through up to left.
		m_angle = Random.Range(0f,180.0f);
		m_targetDirection = new Vector3(Mathf.Cos(Mathf.PI*(m_angle / 180)),Mathf.Sin(Mathf.PI*(m_angle / 180)),0).normalized;
	}

	/// <summary>
	/// Left empty so that the heading set in Init is not replaced on each run.
	/// </summary>
	protected override void CaculateTargetDirection ()
	{

	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{

		return base.Execute ();
	}
}

/*
 * Motion node that steers the plane towards a fixed heading given in degrees, 270 by default,
 * instead of towards a target.
 */
using UnityEngine;

public class TPMoveLineBehaviour : TPMotionBehaviour {

	private float m_XSpeed;
	private float m_YSpeed;
	public float m_angle = 270;
	public override void Init ()
	{
		base.Init();
		// 270 degrees gives about (0, −1), straight down.
		m_targetDirection = new Vector3(Mathf.Cos(Mathf.PI*(m_angle / 180)),Mathf.Sin(Mathf.PI*(m_angle / 180)),0).normalized;
	}
	public override bool Reset ()
	{
		// Rereads the speeds and restores the heading before the base reset.
		Init ();
		return base.Reset ();
	}

	protected override void CaculateTargetDirection ()
	{
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		return base.Execute ();
	}
}

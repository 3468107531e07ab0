/*
 * Runs TPMotionBehaviour's movement and steering with both of its per-subclass hooks left empty.
 */
using UnityEngine;

public class TPCirclingMotionBehaviour:TPMotionBehaviour {

	public float m_radius;
	public float m_angle;

	public override void Init ()
	{
		base.Init ();
	}
	protected override void ExecuteForOneTime ()
	{

	}

	protected override void ExecuteForSubClass ()
	{

	}
}

/*
 * Moves the transform's local position in a fixed direction of m_angle degrees (270, straight
 * down, by default) at m_speed times the background scale, using TPNoSmoothMotionBehaviour's
 * timing.
 */
using UnityEngine;

public class TPMoveLineMonoBehaviour:TPNoSmoothMotionBehaviour {
	
	private Vector3 m_dirTarget;
	public float m_angle = 270;
	public override void Init ()
	{
		base.Init ();
		float angleForDig = m_angle * Mathf.Deg2Rad;
		m_dirTarget = new Vector3(Mathf.Cos(angleForDig),Mathf.Sin(angleForDig),0);
	}

	protected override void ExecuteForSubClass ()
	{
		if(m_transform != null)
		{
			m_transform.localPosition += m_speed * TPCommonManager.s_bgScale * m_dirTarget * Time.deltaTime;
		}
	}
}

/*
 * Moves the transform around a circle using TPNoSmoothMotionBehaviour's timing. The centre is
 * fixed on the first run, m_radius times the background scale away from the start position, in the
 * direction of m_angle degrees. Each run then rotates the transform about that centre at m_speed
 * degrees per second.
 */
using UnityEngine;
public class TPCirclingMonoBehaviour:TPNoSmoothMotionBehaviour {

	public float m_angle;
	public float m_radius;
	public bool m_isCW;
	
	private Vector3 m_center;
	public override void Init ()
	{
		base.Init ();
	}

	protected override void ExecuteForOneTime ()
	{
		base.ExecuteForOneTime ();
		// Example: radius 10, scale 1 and angle 90 put the centre 10 units above the start,
		// because cos 90° ≈ 0 and sin 90° = 1.
		float x = m_radius * TPCommonManager.s_bgScale * Mathf.Cos(m_angle * Mathf.PI / 180f) + m_transform.position.x;
		float y = m_radius * TPCommonManager.s_bgScale * Mathf.Sin(m_angle * Mathf.PI / 180f) + m_transform.position.y;
		m_center = new Vector3(x,y,m_transform.position.z);
	}
	protected override void ExecuteForSubClass ()
	{
		// m_isCW only flips the axis between +z and −z, which reverses the turning direction.
		if(!m_isCW)
		{
			m_transform.RotateAround (m_center, Vector3.forward, m_speed * Time.deltaTime);
		}
		else
		{
			m_transform.RotateAround (m_center, Vector3.back, m_speed * Time.deltaTime);
		}
	}
}

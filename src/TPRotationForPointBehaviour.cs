/*
 * Turns the transform once and succeeds. By default it rotates by m_angle degrees about −z; when
 * m_isAbsolute is set, it sets the local rotation to the Euler angles in m_rotation.
 */
using UnityEngine;
public class TPRotationForPointBehaviour :TPBehaviourTreeNode{

	public Transform m_transform;
	public float m_angle;
	public bool m_isAbsolute;
	public Vector3 m_rotation;
	public override void Init ()
	{
		base.Init ();
	}
	
	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		base.Execute ();
		if(!m_isAbsolute)
		{
			m_transform.Rotate(Vector3.back,m_angle);
		}
		else
		{
			m_transform.localRotation = Quaternion.Euler(m_rotation);
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

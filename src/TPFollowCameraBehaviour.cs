/*
 * Switches camera following on or off for m_transform's TPMoveFollowTheCamera by copying in
 * m_isFollow, and succeeds in one step.
 */
using UnityEngine;

public class TPFollowCameraBehaviour:TPBehaviourTreeNode {

	public Transform m_transform;
	public bool m_isFollow;
	private TPMoveFollowTheCamera m_tpMoveFollow;
	public override void Init ()
	{
		base.Init ();
		// Looked up once here, so Execute needs m_transform to carry this component.
		m_tpMoveFollow = m_transform.GetComponent<TPMoveFollowTheCamera>();
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		m_tpMoveFollow.m_isFollowCamera = m_isFollow;

		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

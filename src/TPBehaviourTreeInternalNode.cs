/*
 * Adds a position index starting at -1 and a status field starting at FAILURE, both for
 * subclasses.
 */
using UnityEngine;

public class TPBehaviourTreeInternalNode : TPBehaviourTreeNode
{
	protected int m_currentPosition = -1;
	protected TPBehaviourTreeNode.E_BEHAVIOUR_STATUS m_status_temp = E_BEHAVIOUR_STATUS.FAILURE;

	public TPBehaviourTreeInternalNode() {}
}

/*
 * Sets the whole boss plane's m_isUnMatched flag to this node's value when a boss is assigned, and
 * succeeds in one step either way.
 */
using UnityEngine;

public class TPUnmatchedForWholePlaneBehaviour :TPBehaviourTreeNode{

	public TPBossPlaneForEntirety m_tpBossPlaneForEntirety;
	public bool m_isUnMatched;

	public override void Init ()
	{
		base.Init ();
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		if(m_tpBossPlaneForEntirety != null)
		{
			m_tpBossPlaneForEntirety.m_isUnMatched = m_isUnMatched;
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

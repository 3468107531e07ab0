/*
 * Behaviour-tree leaf that overwrites the assigned enemy plane's collision radius, width and
 * height with this node's values in one step, then succeeds.
 */
using UnityEngine;
public class TPChangeColisionBehaviour:TPBehaviourTreeNode {

	public TPEnemyPlane m_enemy;
	public float m_radiusForCollision;
	public float m_width;
	public float m_height;

	public override void Init ()
	{
		base.Init ();
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		// m_enemy must be assigned.
		m_enemy.m_radiusForCollision = m_radiusForCollision;
		m_enemy.m_width = m_width;
		m_enemy.m_height = m_height;
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

/*
 * Asks each assigned enemy creator to run CreateByCondition once, then succeeds. An empty array
 * succeeds without any calls.
 */
using UnityEngine;

public class TPEnemyTriggerBehaviour:TPBehaviourTreeNode {

	public TPEnemyCreate[] m_tpenemyCreate;
	public override void Init ()
	{
		base.Init ();
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		if(m_tpenemyCreate.Length == 0)
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		for(int i=0;i<m_tpenemyCreate.Length;i++)
		{
			// Whether an enemy actually appears is decided inside CreateByCondition.
			m_tpenemyCreate[i].CreateByCondition();
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

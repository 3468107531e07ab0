/*
 * Motion node that steers the plane towards the player's current position on each run, and
 * succeeds at once when there is no player.
 */
using UnityEngine;

public class TPRotationBehaviour : TPMotionBehaviour {

	public override void Init ()
	{
		base.Init();
	}

	protected override void CaculateTargetDirection ()
	{
		if(TPCommonManager.s_Player != null)
		{
			// Recomputed every run, so the heading keeps following a moving player.
			m_targetDirection= (TPCommonManager.s_Player.position - m_transform.position).normalized;
		}
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		if(TPCommonManager.s_Player == null)
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		return base.Execute ();
	}
}

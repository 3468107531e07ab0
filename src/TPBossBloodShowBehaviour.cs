/*
 * Behaviour-tree leaf that passes m_isShowBlood to the fighting UI's OnBloodItween when that UI
 * exists, and succeeds either way.
 */
using UnityEngine;
public class TPBossBloodShowBehaviour:TPBehaviourTreeNode {

	public bool m_isShowBlood;
	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		if(TPCommonManager.s_TPFightingUI != null)
		{
			TPCommonManager.s_TPFightingUI.OnBloodItween(m_isShowBlood);
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

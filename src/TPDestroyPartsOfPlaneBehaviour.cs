/*
 * Destroys every GameObject listed in m_destroyOfGameObjects and succeeds in one step. Unity
 * carries out Destroy at the end of the frame.
 */
using UnityEngine;

public class TPDestroyPartsOfPlaneBehaviour :TPBehaviourTreeNode{

	public GameObject[] m_destroyOfGameObjects;

	public override void Init ()
	{
		base.Init ();
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		for(int i = 0;i < m_destroyOfGameObjects.Length;i++)
		{
			Destroy(m_destroyOfGameObjects[i]);
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

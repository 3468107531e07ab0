/*
 * Spawns each prefab in m_objs at the transform with the same index in m_parentObjs and parents
 * the copy there. The node succeeds in a single step whether or not anything was created.
 */
using UnityEngine;

public class TPCreateObjBehaviour:TPBehaviourTreeNode {

	public GameObject[] m_objs;
	public Transform[] m_parentObjs;

	
	public override void Init ()
	{
		base.Init ();
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		// Empty arrays, or arrays of different lengths, skip all spawning but still succeed; three
		// prefabs with two parents create nothing.
		if(m_objs.Length <= 0 || m_parentObjs.Length <= 0 || m_parentObjs.Length != m_objs.Length)
		{
			return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
		}
		for(int i = 0;i < m_objs.Length;i++)
		{
			OnCreateObj(m_objs[i], m_parentObjs[i]);
		}
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}

	private void OnCreateObj(GameObject instantiateObj, Transform positionObj)
	{
		GameObject temp = Instantiate(instantiateObj,positionObj.position,instantiateObj.transform.rotation) as GameObject;
		// Parenting keeps world scale by changing localScale. Restoring the saved value gives the
		// copy its prefab's local scale, so it scales with its parent.
		Vector3 scal = temp.transform.localScale;
		temp.transform.parent = positionObj;
		temp.transform.localScale = scal;
	}
}

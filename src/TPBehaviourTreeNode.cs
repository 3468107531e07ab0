/*
 * Base Unity component for tree nodes, whose Execute, Reset and Init subclasses override and which
 * here succeed or do nothing.
 */
using UnityEngine;

public class TPBehaviourTreeNode : MonoBehaviour
{
	public enum E_BEHAVIOUR_STATUS
	{
		RUNNING,
		SUCCESS,
		FAILURE
	};

	public TPBehaviourTreeNode[] m_childrenlist;

	public virtual E_BEHAVIOUR_STATUS Execute()
	{
		return( E_BEHAVIOUR_STATUS.SUCCESS );
	}

	public virtual bool Reset()
	{
		return( true );
	}

	public virtual void Init()
	{
	}
}

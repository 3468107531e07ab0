/*
 * Passes execution to its first child node and returns that child's status, or SUCCESS when there
 * are no children.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu( "Tree/Action Node" )]
public class TPActionNode : TPBehaviourTreeInternalNode
{
	public TPActionNode()
	{
	}

	public override void Init()
	{
		base.Init();

		// The child is initialized only when exactly one exists.
		if( m_childrenlist.Length == 1 )
		{
			m_childrenlist[0].Init();
		}
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute()
	{
		if( m_childrenlist.Length == 0 )
		{
			return( TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS );
		}

		TPBehaviourTreeNode.E_BEHAVIOUR_STATUS ret = m_childrenlist[0].Execute();
		return( ret );
	}
}

/*
 * Behaviour-tree leaf that writes m_speedForCamera into the fight camera's TPMoveCamera speed on
 * each run, then reports success.
 */
using UnityEngine;

public class TPCameraSpeedControlBehaviour:TPBehaviourTreeNode {

	public float m_speedForCamera;
	
	private TPMoveCamera m_tpMoveCamera;

	public override void Init ()
	{
		base.Init ();
		if(TPCommonManager.m_FightCamera != null)
		{
			m_tpMoveCamera = TPCommonManager.m_FightCamera.GetComponent<TPMoveCamera>();
		}
	}

	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		// Relies on Init having found a fight camera that carries a TPMoveCamera.
		m_tpMoveCamera.m_cameraSpeed = m_speedForCamera;

		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
}

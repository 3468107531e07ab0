/*
 * Sets the scroll speed of one of three sea background objects. Init maps m_bg to an object path
 * and caches that object's TPMoveCamera. Each run writes m_speed into that component and succeeds.
 */
using UnityEngine;

public class TPMaterialSpeedBehaviour:TPBehaviourTreeNode {

	public E_MoveBG m_bg;
	public float m_speed;

	private TPMoveCamera m_obj;

	public override void Init ()
	{
		base.Init ();
		string temp = string.Empty;
		switch(m_bg)
		{
		case E_MoveBG.FIRSTLEVEL:
			temp = "Background/SeaBg/Chasm";
			break;
		case E_MoveBG.SECONDLEVEL:
			temp = "Background/SeaBg/Seabed";
			break;
		case E_MoveBG.THIRDLEVEL:
			temp = "Background/SeaBg/Sea";
			break;
		}
		// If no object exists at that path, m_obj stays unset, and Execute needs it to be found.
		GameObject tempObj = GameObject.Find(temp);
		if(tempObj != null)
		{
			m_obj = tempObj.GetComponent<TPMoveCamera>();
		}
	}
	public override TPBehaviourTreeNode.E_BEHAVIOUR_STATUS Execute ()
	{
		m_obj.m_cameraSpeed = m_speed;
		return TPBehaviourTreeNode.E_BEHAVIOUR_STATUS.SUCCESS;
	}
	
	public enum E_MoveBG{
		FIRSTLEVEL,
		SECONDLEVEL,
		THIRDLEVEL
	}
}

/*
 * A behaviour tree leaf that sets the scroll speed on the TPMoveCamera found on the object tagged
 * BG, then reports success.
 */
using UnityEngine;

/// <summary>
/// 作用：用于控制BG的移动速度
/// </summary>
public class TPBGMoveControlBehaviour : TPBehaviourTreeNode
{
    public float m_speedForCamera;
    private TPMoveCamera m_tpMove;

    public override void Init()
    {
        base.Init();
        // Execute depends on this lookup, so a BG-tagged object carrying TPMoveCamera must exist
        // when Init runs.
        GameObject go = GameObject.FindGameObjectWithTag("BG");
        if (go != null)
        {
            m_tpMove = go.GetComponent<TPMoveCamera>();
        }
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {

        m_tpMove.m_cameraSpeed = m_speedForCamera;
        return E_BEHAVIOUR_STATUS.SUCCESS;
    }


}

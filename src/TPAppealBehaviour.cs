/*
 * A behaviour tree leaf that records the local positions of two transforms in Init and restores
 * both on each run, always succeeding.
 */
using UnityEngine;

/// <summary>
/// 作用:用于调节目标时有两个transform兼容的。
/// </summary>
public class TPAppealBehaviour : TPBehaviourTreeNode
{
    public Transform m_transform1;
    public Transform m_transform2;
    private Vector3 m_pos1;
    private Vector3 m_pos2;
    public override void Init()
    {
        base.Init();

        // Init must run before Execute, because Execute writes back only what was captured here.
        m_pos1 = m_transform1.localPosition;
        m_pos2 = m_transform2.localPosition;
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        base.Execute();
        m_transform1.localPosition = m_pos1;
        m_transform2.localPosition = m_pos2;
        return E_BEHAVIOUR_STATUS.SUCCESS;
    }
}

/*
 * A behaviour tree leaf that writes m_unMatched into the m_isUnMatched flag of every listed enemy
 * plane, skipping null slots, and always succeeds.
 */
using UnityEngine;

public class TPUnMatchedBehaviour : TPBehaviourTreeNode
{
    public TPEnemyPlane[] m_planes;
    public bool m_unMatched;

    private TPEnemyPlane m_tempPlane;

    public override void Init()
    {

    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        // m_planes must be assigned. An empty array simply succeeds without changing anything.
        for (int i = 0; i < m_planes.Length; i++)
        {
            m_tempPlane = m_planes[i];
            if (m_tempPlane != null)
            {
                m_tempPlane.m_isUnMatched = m_unMatched;

            }

        }
        return E_BEHAVIOUR_STATUS.SUCCESS;
    }
}

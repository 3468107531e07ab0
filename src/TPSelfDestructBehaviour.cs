/*
 * A behaviour tree leaf that kills the assigned enemy and always succeeds. A boss dies through
 * TPBossPlaneForEntirety, and any other plane through TPEnemyPlane.
 */
using UnityEngine;

public class TPSelfDestructBehaviour : TPBehaviourTreeNode {

    public GameObject m_transform;

    public override E_BEHAVIOUR_STATUS Execute()
    {
        if (m_transform != null)
        {
            // The object needs TPEnemyPlane even when it is a boss, because the plane type is read
            // from it.
            TPEnemyPlane temp = m_transform.GetComponent<TPEnemyPlane>();
            if (temp.m_planeType != E_PLANETYPE.BOSS)
                temp.OnDeath();
            else
                m_transform.GetComponent<TPBossPlaneForEntirety>().OnDeath();
        }
        return E_BEHAVIOUR_STATUS.SUCCESS;
    }
}

/*
 * A condition node that compares the boss's count of sub planes for m_status against
 * m_limitOfPlanes, succeeding or failing on the result.
 */
using UnityEngine;

public class TPSubPlaneBehaviour : TPBehaviourTreeNode
{
    private TPBossPlane m_enemy;
    public Transform m_transform;
    public bool m_isBigger;
    public E_TYPEOFBOSSSTATUS m_status;

    public int m_limitOfPlanes;
    public override void Init()
    {
        m_enemy = m_transform.GetComponent<TPBossPlane>();
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {

        // When m_isBigger is set, the count must reach at least the limit; otherwise it must equal
        // the limit exactly. For example, a limit of 3 and a count of 4 succeeds only in the first
        // mode.
        if (m_isBigger)
        {
            if (m_enemy.OnGetNumOfSubPlanes(m_status) >= m_limitOfPlanes)
            {
                return E_BEHAVIOUR_STATUS.SUCCESS;
            }
        }
        else
        {
            if (m_limitOfPlanes == m_enemy.OnGetNumOfSubPlanes(m_status))
            {
                return E_BEHAVIOUR_STATUS.SUCCESS;
            }
        }

        return E_BEHAVIOUR_STATUS.FAILURE;
    }

}

/*
 * A condition node that succeeds while the boss on m_transform is in the status given by m_status
 * and fails otherwise.
 */
using UnityEngine;

public class TPStatusLimitBehaviour : TPBehaviourTreeNode
{
    public Transform m_transform;
    public E_TYPEOFBOSSSTATUS m_status;

    private TPBossPlane m_tpBossPlane;

    public override void Init()
    {
        // The TPBossPlane is looked up only once, here, so Init must run before Execute.
        m_tpBossPlane = m_transform.GetComponent<TPBossPlane>();
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        if (m_status == m_tpBossPlane.m_typeOfBossStatus)
        {
            return E_BEHAVIOUR_STATUS.SUCCESS;
        }
        else
        {
            return E_BEHAVIOUR_STATUS.FAILURE;
        }
    }


}

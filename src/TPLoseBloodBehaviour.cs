/*
 * A condition node that succeeds while the plane on m_transform has less blood than m_blood and
 * fails otherwise.
 */
using UnityEngine;

public class TPLoseBloodBehaviour : TPMotionBehaviour
{
    public int m_blood;

    private TPPlane m_plane;

    public override void Init()
    {
        m_plane = m_transform.GetComponent<TPPlane>();
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        // With m_blood set to 50, a plane at 49 succeeds and one at 50 fails.
        if (m_plane.m_blood < m_blood)
        {
            return E_BEHAVIOUR_STATUS.SUCCESS;
        }
        else
        {
            return E_BEHAVIOUR_STATUS.FAILURE;
        }

    }
}

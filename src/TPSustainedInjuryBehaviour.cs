/*
 * A condition node that opens a window of m_lastTime seconds once the boss's m_SecondFeeBlood
 * exceeds m_bloodLimit. It succeeds throughout the window and fails at all other times.
 */
using UnityEngine;

public class TPSustainedInjuryBehaviour : TPBehaviourTreeNode
{
    public int m_bloodLimit = 100;

    public Transform m_transform;

    public float m_lastTime;
    private float m_now;

    private TPBossPlane tpBoss;
    private bool m_isStatusTrigger = false;

    public override void Init()
    {
        tpBoss = m_transform.GetComponent<TPBossPlane>();
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        if (!m_isStatusTrigger && tpBoss.m_SecondFeeBlood - m_bloodLimit > 0)
        {
            m_isStatusTrigger = true;
            m_now = Time.time;
            // The counter is zeroed when the window opens, so the same damage cannot open it
            // again. For example, a limit of 100, a counter of 120 at 8 s and m_lastTime 3 give
            // success until 11 s.
            tpBoss.m_SecondFeeBlood = 0;
        }

        if (m_isStatusTrigger)
        {
            print(Time.time - m_now + ":" + m_lastTime);
            if (Time.time - m_now <= m_lastTime)
            {
                return E_BEHAVIOUR_STATUS.SUCCESS;
            }
            else
            {
                // When the window closes, the trigger clears and this tick still fails. The next
                // window needs new damage above the limit.
                m_isStatusTrigger = false;
            }
        }
        return E_BEHAVIOUR_STATUS.FAILURE;
    }
}

/*
 * A node that succeeds during short windows that repeat every m_TimeDelay seconds, starting one
 * delay after Init, and fails between them.
 */
using UnityEngine;

public class TPTimeLimitBehaviour : TPBehaviourTreeInternalNode
{
    public float m_TimeDelay;
    public float m_TimeLast;

    private float m_now;

    public override void Init()
    {
        m_now = Time.time + m_TimeDelay;
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        print(Time.time + ":" + m_now);
        // For example, with a delay of 5 and a duration of 1, Init at 0 sets m_now to 5. At 11 s
        // the remainder is 1, which is within 1.1, so the node succeeds. Before 5 s the remainder
        // is negative, so it fails.
        float invertal = (Time.time - m_now) % m_TimeDelay;
        if (invertal > 0 && invertal < m_TimeLast + 0.1f)
        {
            return E_BEHAVIOUR_STATUS.SUCCESS;
        }
        else
        {
            return E_BEHAVIOUR_STATUS.FAILURE;
        }
    }
}

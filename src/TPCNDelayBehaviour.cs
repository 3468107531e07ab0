/*
 * A condition node that reports running until more than m_delay seconds have passed since its
 * first run, then reports success.
 */
using UnityEngine;

/// <summary>
/// per second
/// </summary>
public class TPCNDelayBehaviour : TPConditionBehaviour
{
    public float m_delay;

    private float m_now;
    public override void Init()
    {
        base.Init();
        m_now = Time.time;
    }

    protected override void OnExecuteOneTime()
    {
        // The timer restarts on the first Execute, so the wait counts from when the node is first
        // reached rather than from Init. For example, a first run at 10 s with a delay of 2
        // succeeds once the time passes 12 s.
        m_now = Time.time;
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        // The base call fires OnExecuteOneTime on the first run, so it must come before the time
        // test.
        base.Execute();

        if (Time.time - m_now > m_delay)
            return E_BEHAVIOUR_STATUS.SUCCESS;
        else
            return E_BEHAVIOUR_STATUS.RUNNING;
    }
}

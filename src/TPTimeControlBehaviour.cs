/*
 * A timed behaviour-tree node: the first Execute stamps the start time, then it reports RUNNING
 * until m_lastTime seconds pass, and SUCCESS after that.
 */
using UnityEngine;

public class TPTimeControlBehaviour : TPBehaviourTreeNode
 {
    public Transform m_transform;
    public float m_lastTime;
    protected float m_now;
    bool m_flag;

    public override void Init()
    {
        base.Init();
        // Clearing the flag lets the next Execute restart the timer.
        m_flag = false;
    }


    protected virtual void OnExecuteForOneTime()
    {
        m_now = Time.time;
    }

    protected virtual void OnExecute()
    {

    }

    protected virtual void OnExecuteForOver()
    {

    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        if (m_flag == false)
        {
            m_flag = true;
            OnExecuteForOneTime();
        }

        // With a start of 10 and m_lastTime 2, time 11.5 keeps running and time 12 succeeds.
        if (Time.time - m_now < m_lastTime)
        {
            OnExecute();
            return E_BEHAVIOUR_STATUS.RUNNING;
        }

        OnExecuteForOver();
        return E_BEHAVIOUR_STATUS.SUCCESS;
    }
}

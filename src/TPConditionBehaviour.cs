/*
 * A base node for conditions. It calls OnExecuteOneTime once, on the first Execute after each
 * Init, and then defers to the base node's Execute.
 */
using UnityEngine;

public class TPConditionBehaviour : TPBehaviourTreeNode
{

    [HideInInspector]
    public bool m_flag;

    public override void Init()
    {
        base.Init();
        // Clearing the flag here lets the one-time hook fire again each time Init runs.
        m_flag = false;
    }

    protected virtual void OnExecuteOneTime()
    {

    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        if (!m_flag)
        {
            OnExecuteOneTime();
            m_flag = true;
        }
        return base.Execute();
    }
}

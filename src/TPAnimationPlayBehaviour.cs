/*
 * A behaviour tree leaf that plays or stops one animation type on the TPAnimation component of
 * m_transform, depending on m_isStop, and then reports success.
 */
using UnityEngine;


public class TPAnimationPlayBehaviour : TPBehaviourTreeNode
{
    public Transform m_transform;
    public E_AnimationType m_animationType;
    public E_WrapMode m_wrapMode;
    public bool m_isStop;

    public override void Init()
    {
        base.Init();
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {

        // The component is looked up on every run, and the wrap mode is used only when playing.
        if (!m_isStop)
            m_transform.GetComponent<TPAnimation>().PlayAnimationClip(m_animationType, m_wrapMode);
        else
            m_transform.GetComponent<TPAnimation>().StopAnimation(m_animationType);

        return E_BEHAVIOUR_STATUS.SUCCESS;

    }
}

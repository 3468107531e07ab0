/*
 * Runs one pooled effect instance through a play-and-return cycle. The effect manager marks it
 * live and calls OnRestart, which plays the particle system or the sprite animation. When playback
 * ends, the instance clears its live flag and moves back to its parking spot, so the manager can
 * hand it out again.
 */
using UnityEngine;

public class TPEffectComponent : MonoBehaviour
{
    [HideInInspector]
    public bool m_live;

    [HideInInspector]
    public ParticleSystem m_particly;

    [HideInInspector]
    public tk2dSpriteAnimator m_animation;

    [HideInInspector]
    public E_TypeOfEffect m_type;

    [HideInInspector]
    public Transform m_parent;

    private float m_delay;

    [HideInInspector]
    public Vector3 m_initPos;

    [HideInInspector]
    public Vector3 m_initScale;

    /// <summary>
    /// Set on the first OnRestart, so OnInit stops playback only once for each instance.
    /// </summary>
    private bool m_flag = false;

    //初始化
    private void OnInit()
    {
        //状态
        if (m_type == E_TypeOfEffect.PARTICLE)
        {
            m_particly.Stop(true);
        }
        else if (m_type == E_TypeOfEffect.ANIMATION)
        {
            m_animation.Stop();
        }

    }

    /// <summary>
    /// 重新播放
    /// </summary>
    public void OnRestart()
    {
        if (!m_flag)
        {
            m_flag = true;
            OnInit();
        }
        if (m_type == E_TypeOfEffect.PARTICLE)
        {
            m_particly.Play(true);
            // Particles go back to the pool on a timer equal to the system's duration; for
            // example, a 1.5 s system is recycled 1.5 s after Play.
            m_delay = m_particly.duration;

            Invoke("OnRecycle", m_delay);
        }
        else if (m_type == E_TypeOfEffect.ANIMATION)
        {
            m_animation.StopAndResetFrame();
            m_animation.Play();
            // Once mode lets the clip end, which raises AnimationCompleted. OnFinishAni removes
            // the handler again, so each play has one subscription.
            m_animation.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;

            m_animation.AnimationCompleted += OnFinishAni;
        }
    }

    private void OnFinishAni(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        m_animation.Stop();
        m_live = false;
        // An animation only has its position reset; OnRecycle restores the scale as well.
        transform.localPosition = m_initPos;

        m_animation.AnimationCompleted -= OnFinishAni;
    }

    /// <summary>
    /// 回收
    /// </summary>
    private void OnRecycle()
    {
        m_particly.Stop(true);
        m_live = false;
        transform.localPosition = m_initPos;
        transform.localScale = m_initScale;
    }


}

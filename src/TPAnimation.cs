/*
 * Drives a plane's sprite animation and hurt tint. PlayAnimationClip plays the clip named after
 * the enum value and records it as current, and StopAnimation stops only while that recorded type
 * is still current. PlayFlash tints child sprites from colours it captures on its first call, with
 * inactive children included and later children left out, and the Invoke-scheduled StopFlash puts
 * those colours back.
 */
using UnityEngine;

/// <summary>
/// Plays a plane's animation clips by type on its tk2dSpriteAnimator, and flashes its sprites
/// when it is hurt: the more blood lost (m_scaleOfBlood), the redder, for m_colorIntervalTime.
/// </summary>
public class TPAnimation : MonoBehaviour
{
    [HideInInspector]
    public float m_scaleOfBlood;
    [HideInInspector]
    public float m_colorIntervalTime = 0.2f;
    [HideInInspector]
    public E_HurtFlashType e_flashType;

    private E_AnimationType m_nowType;
    private tk2dSprite[] m_sprites;
    private Color[] m_colors;

    public void PlayAnimation(E_AnimationType type)
    {
        PlayAnimationClip(type, E_WrapMode.Loop);
    }

    public void PlayAnimationClip(E_AnimationType type, E_WrapMode wrapMode)
    {
        // This is recorded before the animator check, so StopAnimation still compares against it
        // when no animator is present.
        m_nowType = type;
        tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
        if (animator == null)
        {
            return;
        }
        animator.Play(type.ToString());
        animator.CurrentClip.wrapMode = wrapMode == E_WrapMode.Once ? tk2dSpriteAnimationClip.WrapMode.Once
            : wrapMode == E_WrapMode.PingPong ? tk2dSpriteAnimationClip.WrapMode.PingPong : tk2dSpriteAnimationClip.WrapMode.Loop;
    }

    public void StopAnimation(E_AnimationType type)
    {
        tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
        if (animator != null && m_nowType == type)
        {
            animator.Stop();
        }
    }

    public void PlayFlash(E_HurtFlashType type)
    {
        e_flashType = type;
        if (m_sprites == null)
        {
            m_sprites = GetComponentsInChildren<tk2dSprite>(true);
            m_colors = new Color[m_sprites.Length];
            for (int i = 0; i < m_sprites.Length; i++)
            {
                m_colors[i] = m_sprites[i].color;
            }
        }
        // A flash during a flash drops the pending restore, so the tint lasts m_colorIntervalTime
        // from the latest hit.
        CancelInvoke("StopFlash");
        for (int i = 0; i < m_sprites.Length; i++)
        {
            Color c = m_colors[i];
            // Green and blue fall by m_scaleOfBlood from the cached colour: 0.25 on white gives
            // (1, 0.75, 0.75), and 1 gives pure red.
            m_sprites[i].color = new Color(c.r, c.g * (1 - m_scaleOfBlood), c.b * (1 - m_scaleOfBlood), c.a);
        }
        Invoke("StopFlash", m_colorIntervalTime);
    }

    private void StopFlash()
    {
        for (int i = 0; i < m_sprites.Length; i++)
        {
            m_sprites[i].color = m_colors[i];
        }
    }
}

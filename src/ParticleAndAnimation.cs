using UnityEngine;

/// <summary>
/// Plays every particle system and sprite animation under its object once.
/// </summary>
public class ParticleAndAnimation : MonoBehaviour
{
    public void PlayOnce()
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play(true);
        }
        foreach (tk2dSpriteAnimator animator in GetComponentsInChildren<tk2dSpriteAnimator>())
        {
            animator.Play();
            animator.CurrentClip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
        }
    }
}

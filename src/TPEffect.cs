using UnityEngine;

/// <summary>
/// Marks how a pooled effect is being played: as an enemy's explosion (0) or as a plane blowing
/// up.
/// </summary>
public class TPEffect : MonoBehaviour
{
    public enum E_EffectPlayType
    {
        Explode,
        BlowUp,
    }

    [HideInInspector]
    public E_EffectPlayType m_effectPlayType;
}

/*
 * Starts the Idle animation on the assigned TPAnimation when the object starts.
 */
using UnityEngine;

public class TPMonsterFly : MonoBehaviour {

    public TPAnimation m_tpAnimation;
    void Start()
    {
       
       m_tpAnimation.PlayAnimation(E_AnimationType.Idle);
    }
}

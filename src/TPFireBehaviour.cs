/*
 * A behaviour tree leaf that passes m_startWeaponType to the TPWeaponMotion on each listed weapon
 * transform, skipping empty slots, and always succeeds.
 */
using UnityEngine;

public class TPFireBehaviour : TPBehaviourTreeNode
{

    public Transform[] m_weapon;
    public E_StartWeaponType m_startWeaponType;
    public override E_BEHAVIOUR_STATUS Execute()
    {
        if (m_weapon != null && m_weapon.Length > 0)
        {
            Transform weapon = null;
            for (int i = 0; i < m_weapon.Length; i++)
            {
                weapon = m_weapon[i];

                if (weapon == null)
                    continue;

                // Every non-null entry must carry a TPWeaponMotion component.
                weapon.GetComponent<TPWeaponMotion>().ManagerWeapon(m_startWeaponType);

            }
        }
        return E_BEHAVIOUR_STATUS.SUCCESS;
    }
}

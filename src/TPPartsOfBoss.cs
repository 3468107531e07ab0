/*
 * Damageable part of a TPBossPlaneForEntirety that takes hits only while its status is NONE or
 * matches the boss's phase. A plain part forwards damage to the enemy plane on m_plane. A
 * sub-plane forwards damage to the boss, capped at its own health. Only a sub-plane dies, and its
 * death also destroys m_plane.
 */
using UnityEngine;

public class TPPartsOfBoss : TPEnemyPlane
{
	public GameObject m_plane;
	public TPBossPlaneForEntirety m_boss;
	public bool m_isSubPlane;

	public E_TYPEOFBOSSSTATUS m_status;

	protected override void OnInit()
	{
		base.OnInit();
	}

	protected override void OnBeHitted(int m_attack)
	{
		if(m_isUnMatched)
		{
			return;
		}
			
		if(m_status != E_TYPEOFBOSSSTATUS.NONE && m_status != m_boss.m_status)
		{
			return;
		}

		if(!m_isSubPlane)
		{
			if(m_plane != null)
			{
				TPPlane tm_plane = m_plane.GetComponent<TPEnemyPlane>();
				
				if(tm_plane!=null)
					tm_plane.OnHittedByPlane(m_attack);
				
			}	
		}
		else
		{
			// With the cap, a 50-point hit on a part with 20 health costs the boss only 20.
			m_attack = Mathf.Min(m_blood,m_attack);

			if(m_boss != null)
			{
				m_boss.OnHittedByPlane(m_attack);
			}	
		}
		
		base.OnBeHitted(m_attack);
	}

	public override void OnDeath()
	{
		if(m_isSubPlane)
		{
			base.OnDeath();

			if(m_plane != null)
			{
				Destroy(m_plane);
			}
		}
	}
}

/*
 * One destructible part of a phased TPBossPlane. It takes damage only while the boss is in this
 * part's phase, and passes each hit to the boss's shared pool while also tracking its own health.
 * At zero health it can spawn a destroy effect. Half a second later it plays a sound, destroys
 * itself and tells the boss through OnRefrush, so the boss can count down the phase.
 */
using UnityEngine;

public class TPBossSubPlane : TPEnemyPlane
{
	public TPBossPlane m_TPBossPlane;
	public E_TYPEOFBOSSSTATUS m_typeOfBossStatus;
	public GameObject[] m_parts;

	private bool m_deathEffect;

	protected override void OnInit()
	{
	}

	protected override void OnBeHitted(int m_attack)
	{
		// A part whose health is gone takes no more hits while its death effect plays.
		if(m_isUnMatched || m_blood <= 0)
			return;
		//use parent blood
		if(m_TPBossPlane.m_typeOfBossStatus == m_typeOfBossStatus)
		{
			m_TPBossPlane.OnHurted(m_attack);

			// With no parts to tint and no destroy effect, the base hit handling applies.
			// Otherwise health is subtracted here and this class drives death and tinting.
			if(m_parts.Length == 0 && m_effectOfDestroy== null)
			{
				base.OnBeHitted(m_attack);
			}
			else
			{
				m_blood = m_blood-m_attack;

				if(m_blood <= 0)
				{
					OnDeath();
				}
				else
				{
					for(int i=0;i<m_parts.Length;i++)
					{
						OnChangeColor(m_parts[i]);
					}
				}
			}

			//to record blood
			if(m_TPBossPlane.m_typeOfBossStatus == E_TYPEOFBOSSSTATUS.SECONDPHASE)
			{
				// Damage dealt during the second phase is summed on the boss in m_SecondFeeBlood.
				m_TPBossPlane.m_SecondFeeBlood+=m_attack;
			}
		}
	}

	public override void OnDeath()
	{
		// m_deathEffect lets the effect spawn once. A further OnDeath call during the 0.5 s wait
		// goes straight to OnDeathForDestroy.
		if(!m_deathEffect && m_effectOfDestroy!=null)
		{
			m_deathEffect = true;

			GameObject tmpGO = Instantiate(m_effectOfDestroy) as GameObject;
			Vector3 tmpInstantiateScale = tmpGO.transform.localScale;
			// The effect is parented three levels up, so that ancestor chain must exist. The
			// effect keeps the scale it had when instantiated.
			tmpGO.transform.parent = transform.parent.parent.parent;
			Vector3 tmpPos = transform.position;
			tmpPos.z = -1;
			tmpGO.transform.position = tmpPos;
			tmpGO.transform.localScale = tmpInstantiateScale;

			Invoke("OnDeathForDestroy",0.5f);
		}
		else
		{
			OnDeathForDestroy();
		}
	}

	void OnDeathForDestroy()
	{
		TPCommonManager.s_audioManager.SmallEnemyExplode();

		Destroy(gameObject);
		m_TPBossPlane.OnRefrush(gameObject);
	}

	void OnDestroy()
	{
	}
}

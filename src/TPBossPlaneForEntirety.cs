/*
 * Boss with a single health pool whose phase follows the base class's health thresholds.
 * OnChangePhase maps the phase level onto m_status, which boss parts compare against. Every hit,
 * including an optional timed drain, broadcasts the fraction of health left. Death broadcasts the
 * score and the elapsed time. Both events fire only when the plane type is BOSS.
 */
using UnityEngine;

public class TPBossPlaneForEntirety : TPEnemyPlane
{
	public delegate void DelegateDeathForBoss(int score,float lastTime);
	public delegate void DelegateHurtForBoss(float lv);

	public static event DelegateDeathForBoss eventDeathForBoss;
	public static event DelegateHurtForBoss eventHurtForBoss;

	[HideInInspector]
	public E_TYPEOFBOSSSTATUS m_status;
	public bool m_isBeginPercentageCutBlood;
	public float m_beginTimeForCutBlood = 20f;
	public float m_loopTimeForCutBlood = 1f;

	private float m_nowForDeath;

	protected override void OnInit()
	{
		base.OnInit();

		//if is cutting begin
		if(m_isBeginPercentageCutBlood)
		{
			// The drain starts m_beginTimeForCutBlood seconds after init and repeats every
			// m_loopTimeForCutBlood seconds. Each tick goes through the normal hit path.
			InvokeRepeating("OnCutBloodSeconds",m_beginTimeForCutBlood,m_loopTimeForCutBlood);
		}

		OnInitPhase();	
		
		m_nowForDeath = Time.time;
	}
	void OnInitPhase()
	{
		m_status = E_TYPEOFBOSSSTATUS.FIRSTPHASE;
	}

	void OnCutBloodSeconds()
	{
		// Integer division: 2500 full health drains 25 per tick, and full health below 100 drains
		// 0.
		OnBeHitted(m_allBlood/100);
	}
	protected override void OnBeHitted(int m_attack)
	{
		// While m_isUnMatched is set, no hit lands and no hurt event fires.
		if(m_isUnMatched)
			return;
		
		base.OnBeHitted(m_attack);

		OnHurted();
	}

	void OnHurted()
	{
		float lv = (float)m_blood/m_allBlood;
		
		if(m_planeType == E_PLANETYPE.BOSS && eventHurtForBoss != null)
		{
			eventHurtForBoss(lv);
		}
	}

	/// <summary>
	/// Levels 0 to 2 map to the first three phases, and any higher level maps to FORTHPHASE.
	/// </summary>
	protected override void OnChangePhase()
	{
		if(m_levelForPhase == 0)
		{
			m_status = E_TYPEOFBOSSSTATUS.FIRSTPHASE;
		}
		else if(m_levelForPhase == 1)
		{
			m_status = E_TYPEOFBOSSSTATUS.SECONDPHASE;
		}
		else if(m_levelForPhase == 2)
		{
			m_status = E_TYPEOFBOSSSTATUS.THIRDPHASE;
		}
		else
			m_status = E_TYPEOFBOSSSTATUS.FORTHPHASE;
	}

	public override void OnDeath()
	{
		base.OnDeath();

		if(m_planeType == E_PLANETYPE.BOSS && eventDeathForBoss != null)
		{
			eventDeathForBoss(m_score,Time.time-m_nowForDeath);
		}
	}

	void OnDestroy()
	{
		if(m_blood > 0)
			return;
	}
}

/*
 * Drives a multi-phase boss built from sub-plane parts. OnInit sorts each listed part into a
 * per-phase list and count, and adds the part's health to the boss's health pool. Parts report
 * damage through OnHurted, which lowers that pool and broadcasts the fraction left through a
 * static event. When a part is removed, OnRefrush lowers its phase count. An emptied phase
 * advances m_typeOfBossStatus and swaps the behaviour tree. Emptying the third phase raises
 * OnDeath and the boss death event, which carries the score and how long the fight lasted.
 */
using UnityEngine;
using System.Collections.Generic;

public class TPBossPlane : TPEnemyPlane
{
	public delegate void DelegateDeathForBoss(int score,float lastTime);
	public delegate void DelegateHurtForBoss(float lv);

	public static event DelegateDeathForBoss eventDeathForBoss;
	public static event DelegateHurtForBoss eventHurtForBoss;

	[HideInInspector]
	public int m_firstPhaseOfSubPlanesNum;
	[HideInInspector]
	public int m_secondPhaseOfSubPlanesNum;
	[HideInInspector]
	public int m_thirdPhaseOfSubPlanesNum;
	
	[HideInInspector]
	public E_TYPEOFBOSSSTATUS m_typeOfBossStatus=E_TYPEOFBOSSSTATUS.FIRSTPHASE;
	[HideInInspector]
	public BetterList<GameObject> m_betterOfFirstSubPlane = new BetterList<GameObject>();
	[HideInInspector]
	public BetterList<GameObject> m_betterOfSecondSubPlane = new BetterList<GameObject>();
	[HideInInspector]
	public BetterList<GameObject> m_betterOfThirdSubPlane = new BetterList<GameObject>();

	[HideInInspector]
	public Transform m_cionalMovementOfTrans;
	[HideInInspector]
	public int m_SecondFeeBlood;

	public GameObject[] m_ListOfSubPlane;

	public TPBehaviourTreeNode m_behaviour_temp_phase2;
	public TPBehaviourTreeNode m_behaviour_temp_phase3;

	private float m_nowForDeath;
	
	public int OnGetNumOfSubPlanes(E_TYPEOFBOSSSTATUS typeOfBossStatus)
	{
		switch(typeOfBossStatus)
		{
		case E_TYPEOFBOSSSTATUS.FIRSTPHASE:
			return m_firstPhaseOfSubPlanesNum;
		case E_TYPEOFBOSSSTATUS.SECONDPHASE:
			return m_secondPhaseOfSubPlanesNum;
		case E_TYPEOFBOSSSTATUS.THIRDPHASE:
			return m_thirdPhaseOfSubPlanesNum;
		default:
			return m_firstPhaseOfSubPlanesNum;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		m_planeType = E_PLANETYPE.BOSS;

		// Start time for the fight duration that OnDeath reports.
		m_nowForDeath = Time.time;

		// Every entry must carry a TPBossSubPlane component. A part whose status is none of the
		// three phases is neither listed nor counted, but its health still joins the total.
		for(int i=0;i<m_ListOfSubPlane.Length;i++)
		{
			GameObject subPlane = m_ListOfSubPlane[i];
			TPBossSubPlane tpbossSubPlane = subPlane.GetComponent<TPBossSubPlane>();

			E_TYPEOFBOSSSTATUS status = tpbossSubPlane.m_typeOfBossStatus;

			if(status == E_TYPEOFBOSSSTATUS.FIRSTPHASE)
			{
				m_betterOfFirstSubPlane.Add(subPlane);
				m_firstPhaseOfSubPlanesNum+=1;
			}
			else if(status == E_TYPEOFBOSSSTATUS.SECONDPHASE)
			{
				m_betterOfSecondSubPlane.Add(subPlane);
				m_secondPhaseOfSubPlanesNum+=1;
			}
			else if(status == E_TYPEOFBOSSSTATUS.THIRDPHASE)
			{
				m_betterOfThirdSubPlane.Add(subPlane);
				m_thirdPhaseOfSubPlanesNum+=1;
			}

			// The part health is added to whatever m_blood base.OnInit left. m_allBlood is
			// resynced on each pass, so it ends as the full sum: parts of 100, 200 and 300 on a
			// base of 0 give 600.
			m_blood += tpbossSubPlane.m_blood;		
			m_allBlood = m_blood;
		}
	}
	//getting hurt
	public void OnHurted(int attack)
	{
		m_blood -= attack;

		// The cast to float avoids integer division, so 450 of 600 gives 0.75.
		float lv = (float)m_blood/m_allBlood;

		if(eventHurtForBoss != null)
		{
			eventHurtForBoss(lv);
		}
	}

	/// <summary>
	/// Picks the behaviour tree for the phase being entered and re-initialises it. FIRSTPHASE also
	/// maps to the phase-2 tree.
	/// </summary>
	void switchPhase(E_TYPEOFBOSSSTATUS phase)
	{
		if(phase == E_TYPEOFBOSSSTATUS.FIRSTPHASE )
		{
			m_behaviour_temp = m_behaviour_temp_phase2;
		}else if( phase == E_TYPEOFBOSSSTATUS.SECONDPHASE )
		{
			m_behaviour_temp = m_behaviour_temp_phase2;
		}else if( phase == E_TYPEOFBOSSSTATUS.THIRDPHASE )
		{
			m_behaviour_temp = m_behaviour_temp_phase3;
		}

		if(m_behaviour_temp != null)
		{
			m_behaviour_temp.Init();
		}
	}

	public override void OnDeath()
	{
		base.OnDeath();

		if(eventDeathForBoss != null)
		{
			eventDeathForBoss(m_score,Time.time-m_nowForDeath);
		}
	}

	protected void OnChangeBossStatus()
	{

	}

	/// <summary>
	/// Called by a part as it is destroyed. Unity defers Destroy to the end of the frame, so the
	/// part's component can still be read here. The phase comes from the removed part, so only that
	/// phase's list and count change.
	/// </summary>
	public void OnRefrush(GameObject go)
	{
		E_TYPEOFBOSSSTATUS status = go.GetComponent<TPBossSubPlane>().m_typeOfBossStatus;

		switch(status)
		{
		case E_TYPEOFBOSSSTATUS.FIRSTPHASE :
			m_betterOfFirstSubPlane.Remove(go);
			m_firstPhaseOfSubPlanesNum--;
			
			// With two first-phase parts, the second removal takes the count from 1 to 0 and the
			// boss enters SECONDPHASE.
			if(m_firstPhaseOfSubPlanesNum <= 0)
			{
				m_typeOfBossStatus = E_TYPEOFBOSSSTATUS.SECONDPHASE;

				//switch behavioure
				switchPhase(m_typeOfBossStatus);
			}
			break;
		case E_TYPEOFBOSSSTATUS.SECONDPHASE :
			m_betterOfSecondSubPlane.Remove(go);
			m_secondPhaseOfSubPlanesNum--;
			
			if(m_secondPhaseOfSubPlanesNum <= 0)
			{
				m_typeOfBossStatus = E_TYPEOFBOSSSTATUS.THIRDPHASE;
				
				switchPhase(m_typeOfBossStatus);
			}
			break;
		case E_TYPEOFBOSSSTATUS.THIRDPHASE :
			m_betterOfThirdSubPlane.Remove(go);
			m_thirdPhaseOfSubPlanesNum--;
			
			// OnDeath runs before the status becomes FORTHPHASE, so anything that reads the status
			// during death still sees THIRDPHASE.
			if(m_thirdPhaseOfSubPlanesNum <= 0)
			{
				OnDeath();
				m_typeOfBossStatus = E_TYPEOFBOSSSTATUS.FORTHPHASE;
			}
			break;
		}
	}
}

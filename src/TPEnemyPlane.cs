/*
 * Shared enemy plane logic. On init it scales score and health by global coefficients, caches the
 * camera and effect transforms and, when phase tables are given, starts with the first phase's
 * behaviour tree. Each hit can turn on smoke objects at health thresholds, and moves to the next
 * phase once health falls to the current phase limit, which subclasses hear about through
 * OnChangePhase. Each motion tick despawns the plane by lifetime or by distance from the camera.
 * OnDeath is guarded by m_flagdeath. It handles the explosion, the sound, the boss slow-motion
 * teardown or the return to the pool, the score event, the item drops and a floating score label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TPEnemyPlane : TPPlane
{
	public delegate void DelegateDeathForEnemyPlane(int score,E_PLANETYPE type);
	public static event DelegateDeathForEnemyPlane eventDeathForEnemyPlane;
	public delegate void PlaneChangeTimeScaleHandle();
	public static event PlaneChangeTimeScaleHandle PlaneChangeTimeScaleEvent;
	
	public E_Behaviour_Weapon m_weaponType;
	public int m_score;
	public float m_destroyTime;
	[HideInInspector]
	public bool m_isUnMatched;
	private float m_now;
	private Transform m_tf;
	private Transform m_camera;
	private bool m_flag;

	public TPBehaviourTreeNode[] m_phaseList;
	public int[] m_bloodLimitForPhase;
	
	protected int m_levelForPhase;
	
	protected float m_bloodForPhase;

	private Transform m_effectTF;
	public bool m_isDeathChangeCameraSpeed;

	private TPMoveCamera m_cameraComponent;

	private float m_cameraSpeed;
	
	public GameObject[] m_listForEffect;
	protected bool m_isActiveEffect;

	private int m_bloodMax;

	private float m_bloodLV = 1;

	public GameObject[] m_smokeObjs;
	
	public int[] m_bloodRatios;

	protected bool m_flagEffect = true;

	private bool m_flagdeath;

	private Vector3 m_baseV = new Vector3(0f,50f,0f);

	public float m_decFromCamera=1000;
	
	protected override void OnInit()
	{
		if(m_isDeathChangeCameraSpeed)
		{
			m_cameraComponent = TPCommonManager.m_FightCamera.GetComponent<TPMoveCamera>();

			m_cameraSpeed = m_cameraComponent.m_cameraSpeed;
		}

		// The score is scaled by the global multiplier and truncated, so 150 at 1.5 becomes 225.
		float showScore = m_score;
		showScore *= TPCommonManager.s_scoreBaseLV;
		m_score = (int)showScore;
		
		m_tf = transform;
		m_camera = TPCommonManager.m_FightCamera.transform;
		m_now = Time.time;

		// Needs a scene object named Effect, because multi-step explosions are parented under it.
		m_effectTF = GameObject.Find("Effect").transform;
		
		OnChangeTheBlood();
		
		// Either array empty means no phases.
		if(m_phaseList.Length == 0 || m_bloodLimitForPhase.Length == 0)
		{
			return;
		}

		// The same level indexes both arrays, so m_phaseList needs at least as many entries as
		// m_bloodLimitForPhase.
		m_bloodForPhase = m_bloodLimitForPhase[m_levelForPhase];

		m_behaviour_temp = m_phaseList[m_levelForPhase];

		m_flagdeath = false;
	}

	public override void OnReset()
	{
		m_flag = false;
		m_blood = m_allBlood;
		m_flagdeath = false;
	}
	
	/// <summary>
	/// Scales current health and every phase limit by the same coefficient, truncating to int, so
	/// the thresholds keep their proportions. For example, health 1000 with limits 700 and 300 at
	/// 0.5 gives 500, 350 and 150. m_bloodMax keeps the scaled health for the smoke percentage.
	/// </summary>
	void OnChangeTheBlood()
	{
		m_bloodLV = TPCommonManager.s_bloodCoefficient;

		float tmpLVBlood = m_blood;
		tmpLVBlood *= m_bloodLV;
		m_blood = (int)tmpLVBlood;
		
		m_bloodMax = m_blood;
		
		for(int i=0;i<m_bloodLimitForPhase.Length;i++)
		{
			tmpLVBlood = m_bloodLimitForPhase[i];
			tmpLVBlood *= m_bloodLV;
			m_bloodLimitForPhase[i]=(int)tmpLVBlood;
		}
	}
	
	/// <summary>
	/// While health stays above the current limit, nothing changes. At or below the limit the level
	/// rises, and if the table has a further limit, that limit, its tree and OnChangePhase take
	/// effect. With limits 700 and 300, a hit leaving 650 moves to level 1 with limit 300. A hit
	/// leaving 250 then reaches level 2, which is past the table. A single hit that crosses two
	/// limits advances only one level.
	/// </summary>
	void OnModStatus()
	{		
		if(m_blood > m_bloodForPhase)
		{
			return;
		}
		
		m_levelForPhase++;

		if(m_bloodLimitForPhase.Length - 1 < m_levelForPhase)
		{	
			return;
		}
		
		m_bloodForPhase = m_bloodLimitForPhase[m_levelForPhase];

		m_behaviour_temp = m_phaseList[m_levelForPhase];

		OnChangePhase();
	}
	
	protected override void OnBeHitted(int m_attack)
	{
		base.OnBeHitted(m_attack);
		//new created enemy plane dont't has this value,so it will cause error
		if(m_blood - m_attack > 0 && m_bloodMax != 0 && m_smokeObjs.Length != 0 && m_smokeObjs.Length != 0)
		{
			// The percentage comes from the health read after the base hit handling, minus the
			// attack. With health 400, an attack of 100 and a maximum of 1000, it is 30.
			RatioSetActiveMySmoke((m_blood-m_attack)*100/m_bloodMax);
		}		
		OnModStatus();
	}
	
	/// <summary>
	/// Scans the ratios in order and turns on the smoke at the first unused entry whose ratio the
	/// percentage has reached, then zeroes that entry so it fires only once. At most one smoke
	/// turns on per hit: with ratios 70 and 30 and a percentage of 25, only the first smoke
	/// appears, and the second appears on the next hit.
	/// </summary>
	void RatioSetActiveMySmoke(int ratio)
	{
		for(int i=0;i<m_bloodRatios.Length;i++)
		{
			if(m_bloodRatios[i] == 0)
				continue;

			if(ratio <= m_bloodRatios[i])
			{
				m_bloodRatios[i]=0;
				m_smokeObjs[i].SetActive(true);
				break;
			}
		}
	}
	protected virtual void OnChangePhase()
	{
		//for sub overwrite
	}

	protected override void OnMotion()
	{
		if(!m_isBehaviourAction)
			return;

		// m_flagEffect starts true, so the listed effects switch on at the first tick with the
		// behaviour active, and not again.
		if(m_flagEffect && !m_isActiveEffect)
		{
			m_isActiveEffect = true;
			m_flagEffect = false;
		}

		if(m_isActiveEffect && m_listForEffect != null)
		{
			m_isActiveEffect = false;

			for(int i=0;i<m_listForEffect.Length;i++)
			{
				m_listForEffect[i].SetActive(true);
			}
		}

		//outside the camera option
		if(m_tf != null && m_camera != null && gameObject.activeSelf)
		{
			// With a lifetime set, the clock starts on the first active tick and the plane returns
			// to the pool once the lifetime passes. m_flag marks that tick and OnReset clears it.
			// Without a lifetime, the plane goes once it is further from the camera in x and y
			// than m_decFromCamera times the background scale.
			if(m_destroyTime != 0)
			{
				if(!m_flag)
				{
					m_flag = true;
					m_now = Time.time;
				}
				if(Time.time - m_now > m_destroyTime && m_isBehaviourAction)
				{
					TPCreateManager.GetInstance.MyDestroy(gameObject);
				}
			}
			else
			{
				if(Vector2.Distance(m_tf.position,m_camera.position)>m_decFromCamera* TPCommonManager.s_bgScale && m_isBehaviourAction)
				{
					TPCreateManager.GetInstance.MyDestroy(gameObject);
				}
			}
		}
	}

	public override void OnDeath()
	{
		// The camera speed is restored before the once-only guard, so the restore also happens on
		// repeated calls.
		if(m_isDeathChangeCameraSpeed)
		{
			m_cameraComponent.m_cameraSpeed = m_cameraSpeed;
		}
		if(m_flagdeath)
		{
			return;
		}
		
		m_flagdeath = true;
		// MyDestroy parks the plane in its pool, so the drops and the score show where it died.
		Vector3 deathPos = transform.position;

		//get explode controller from explode; or create a controller
		if(m_effectOfDestroy != null)
		{
			// A single explosion uses a pooled effect. If the pool gives none, no explosion
			// appears. With m_times above 1, a new object under Effect gets a TPExploderComponent
			// that carries the position, offset, timing, count and scale.
			if(m_times <= 1)
			{
				GameObject shootSitGO = TPEffectManager.GetInstances().OnCreateEffect(m_effectOfDestroy);

				// With no pooled effect, death goes on with no explosion: sound, score and drops still come.
				if(shootSitGO != null)
				{
					Vector3 tmpPos = transform.position;
					tmpPos.z = -1;
					shootSitGO.transform.position = tmpPos;

					if(shootSitGO.GetComponent<TPEffect>()!= null)
					{
						shootSitGO.GetComponent<TPEffect>().m_effectPlayType = TPEffect.E_EffectPlayType.Explode;
					}
				}
			}
			else
			{
				GameObject target = new GameObject();
				target.transform.parent = m_effectTF;

				TPExploderComponent tmpExplodeComponent = target.AddComponent<TPExploderComponent>();

				tmpExplodeComponent.m_planeType = m_planeType;
				tmpExplodeComponent.m_explode = m_effectOfDestroy;
				tmpExplodeComponent.m_basePos = transform.position;
				tmpExplodeComponent.m_offset = m_offset;
				tmpExplodeComponent.m_time = m_time;
				tmpExplodeComponent.m_times = m_times;
				tmpExplodeComponent.m_scale = m_scale;
			}
		}

		// The explosion sound plays only for single-explosion deaths, and only for the three
		// listed plane types.
		if(m_times <= 1)
		{
			switch(m_planeType)
			{
			case E_PLANETYPE.BATMAN:
	                        if (TPCommonManager.s_audioManager != null)
	                        {
		                    TPCommonManager.s_audioManager.PlayingSmallEnemyExplode();
	                        }
				break;
			case E_PLANETYPE.ELITE:
			case E_PLANETYPE.PARTS:
	                        if (TPCommonManager.s_audioManager != null)
	                        {
		                    TPCommonManager.s_audioManager.PlayingMiddleEnemyExplode();
	                        }
				break;
			case E_PLANETYPE.BOSS:
	                        if (TPCommonManager.s_audioManager != null)
	                        {
		                    TPCommonManager.s_audioManager.PlayingBigEnemyExplode();
	                        }
				break;
			}
		}
		
		// For a boss, the player becomes invincible and time slows to a tenth. The Bullet object
		// is moved far away, and every child of Create except the first is hidden. The boss's own
		// weapons close, listeners are notified and the player's weapons close.
		if(m_planeType == E_PLANETYPE.BOSS)
		{
			TPCommonManager.s_isPlayerInvincible = true;
			
			Time.timeScale = 0.1f;
			GameObject bulletGo = GameObject.Find("Bullet");
			if(bulletGo!=null)
			{
				bulletGo.transform.localPosition =new Vector3(-50000,0,-10000);
			}
			GameObject createGo = GameObject.Find("Create");
			if(createGo!=null)
			{
				for(int i=1;i<createGo.transform.childCount;i++)
				{
					createGo.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
			TPWeaponMotion[] tempWeapons = GetComponentsInChildren<TPWeaponMotion>(true);
			foreach(TPWeaponMotion item in tempWeapons)
			{
				item.CloseWeapon(true);
			}
			
			if(PlaneChangeTimeScaleEvent != null)
			{
				PlaneChangeTimeScaleEvent();
			}
			
			if(TPCommonManager.s_Player != null)
			{
				TPCommonManager.s_Player.GetComponent<TPPlayerPlane>().ClosePlayerWeapon();
			}

			// Invoke counts scaled time, so at a time scale of 0.1 this 0.5 s wait lasts about 5
			// real seconds.
			Invoke("OnDestroyBoss",0.5f);
		}
		else
		{
			TPCreateManager.GetInstance.MyDestroy(gameObject);
		}
		
		// The score event fires only for ELITE and BATMAN planes whose health is gone. A death
		// with health left gives no event.
		if(m_blood <= 0)	
		{
			if(m_planeType == E_PLANETYPE.ELITE || m_planeType == E_PLANETYPE.BATMAN)
			{
				if(eventDeathForEnemyPlane != null)
				{
					eventDeathForEnemyPlane(m_score,m_planeType);
				}
			}
		}
		
		// Drops and the score label appear at deathPos on every death that passes the guard. The
		// label sits 50 units higher and needs a tk2dTextMesh on the pooled object.
		TPItemManager.Instance.CreateProp(deathPos,m_props,m_probabilitys,m_typeOfProbability);
		
		GameObject go = TPPropManager.GetInstances().GetPropGO();
		
		if(go!=null)
		{
			go.transform.position = deathPos + m_baseV;
			go.GetComponent<tk2dTextMesh>().text = "+ "+m_score;
		}
	}

	/// <summary>
	/// Needs a scene object named Create. It is moved far off before the boss goes back to the
	/// pool.
	/// </summary>
	void OnDestroyBoss()
	{
		GameObject createGo = GameObject.Find("Create");
		createGo.transform.localPosition =new Vector3(-100000,0,0);

		TPCreateManager.GetInstance.MyDestroy(gameObject);
	}

	void OnDestroy()
	{
		// When an Enemy-tagged plane is destroyed, it leaves the global alive list and the list's
		// spare capacity is trimmed.
		if(gameObject.tag.Equals("Enemy"))
		{
			TPCommonManager.s_enemyAliveList.Remove(this);

			TPCommonManager.s_enemyAliveList.TrimExcess();
		}
	}
}

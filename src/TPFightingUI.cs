/*
 * Runs the in-fight HUD: it finds its child widgets by path, subscribes to gameplay events (enemy
 * and boss hurt or death, item pickups, revive, bomb purchase, pause results) and turns them into
 * score, combo, bonus multipliers and bomb and life counters. Most of that state lives in
 * TPCommonManager static fields, so other screens read the same values. Update expires the combo
 * after 4 idle seconds, banks gold one second after the first pickup and polls an async scene
 * load. A boss death leads through OnEndOfTheGame to the next level or to OnSendMsgOfGameOver,
 * which computes the final score and gold and may post the score to a server; OnDestroy removes
 * every subscription made in OnGetListener.
 */
using UnityEngine;
using System.Collections;

public class TPFightingUI : MonoBehaviour {
	
	//Boom particle prefab
	public GameObject m_particleEffect;
	
	//Used to switch between scenes
	public GameObject m_fabe;
	
	//Gold prefab
	public GameObject m_gold;
	public GameObject m_btnNO;
	public GameObject m_btnRet;
	public GameObject m_btnOKParse;
	/// <summary>
	/// Transform that Update raises 5 units per frame for half of m_periodGold after gold is
	/// banked; otherwise it is parked at m_basePosGold.
	/// </summary>
	public Transform m_scoreShow;
	public UILabel m_labScore;
	public UISprite m_planeSprite;
	/// <summary>
	/// Label that InitPlaneLive fills with the remaining life count.
	/// </summary>
	public UILabel m_planeLabLive;
	//For save the transform of player
	private Transform m_tf;
	
	//Blood
	private Transform m_blood;
	/// <summary>
	/// Slider on "Top/blood"; OnChangeSliderForBossBlood clamps its value to at least 0.
	/// </summary>
	private UISlider m_bossBlood;
	
	//Level,
	private UISprite m_level1;
	private UISprite m_level2;
	/// <summary>
	/// Sprite name of a digit widget minus its last character; appending a digit character selects
	/// that digit's sprite, so a widget authored as prefix+"5" lets prefix+"7" show a 7.
	/// </summary>
	private string m_statePrefix;
	private string m_levelPrefix;
	
	//Bonus
	private UISprite m_state1Num1;
	private UISprite m_state1Num2;
	private UISprite m_state1Num3;
	
	//Skill
	private UISprite m_state2Num1;
	private UISprite m_state2Num2;
	private UISprite m_state2Num3;
	
	//Scores
	private UILabel m_scoresLabel;
	
	//NUM of equipment
	private UISprite m_boomNUM;
	
	//Equipment
	private GameObject m_boom;
	
	//Some use info
	private Transform m_hits;
	/// <summary>
	/// Units, tens and hundreds digit sprites of the combo counter: OnShowEffectForHits puts the
	/// last character of the count in F, the one before it in S and the first of three in T.
	/// </summary>
	private Transform m_hitsForF;
	private Transform m_hitsForS;
	private Transform m_hitsForT;
	
	private Camera m_fightUICamera;
	
	//Boom prefab name
	private string m_boomNumPrefix;
	
	//Save scores
	private int m_scoreForAllGame;
	/// <summary>
	/// Time of the last enemy kill; Update resets the combo once more than m_periodForDoubleHit
	/// seconds pass without another.
	/// </summary>
	private float m_nowForDoubleHit;
	private int m_doubleHit;
	private float m_periodForDoubleHit=4.0f;
	/// <summary>
	/// Used by OnCalcTime: the boss time bonus is max(1, 1.5 - seconds*0.01) - 1, so 0.5 at 0 s,
	/// falling to 0 at 50 s or later.
	/// </summary>
	private float m_maxLVForTime=1.5f;
	/// <summary>
	/// Both bonus multipliers start growing only after this many seconds since s_nowForLive or
	/// s_nowForBoom.
	/// </summary>
	private float m_periodForLive=15.0f;
	/// <summary>
	/// Step added to the hit multiplier per combo kill and to each other multiplier per second of
	/// growth.
	/// </summary>
	private float m_tempForBonusSeconds=0.01f;
	
	//Double hit
	private string m_prefixHits;
	
	//Instance
	public static TPFightingUI fightUI;
	
	//Skill button
	private GameObject m_skillBtn;
	
	/// <summary>
	/// Set when the lethal-hit handler runs and cleared by a direct button tap or after a purchase
	/// result; when a purchase fails while it is set, the player dies.
	/// </summary>
	private bool m_flagBoom;
	
	private GameObject m_fabeClone;
	
	private void Awake()
	{
		// Assigned in Awake so other scripts can reach the HUD before any Start runs.
		fightUI = this;
		
		m_skillBtn = transform.FindChild("Skill").gameObject;
	}
	
	// Use this for initialization
	void Start()
	{
		// Unlike fightUI, this shared reference keeps the first instance and is never overwritten
		// here.
		if(TPCommonManager.s_TPFightingUI == null)
		{
			TPCommonManager.s_TPFightingUI = this;
		}
	
		// Must run first: every later call here, and every handler registered next, uses the
		// widgets it caches.
		OnGetGameObject();
		OnGetListener();
		OnBonusToSurviveInit(((float)TPCommonManager.s_playerBloodNew)/((float)TPCommonManager.s_playerBlood));
		
		// Starts at once and repeats every second; CancelInvoke in OnDestroy stops it.
		InvokeRepeating("OnChangeTheValueOfBonus",0,1);
		
		OnChangeValueOfPrefab(E_TYPEOFSPRITE.BOOM);
		OnChangeValueOfPrefab(E_TYPEOFSPRITE.LIVE);
		OnChangeLevel();
		OnScoresInit();
		OnDoubleHitInit();
		OnCloseHits();
		OnChangeSliderForBossBlood(1.0f);
		OnParseInit();
		
		// Hands the skill button to the player's skill manager when both the plane and the
		// component exist.
		if(TPPlayerPlane.playerPlane && TPPlayerPlane.playerPlane.GetComponent<TPSkillManager>())
		{
			TPPlayerPlane.playerPlane.GetComponent<TPSkillManager>().m_energyObj = m_skillBtn;
		}
	}
	
	//get some use components
	private void OnGetGameObject()
	{
		m_tf = transform;
		
		m_fightUICamera = m_tf.parent.FindChild("Camera").camera;
		
		m_blood = m_tf.FindChild("Top/blood");
		m_bossBlood = m_blood.GetComponent<UISlider>();
		
		m_state1Num1 = m_tf.FindChild("state1/num/big").GetComponent<UISprite>();
		m_state1Num2 = m_tf.FindChild("state1/num/litter1").GetComponent<UISprite>();
		m_state1Num3 = m_tf.FindChild("state1/num/litter2").GetComponent<UISprite>();
		
		m_state2Num1 = m_tf.FindChild("state2/num/big").GetComponent<UISprite>();
		m_state2Num2 = m_tf.FindChild("state2/num/litter1").GetComponent<UISprite>();
		m_state2Num3 = m_tf.FindChild("state2/num/litter2").GetComponent<UISprite>();
		
		m_level1 = m_tf.FindChild("TopRight/level/num/big").GetComponent<UISprite>();
		m_level2 = m_tf.FindChild("TopRight/level/num/litter").GetComponent<UISprite>();
		
		// The three digit prefixes need non-empty sprite names, since Substring with a length of
		// -1 throws.
		m_statePrefix = m_state1Num1.spriteName.Substring(0,m_state1Num1.spriteName.Length-1);
		m_levelPrefix = m_level1.spriteName.Substring(0,m_level1.spriteName.Length-1);
		
		// The score label is optional; OnChangeScores and OnScoresInit skip it when absent.
		if(m_tf.FindChild("TopLeft/scores"))
		{
			m_scoresLabel = m_tf.FindChild("TopLeft/scores").GetComponent<UILabel>();
		}
		
		m_boomNUM = m_tf.FindChild("BottomLeft/boom/boomNum").GetComponent<UISprite>();
		
		m_boomNumPrefix = m_boomNUM.spriteName.Substring(0,m_boomNUM.spriteName.Length-1);
		
		m_boom = m_tf.FindChild("BottomLeft/boom/prop").gameObject;
		m_parse = m_tf.FindChild("TopLeft/parse").gameObject;
		m_parsebg = m_tf.FindChild("TopLeft/parsebg").gameObject;
		m_screen = m_tf.FindChild("screen").gameObject;
		
		//Double hit
		m_hits = m_tf.FindChild("Left/hits");
		
		m_hitsForF = m_hits.FindChild("nums/f");
		m_hitsForS = m_hits.FindChild("nums/s");
		m_hitsForT = m_hits.FindChild("nums/t");
		
		m_prefixHits = m_hitsForF.GetComponent<UISprite>().spriteName;
		m_prefixHits = m_prefixHits.Substring(0,m_prefixHits.Length-1);
		// Hides the pause button and its background when s_playType is 1, shows them otherwise.
		OnVisitHidparse();
	
	}
	
	private void OnVisitHidparse()
	{
		if(TPCommonManager.s_playType == 1)
		{
			m_parsebg.SetActive(false);
			m_parse.SetActive(false);
		}
		else
		{
			m_parsebg.SetActive(true);
			m_parse.SetActive(true);
		}
	}
	
	/// <summary>
	/// Replaces the blood bar's position tween: true slides from m_form to m_to, false slides back,
	/// each in 0.5 s. If the present tween already starts from the requested point, it is left
	/// running, so repeated calls in the same direction don't restart it.
	/// </summary>
	public void OnBloodItween(bool flag)
	{
		TweenPosition tpTP;
		if((tpTP = m_blood.GetComponent<TweenPosition>()) != null)
		{
			if(flag && tpTP.from == m_form)
			{
				return;
			}
			else if(!flag && tpTP.from == m_to)
			{
				return;
			}
			Destroy(tpTP);
		}
		
		tpTP = m_blood.gameObject.AddComponent<TweenPosition>();
		if(flag)
		{	
			tpTP.from = m_form;
			tpTP.to = m_to;
			tpTP.duration = 0.5f;
		}
		else
		{
			tpTP.from = m_to;
			tpTP.to = m_form;
			tpTP.duration = 0.5f;
		}
	}
	
	//Initialize and register some events
	private void OnGetListener()
	{
		UIEventListener.Get(m_boom).onClick+=OnClickForBoom;
		UIEventListener.Get(m_parse).onClick+=OnClickForParse;
		
		TPPlayerPlane.eventBonusToSurviveForPlayer+=TPPlayerPlane_eventBonusToSurviveForPlayer;
		
		TPBossPlane.eventHurtForBoss+=TPBossPlane_eventHurtForBoss;
		TPBossPlaneForEntirety.eventHurtForBoss+=TPBossPlaneForEntirety_eventHurtForBoss;
		TPPlayerPlane.eventDeathForPlayer+=TPPlayerPlane_eventDeathForPlayer;
		
		TPEnemyPlane.eventDeathForEnemyPlane+=TPEnemyPlane_eventDeathForEnemyPlane;
		TPBossPlane.eventDeathForBoss+=TPBossPlane_eventDeathForBoss;
		TPBossPlaneForEntirety.eventDeathForBoss+=TPBossPlane_eventDeathForBoss;
		
		TPItem.eventItem+=TPItem_eventItem;
		
		TPRevive.eventRivive+=TPRevive_eventRivive;
		
		TPUIManager.EventQuit+=TPUIManager_EventQuit;
		
		TPBuyBoom.EventBuyBoom+=TPBuyBoom_EventBuyBoom;
		
		TPParse.EventParse+=TPParse_EventParse;
	}
	
	
	
	/// <summary>
	/// Result 1 adds 3 bombs (showing message 6) and fires one at once; the null argument keeps
	/// m_flagBoom so the lethal-hit state survives until the flag is cleared below. Any other
	/// result kills the player only if the prompt came from a lethal hit.
	/// </summary>
	private void TPBuyBoom_EventBuyBoom (int result)
	{
		if(result == 1)
		{
			AddBoom(3);
			
			OnClickForBoom(null);
		}
		else
		{
			if(m_flagBoom)
			{
				TPPlayerPlane.playerPlane.OnDeath();
			}
		}
		
		m_flagBoom = false;
	}
	
	//Bonus plant events
	private int TPPlayerPlane_eventBonusToSurviveForPlayer()
	{
		// Returns 1 when a bomb was available and fired to save the player, 0 otherwise; the flag
		// is set first so a later purchase result knows it came from here.
		m_flagBoom = true;
		
		if(TPCommonManager.s_skillNum>0)
		{
			OnClickForBoom(null);
			return 1;
		}
		else
		{
			TPCommonManager.s_isNewGame = false;
		}
		return 0;
	}
	
	private void ShowBoomBuyUI()
	{
		TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BUYBOOM);
	}
	
	//Attributes initialization	
	public void InitPlaneLive()
	{
		// Shown lives are s_playerOfLive plus the stored "PlayerLive" value minus one, clamped at
		// 0: 3 and 2 show 4, 0 and 0 show 0.
		int lifeNum = TPCommonManager.s_playerOfLive+PlayerPrefs.GetInt("PlayerLive",0)-1;
		lifeNum = lifeNum<0?0:lifeNum;
		
		m_planeLabLive.text = "" + lifeNum;
		
		m_planeSprite.spriteName = "Plane"+TPCommonManager.s_MySelectPlaneId;
	}
	
	void TPRevive_eventRivive(int result){
		if(result == 1)
		{
			OnChangeValueOfPrefab(E_TYPEOFSPRITE.LIVE);
		}
	}
	
	//On update
	void Update()
	{
		// Combo window: more than 4 s since the last kill resets the count and the hit multiplier
		// and hides the counter.
		if(Time.time-m_nowForDoubleHit>m_periodForDoubleHit)
		{
			OnDoubleHitInit();
			OnCloseHits();
		}
		
		// asyncOperation is set only by ChangeScene; once that load completes the UI is rebuilt
		// with the boss UI.
		if(asyncOperation != null && asyncOperation.isDone)
		{
			TPCommonManager.s_ZenviRioManager.OnDestroyUI();
			if(TPCommonManager.s_MainBg)
			{
				TPCommonManager.s_MainBg.SetActive(true);
			}
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSUI);
		}
		
		// Gold is batched: the first pickup starts a 1 s window and GetGold then banks every
		// pickup counted in it at once.
		if(m_flagGold&&((Time.time - m_nowGold)>m_periodGold))
		{
				GetGold();
				m_nowShow = Time.time;
		}
		// For the first half period after banking, m_scoreShow rises 5 units each frame.
		if ((Time.time - m_nowShow) < (0.5f*m_periodGold))
		{
			m_scoreShow.localPosition += new Vector3(0,5,0);
		}
		else
		{
			m_scoreShow.localPosition = m_basePosGold;
		}
	}
	
	//Get gold
	private void GetGold()
	{
		// Rate tiers by pickups in the window: under 5 gives 1.0, 5 to 14 gives 1.3, 15 or more
		// gives 1.6. The item value is cast to int before multiplying, so 10 points with 15
		// pickups gives 150 * 1.6 = 240.
		float bonusRate = 1.0f;
		if(m_countGold<5)
		{
			bonusRate = 1.0f;
		}
		else if(m_countGold<15)
		{
			bonusRate = 1.3f;	
		}
		else
		{
			bonusRate = 1.6f;
		}
		
		float scoreLocal = (int)TPCommonManager.s_scoresOfGoldItem*m_countGold*bonusRate;
			
		// Clearing the flag and count lets the next pickup open a fresh window.
		m_flagGold = false;
			
		m_scoreForAllGame +=(int)scoreLocal;
			
		OnChangeScores();
			
		m_countGold=0;
			
		OnShowGold((int)scoreLocal,bonusRate);
	}
	
	//Display scores gained by getting gold
	private void OnShowGold(int score,float num)
	{
		// Without a player plane the banked score is still added; only its display is skipped.
		if(TPPlayerPlane.playerPlane == null)
		{
			return;
		}
		
		TPPlayerPlane.playerPlane.ShowScore(score,num);
	}
	
	private Vector3 locPlayerPos;
	private Vector3 locPlayerScreenPos;
	private Vector3 locScorePos;
	private Transform m_player;
	private Vector3 baseV3 = new Vector3(0,100,0);
	
	//Calc Score position
	private Vector3 CalcPosShow()
	{
		// Maps the player's position through the fight camera to screen space and returns that
		// point raised 100 pixels.
		locPlayerPos = m_player.localPosition;
		
		locPlayerScreenPos = TPCommonManager.m_FightCamera.WorldToScreenPoint(locPlayerPos);
		
		locScorePos = m_fightUICamera.ScreenToWorldPoint(locPlayerScreenPos);
		
		return (locPlayerScreenPos+baseV3);
	}
	
	//Double hit initialization
	private void OnDoubleHitInit()
	{
		// Resets the combo count and sets the hit multiplier back to 1.0, which makes the hit
		// bonus on kills zero.
		m_doubleHit = 0;
		TPCommonManager.s_scoresBonus_a4 = 1.0f;
	}
	
	//Double hit
	private void OnDoubleHit()
	{
		// Each kill refreshes the window; from the third kill on, the hit multiplier grows by 0.01
		// per kill and the counter is shown, so the fifth kill leaves it near 1.03.
		m_nowForDoubleHit = Time.time;
		m_doubleHit++;
		if(m_doubleHit<3)
		{
			return;
		}
		TPCommonManager.s_scoresBonus_a4 +=m_tempForBonusSeconds;
		
		OnOpenHits();
		OnShowEffectForHits(""+m_doubleHit);
	}
	
	//Double hit UI open
	private void OnOpenHits()
	{
		m_hits.gameObject.SetActive(true);
	}
	
	//Hit UI close
	private void OnCloseHits()
	{
		// Hides the container and all three digits so a later, shorter count shows no stale
		// digits.
		m_hits.gameObject.SetActive(false);
		m_hitsForF.gameObject.SetActive(false);
		m_hitsForS.gameObject.SetActive(false);
		m_hitsForT.gameObject.SetActive(false);
	}
	
	//Show hit UI
	private void OnShowEffectForHits(string hits)
	{
		// Only counts of one to three characters match a case; a longer count leaves the digits as
		// they were. For "27", F shows 7 and S shows 2.
		switch(hits.Length)
		{
			case 1:
			{
				m_hitsForF.gameObject.SetActive(true);
				m_hitsForS.gameObject.SetActive(false);
				m_hitsForT.gameObject.SetActive(false);
				
				m_hitsForF.GetComponent<UISprite>().spriteName = m_prefixHits+hits;
				m_hitsForF.GetComponent<NumScaleChangeManager>().OnChangeScaleForNum();
				break;
			}
			case 2:
			{
				m_hitsForF.gameObject.SetActive(true);
				m_hitsForS.gameObject.SetActive(true);
				m_hitsForT.gameObject.SetActive(false);
				
				m_hitsForF.GetComponent<UISprite>().spriteName = m_prefixHits+hits[1];
				m_hitsForS.GetComponent<UISprite>().spriteName = m_prefixHits+hits[0];
				
				m_hitsForF.GetComponent<NumScaleChangeManager>().OnChangeScaleForNum();
				m_hitsForS.GetComponent<NumScaleChangeManager>().OnChangeScaleForNum();
				
				
				break;
			}
			case 3:
			{
				m_hitsForF.gameObject.SetActive(true);
				m_hitsForS.gameObject.SetActive(true);
				m_hitsForT.gameObject.SetActive(true);
				
				m_hitsForF.GetComponent<UISprite>().spriteName = m_prefixHits+hits[2];
				m_hitsForS.GetComponent<UISprite>().spriteName = m_prefixHits+hits[1];
				m_hitsForT.GetComponent<UISprite>().spriteName = m_prefixHits+hits[0];
	
				m_hitsForF.GetComponent<NumScaleChangeManager>().OnChangeScaleForNum();
				m_hitsForS.GetComponent<NumScaleChangeManager>().OnChangeScaleForNum();
				m_hitsForT.GetComponent<NumScaleChangeManager>().OnChangeScaleForNum();
				break;
			}
		}
	}
	
	//Used to respond to the player death message
	private void TPPlayerPlane_eventDeathForPlayer()
	{
		OnChangeValueOfPrefab(E_TYPEOFSPRITE.LIVE);
	}
	
	//Used to respond to the boss hurt message
	private void TPBossPlane_eventHurtForBoss(float lv)
	{
		// Both boss kinds report remaining health as a fraction that goes straight to the slider.
		OnChangeSliderForBossBlood(lv);
	}
	
	//Used to respond to the world boss hurt message
	private void TPBossPlaneForEntirety_eventHurtForBoss(float lv)
	{
		OnChangeSliderForBossBlood(lv);
	}
	
	//Boss blood plant initialization
	private void OnChangeSliderForBossBlood(float lv)
	{
		// Negative fractions are clamped to 0; values above 1 pass through unchanged.
		lv = lv>0?lv:0;
		m_bossBlood.sliderValue = lv;
	}
	
	//Equipment bonus slider initialization
	private void OnBonusToSurviveInit(float lv)
	{
	}
	
	//Add a bomb
	public void AddBoom()
	{
		// Item pickup path: one bomb, with message 8 instead of the purchase message 6.
		AddBoom(1,false);
	}
	
	/// <summary>
	/// Passes num to slot 3 of SetIntPlayerPrefs, the slot OnClickForBoom passes -1 to and
	/// OnChangeValueOfPrefab reads back as the bomb count.
	/// </summary>
	public void AddBoom(int num,bool flag = true)
	{
		//Used to indicate new players first row
		TPCommonManager.s_isNewGame = true;
		
		TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3,num);
		OnChangeValueOfPrefab(E_TYPEOFSPRITE.BOOM);
		
		if(flag)
		{
			OnShow(6);
		}
		else
		{
			//Get bomb
			OnShow(8);
		}
	}
	
	//Equipment cooling slider initialization
	private void OnBonusToBoomInit()
	{
		// Redraws the second state display from the bomb multiplier, which OnClickForBoom has just
		// reset to 1.0.
		OnChangeStateSprite(2,""+TPCommonManager.s_scoresBonus_a3);
	}

	//Click event for boom
	public void OnClickForBoom(GameObject go)
	{
		// Calls made outside play mode do nothing.
		if(!Application.isPlaying)
		{
			return;
		}
		// A tap on the bomb button opens no prompt for a lethal hit.
		if(go != null)
		{
			m_flagBoom = false;
		}
		
		//The player person empty that return
		if(TPCommonManager.s_Player == null)
		{
			return;
		}
		
		//The boom count is zero can not click the boom button
		if(TPCommonManager.s_skillNum <= 0)
		{
			// With no bombs, players not flagged as new get the purchase prompt; either way
			// nothing fires.
			if(!TPCommonManager.s_isNewPlayer)
			{
				//Prompt player to buy
				ShowBoomBuyUI();
			}
			return;
		}
		
		//The time while click the boom button for killing all the enemy plane
		TPCommonManager.s_nowForBoom = Time.time;
		
		// Resetting the time mark and the multiplier drops the bomb bonus to zero and restarts its
		// 15 s wait in OnChangeTheValueOfBonus.
		TPCommonManager.s_scoresBonus_a3 = 1.0f;
		OnBonusToBoomInit();
		
		// Consumes one bomb, then the count is read back into s_skillNum and the sprite below.
		TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3,-1);
		
		if(TPCommonManager.s_audioManager != null)
		{
			TPCommonManager.s_audioManager.PlayingSkill();	
		}
		OnChangeValueOfPrefab(E_TYPEOFSPRITE.BOOM);
		
		if(null == m_particleEffect)
		{
			return;
		}
		
		GameObject clone = TPEffectManager.GetInstances().OnCreateEffect(m_particleEffect);
		
		if(clone == null)
		{
			return;
		}
		
		Vector3 locSca = clone.transform.localScale;
		clone.transform.localScale = locSca;
		
		// The effect starts at the player and carries a TPSkillMotion holding the gold prefab.
		clone.transform.position = TPCommonManager.s_Player.position;
		
		TPSkillMotion skillMotionLocal = clone.AddComponent<TPSkillMotion>();
		skillMotionLocal.m_prefab = m_gold;
	}
	
	//Used to respond to EVENTItem event method
	private void TPItem_eventItem(E_ItemType type)
	{
		// A bomb item raises the per-game pickup count and adds one bomb; a gold item opens the
		// batching window on its first pickup and is counted.
		if(TPCommonManager.s_audioManager != null)
		{
			TPCommonManager.s_audioManager.PlayingEatItem();
		}
		switch(type)
		{
			case E_ItemType.Bomb:
			{
				TPCommonManager.s_boomNumForPlaying++;
				AddBoom();
				break;
			}
			case E_ItemType.Gold:
			{
				if(!m_flagGold)
				{
					m_nowGold = Time.time;
					m_flagGold = true;
				}
				m_countGold++;
				break;
			}
		}
	}
	
	//Level change 
	private void OnChangeLevel()
	{
		// The last two characters of the loaded scene name become the two level digits, so a name
		// ending "23" shows 2 and 3; an empty name falls back to "11". Names of one character make
		// Substring throw.
		string localLVStr = Application.loadedLevelName;
		
		
		if(string.IsNullOrEmpty(localLVStr))
		{
			localLVStr = "11";
		}
		
		localLVStr = localLVStr.Substring(localLVStr.Length - 2, 2);
		
		OnChangeLabel(localLVStr.Substring(0,localLVStr.Length-1),localLVStr.Substring(localLVStr.Length-1));
	}
	
	//Change to level number
	private void OnChangeLabel(string bigLevel,string miniLevel)
	{
		OnChangeSprite(m_level1,m_levelPrefix,bigLevel);
		OnChangeSprite(m_level2,m_levelPrefix,miniLevel);
	}
	
	//Bonus number sprite change
	private void OnChangeStateSprite(int type,string num)
	{
		// Draws a multiplier string as three digits by position: "1.25" shows 1,2,5, "1.3" shows
		// 1,3,0 and "1" shows 1,0,0. Positions 0 and 2 are read directly, so one digit before the
		// point is expected. Type 1 draws state1, any other type state2.
		if(type == 1)
		{
			if(num.IndexOf('.') !=-1)
			{
				OnChangeSprite(m_state1Num1,m_statePrefix,num[0].ToString());
				OnChangeSprite(m_state1Num2,m_statePrefix,num[2].ToString());
				OnChangeSprite(m_state1Num3,m_statePrefix,num.Length<4?"0":num[3].ToString());
			}
			else
			{
				OnChangeSprite(m_state1Num1,m_statePrefix,num);
				OnChangeSprite(m_state1Num2,m_statePrefix,"0");
				OnChangeSprite(m_state1Num3,m_statePrefix,"0");
			}
		}
		else
		{
			if(num.IndexOf('.') !=-1)
			{
				OnChangeSprite(m_state2Num1,m_statePrefix,num[0].ToString());
				OnChangeSprite(m_state2Num2,m_statePrefix,num[2].ToString());
				OnChangeSprite(m_state2Num3,m_statePrefix,num.Length<4?"0":num[3].ToString());
			}
			else
			{
				OnChangeSprite(m_state2Num1,m_statePrefix,num);
				OnChangeSprite(m_state2Num2,m_statePrefix,"0");
				OnChangeSprite(m_state2Num3,m_statePrefix,"0");
			}
		}
	}
	
	//Change level
	private void OnChangeSprite(UISprite sprite,string prefix,string num)
	{
		sprite.spriteName = prefix+num;	
	}
	
	//Scores statistics
	private void TPEnemyPlane_eventDeathForEnemyPlane(int score,E_PLANETYPE type)
	{
		// The combo is counted first so this kill's hit multiplier is already applied. Each bonus
		// is score times (multiplier - 1), truncated: 200 points with the live multiplier at 1.5
		// and the others at 1.0 adds 100 live bonus and 300 in total, while a 10-point enemy at
		// 1.03 adds no hit bonus.
		OnDoubleHit();
		TPCommonManager.s_scoresBase +=score;
		//Attribute Calc
		int localForLive = (int)(score*((float)TPCommonManager.s_scoresBonus_a2-1.0f));
		int localForBoom = (int)(score*((float)TPCommonManager.s_scoresBonus_a3-1.0f));
		int localForHits = (int)(score*((float)TPCommonManager.s_scoresBonus_a4-1.0f));
		
		TPCommonManager.s_scoresLive +=localForLive;
		
		TPCommonManager.s_scoresBomb +=localForBoom;
		
		TPCommonManager.s_scoresHits +=localForHits;
		
		m_scoreForAllGame +=score+localForLive+localForBoom+localForHits;
		
		OnChangeScores();
	}
	
	//Boss scores statistics
	private void TPBossPlane_eventDeathForBoss(int score,float lastTime)
	{
		// Removes this handler from TPBossPlaneForEntirety.eventDeathForBoss after the first death
		// of either boss kind; the TPBossPlane subscription stays.
		TPBossPlaneForEntirety.eventDeathForBoss-=TPBossPlane_eventDeathForBoss;
		TPCommonManager.s_scoresBase +=score;
		//Attribute Calc
		int localForLive = (int)(score*((float)TPCommonManager.s_scoresBonus_a2-1.0f));
		
		int localForBoom = (int)(score*((float)TPCommonManager.s_scoresBonus_a3-1.0f));
		
		// Boss score is base times one plus the time bonus, plus the live and bomb bonuses; no hit
		// bonus applies.
		float curTimeScores = (score+score*OnCalcTime(lastTime)+localForLive+localForBoom);
		
		TPCommonManager.s_scoresLive +=localForLive;
		
		TPCommonManager.s_scoresBomb +=localForBoom;
		
		
		m_scoreForAllGame +=(int)curTimeScores;
		
		OnChangeScores();
		
		// Empties the bar, slides it back and ends the game 3 s later.
		OnChangeSliderForBossBlood(0);
		
		OnBloodItween(false);
		
		Invoke("OnEndOfTheGame",3.0f);
	}
	
	/// <summary>
	/// Outside boss style, OnIsGameOver decides: 0 runs final scoring, 1 fades and moves to the
	/// next scene 3 s later, 2 offers revive, anything else shows the end UI. In boss style a true
	/// OnIsBossGameOver offers revive, otherwise the boss end UI is shown.
	/// </summary>
	private void OnEndOfTheGame()
	{
		if(TPCommonManager.s_isBossStyle == 0)
		{
			if(TPCommonManager.s_ZenviRioManager.OnIsGameOver() == 0)
			{
				OnSendMsgOfGameOver();
			}
			else
			{
				if(TPCommonManager.s_ZenviRioManager.OnIsGameOver() == 1)
				{
					OnCreateFabe();
					Invoke("OnGoToTheNextScene",3.0f);
				}
				else if(TPCommonManager.s_ZenviRioManager.OnIsGameOver() == 2)
				{
					TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.REVIVEUI);
				}
				else
				{
					TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GAMEENDUI);
				}
			}
		}
		else
		{
			if(TPCommonManager.s_ZenviRioManager.OnIsBossGameOver())
			{
				TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.REVIVEUI);
			}
			else
			{
				TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSENDUI);
			}
		}
	}
	
	//Go to the next scene
	private void OnGoToTheNextScene()
	{
		//Count Levels change data
        if (TPCommonManager.s_level != 0)
        {
            // A nonzero level is reported complete to both trackers, the second with id 100 plus
            // the level, so level 3 reports "103"; the level then advances.
            DCLevels.complete("关卡" + TPCommonManager.s_level);
            Umeng.GA.FinishLevel("" + (100 + TPCommonManager.s_level));
        }
        TPCommonManager.s_level ++;
        
        print(TPCommonManager.s_level);
        
		// Swaps to the loading UI; DestroyFabe runs 0.5 s later.
		TPCommonManager.s_ZenviRioManager.OnDestroyUI();
		
		TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
		
		Invoke("DestroyFabe",0.5f);
	}
	
	//Type of number sprite
	enum E_TYPEOFSPRITE{
		BOOM,
		LIVE
	}
	
	/// <summary>
	/// Resets the boss bar to full, redraws the level digits from the newly loaded scene name and
	/// removes the fade.
	/// </summary>
	private void DestroyFabe()
	{
		OnChangeSliderForBossBlood(1.0f);
		OnChangeLevel();
		
		Destroy(m_fabeClone);
	}
	
	//Used to change the scene from light to dark effect
	private void OnCreateFabe()
	{
		// No fade is made when no prefab is assigned.
		if(m_fabe != null)
		{
			m_fabeClone = Instantiate(m_fabe) as GameObject;
		}
	}
	
	//Time Calc
	private float OnCalcTime(float time)
	{
		// At 0 s this gives 1.5 - 1 = 0.5, so a 1000-point boss with multipliers at 1.0 scores
		// 1500; at 50 s or more it gives 0, scoring 1000.
		return (Mathf.Max(1.0f,m_maxLVForTime-time*0.01f)-1.0f);
	}
	
	//Change scores
	private void OnChangeScores()
	{
		// Publishes the running total; OnScoresInit seeds that total from s_scores, so a new
		// instance continues from the last published score.
		TPCommonManager.s_scores = m_scoreForAllGame;
		if(m_scoresLabel != null)
		{
			m_scoresLabel.text = TPCommonManager.s_scores.ToString();
		}
	}
	
	//Scores initialization
	private void OnScoresInit()
	{
		m_scoreForAllGame = TPCommonManager.s_scores;
		if(m_scoresLabel != null)
		{
			m_scoresLabel.text = TPCommonManager.s_scores.ToString();
		}
	}
	
	//Bonus Calc
	private void OnChangeTheValueOfBonus()
	{
		// Runs once a second: after 15 s without a reset each multiplier grows by 0.01 per second
		// up to its maximum, so going from 1.0 to 1.5 takes about 50 more seconds if the maximum
		// allows. Both displays are redrawn every tick.
		if(Time.time-TPCommonManager.s_nowForLive>m_periodForLive)
		{
			TPCommonManager.s_scoresBonus_a2 +=m_tempForBonusSeconds;
			TPCommonManager.s_scoresBonus_a2 = Mathf.Min(TPCommonManager.s_scoresBonus_a2,TPCommonManager.s_scoresBonus_a2_MAX);	
		}
		
		if(Time.time-TPCommonManager.s_nowForBoom>m_periodForLive)
		{
			TPCommonManager.s_scoresBonus_a3 +=m_tempForBonusSeconds;
			TPCommonManager.s_scoresBonus_a3 = Mathf.Min(TPCommonManager.s_scoresBonus_a3,TPCommonManager.s_scoresBonus_a3_MAX);	
		}
		OnChangeStateSprite(1,""+TPCommonManager.s_scoresBonus_a2);
		OnChangeStateSprite(2,""+TPCommonManager.s_scoresBonus_a3);
	}
	
	//Used to display ui number level change
	private void OnChangeValueOfPrefab(E_TYPEOFSPRITE type)
	{
		switch(type)
		{
			case E_TYPEOFSPRITE.BOOM:
			{
				// Bomb count is read back from slot 3; the single-digit sprite is capped at 9.
				TPCommonManager.s_skillNum = TPCommonManager.s_ZenviRioManager.GetIntPlayerPrefs(3);
				OnChangeValueOfPrefab(m_boomNUM,Mathf.Min(TPCommonManager.s_skillNum,9));
				break;
			}
			case E_TYPEOFSPRITE.LIVE:
			{
				InitPlaneLive();
				break;
			}
		}
		
	}
	
	//Change number level
	private void OnChangeValueOfPrefab(UISprite uiSprite,int num)
	{
		// Only the bomb counter is drawn through here, using the bomb digit prefix.
		uiSprite.spriteName = m_boomNumPrefix+num;
	}
	
	//UI of Parse
	private Vector3 m_parseFrom;
	private Vector3 m_parseTo;
	private GameObject m_parse;
	private GameObject m_parsebg;
	private GameObject m_parseUI;
	//Background
	private GameObject m_screen;
	
	//Gold variables
	private float m_nowGold;
	private float m_nowShow;
	private bool m_flagGold;
	private int m_countGold;
	private Vector3 m_basePosGold = new Vector3(800,0,0);
	private float m_periodGold=1.0f;
	
	private void OnParseInit()
	{	
		// The pause panel waits off-screen at x = -1500; OnGoOn moves it back there.
		m_parseFrom = new Vector3(-1500,0,0);
		m_parseTo = new Vector3(0,0,-200);
		
		m_parseUI = m_tf.Find("Center/ParseUI").gameObject;
		m_parseUI.transform.localPosition = m_parseFrom;
		// Gold is loaded from the "PlayerGold" preference, which OnProtect writes back.
		TPCommonManager.s_goldCount = PlayerPrefs.GetInt("PlayerGold",0);
	}
	
	//Used to respond to parse info
	private void TPParse_EventParse(int result)
	{
		// Result 1 passes 10000, 5 and 5 to slots 2, 1 and 3, refreshes bombs and lives and
		// resumes; 3 returns to the menu; every other result resumes.
		if(result == 1)
		{
			TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(2,10000);
			TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1,5);
			TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3,5);
			OnChangeValueOfPrefab(E_TYPEOFSPRITE.BOOM);
			OnChangeValueOfPrefab(E_TYPEOFSPRITE.LIVE);
			
			OnGoOn(null);
		}
		else
		{
			if(result == 2)
			{
				OnGoOn(null);
			}
			else if(result == 3)
			{
				OnReturn(null);
			}
			else
			{
				OnGoOn(null);
			}
		}
	}
	
	/// <summary>
	/// The two end points the blood bar slides between in OnBloodItween.
	/// </summary>
	private Vector3 m_form = new Vector3(-52,40,0);
	private Vector3 m_to = new Vector3(-84,-25,0);
	
	//Buy bomb
	private void OnBoom(GameObject go)
	{
		// Picks the payment call by s_myPayChannel; values other than 1 or 2 do nothing.
		if(TPCommonManager.s_myPayChannel == 1)
		{
			TPCommonManager.s_ZenviRioManager.BKKPayExpend("0014",1);
		}
		else if(TPCommonManager.s_myPayChannel == 2)
		{
			TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("05");
		}
	}
	
	//Buy protect
	private void OnProtect(GameObject go)
	{
		// Costs 500 gold: too little shows message 1 and opens the gold supply menu, otherwise the
		// gold is deducted and saved. The game resumes either way.
		int price = 500;
		
		if(TPCommonManager.s_goldCount<price)
		{
			OnShow(1);
			//Jump to charge interface
		}
		else
		{
			
			TPCommonManager.s_goldCount -=price;
			PlayerPrefs.SetInt("PlayerGold",TPCommonManager.s_goldCount);
			
			OnShow(5);
			
		}
		OnGoOn(go);
	}
	
	//Buy supper start
	private void OnSuper(GameObject go)
	{	
		// Leaves the fight: restores the time scale, clears the pause flag, resets player data and
		// switches to the menu music and UI.
		Time.timeScale = TPCommonManager.s_timeScale;
		TPCommonManager.s_isParse = false;
		TPCommonManager.OnResetOfPlayerData();
		TPCommonManager.s_bgMusicPath = "UIBg";
		if(TPCommonManager.s_audioManager != null)
		{
			TPCommonManager.s_audioManager.PlayBackgroudMusic();
		}
		TPCommonManager.s_ZenviRioManager.OnDestroyUI();
		TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.TYRANTMENU);
	}
	
	//Go on
	private void OnGoOn(GameObject go)
	{
		// Resume: parks the panel, restores the time scale that pausing set to 0 and hides the
		// screen overlay.
		m_parseUI.transform.localPosition = m_parseFrom;
		Time.timeScale = TPCommonManager.s_timeScale;
		TPCommonManager.s_isParse = false;
		m_screen.SetActive(false);
	}
	
	AsyncOperation asyncOperation;
	
	//Return
	private void OnReturn(GameObject go)
	{
		// Boss style loads scene 0 asynchronously and Update finishes the switch; otherwise the UI
		// swaps to the main menu and the player UI is removed.
		Time.timeScale = TPCommonManager.s_timeScale;
		TPCommonManager.s_isParse = false;
		TPCommonManager.OnResetOfPlayerData();
		TPCommonManager.s_bgMusicPath = "UIBg";
		if(TPCommonManager.s_audioManager != null)
		{
			TPCommonManager.s_audioManager.PlayBackgroudMusic();
		}
		if(TPCommonManager.s_isBossStyle == 1)
		{
			StartCoroutine(ChangeScene());
		}
		else
		{
			TPCommonManager.s_ZenviRioManager.OnDestroyUI();
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
			TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PLAYER);
		}
	}
	
	//turnTo main city asynchronous
	IEnumerator ChangeScene()
	{
		// asyncOperation is assigned before yielding, so Update can poll it during the load.
		yield return asyncOperation = Application.LoadLevelAsync(0);
	}
	
	//Used to respond to the click channel method
	private void OnClickForParse(GameObject go)
	{
		// New players cannot pause; otherwise time stops and the pause UI opens, and the resume
		// paths restore s_timeScale.
		if(TPCommonManager.s_isNewPlayer)
		{
			return;
		}
		Time.timeScale = 0.0f;
		TPCommonManager.s_isParse = true;
		TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PARSEUI);
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// Nothing happens once the game has ended.
		if(TPCommonManager.s_isEnd)
		{
			return;
		}
		// On Android and iPhone the application going to the background opens the pause menu
		// during a fight; coming back leaves it open.
		if(pauseStatus && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
		{
			if(TPUIManager.m_nowUIType == E_UIType.FIGHTUI && !TPCommonManager.s_isNewPlayer)
			{
				OnClickForParse(gameObject);
			}
		}
	}
	
	void TPUIManager_EventQuit()
	{
		// A quit request opens the pause menu instead of leaving at once.
		OnClickForParse(gameObject);
	}
	
	void OnDestroy()
	{
		// These events are reached through their class names, so handlers left attached would
		// still run after this object is gone.
		UIEventListener.Get(m_boom).onClick-=OnClickForBoom;
		UIEventListener.Get(m_parse).onClick-=OnClickForParse;
		
		TPPlayerPlane.eventBonusToSurviveForPlayer-=TPPlayerPlane_eventBonusToSurviveForPlayer;
		
		TPBossPlane.eventHurtForBoss-=TPBossPlane_eventHurtForBoss;
		TPBossPlaneForEntirety.eventHurtForBoss-=TPBossPlaneForEntirety_eventHurtForBoss;
		TPPlayerPlane.eventDeathForPlayer-=TPPlayerPlane_eventDeathForPlayer;
		
		TPEnemyPlane.eventDeathForEnemyPlane-=TPEnemyPlane_eventDeathForEnemyPlane;
		TPBossPlane.eventDeathForBoss-=TPBossPlane_eventDeathForBoss;
		TPBossPlaneForEntirety.eventDeathForBoss-=TPBossPlane_eventDeathForBoss;
		
		TPItem.eventItem-=TPItem_eventItem;
		
		TPRevive.eventRivive-=TPRevive_eventRivive;
		
		TPUIManager.EventQuit-=TPUIManager_EventQuit;
		// Stops the per-second bonus tick and any pending Invoke such as the end-of-game or fade
		// calls.
		CancelInvoke();
		
		TPBuyBoom.EventBuyBoom-=TPBuyBoom_EventBuyBoom;
		TPParse.EventParse-=TPParse_EventParse;
		
		// Lives still left when the HUD is destroyed are recorded as a level failure.
		if(TPCommonManager.s_playerOfLive > 0)
		{
			//Count Levels change data
			DCLevels.fail("关卡"+TPCommonManager.s_level,"玩家放弃");
			Umeng.GA.FailLevel("" + (100+TPCommonManager.s_level));
		}
	}
	
	//Send message
	public void OnSendMsgOfGameOver()
	{
		if(TPCommonManager.s_level != 0)
		{
			//Count Levels change data
			DCLevels.fail("关卡"+TPCommonManager.s_level,"玩家死亡");
			Umeng.GA.FailLevel("" + (100 + TPCommonManager.s_level));
		}
		
		// The raw score is kept as the base that OnCalcGold converts.
		TPCommonManager.s_scoresBase = TPCommonManager.s_scores;
		
		TPCommonManager.s_nowgold = 0;
		
		// The score addition is in thousandths: the rounded first bonus, the pet addition and
		// (s_scoreAddition - 1) * 1000 rounded.
		TPCommonManager.s_scoresAddition = (int)(TPCommonManager.s_scoresBonus_a1+0.5f)+(int)TPCommonManager.s_scoreAddOfPet+(int)((TPCommonManager.s_scoreAddition-1)*1000+0.5f);
		
		// With 10000 points and an addition of 150 this gives 11500; play type 1 keeps the raw
		// score.
		float scoreOld = (int)TPCommonManager.s_scores*(1+((float)TPCommonManager.s_scoresAddition)/1000.0f);
		
		if(TPCommonManager.s_playType != 1)
		{
			TPCommonManager.s_scores = (int)scoreOld;
		}
		
		float gold = OnCalcGold();
		
		// Non-boss levels above 1 add 100 * 1.1^(level - 1) gold, so level 3 adds 121.
		if(TPCommonManager.s_isBossStyle != 1 && TPCommonManager.s_level>1L)
		{
			gold+=100.0f*Mathf.Pow (1.1f,TPCommonManager.s_level-1);
		}
		
		// The factor is s_goldAddition + the hero plane addition - 1 + the pet addition, so 1.2,
		// 1.0 and 0 give 1.2.
		gold *= TPCommonManager.s_goldAddition+TPCommonManager.s_goldAddByHeroPlane-1.0f+TPCommonManager.s_goldAdditionOfPet;
		
		TPCommonManager.s_nowgold = (int)gold;
		
		// Play type 1 computes gold without banking it and goes straight to the end UI.
		if(TPCommonManager.s_playType != 1)
		{
			TPCommonManager.s_goldCount = TPCommonManager.s_goldCount+TPCommonManager.s_nowgold;
			
			TPTopUI.ShowGoldAndDiamond (TPCommonManager.s_goldCount,TPCommonManager.s_diamondCount,2);
			
			//Data statistics for the ordinary level gold type bonus
			DCCoin.gain("普通关卡奖励","金币",TPCommonManager.s_nowgold,TPCommonManager.s_goldCount);
			Umeng.GA.Bonus((double)(int)TPCommonManager.s_nowgold, Umeng.GA.BonusSource.Source2);
		}
		
		if(TPCommonManager.s_playType == 1)
		{
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GAMEENDUI);
			return;
		}
		
		// Boss style stops here, before the name and score upload.
		if(TPCommonManager.s_isBossStyle != 0 || TPCommonManager.s_playType == 1)
		{
			return;
		}
		
		// Without a stored name the player is asked for one; otherwise the stored name is sent.
		if(!PlayerPrefs.HasKey("MyTopName"))
		{
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.INPUTNAME);
		}
		else
		{
			InputName(0);
		}
	}
	
	//Calc gold
	private int OnCalcGold()
	{
		// The quotient is taken as a float: 250 base score at a rate of 100 gives 2.5.
		float value = TPCommonManager.s_scoresBase/(float)(int)TPCommonManager.s_scoresToGoldLV;
		
		// Rounds up whenever the float's string form contains a decimal point, so 2.5 gives 3.
		if(value.ToString().IndexOf(".") != -1)
		{
			// Integer quotients print without a point and stay as they are, so 3.0 gives 3.
			return (int)value+1;
		}
		return (int)value;
	}
	
	//Input name
	public void InputName(int type)
	{
		// Type 1 uploads under the current name, type 2 only shows the end UI, and any other type
		// updates under the stored name but only when the score beats "UserMaxScore". Requests
		// show the loading overlay until the reply arrives.
		ZenviRioOver gameOverLocal = new ZenviRioOver();
		//upload  update
		if(type == 1)
		{
			gameOverLocal.m_url = "upload.htm";
		}
		else if(type == 2)
		{
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GAMEENDUI);
			return;
		}
		else
		{
			gameOverLocal.m_url = "update.htm";
			TPCommonManager.s_playerName = PlayerPrefs.GetString("MyTopName");
			int temphistoryScore = 0;
			if(PlayerPrefs.HasKey("UserMaxScore"))
			{
				temphistoryScore = PlayerPrefs.GetInt("UserMaxScore");
			}
			if(TPCommonManager.s_scores<= temphistoryScore)
			{
			
				TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GAMEENDUI);
				return;
			}
			
		}
		OnShowScreen(true);	
		gameOverLocal.m_name = TPCommonManager.s_playerName;
		gameOverLocal.m_scroe = TPCommonManager.s_scores;
		gameOverLocal.m_playerId = TPCommonManager.s_MySelectPlaneId;
		StartCoroutine(OnGameOverCallBack(gameOverLocal));
	}
	
	//On show 
	private void OnShow(int type)
	{
		// The message keeps the prefab's own scale after reparenting and is destroyed after 1 s.
		// Types 3 and 4 also open the end UI a second later, type 1 opens the gold supply menu,
		// and other types show an empty label.
		GameObject go = Instantiate(Resources.Load("Prefabs/UI/Menu/Show/ReminderShow")) as GameObject;
		Vector3 vf = go.transform.localScale;
		go.transform.parent = m_tf;
		go.transform.localScale = vf;
		
		go.transform.localPosition = new Vector3(0,0,-100);
		
		go.transform.FindChild("Label").gameObject.SetActive(true);
		
		string str = string.Empty;
		switch(type)
		{
			case 1:
				str = "Your gold COINS！";
				TPCommonManager.s_ZenviRioManager.CreateNoGoldMenu("GoldSupplyUI");
				break;
			case 2:
				str = "User existed！";
				break;
			case 3:
			case 4:
				str = "something wrong\n with the network！";
				break;
			case 5:
				str = "Buy a shield！";
				break;
			case 6:
				str = "Buy bomb success！";
				break;
			case 7:
				str = "User not exist！";
				break;
			case 8:
				str = "Get bomb success!";
				break;
		}
		go.transform.FindChild("Label").GetComponent<UILabel>().text = str;
		
		Destroy(go,1);
		
		if(type == 3 || type == 4)
		{
			Invoke("OnNetBroken",1);
		}
	}
	
	//If Net is broken
	private void OnNetBroken()
	{
		TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GAMEENDUI);
	}
	
	private GameObject m_screen_show;
	private Vector3 m_screenPos = new Vector3(0,0,-100);
	private Vector3 m_screenUnactivePos = new Vector3(100000,0,0);
	
	/// <summary>
	/// Created lazily by OnShowScreen and hidden by moving it to x = 100000 rather than
	/// deactivating it.
	/// </summary>
	private void OnCreateScreen()
	{
		m_screen_show = Instantiate(Resources.Load("Prefabs/UI/Menu/AnimationShow")) as GameObject;
		
		Vector3 vf = m_screen_show.transform.localScale;
		
		m_screen_show.transform.parent = m_tf;
		
		m_screen_show.transform.localScale = vf;
	}
	
	//On show
	private void OnShowScreen(bool flag)
	{
		if(m_screen_show == null)
		{
			OnCreateScreen();
		}
		
		if(flag)
		{
			m_screen_show.transform.localPosition = m_screenPos;
		}
		else
		{	
			m_screen_show.transform.localPosition = m_screenUnactivePos;
		}
	}
	
	//Use WWW to send message to service
	IEnumerator OnGameOverCallBack(ZenviRioOver gameOverInfo)
	{
		// The URL is the base address plus the request's own string, with its form posted; a
		// network error shows message 4, which leads to the end UI a second later.
		string url = TPCommonManager.s_loginBaseUrl + gameOverInfo.TOString();
		
		Debug.Log("url is :"+url);
		
		WWW www = new WWW(url,gameOverInfo.OnGetForm());
		
		yield return www;
		
		OnShowScreen(false);
		
		if(www.error != null)
		{
			OnShow(4);
			
			Debug.Log("error is :"+www.error);
		}
		else
		{
			Debug.Log("gameOver:"+www.text);
			
			ZenviRioOverCallBackPara reply = LitJson.JsonMapper.ToObject<ZenviRioOverCallBackPara>(www.text);
			
			// Result 1 shows the end UI, saves the score if it beats the stored maximum and saves
			// the name; 2 and 3 show a message and reopen name input after 1 s; anything else
			// shows the end UI.
			if(reply.result == 1)
			{
				TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GAMEENDUI);
				
				//Save local newest score
				int histroyScore = 0;
				
				if(PlayerPrefs.HasKey("UserMaxScore"))
				{
					histroyScore = PlayerPrefs.GetInt("UserMaxScore");
				}
				if(TPCommonManager.s_scores>histroyScore)
				{
					PlayerPrefs.SetInt("UserMaxScore",TPCommonManager.s_scores);
				}
				PlayerPrefs.SetString("MyTopName",TPCommonManager.s_playerName);
				PlayerPrefs.Save();
			}
			else if(reply.result == 2)
			{
				OnShow(2);
				
				Invoke("CreateInput",1);
			}
			else if(reply.result == 3)
			{
				OnShow(7);
				
				Invoke("CreateInput",1);
			}
			else
			{
				TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GAMEENDUI);
			}
		}
	}
	
	private void CreateInput()
	{
		// Reopens name input after a rejected name.
		TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.INPUTNAME);
	}
}

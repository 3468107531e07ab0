/*
 * Applies a plane's talent or wingman skill and runs the player's energy bar. Awake registers this
 * instance as TPCommonManager.s_skillManager and adds passive bonuses to TPCommonManager's shared
 * fields; each skill method acts only for its own receptor and skill type. Start derives the
 * energy gain per 0.1 s tick, starts the tick and, after a second, hooks up the skill button for
 * the Player-tagged object. Energy runs from 0 to 360 in three 120-point segments, and a click
 * spends one segment and fires the active skill.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 天赋技能管理器 和 战机技能管理器
/// </summary>



public class TPSkillManager : MonoBehaviour 
{
	public int m_levelForWPlane = 0;//僚机的等级 用于基本属性加成
	public SkillReceptor skillReceptor;//接受类型 玩家 1 or 僚机 2
	public SkillType skillType;//技能类型 玩家（战机）天赋技能 主动 1 or 被动 2
	//技能种类
	public SkillPassiveOfPlayer spPlayer;
	public SkillActiveOfPlayer saPlayer;
	public BasicSkillOfWingPlane basicSWingPlane;
	public SpecialSkillOfWingPlane specialSWingPlane;
	
	public GameObject m_energyObj = null;
	public float m_addEnergyTime = 0f;
	//玩家该技能：在游戏过程中补充能量条消耗的时间以及添加能量的速率
	private float m_addition = 0f;
	// The part of a point left over from the last tick, carried into the next one.
	private float m_energyFraction = 0f;
	//能量条的长度 [1,2,3]
	private int m_energyLength = 0;
	
	//被动技能
	public float m_scoreAddition = 0f;
	public float m_goldAddition = 0f;
	public float m_fireAddition = 0f;
	public float m_timeAddFoeKKPro = 0f;
	public float m_bombAddition = 0f;
	
	public float m_saveEnergyTimeAddition = 0f;
	
	public GameObject m_callFriendObj = null;
	public GameObject m_fullScreenHurtObj = null;
	public GameObject m_godDefenseObj = null;
		
	//用于僚机特殊技能 形成保护罩的时间
	private int m_timeForLevel = 0;
		
	/// <summary>
	/// Bonuses are added to the shared fields rather than assigned, so each instance that passes a
	/// guard stacks on what is already there.
	/// </summary>
	void Awake()
	{
		//commmonManager中设置本脚本的实例
		TPCommonManager.s_skillManager = this;
		passiveSkillOfPlayer(spPlayer);//玩家技能初始化属性加成
		basicSkillOfWingPlane(basicSWingPlane,m_levelForWPlane);//僚机技能根据等级，在场景刚加载时进行调用
	}
	
	/// <summary>
	/// With ten ticks per second, one 120-point segment fills in m_addEnergyTime seconds: a value
	/// of 20 gives 0.6 per tick, or 6 per second. m_addEnergyTime must be positive for the rate to
	/// be finite.
	/// </summary>
	void Start()
	{
		//这里不受药品1影响
		m_addition = (120.0f / m_addEnergyTime) / 10.0f;
		StartCoroutine(CanClick());
		InvokeRepeating("addEnergyCount", 0f, 0.1f);
	}
	
	IEnumerator CanClick()
	{
		//先等场景加载完毕再去实例化
		yield return new WaitForSeconds(1.0f);
		// The listener is attached once, and only when a button object is set and this object is
		// the player.
		if(null != m_energyObj && gameObject.CompareTag("Player"))
		{
			print (m_energyObj.name);
			//点击
			UIEventListener.Get(m_energyObj).onClick += OnReleaseSkill;
		}
		
	}
	
	//初始化玩家 被动技能加成
	private void passiveSkillOfPlayer(SkillPassiveOfPlayer spOfPlayer)
	{
		//当技能类型是被动 且 接收方是飞机时 才执行
		if(skillReceptor != SkillReceptor.PlayerPlane || skillType != SkillType.Passive)
		{
			return;
		}

		switch (spOfPlayer) 
		{
		case SkillPassiveOfPlayer.AddProperty://加分 加金币
			TPCommonManager.s_goldAddition += m_goldAddition;
			TPCommonManager.s_scoreAddition += m_scoreAddition;
			break;
		case SkillPassiveOfPlayer.ClearBullet://点击清除子弹
			TPCommonManager.s_brokenClearBullet = true;
			break;
		case SkillPassiveOfPlayer.ContinueHurt://子弹持续伤害
			TPCommonManager.s_bulletContinueHurt = true;
			break;
		case SkillPassiveOfPlayer.ResertLife://复活生命
			TPCommonManager.s_playerOfLive = 3;
			break;
		case SkillPassiveOfPlayer.ResertProtect://复活护盾
			TPCommonManager.s_gotoSceneResertProtect = true;
			break;
		case SkillPassiveOfPlayer.AddKKProTime://增加采购量
			// This value is a factor, not a bonus: 1.5 lengthens the protect time by half, and the
			// default 0 sets it to zero.
			TPCommonManager.s_timeOfKKProtect *= m_timeAddFoeKKPro;
			break;
		default:
			break;
		}		
	}
	
	//主动技能（按键技能）
	private void activeSkillOfPlayer(SkillActiveOfPlayer saOfPlayer)
	{
		if(skillReceptor != SkillReceptor.PlayerPlane || skillType != SkillType.Active)
		{
			return;
		}
		switch (saOfPlayer) 
		{
		case SkillActiveOfPlayer.CallFriend://召唤僚机
			if(m_callFriendObj)
			{
			}
			break;
		case SkillActiveOfPlayer.FullScreenHurt://大招全屏伤害
			if(m_fullScreenHurtObj)
			{
			}
			break;
		case SkillActiveOfPlayer.GodDefense://全屏进入无敌状态
			if(m_godDefenseObj)
			{
			}
			break;
		case SkillActiveOfPlayer.StrengthenButtle://提升战机巅峰战斗力*5秒
			//BattleController 中调用
			TPCommonManager.s_angryState = true;
			break;
		default:
			break;

		}
	}
	
	//初始化 僚机基本加成
	private void basicSkillOfWingPlane(BasicSkillOfWingPlane spOfWingPlane, int wingPlaneLv)
	{
		// Only a wingman's passive skill takes the basic bonuses.
		if(skillReceptor != SkillReceptor.WingPlane || skillType != SkillType.Passive)
		{
			return;
		}
		float basicSkill = 0f;
		// Integer division makes this ceil(level / 2) hundredths: level 4 gives 0.02, level 5
		// gives 2 * 0.01 + 0.01 = 0.03, and level 0 gives 0.
		if(wingPlaneLv % 2 == 0)//当僚机等级为偶数时取下整数，如5/2，取2
		{
			basicSkill = (wingPlaneLv / 2) * 0.01f;
		}
		else//当为奇数时，向上加 0.01f
		{
			basicSkill = (wingPlaneLv / 2) * 0.01f + 0.01f;
		}
		switch (spOfWingPlane) 
		{
		//僚机等级会随着主机升级而升级
		//暂时只提高某一属性加成 提高2倍 封顶8倍
		case BasicSkillOfWingPlane.GoldAdd://加成金币
			TPCommonManager.s_goldAddition += basicSkill;
			break;
		case BasicSkillOfWingPlane.ScoreAdd://加成分
			TPCommonManager.s_scoreAddition += basicSkill;
			break;
		case BasicSkillOfWingPlane.FireAdd://加成火力
			TPCommonManager.s_firePowerAddition += basicSkill;
			break;
		case BasicSkillOfWingPlane.GoldFireAdd://加成金币 火力
			TPCommonManager.s_goldAddition += basicSkill;
			TPCommonManager.s_firePowerAddition += basicSkill;
			break;
		case BasicSkillOfWingPlane.GoldScoreAdd://加成金币 分数
			TPCommonManager.s_goldAddition += basicSkill;
			TPCommonManager.s_scoreAddition += basicSkill;
			break;
		case BasicSkillOfWingPlane.FireScoreAdd://加成 火力 分数
			TPCommonManager.s_firePowerAddition += basicSkill;
			TPCommonManager.s_scoreAddition += basicSkill;
			break;
		case BasicSkillOfWingPlane.FireScoreGoldAdd1://加成 火力 分数 金币
			TPCommonManager.s_firePowerAddition += basicSkill;
			TPCommonManager.s_scoreAddition += basicSkill;
			TPCommonManager.s_goldAddition += basicSkill;
			break;
		case BasicSkillOfWingPlane.FireScoreGoldAdd5://加成 分数 金币翻倍
			// The fixed 0.05 comes on top of the level bonus, so level 4 adds 0.07 to each of the
			// three fields.
			TPCommonManager.s_firePowerAddition += 0.05f + basicSkill;
			TPCommonManager.s_scoreAddition += 0.05f + basicSkill;
			TPCommonManager.s_goldAddition += 0.05f + basicSkill;//这里设置为固定值，不会对玩家属性造成影响
			break;
		case BasicSkillOfWingPlane.FireScoreGoldAdd10://加成 分数 金币翻4倍
			TPCommonManager.s_firePowerAddition += 0.1f + basicSkill;
			TPCommonManager.s_scoreAddition += 0.1f + basicSkill;
			TPCommonManager.s_goldAddition += 0.1f + basicSkill;//这里设置为固定值，不会对玩家属性造成影响
			break;
		default:
			break;
		}		
	}
	
	//特殊技能会随着战机升级而增加属性，暂时一共有10级 因为较难平衡属性，设定每隔5级才会有显著属性加成
	private void specialSkillOfWingPlane(SpecialSkillOfWingPlane saOfWingPlane, int wingPlaneLv)
	{
		if(skillReceptor != SkillReceptor.WingPlane ||skillType != SkillType.Active)
		{
			return;
		}
		//保护罩的持续时间，由左右僚机的等级决定
		//15级以上开始升级，每15级升一次，直至3级为止
		if(wingPlaneLv >= 15)
		{
			// For levels 15 and up this is ceil(level / 15), capped at 3: 15 gives 1, 16 and 30
			// give 2, and 31 and above give 3. Below 15 it stays 0.
			if(wingPlaneLv % 15 == 0)//取15级以上的整数 1,2...不会存在wingPlaneLv == 0
			{
				m_timeForLevel = wingPlaneLv / 15;
			}
			else
			{
				m_timeForLevel = wingPlaneLv / 15 + 1;
			}
			if(m_timeForLevel >= 3)
			{
				m_timeForLevel = 3;
			}
		}
		//当僚机等级不等于0的时候，即使等级很低也有加成效果
		switch (saOfWingPlane) 
		{
		case SpecialSkillOfWingPlane.KillBossScoreAdd://击杀BOSS加成
			TPCommonManager.s_killBossAddition = 1.1f;
			break;
		case SpecialSkillOfWingPlane.BombAdd://暂时未知
			TPCommonManager.s_itemBomb.itemNumber ++;
			break;
		case SpecialSkillOfWingPlane.StopShot:
			break;
		case SpecialSkillOfWingPlane.OneShot:
			break;
		case SpecialSkillOfWingPlane.PropProAdd:
			break;
		case SpecialSkillOfWingPlane.StopMove:
			break;
		case SpecialSkillOfWingPlane.ProtectPer30s:
			
			break;
		case SpecialSkillOfWingPlane.Protect2Count://保护罩+2次
			TPCommonManager.s_protectPlayerCount++;
			break;
		// The first call comes at once and then repeats every 35 s, but RefreshProtect waits 30 s
		// before raising the shield, so shields appear at 30 s, 65 s, 100 s and so on.
		case SpecialSkillOfWingPlane.CreateProtect://每35秒创建一个护盾
			//调用创建30s保护罩的方法 m_timeForLevel表示创建时间 若该僚机等级低于15级 则仍有存活时间 5s
			InvokeRepeating("RefreshProtectPer30s",0.0f,35.0f);
			break;
		default:
			break;

		}
	}

	//技能按钮点击事件
	void OnReleaseSkill(GameObject releaseObj)
	{
		print("click it");
		// A click with no full segment does nothing. Otherwise 120 points are spent and one
		// segment is counted off; for example, 250 energy with two segments becomes 130 with one.
		if(m_energyLength == 0)
		{
			return;
		}
		TPCommonManager.s_curEnergyCount -= 120.0f;
		m_energyLength--;
		//在主动技能按钮按下事件中执行该方法
		activeSkillOfPlayer(saPlayer);
	}
	
	//实时补充能量条
	private void addEnergyCount()
	{	
		if(!gameObject.CompareTag("Player") || null == m_energyObj)
		{
			return;
		}
		//这里之所以能补充能量条Player没有移动，其对象是本元件依附的对象
		TPCommonManager.s_curEnergyCount += m_addition + m_energyFraction;
		//保留整数 如s_curEnergyCount为1.0001554f 则只保留1.0f
		float wholeEnergy = float.Parse(TPCommonManager.s_curEnergyCount.ToString().Split('.')[0]);
		// The cut-off part is kept and added back on the next tick, so the stored count stays
		// whole without losing gain. From 0 at 0.6 per tick, the first tick stores 0 and keeps
		// 0.6; the second reaches 1.2, stores 1 and keeps 0.2.
		m_energyFraction = TPCommonManager.s_curEnergyCount - wholeEnergy;
		TPCommonManager.s_curEnergyCount = wholeEnergy;
		// Gain beyond 360 is dropped, though the fraction is still carried.
		if(TPCommonManager.s_curEnergyCount >= 360.0f)
		{
			TPCommonManager.s_curEnergyCount = 360.0f;
		}
		// Segment count follows the whole 120-point segments filled; below 120 it is left as the
		// spending set it.
		if(TPCommonManager.s_curEnergyCount >= 120.0f && TPCommonManager.s_curEnergyCount < 240.0f)
		{
			m_energyLength = 1;
		}
		else if(TPCommonManager.s_curEnergyCount >= 240.0f && TPCommonManager.s_curEnergyCount < 360.0f)
		{
			m_energyLength = 2;
		}
		else if(TPCommonManager.s_curEnergyCount == 360.0f)
		{
			m_energyLength = 3;
		}
		UISprite uiSprite = m_energyObj.transform.GetComponent<UISprite>();
		//这里当前能量与能量最大值做除法
		uiSprite.fillAmount = TPCommonManager.s_curEnergyCount / float.Parse("" + 360);
		//改变能量条颜色
		ChangeColor(uiSprite);
	}
	
	private void ChangeColor(UISprite spriteObj)
	{
		// Colour follows the segment count. With no segment the blue part falls from 1 at 0 energy
		// towards 0 at 120, so the bar goes from white to yellow. In the next band green falls
		// from 1 at 120 to about 0.38 at 240, and in the last from 0.39 to about 0.01 at 360,
		// moving towards red.
		if(m_energyLength == 0 && m_energyLength < 1)
		{
			spriteObj.color = new Color(1,1,(120.0f-TPCommonManager.s_curEnergyCount)/120.0f,1);
		}
		else if(m_energyLength >= 1 && m_energyLength < 2)
		{
			spriteObj.color = new Color(1,1 - 0.005163399f*(TPCommonManager.s_curEnergyCount - 120.0f),0,1);
		}
		else if(m_energyLength >= 2 && m_energyLength <= 3)
		{
			spriteObj.color = new Color(1,0.390000f - 0.0031699347f*(TPCommonManager.s_curEnergyCount - 240.0f),0,1);
		}
	}
	
	//每30秒刷新一次护盾
	private void RefreshProtectPer30s()
	{
		StartCoroutine(RefreshProtect());
	}
	
	private IEnumerator RefreshProtect()
	{
		//创建延时，本方法由僚机的护盾调用 每30秒创建一个护盾复活
		yield return new WaitForSeconds(30.0f);		
		// A previous shield value outside 0 to 10 is treated as 0, so the shield is hidden again
		// when the boost ends.
		int tempBlood = 0;
		if(TPCommonManager.s_playerProtectBlood >= 0 && TPCommonManager.s_playerProtectBlood <= 10)
		{
			//存储之前的护盾的血量
			tempBlood = TPCommonManager.s_playerProtectBlood;
		}
		//实例化竟然可以改变玩家的实时属性 不合理 通过调用玩家下的子物体 将自身的Active置为true即可
		GameObject protectObj = GameObject.FindWithTag("Player").transform.FindChild("PlayerProtect").gameObject;
		// The boost lasts 5 + m_timeForLevel seconds, 5 to 8 in all, and is measured on scaled
		// time like the 30 s wait.
		protectObj.SetActive(true);
		//使其无敌状态
		TPCommonManager.s_playerProtectBlood = 1000000;
		//时间与主机等级有关，该值在25以下
		yield return new WaitForSeconds(5+m_timeForLevel);
		//1000000回到之前的值
		TPCommonManager.s_playerProtectBlood = tempBlood;
		//如果保护罩的时间已经耗尽
		if(tempBlood <= 0)
		{
			//修改原始保护罩的属性， 直接Destroy（）会出现null
			protectObj.SetActive(false);
		}
	}
}

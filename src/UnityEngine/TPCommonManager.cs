/*
 * Holds the game's global state as static fields that other code reads and writes directly. The
 * state covers the account and session, per-run scores and bonus multipliers, player stats, links
 * to scene managers, and request paths with their parameter holders. Many numeric fields use the
 * anti-cheat ObscuredInt, ObscuredFloat and ObscuredBool types, which convert to and from plain
 * values. Because every member is static, values survive scene loads until something overwrites
 * them. OnResetOfPlayerData restores the per-run values before a new run. GetAddition sets the
 * gold and score multipliers from a server string, and two level tables give difficulty
 * multipliers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace UnityEngine{	
		//游戏公共运算库
		public class TPCommonManager 
		{
		/// <summary>
		///  游戏账号基本资料
		/// </summary>
		public static int s_myPayChannel = 1;
		public static string s_playerName=string.Empty;
		/// <summary>
		/// No initializer, so this starts at the type's default of zero until it is assigned.
		/// </summary>
		public static ObscuredFloat s_timeScale;
		
		//播放音乐状态
		public static int s_playType=0;
		
		public static TPUIManager s_ZenviRioManager=null;
		public static TPFightingUI s_TPFightingUI = null;
		/// <summary>
		/// 是否能够购买每日首次充值的物品
		/// </summary>
		public static bool s_isCanBuyEveryDayGift=false;
		public static TPGoldShowMenu s_goldShowManager = null;
		//玩家角色
		public static TPPlayerPlane s_playerCs;
		public static float s_playerRange = 1f;
		
		public static bool s_isPayObject = false;
		
		/// <summary>
		/// 我正在操作
		/// </summary>
		public static bool s_isMyGoing=false;
		
		//加载背景UI
		public static bool s_isLoadBgUI=true;
		
		/// <summary>
		/// 是否为新增玩家
		/// </summary>
		public static bool s_isNewPlayer=false;
		
		/// <summary>
		/// 游戏数据保存
		/// </summary>
		public static Transform s_Player{
		get{
			// Lazy lookup: the search by tag runs only while the cache is null. Unity's overloaded
			// null check also treats a destroyed Transform as null, so a new Player is found after
			// the old one is destroyed. If nothing carries the tag, this returns null and searches
			// again on the next read.
			if(s_player==null&&GameObject.FindWithTag("Player")!=null){
				s_player = GameObject.FindWithTag("Player").transform;
			}
		    return s_player;
		}
		set{
			// Assigning null clears the cache, so the next read searches for the tagged object
			// again.
			s_player=value;
		}
		}
		public static int s_guideCount=1;
		/// <summary>
		/// Cache behind s_Player. Read it through the property so the lazy tag lookup still runs.
		/// </summary>
		private static Transform s_player;
		public static TPShowManager s_showMg = null;
		private static Camera m_fightCamera=null;
		/// <summary>
		/// Read-only and cached the same way as s_Player, but with the FightCamera tag. It returns
		/// null while no object carries that tag.
		/// </summary>
		public static Camera m_FightCamera{
			get{
			if(m_fightCamera==null&&GameObject.FindGameObjectWithTag("FightCamera")!=null)
			{
				// If the tagged object has no Camera component, the cache stays null and the
				// lookup runs again on the next read.
				m_fightCamera = GameObject.FindGameObjectWithTag("FightCamera").camera;
			}
				return m_fightCamera;
			}
		}
		
		//主背景
		public static GameObject s_MainBg;
		
		//场景名称
		public static string s_SceneName;
		
		public static float s_nowForLive;
		public static float s_nowForBoom;
		
		//游戏是否已开始
		public static bool s_isStartGame;
		
		public static TPPlaneItem s_itemBomb;
		public static TPPlaneItem s_itemProtect;
		public static TPPlaneItem s_itemRandom;
		
		/// <summary>
		/// /是否是新的按钮点击
		/// </summary>
		public static bool s_isNewBtnClick=true;
		/// <summary>
		/// 是否已经解析加载配置游戏配置文件
		/// </summary>
		public static bool s_isParse=false;
		/// <summary>
		/// 游戏是否废弃 true已经废弃
		/// </summary>
		public static bool s_isEnd=false;
		
		/// <summary>
		/// 游戏内部所有物体是否禁用
		/// </summary>
		public static bool s_isGameEnd=false;
		
		//音效管理器
		public static TPAudioManager s_audioManager=null;
		 
		//背景音乐名字
		public static string s_bgMusicPath="UIBg";
		
		public static string s_playerBulletSendPath="BulletSendPlayer11";
		
		//背景图缩放比例
		public static float s_bgScale=1f;
		
		/// <summary>
		/// 我的标准宽
		/// </summary>
		public static float s_MyStandardWidth= 640f;
		
		/// <summary>
		/// 我的标准高
		/// </summary>
		public static float s_MyStandardHeight=960f;
		
		/// <summary>
		/// 玩家与飞机之间的碰撞半径
		/// </summary>
		public static float s_radiusForCollisionForPlayer=0;
		
		/// <summary>
		/// 子弹的数量
		/// </summary>
		public static ObscuredInt s_bulletUpNumber=3;
		
		/// <summary>
		/// 存活的飞机与小飞机类
		/// </summary>
		public static List<TPEnemyPlane> s_enemyAliveList=new List<TPEnemyPlane>();
		
		/// <summary>
		/// 游戏运行到第几关
		/// </summary>
		public static ObscuredInt s_level=1;
		/// <summary>
		/// 积分明细 被击中扣分
		/// </summary>
		public static ObscuredInt s_scoresHits=0;
		/// <summary>
		/// 分数明细 剩余生命加分
		/// </summary>
		public static ObscuredInt s_scoresLive=0;
		/// <summary>
		/// /积分明细 剩余炸弹加分
		/// </summary>
		public static ObscuredInt s_scoresBomb=0;
		
		//基础分数
		public static int s_scoresBase;
		public static float s_scoreBaseLV;
		
		/// <summary>
		/// 积分明细 物品减分减分
		/// </summary>
		public static ObscuredFloat s_goldAddByHeroPlane=1;
		
		
		//积分明细 
		//游戏内：无伤过关：
		public static ObscuredFloat s_scoresBonus_a1=1;
		//游戏内：（-3关卡除外）
		//射死的对方飞机总和÷游戏内射出的子弹总和=精准度
		//若素大于10%，则飞机数量公式按照5%比例递增......
		//公式： 倍率=精准度×5+1
		private static ObscuredFloat s_a2=1;
		/// <summary>
		/// The setter caps the value at 1.5 and then rounds it to two decimals, with no lower
		/// bound. For example, assigning 1.237 stores 1.24, 2.0 stores 1.5, and 0.5 stays 0.5.
		/// </summary>
		public static ObscuredFloat s_scoresBonus_a2{get{return s_a2;}
			set{
			value=Mathf.Min((float)value,1.5f);
			s_a2=Round((float)value,2);
			}
	  }
		
		public static ObscuredFloat s_scoresBonus_a2_MAX=5;
		//游戏内：回避成功
		//1次=1%
		//十次则增加10%的分数。
		//最多增加60%。
		private static ObscuredFloat s_a3=1;
		
		/// <summary>
		/// The same cap and rounding as a2. For example, 1.234 is stored as 1.23 and anything above
		/// 1.5 becomes 1.5.
		/// </summary>
		public static ObscuredFloat s_scoresBonus_a3{get{return s_a3;}
			set{
			value=Mathf.Min((float)value,1.5f);
			s_a3=Round((float)value,2);
			}
		}
		
		public static ObscuredFloat s_scoresBonus_a3_MAX=5;
		//游戏内：射杀1关卡
		//关卡中出现了1个以上的飞机
		//射杀所有16机
		//满足这个条件一次+1%。
		//关危卡一次则增加10%的分数。
		//最多增加100%。
		private static ObscuredFloat s_a4=1;
		
		/// <summary>
		/// The same cap and rounding as a2 and a3. OnResetOfPlayerData sets all three bonuses back
		/// to 1, which passes through unchanged.
		/// </summary>
		public static ObscuredFloat s_scoresBonus_a4{get{return s_a4;}
			set{
			value=Mathf.Min((float)value,1.5f);
			s_a4=Round((float)value,2);
			}
		}
		
		//分 数
		public static ObscuredInt s_scores=0;
		
		//加分
		public static ObscuredInt s_scoresAddition=0;
		
		//从金币物品获得的分数
		public static ObscuredInt s_scoresOfGoldItem=100;
		
		//当局打到的炸弹数量
		public static ObscuredInt s_boomNumForPlaying=0;
		
		//无敌状态
		public static ObscuredBool s_isPlayerInvincible=false;
		
		//role没有被打中过，就是无伤
		public static ObscuredBool s_isPlayerNoHit=false;
		
		//需要获得积分的数量可以兑换1金币
		public static ObscuredInt s_scoresToGoldLV=400;
		
		//关闭背景音乐
		public static bool s_IsCloseBgMusic=false;
		
		//关闭背景音效
		public static bool s_IsCloseBgVoice=false;
		
		//金币
		public static ObscuredInt s_golden=0;

		//玩家最大积分
		public static ObscuredInt s_playerMaxScore=0;

		/// <summary>
		/// 玩家生命值
		/// </summary>
		public static ObscuredInt s_playerOfLive=3;
		/// <summary>
		/// Starts at 3, matching s_playerOfLive. OnResetOfPlayerData sets both back to 3 together.
		/// </summary>
		public static ObscuredInt s_playerOfNewLive=3;
		
		//玩家当局是否刚刚被创建
		public static bool s_isJustBeCreatedOfPlayer=false;
		
		/// <summary>
		/// 武器最大等级
		/// </summary>
		public static ObscuredInt s_weaponMaxLevel=0;
		
		
		/// <summary>
		/// 玩家武器
		/// </summary>
		public static ObscuredInt s_playerOfWeapon=1;
		
		//玩家炸弹数量
		public static ObscuredInt s_skillNum=0;
		
		/// <summary>
		/// Reset to 0 by OnResetOfPlayerData at the start of each run, together with s_skillNum.
		/// </summary>
		public static ObscuredInt s_skillNumForUsed=0;
		
		//玩家进度是否有保护罩
		public static ObscuredBool s_isPlayerHaveProtect=false;
		
		/// <summary>
		/// 玩家进入到下一关保存血量
		/// </summary>
		public static ObscuredInt s_playerProtectBlood=10;
		
		/// <summary>
		/// 玩家血量
		/// </summary>
		public static ObscuredInt s_playerBloodNew=200;
		public static ObscuredInt s_playerBlood=200;
		
		/// <summary>
		/// 玩家性能加成
		/// </summary>
		public static ObscuredInt s_playerWeaponAdd=1000;
		
		//玩家钻石掉落积分标准提供炸弹
		public static ObscuredInt s_bombHitData=5000;
		
		//是否开新局
		public static ObscuredBool s_isNewGame=false;
		
		//修改加强时间
		public static ObscuredFloat s_intensifyTime=5;
		
		//我选择的身份
		public static ObscuredInt s_MySelectPlaneId=101;
		public static ObscuredInt s_mySelectPlaneLv=1;
		
			/// <summary>
		/// 玩家角色来自网站充值信息
		/// </summary>
		public static string s_loginBaseUrl="https://api.game.example/PlaneBusi/plane/";
		//网页登录参数
		public static TPLoginPara s_loginPara=null;
		//购买飞机
		public static TPPlaneBuy  s_planeBuy=null;
		//升级飞机
		public static TPPlaneBuy  s_planeUpgrade=null;
		//飞机升级选择
		public static Dictionary<int,TPPlaneBuy> s_planeNewInfo=new Dictionary<int, TPPlaneBuy>();
		//排行榜信息
		public static Dictionary<int,TPRankInfo> s_rankData=new Dictionary<int, TPRankInfo>();
		/// <summary>
		/// Created up front, so this stays non-null unless something assigns null to it. The
		/// dictionaries above are also created empty at startup.
		/// </summary>
		public static TPRankInfo s_nativeRankData=new TPRankInfo();
		
		/// <summary>
		/// 用户账号
		/// </summary>
		public static string s_userName=string.Empty;
		
		/// <summary>
		/// 默认
		/// </summary>
		public static int s_c=1;
		
		/// <summary>
		/// 默认
		/// </summary>
		public static int s_pType=1;
		
		/// <summary>
		/// 用户国家，地区
		/// </summary>
		public static string s_sid=string.Empty;
		
		/// <summary>
		/// pet技能生效效果
		/// </summary>
		public static ObscuredInt s_goldAddOfPet=0;
		public static ObscuredInt s_scoreAddOfPet=0;
		public static ObscuredInt s_fireAddOfPet=0;
		public static ObscuredFloat s_goldAdditionOfPet=0f;
		public static ObscuredFloat s_scoreAdditionOfPet=0f;
		public static ObscuredFloat s_fireAdditionOfPet=0f;
		
		// 僚机  
		public static ObscuredInt s_wingmanID=0;
		
		// 出战的僚机  
		// 同时只会有1个AC员出战 
		public static ObscuredInt s_wingmanIDForFight = 0;
		
		// 僚机ID对应僚机  
		public static Dictionary<int,TPWingman> s_wingmanInfo=new Dictionary<int, TPWingman>();
		
		// 零件
		// 零件ID对应1个零件  
		public static Dictionary<int,TPDebris> s_debris=new Dictionary<int, TPDebris>();
		// 记录每场游戏获得的载具零件
		public static Dictionary<int,TPDebris> s_debrisFromGameEnd=new Dictionary<int, TPDebris>();
		
		// 当前购买的零件 
		public static ObscuredInt s_buyDebrisID=0;
		public static ObscuredInt s_buyDebrisNum=0;
		
		//记录购买时候的金钱
		public static ObscuredInt s_nowgold=0;
		
		// 场景数量   
		public static int s_maxSceneNum=12;
		 
		//是否为boss 数值
		public static int s_isBossStyle=0;
		
		//当前血量
	    public static float s_curEnergyCount=0;
		
		//是否退出游戏
		public static bool s_isLoginOut=false;
		
		//是否显示战斗飞机
		public static bool s_isShowPlayer=false;
		
		//随机生成飞机数量12第一关之后变成10
		public static int s_createNumber=10;
		
		//开始游戏attribute
		public static string s_beginURL="fj/startGame.htm";
		public static TPIsBeginGameParam s_beginGameParam=null;
		
		// 商店物品 
		public static Dictionary<int,TPPropInfo> s_propData=new Dictionary<int, TPPropInfo>();
		//购买商店物品
		public static string s_propURL="fj/buyProp.htm";
		public static TPBuyPropParam s_buyPropParam=null;
		
		// 用户金币数量 
		public static ObscuredInt s_goldCount=0;
		// 用户钻石数量 
		public static ObscuredInt s_diamondCount=0;
		
		//复活消息 
		public static string s_reviveURL="fj/revive.htm";
		/// <summary>
		/// 复活参数
		/// </summary>
		public static TPReviveParam s_reviveParam=null;
		
		//剩余时间  
		public static ObscuredFloat s_remianCount=0;
		
		
		// 自机当前持有的炸弹数量 
		public static  ObscuredInt s_curPlaneBombCount=0;
		
		// 因有炸弹道具持有的炸弹数量 
		public static ObscuredInt s_ownBombCount=0;
		
		// 保护罩数量 
		public static ObscuredInt s_protectCount=0;
		
		// 许愿数量 
		public static ObscuredInt s_wishCount=0;
		
		// 本局分数加成  
		public static ObscuredFloat s_scoreAddition=1;
		
		// 本局金币掉落加成 
		public static ObscuredFloat s_goldAddition=1;
		
		// 本关击破子弹效果：清除敌机子弹 
		public static ObscuredBool s_brokenClearBullet=false;
		
		// 本关的子弹效果：子弹延续伤害 
		public static ObscuredBool s_bulletContinueHurt=false;
		
		
		// 目标场景为 出现boss的场景  初始化保护罩效果 
		// 目标场景为 不出现boss的场景  奖励等级3个保护罩 
		public static ObscuredBool s_gotoSceneResertProtect=false;
		
		// 本关开始时为狂暴状态 
		public static ObscuredBool s_angryState=false;
		
		// PlayerPlane.cs脚本 能量条长度 
		public static ObscuredInt s_enrgyLength=0;
		
		// 是否激活击杀boss技能效果 
		public static ObscuredFloat s_killBossAddition=0f;
		
		// 是否激活生命值为火力效果 
		public static ObscuredFloat s_firePowerAddition=1f;
		
		// 是否激活孙美琪7级效果 
		public static ObscuredBool s_refreshProtect=false;
		
		// 保护罩提供的护盾层数 
		public static ObscuredInt s_protectPlayerCount=0;
		
		// 若林美穗 积分增幅时间 
		public static ObscuredFloat s_timeOfKKProtect=0f;
		
		// 青山爱纱特技男人的尊严 
		public static ObscuredBool s_weakState=false;
		
		// 技能管理 
		public static TPSkillManager s_skillManager=null;
		
		//购买金币
		public static string s_buyGoldURL="fj/buyGold.htm";
		public static TPBuyGoldParam s_buyGoldParam=null;
		
		//钻石充值订单
		public static TPBuyDiamondOrders s_buyDiamondOrders =null;
		
		//打开钻石充值显示按钮 
		public static bool s_isCloseBuyCollder=false;
		
		//登录奖励
		public static string s_loginAwardURL="fj/getAward.htm";
		
		//抽奖
		public static string s_drawURL="fj/lottery.htm";
		
		//登录奖励
		public static TPLoginAwardParam s_loginAwardParam=null;
		
		//抽奖
		public static TPDrawParam s_drawParam=null;
		
		//使用道具
		public static string s_costPropURL="fj/useProp.htm";
		
		//使用道具
		public static TPCostPropParam s_costPropParam=null;
		
		//注册账号
		public static string s_registerURL="fjusr/register.htm";
		
		//注册账号参数
		public static TPRegisterParam s_registerParam=null;
		
		// 开始boss战 
		public static string s_bossStyleURL="fj/bossStart.htm";
		
		//开始游戏 
		public static TPBeginBossParam s_beginBossParam=null;
		
		// 击败boss  
		public static string s_endBosssStyleURL="fj/bossEnd.htm";
		
		public static TPEndBossStyleParam s_endBossStypeParam=null;
		
		public static int s_bossStyleCount=0;
		
		//设定难度系数下落敌机血量系数
		public static float s_bloodCoefficient=0.8f;
		
		//设定难度系数子弹飞翔速度系数
		public static float s_bulletSpeedCoefficient=0.8f;
		
			/// <summary>
			/// Rounds to acc decimal places by scaling up, rounding to the nearest whole number,
			/// and scaling back down. For example, with f = 1.236 and acc = 2, the value becomes
			/// 123.6, then 124, then 1.24. Float precision can make the result differ slightly from
			/// exact decimal rounding.
			/// </summary>
			private static float Round(float f, int acc) {
			float a = f*Mathf.Pow(10, acc);
			return Mathf.Round(a)/Mathf.Pow(10, acc);
		}
		#region 公共方法
		/// <summary>
		/// Restores the per-run counters, scores and bonuses before a new run. Currency, pet,
		/// wingman and debris ownership fields are left as they are. Among the collections, only
		/// the end-of-game debris record is emptied.
		/// </summary>
		public static void OnResetOfPlayerData(){
			s_isNewGame=false;
			s_nowgold=0;
			// The level goes back to 1 only when s_isBossStyle is 0. Any other value keeps the
			// current level.
			if(s_isBossStyle==0){
			    s_level=1;
			}
			s_playerOfLive=3;
		    s_playerOfNewLive=3;
			s_isJustBeCreatedOfPlayer=false;
			s_playerOfWeapon=1;
			s_boomNumForPlaying=0;
			s_skillNumForUsed=0;
			//金币，钻石和召唤道具次数不重置
			s_scores=0;
			s_scoresHits=0;
			s_scoresLive=0;
			s_scoresBomb=0;
			// These assignments go through the property setters, so the cap-and-round logic runs.
			// A value of 1 passes through unchanged.
			s_scoresBonus_a2=1;
			s_scoresBonus_a3=1;
			s_scoresBonus_a4=1;
			s_scoresBase=0;
			s_skillNum=0;
			// The per-run debris record is cleared here, while s_debris keeps what the player
			// owns.
			s_debrisFromGameEnd.Clear();
		}
		
		/// <summary>
		/// 获得后台获得加分
		/// </summary>
		/// <param name="str">String.</param>
		public static void GetAddition(string str){
			// Expects the form "prefix|number". The prefix "G" boosts gold and resets the score
			// multiplier to 1. A null string throws on Split. A string of exactly "G" or "S" with
			// no '|' throws an index error on [1]. Any other prefix leaves both multipliers
			// unchanged.
			if(str.Split('|')[0]=="G"){//加金币
				// InvariantCulture makes '.' the decimal separator whatever the device locale is.
				// For example, "G|0.2" gives a gold multiplier of 1.2 and a score multiplier of 1.
				// A number that does not parse throws a FormatException.
				s_goldAddition=1+float.Parse(str.Split('|')[1], System.Globalization.CultureInfo.InvariantCulture);
				s_scoreAddition=1;
			}else if(str.Split('|')[0]=="S"){
				s_goldAddition=1;
				s_scoreAddition=1+float.Parse(str.Split('|')[1], System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		
		/// <summary>
		/// 设定难度系数 获得飞机血量
		/// </summary>
		/// <returns>The blood coefficient.</returns>
		/// <param name="Level">Level.</param>
		public static float GetBloodCoefficient(int Level){
			// Maps levels 1 to 15 to an enemy health multiplier. The value rises by 0.05 per level
			// from 0.8 to 1.25 at level 10. It then rises by 0.10 through level 12 (1.45), then by
			// 0.05 again to 1.60 at level 15. For example, level 11 gives 1.35.
			float temp=0;
		switch (Level) {
		case 1:
			temp=0.8f;
			break;
		case 2:
			temp=0.85f;
			break;
		case 3:
			temp=0.90f;
			break;
		case 4:
			temp=0.95f;
			break;
		case 5:
			temp=1.00f;
			break;
		case 6:
			temp=1.05f;
			break;
		case 7:
			temp=1.10f;
			break;
		case 8:
			temp=1.15f;
			break;
		case 9:
			temp=1.20f;
			break;
		case 10:
			temp=1.25f;
			break;
		case 11:
			temp=1.35f;
			break;
		case 12:
			temp=1.45f;
			break;
		case 13:
			temp=1.50f;
			break;
		case 14:
			temp=1.55f;
			break;
		case 15:
			temp=1.60f;
			break;
		
		}
			// Any level outside 1 to 15, including 0, negatives and 16 or higher, matches no case
			// and returns 0.
			return temp;
		}
		
		/// <summary>
		/// 设定难度系数 获得飞机子弹飞行速度
		/// </summary>
		/// <returns>The bullet speed coefficient.</returns>
		/// <param name="Level">Level.</param>
		public static float GetbulletSpeedCoefficient(int Level){
			// Maps levels 1 to 15 to a bullet speed multiplier. Levels 1 to 4 rise by 0.1 from 0.6
			// to 0.9. From level 5 on, the values are the same as the health table, from 1.00 to
			// 1.60. For example, level 3 gives 0.8 here but 0.90 for health.
			float temp=0;
			switch (Level) {
			case 1:
				temp=0.6f;
				break;
			case 2:
				temp=0.7f;
				break;
			case 3:
				temp=0.8f;
				break;
			case 4:
				temp=0.9f;
				break;
			case 5:
				temp=1.00f;
				break;
			case 6:
				temp=1.05f;
				break;
			case 7:
				temp=1.10f;
				break;
			case 8:
				temp=1.15f;
				break;
			case 9:
				temp=1.20f;
				break;
			case 10:
				temp=1.25f;
				break;
			case 11:
				temp=1.35f;
				break;
			case 12:
				temp=1.45f;
				break;
			case 13:
				temp=1.50f;
				break;
			case 14:
				temp=1.55f;
				break;
			case 15:
				temp=1.60f;
				break;
			}
			// As with the health table, a level outside 1 to 15 returns 0.
			return temp;
		}
		#endregion
		}
	}

/*
 * Holds the game's balance numbers as hard-coded dictionaries in one lazily created TPDataManager,
 * together with the small record types those tables store. Construction fills only the plane
 * upgrade and random-drop tables. Items, boss awards and wingman tables fill when MyItemData,
 * MyBossAward and OnInitWingmanData are called. Wingman and debris loading then hand off to
 * XMLManager. MyItemData also publishes the bomb, protect and random item objects through
 * TPCommonManager static fields, so both places share the same instances.
 */
using System.Collections.Generic;

namespace UnityEngine
{	
	/// <summary>
	/// Balance tables built in code and reached through Instance(). Each table is filled with
	/// Dictionary.Add, so calling any fill method a second time on the same instance throws
	/// ArgumentException on the first repeated key. The exceptions are InitRandomItemData, which
	/// replaces its dictionary first, and OnInitWingmanData, which clears its tables first.
	/// </summary>
	public class TPDataManager 
	{
		/// <summary>
		/// Keyed by plane ID 101, 102 and 103. Each value maps upgrade levels 0 to 10 to that
		/// level's numbers.
		/// </summary>
		public Dictionary<int,TPPlaneUpData> m_planeData = new Dictionary<int, TPPlaneUpData>();   // 主角飞机的升级数据
		/// <summary>
		/// Only 102 and 103 have a price here. Each price is text: a letter prefix followed by the
		/// amount.
		/// </summary>
		public Dictionary<int,string> m_buyPlaneMoney = new Dictionary<int, string>();              // 购买飞机的花费
		/// <summary>
		/// Keyed by itemID. The random item lands under key 0 because its itemID is never set.
		/// </summary>
		public Dictionary<int,TPPlaneItem> m_itemDefine = new Dictionary<int, TPPlaneItem>();        // 道具的属性定义
		/// <summary>
		/// Key is "n|star", where star matches the entry's star field. bossId is 1 in every entry,
		/// so only the key's first part tells the seven groups apart.
		/// </summary>
		public Dictionary<string,TPBossAward> m_bossAward = new Dictionary<string, TPBossAward>();                                               // Boss分数以及掉落物资

		/// <summary>
		/// Outer key is the wingman number, 1 to 4. The values are references to the four private
		/// tables below, not copies.
		/// </summary>
		public Dictionary<int,Dictionary<int, TPWingman>> m_wingmanInfo = new Dictionary<int, Dictionary<int, TPWingman>>();//战友
		private Dictionary<int, TPWingman> m_wingmanInfo1 = new Dictionary<int, TPWingman>();
		private Dictionary<int, TPWingman> m_wingmanInfo2 = new Dictionary<int, TPWingman>();
		private Dictionary<int, TPWingman> m_wingmanInfo3 = new Dictionary<int, TPWingman>();
		private Dictionary<int, TPWingman> m_wingmanInfo4 = new Dictionary<int, TPWingman>();

		public Dictionary<int, RandomItemData> m_randomItemData = new Dictionary<int, RandomItemData>(); //随机道具掉落

		/// <summary>
		/// No access modifier makes this private, so outside code gets the data only through
		/// Instance().
		/// </summary>
		TPDataManager()
		{
			MyPlaneUpData();
			InitRandomItemData();
		}
		public static TPDataManager m_dataManager = null;
		/// <summary>
		/// Creates the instance on the first call, which runs the constructor's two table fills at
		/// that moment.
		/// </summary>
		public static TPDataManager Instance()
		{
			if(m_dataManager == null)
			{
				m_dataManager = new TPDataManager();
			}
			return m_dataManager;
		}

		// 初始化主角飞机的升级数据
		public void MyPlaneUpData()
		{
			this.m_buyPlaneMoney.Add(102, "G50000");
			this.m_buyPlaneMoney.Add(103, "D500");

			// Plane 101: each level adds 50 to the cost, 100 to fire (5% of level 0's 2000), 3 to
			// the score percent and 0.25 to time. bombHit is always time × 1000; for example,
			// level 4 has 6.00 and 6000.
			TPPlaneUpData upData = new TPPlaneUpData ();
			upData.m_levelMoney.Add(0, new TPPlaneDataInfo("300",2000, "0%",5000, 5.00f));
			upData.m_levelMoney.Add(1, new TPPlaneDataInfo("350",2100, "3%",5250, 5.25f));
			upData.m_levelMoney.Add(2, new TPPlaneDataInfo("400",2200, "6%",5500, 5.50f));
			upData.m_levelMoney.Add(3, new TPPlaneDataInfo("450",2300, "9%",5750, 5.75f));
			upData.m_levelMoney.Add(4, new TPPlaneDataInfo("500",2400, "12%",6000, 6.00f));
			upData.m_levelMoney.Add(5, new TPPlaneDataInfo("550",2500, "15%",6250, 6.25f));
			upData.m_levelMoney.Add(6, new TPPlaneDataInfo("600",2600, "18%",6500, 6.50f));
			upData.m_levelMoney.Add(7, new TPPlaneDataInfo("650",2700, "21%",6750, 6.75f));
			upData.m_levelMoney.Add(8, new TPPlaneDataInfo("700",2800, "24%",7000, 7.00f));
			upData.m_levelMoney.Add(9, new TPPlaneDataInfo("750",2900, "27%",7250, 7.25f));
			upData.m_levelMoney.Add(10, new TPPlaneDataInfo("800",3000, "30%",7500, 7.50f));
			this.m_planeData.Add(101, upData);
			
			// Plane 102 follows the same pattern from higher bases. Fire steps by 156 (6% of 2600)
			// and the score percent by 4, reaching 40% at level 10.
			TPPlaneUpData upData1 = new TPPlaneUpData();
			upData1.m_levelMoney.Add(0, new TPPlaneDataInfo("400",2600, "0%", 6250, 6.25f));
			upData1.m_levelMoney.Add(1, new TPPlaneDataInfo("450",2756, "4%", 6500, 6.50f));
			upData1.m_levelMoney.Add(2, new TPPlaneDataInfo("500",2912, "8%", 6750, 6.75f));
			upData1.m_levelMoney.Add(3, new TPPlaneDataInfo("550",3068, "12%", 7000, 7.00f));
			upData1.m_levelMoney.Add(4, new TPPlaneDataInfo("600",3224, "16%", 7250, 7.25f));
			upData1.m_levelMoney.Add(5, new TPPlaneDataInfo("650",3380, "20%", 7500, 7.50f));
			upData1.m_levelMoney.Add(6, new TPPlaneDataInfo("700",3536, "24%", 7750, 7.75f));
			upData1.m_levelMoney.Add(7, new TPPlaneDataInfo("750",3692, "28%", 8000, 8.00f));
			upData1.m_levelMoney.Add(8, new TPPlaneDataInfo("800",3848, "32%", 8250, 8.25f));
			upData1.m_levelMoney.Add(9, new TPPlaneDataInfo("850",4004, "36%", 8500, 8.50f));
			upData1.m_levelMoney.Add(10, new TPPlaneDataInfo("900",4160, "40%", 8750, 8.75f));
			this.m_planeData.Add(102, upData1);

			// Plane 103: fire steps by 252 (7% of 3600), from 3600 to 6120, and the score percent
			// by 5, reaching 50%.
			TPPlaneUpData upData2 = new TPPlaneUpData();
			upData2.m_levelMoney.Add(0, new TPPlaneDataInfo("500",3600, "0%", 7500, 7.50f));
			upData2.m_levelMoney.Add(1, new TPPlaneDataInfo("550",3852, "5%", 7750, 7.75f));
			upData2.m_levelMoney.Add(2, new TPPlaneDataInfo("600",4104, "10%", 8000, 8.00f));
			upData2.m_levelMoney.Add(3, new TPPlaneDataInfo("650",4356, "15%", 8250, 8.25f));
			upData2.m_levelMoney.Add(4, new TPPlaneDataInfo("700",4608, "20%", 8500, 8.50f));
			upData2.m_levelMoney.Add(5, new TPPlaneDataInfo("750",4860, "25%", 8750, 8.75f));
			upData2.m_levelMoney.Add(6, new TPPlaneDataInfo("800",5112, "30%", 9000, 9.00f));
			upData2.m_levelMoney.Add(7, new TPPlaneDataInfo("850",5364, "35%", 9250, 9.25f));
			upData2.m_levelMoney.Add(8, new TPPlaneDataInfo("900",5616, "40%", 9500, 9.50f));
			upData2.m_levelMoney.Add(9, new TPPlaneDataInfo("950",5868, "45%", 9750, 9.75f));
			upData2.m_levelMoney.Add(10, new TPPlaneDataInfo("1000",6120, "50%", 10000, 10.00f));
			this.m_planeData.Add(103, upData2);
		}

		// 初始化道具
		public void MyItemData()
		{
			// Bomb and protect carry only an ID. Each of the eight bonus items sets one fraction,
			// gold or score, rising by 0.05 per tier from 0.05 to 0.20.
			TPPlaneItem itemBomb = new TPPlaneItem ();
			itemBomb.itemID = 203;
			
			TPPlaneItem itemProtect = new TPPlaneItem ();
			itemProtect.itemID = 202;
			
			TPPlaneItem itemMoney1 = new TPPlaneItem ();
			itemMoney1.itemID = 2041;
			itemMoney1.goldAdd = 0.05f;
						
			TPPlaneItem itemMoney2 = new TPPlaneItem ();
			itemMoney2.itemID = 2042;
			itemMoney2.goldAdd = 0.10f;
			
			TPPlaneItem itemMoney3 = new TPPlaneItem ();
			itemMoney3.itemID = 2043;
			itemMoney3.goldAdd = 0.15f;
			
			TPPlaneItem itemMoney4 = new TPPlaneItem ();
			itemMoney4.itemID = 2044;
			itemMoney4.goldAdd = 0.20f;
			
			TPPlaneItem itemScore1 = new TPPlaneItem ();
			itemScore1.itemID = 2045;
			itemScore1.scoreAdd = 0.05f;
			
			TPPlaneItem itemScore2 = new TPPlaneItem ();
			itemScore2.itemID = 2046;
			itemScore2.scoreAdd = 0.10f;
			
			TPPlaneItem itemScore3 = new TPPlaneItem ();
			itemScore3.itemID = 2047;
			itemScore3.scoreAdd = 0.15f;
			
			TPPlaneItem itemScore4 = new TPPlaneItem ();
			itemScore4.itemID = 2048;
			itemScore4.scoreAdd = 0.20f;
			
			// itemID is never assigned and stays 0. Its m_itemChance lists the eight bonus items,
			// each with text that repeats that item's fraction behind G for goldAdd items or S for
			// scoreAdd items.
			TPPlaneItem randomItem = new TPPlaneItem ();
			randomItem.gold = 300;
			randomItem.maxNumber = 1;
			randomItem.itemNumber = 0;
			randomItem.scoreAdd = 0;
			randomItem.goldAdd = 0;
			randomItem.m_itemChance.Add (itemMoney1.itemID, "G|0.05");
			randomItem.m_itemChance.Add (itemMoney2.itemID, "G|0.1");
			randomItem.m_itemChance.Add (itemMoney3.itemID, "G|0.15");
			randomItem.m_itemChance.Add (itemMoney4.itemID, "G|0.2");
			randomItem.m_itemChance.Add (itemScore1.itemID, "S|0.05");
			randomItem.m_itemChance.Add (itemScore2.itemID, "S|0.1");
			randomItem.m_itemChance.Add (itemScore3.itemID, "S|0.15");
			randomItem.m_itemChance.Add (itemScore4.itemID, "S|0.2");
			
			// Eleven distinct keys, including 0 for the random item.
			this.m_itemDefine.Add (itemBomb.itemID, itemBomb);
			this.m_itemDefine.Add (itemProtect.itemID, itemProtect);
			this.m_itemDefine.Add (itemMoney1.itemID, itemMoney1);
			this.m_itemDefine.Add (itemMoney2.itemID, itemMoney2);
			this.m_itemDefine.Add (itemMoney3.itemID, itemMoney3);
			this.m_itemDefine.Add (itemMoney4.itemID, itemMoney4);
			this.m_itemDefine.Add (itemScore1.itemID, itemScore1);
			this.m_itemDefine.Add (itemScore2.itemID, itemScore2);
			this.m_itemDefine.Add (itemScore3.itemID, itemScore3);
			this.m_itemDefine.Add (itemScore4.itemID, itemScore4);
			this.m_itemDefine.Add (randomItem.itemID, randomItem);
			
			// These are references to the same objects stored in m_itemDefine, so a change made
			// through either path is seen by both.
			TPCommonManager.s_itemBomb = itemBomb;
			TPCommonManager.s_itemProtect = itemProtect;
			
			TPCommonManager.s_itemRandom = randomItem;
		}

		public void MyBossAward()
		{
			// Arguments follow the constructor order. Only "1|1" grants a prop, with count 1. The
			// star-2 and star-3 entries each give one debris, and only star 3 adds diamonds,
			// rising from 10 to 60 across the groups.
			this.m_bossAward.Add("1|1",new TPBossAward(1,1,300,0,0,1,"prop0007","PropUI",0,"60|67"));
			this.m_bossAward.Add("1|2",new TPBossAward(1,2,400,0,0,0,"tb1","DebrisUI",1,"28|40"));
			this.m_bossAward.Add("1|3",new TPBossAward(1,3,500,10,0,0,"tb1","DebrisUI",1,"28|40"));
			
			this.m_bossAward.Add("2|1",new TPBossAward(1,1,500,0,0,0,"prop0007","PropUI",0,"54|52"));
			this.m_bossAward.Add("2|2",new TPBossAward(1,2,650,0,0,0,"tb2","DebrisUI",1,"25|40"));
			this.m_bossAward.Add("2|3",new TPBossAward(1,3,800,15,0,0,"tb2","DebrisUI",1,"25|40"));
			
			this.m_bossAward.Add("3|1",new TPBossAward(1,1,800,0,0,0,"prop0007","PropUI",0,"54|52"));
			this.m_bossAward.Add("3|2",new TPBossAward(1,2,1000,0,0,0,"tb3","DebrisUI",1,"22|46"));
			this.m_bossAward.Add("3|3",new TPBossAward(1,3,1200,20,0,0,"tb3","DebrisUI",1,"22|46"));
			
			this.m_bossAward.Add("4|1",new TPBossAward(1,1,1000,0,0,0,"prop0007","PropUI",0,"54|52"));
			this.m_bossAward.Add("4|2",new TPBossAward(1,2,1300,0,0,0,"tb4","DebrisUI",1,"25|44"));
			this.m_bossAward.Add("4|3",new TPBossAward(1,3,1600,30,0,0,"tb4","DebrisUI",1,"25|44"));
			
			this.m_bossAward.Add("5|1",new TPBossAward(1,1,1300,0,0,0,"prop0007","PropUI",0,"54|52"));
			this.m_bossAward.Add("5|2",new TPBossAward(1,2,1700,0,0,0,"tb5","DebrisUI",1,"30|44"));
			this.m_bossAward.Add("5|3",new TPBossAward(1,3,2100,40,0,0,"tb5","DebrisUI",1,"30|44"));
			
			this.m_bossAward.Add("6|1",new TPBossAward(1,1,1500,0,0,0,"prop0007","PropUI",0,"54|52"));
			this.m_bossAward.Add("6|2",new TPBossAward(1,2,2000,0,0,0,"tb6","DebrisUI",1,"38|39"));
			this.m_bossAward.Add("6|3",new TPBossAward(1,3,2500,50,0,0,"tb6","DebrisUI",1,"38|39"));
			
			this.m_bossAward.Add("7|1",new TPBossAward(1,1,2000,0,0,0,"prop0007","PropUI",0,"54|52"));
			this.m_bossAward.Add("7|2",new TPBossAward(1,2,3000,0,0,0,"tb7","DebrisUI",1,"38|46"));
			this.m_bossAward.Add("7|3",new TPBossAward(1,3,4000,60,0,0,"tb7","DebrisUI",1,"38|46"));
		}
		
		public void OnInitWingmanData()
		{
			// Logging in again (after a logout) fills the tables afresh.
			m_wingmanInfo.Clear();
			// The private tables need clearing too. The outer dictionary only references them, so
			// re-adding keys 1 to 11 would otherwise throw.
			m_wingmanInfo1.Clear();
			m_wingmanInfo2.Clear();
			m_wingmanInfo3.Clear();
			m_wingmanInfo4.Clear();
			// Key is level + 1: level 0 is stored under key 1 and level 10 under key 11. The third
			// argument grows by 0.05 per level and the fourth by 80 per level (5% of 1600). The
			// sixth argument is 1 only at level 10.
			m_wingmanInfo1.Add(1, new TPWingman(1, 0, 0f,    1600,  300,  0,0,0));
			m_wingmanInfo1.Add(2, new TPWingman(1, 1, 0.05f, 1680, 300, 0, 0,0));
			m_wingmanInfo1.Add(3, new TPWingman(1, 2, 0.1f, 1760, 300, 0,0,0));
			m_wingmanInfo1.Add(4, new TPWingman(1, 3, 0.15f, 1840,300,   0, 0,0));
			m_wingmanInfo1.Add(5, new TPWingman(1, 4, 0.2f, 1920, 300, 0,0,0));
			m_wingmanInfo1.Add(6, new TPWingman(1, 5, 0.25f, 2000, 300,0, 0,0));
			m_wingmanInfo1.Add(7, new TPWingman(1, 6, 0.3f, 2080, 300,0, 0,0));
			m_wingmanInfo1.Add(8, new TPWingman(1, 7, 0.35f, 2160, 300, 0,0,0));
			m_wingmanInfo1.Add(9, new TPWingman(1, 8, 0.4f, 2240, 300,0,0,0));
			m_wingmanInfo1.Add(10, new TPWingman(1, 9, 0.45f, 2320, 300,0,0,0));
			m_wingmanInfo1.Add(11, new TPWingman(1, 10, 0.5f, 2400, 300,  1, 0,0));
			
			// Wingman 2 steps by 0.06 and 120 (6% of 2000). Only its level-0 row sets the seventh
			// argument, to 20000.
			m_wingmanInfo2.Add(1, new TPWingman(2, 0, 0f, 2000, 500, 0, 20000,0));
			m_wingmanInfo2.Add(2, new TPWingman(2, 1, 0.06f, 2120, 500, 0, 0,0));
			m_wingmanInfo2.Add(3, new TPWingman(2, 2, 0.12f, 2240, 500, 0, 0,0));
			m_wingmanInfo2.Add(4, new TPWingman(2, 3, 0.18f, 2360, 500, 0, 0,0));
			m_wingmanInfo2.Add(5, new TPWingman(2, 4, 0.24f, 2480, 500, 0, 0,0));
			m_wingmanInfo2.Add(6, new TPWingman(2, 5, 0.3f, 2600, 500, 0, 0,0));
			m_wingmanInfo2.Add(7, new TPWingman(2, 6, 0.36f, 2720, 500, 0, 0,0));
			m_wingmanInfo2.Add(8, new TPWingman(2, 7, 0.42f, 2840, 500, 0, 0,0));
			m_wingmanInfo2.Add(9, new TPWingman(2, 8, 0.48f, 2960, 500, 0, 0,0));
			m_wingmanInfo2.Add(10, new TPWingman(2, 9, 0.54f, 3080, 500, 0, 0,0));
			m_wingmanInfo2.Add(11, new TPWingman(2, 10, 0.6f, 3200, 500, 1, 0, 0));
			
			// Wingman 3 steps by 0.07 and 182 (7% of 2600), with the seventh argument at 40000 on
			// level 0 only.
			m_wingmanInfo3.Add(1, new TPWingman(3, 0, 0f, 2600, 800, 0, 40000, 0));
			m_wingmanInfo3.Add(2, new TPWingman(3, 1, 0.07f, 2782, 800, 0, 0,0));
			m_wingmanInfo3.Add(3, new TPWingman(3, 2, 0.14f, 2964, 800, 0, 0,0));
			m_wingmanInfo3.Add(4, new TPWingman(3, 3, 0.21f, 3146, 800, 0, 0,0));
			m_wingmanInfo3.Add(5, new TPWingman(3, 4, 0.28f, 3328, 800, 0, 0,0));
			m_wingmanInfo3.Add(6, new TPWingman(3, 5, 0.35f, 3510, 800, 0, 0,0));
			m_wingmanInfo3.Add(7, new TPWingman(3, 6, 0.42f, 3692, 800, 0, 0,0));
			m_wingmanInfo3.Add(8, new TPWingman(3, 7, 0.49f, 3874, 800, 0, 0,0));
			m_wingmanInfo3.Add(9, new TPWingman(3, 8, 0.56f, 4056, 800, 0, 0,0));
			m_wingmanInfo3.Add(10, new TPWingman(3, 9, 0.63f, 4238, 800, 0, 0,0));
			m_wingmanInfo3.Add(11, new TPWingman(3, 10, 0.7f, 4420, 800, 1, 0, 0));
			
			// Wingman 4 steps by 0.08 and 272 (8% of 3400), from 3400 to 6120, with the seventh
			// argument at 60000 on level 0 only.
			m_wingmanInfo4.Add(1, new TPWingman(4, 0, 0f, 3400, 1000, 0, 60000, 0));
			m_wingmanInfo4.Add(2, new TPWingman(4, 1, 0.08f, 3672, 1000, 0, 0,0));
			m_wingmanInfo4.Add(3, new TPWingman(4, 2, 0.16f, 3944, 1000, 0, 0,0));
			m_wingmanInfo4.Add(4, new TPWingman(4, 3, 0.24f, 4216, 1000, 0, 0,0));
			m_wingmanInfo4.Add(5, new TPWingman(4, 4, 0.32f, 4488, 1000, 0, 0,0));
			m_wingmanInfo4.Add(6, new TPWingman(4, 5, 0.4f, 4760, 1000, 0, 0,0));
			m_wingmanInfo4.Add(7, new TPWingman(4, 6, 0.48f, 5032, 1000, 0, 0,0));
			m_wingmanInfo4.Add(8, new TPWingman(4, 7, 0.56f, 5304, 1000, 0, 0,0));
			m_wingmanInfo4.Add(9, new TPWingman(4, 8, 0.64f, 5576, 1000, 0, 0,0));
			m_wingmanInfo4.Add(10, new TPWingman(4, 9, 0.72f, 5848, 1000, 0, 0,0));
			m_wingmanInfo4.Add(11, new TPWingman(4, 10, 0.8f, 6120, 1000, 1, 0, 0));
			
			// The same four objects are re-linked after clearing, so m_wingmanInfo[n] and the
			// private table stay one object.
			m_wingmanInfo.Add(1, m_wingmanInfo1);
			m_wingmanInfo.Add(2, m_wingmanInfo2);
			m_wingmanInfo.Add(3, m_wingmanInfo3);
			m_wingmanInfo.Add(4, m_wingmanInfo4);
			// Runs only after all four tables are filled and linked into m_wingmanInfo.
			XMLManager.GetInstances().ReadWingmanFile();
		}
		
		/// <summary>
		/// Only delegates to XMLManager. No debris table is kept in this class.
		/// </summary>
		public void OnInitDebrisData()
		{
			XMLManager.GetInstances().ReadDebrisFile();
		}

		/// <summary>
		/// This assigns a new dictionary instead of clearing the old one, so code still holding the
		/// old reference keeps the old contents. The eight entries repeat the IDs and text of the
		/// random item's m_itemChance, keyed 1 to 8 instead of by item ID.
		/// </summary>
		public void InitRandomItemData()
		{
			m_randomItemData = new Dictionary<int, RandomItemData>();
			m_randomItemData.Add(1, new RandomItemData(2041, "G|0.05"));
			m_randomItemData.Add(2, new RandomItemData(2042, "G|0.1"));
			m_randomItemData.Add(3, new RandomItemData(2043, "G|0.15"));
			m_randomItemData.Add(4, new RandomItemData(2044, "G|0.2"));
			m_randomItemData.Add(5, new RandomItemData(2045, "S|0.05"));
			m_randomItemData.Add(6, new RandomItemData(2046, "S|0.1"));
			m_randomItemData.Add(7, new RandomItemData(2047, "S|0.15"));
			m_randomItemData.Add(8, new RandomItemData(2048, "S|0.2"));
		}
	}
	
	/// <summary>
	/// Record of one boss-star reward. The constructor copies its ten arguments into the fields in
	/// the order they are declared.
	/// </summary>
	public class TPBossAward
	{
		public int bossId;
		public int star;
		public int gold;
		public int diamond;
		public int propId;
		public int propCount;
		public string awardIconName;
		public string altasName;
		public int debrisCount;
		/// <summary>
		/// Two numbers joined by '|', for example "54|52", kept as text.
		/// </summary>
		public string widthAndHeight;
		public TPBossAward(int bosId,int starCount,int goldCount,int diamondCount,int proid,int proCount,string awardicoName,string altasname,int debriCount,string widthandheight)
		{
			this.bossId = bosId;
			this.star = starCount;
			this.gold = goldCount;
			this.diamond = diamondCount;
			this.propId = proid;
			this.propCount = proCount;
			this.awardIconName = awardicoName;
			this.altasName = altasname;
			this.debrisCount = debriCount;
			this.widthAndHeight = widthandheight;
		}
	}

	public class TPPlaneItem
	{
		public int itemID;                        // 道具的ID
		public int gold;				          // 购买价格（钻石、金币）
		public int dimond;
		public int itemNumber;                    // 当前数量
		public int maxNumber;                     // 可装的最大数量
		public float scoreAdd;                    // 增加分数（在获得时加最后结算）
		public float goldAdd;                     // 增加金币（在获得时加最后结算）
		/// <summary>
		/// Maps item ID to chance text. In MyItemData only the random item fills it.
		/// </summary>
		public Dictionary<int, string> m_itemChance = new Dictionary<int, string>();
	}

	public class TPPlaneUpData
	{
		/// <summary>
		/// Maps level to that level's numbers. The tables built here use levels 0 to 10.
		/// </summary>
		public Dictionary<int, TPPlaneDataInfo> m_levelMoney = new Dictionary<int,TPPlaneDataInfo>();
	}

	public class TPPlaneDataInfo
	{
		/// <summary>
		/// Stored as text, for example "300", unlike the integer fireAdd.
		/// </summary>
		public string nextMoney;               // 升级的花费
		public int fireAdd;                 // 火力增加
		/// <summary>
		/// Also text, with a percent sign, for example "12%".
		/// </summary>
		public string scoreAdd;                 // 分数增加
		public int bombHit;                     // 炸弹增加的炮拓展度
		public float time;                      // BOSS时间增加的时间设定
		/// <summary>
		/// The parameter order is cost, fire, score, bombHit, time.
		/// </summary>
		public TPPlaneDataInfo(string nextMoney,int fireAdd,string scoreAdd,int bombHit,float time)
		{
			this.nextMoney = nextMoney;
			this.fireAdd = fireAdd;
			this.scoreAdd = scoreAdd;
			this.bombHit = bombHit;
			this.time = time;
		}
	}

	// 随机掉落的数据类型
	public class RandomItemData
	{
		public int itemId;
		/// <summary>
		/// Text such as "G|0.1": a letter, then '|', then a fraction.
		/// </summary>
		public string func;

		public RandomItemData(int id, string funDisc)
		{
			this.itemId = id;
			this.func = funDisc;
		}
	}
}

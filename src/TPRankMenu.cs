/*
 * Shows a ranked player list as a scrolling column of pooled rows. The list is fetched from the
 * server per group and kept in the shared TPCommonManager.s_rankData, keyed by rank. Start wires
 * the buttons and the SpringPanel scroll event and resets the shared login and rank state. It then
 * requests either the saved player's own entry, which leads on to that player's group list, or
 * group 1's list, and fills the row pool from the existing children of "Child". Each reply
 * rebuilds s_rankData and draws the ranks between m_ladderHead and m_ladderEnd, and scroll events
 * widen that window five ranks at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class TPRankMenu : MonoBehaviour {

	public GameObject m_backBtn;
	public GameObject m_topShowDataObj;
	public GameObject m_heroTopBtn;
	public GameObject m_myTopBtn;
	public UILabel m_groupName;
	public UISprite m_groupIcon;

	/// <summary>
	/// Counts rows taken back out of the pool by CreateLadderObj; newly instantiated rows are not
	/// counted.
	/// </summary>
	private int m_libNumber = 0;
	/// <summary>
	/// Both endpoint paths are appended to TPCommonManager.s_loginBaseUrl when a request is built.
	/// </summary>
	private string m_ladderTopUrl = "groupRank.htm";
	private string m_playerInfoUrl = "detailRank.htm";
	/// <summary>
	/// Group number plus 1000 (1001..1051), used for the title from MyLadderTopName and for the
	/// badge sprite name.
	/// </summary>
	private int m_groupId;
	/// <summary>
	/// Hidden rows ready for reuse; CreateLadderObj always takes the first one.
	/// </summary>
	private List<Transform> m_ladderObjLib = new List<Transform>();
	/// <summary>
	/// Rows currently drawn; MyLadderLibClear moves all of them back to m_ladderObjLib.
	/// </summary>
	private List<Transform> m_ladderUsedObjLib = new List<Transform>();
	/// <summary>
	/// Both bounds are inclusive rank keys into s_rankData, passed to UpdateLadderRankInfo.
	/// </summary>
	private int m_ladderHead = 1;   //该组阶梯中 倍率最低的玩家在此组中的名次
	private int m_ladderEnd = 100;	//该组阶梯中 倍率最高的玩家在此组中的名次
	/// <summary>
	/// Vertical step between rows: a row's y is 365 - rank * 110, and the scroll threshold uses the
	/// same step.
	/// </summary>
	private float m_groupDis = 110;

	// Use this for initialization
	void Start () {
		//排行榜界面按钮监听函数
		UIEventListener.Get (m_backBtn).onClick += OnGameClick;					//离开
		UIEventListener.Get (m_heroTopBtn).onClick += OnTopClick;				//查看英雄榜
		UIEventListener.Get (m_myTopBtn).onClick += OnTopClick;					//查看我的groupTop
		// This is a static event, so OnDestroy must remove the handler or scroll callbacks would
		// keep reaching a destroyed menu.
		SpringPanel.MyPanelReturnEvent += MyLadderTopRefresh;

		// The coroutines started here yield on the download before they handle any result, so the
		// pool filled next is ready before any row is drawn.
		InitLadderTop ();
		InitSaveLibData ();
	}
	//切换Top榜单
	private void OnTopClick (GameObject go)
	{
		// Both toggle buttons share this handler and are told apart by object name; each click
		// hides the clicked button and shows the other.
		if (go.name.Equals ("MyTopBtn")) 
		{
			if (TPCommonManager.s_loginPara.playerRank == null) 
			{
				TPCommonManager.s_ZenviRioManager.CreateLabelShow("Not into the rank！");
				return;
			}
			MyLadderLibClear();
			m_heroTopBtn.SetActive(true);
			m_myTopBtn.SetActive(false);
			// Groups 1..50 get the full list centered on the player (isHero false); any other
			// group clears s_rankData and shows only the player's own row.
			if (TPCommonManager.s_loginPara.playerRank.groupId < 51 && TPCommonManager.s_loginPara.playerRank.groupId >= 1)
			{
				StartCoroutine(MyLadderTop(TPCommonManager.s_loginPara.playerRank.groupId ,false));
			}
			else
			{
				TPCommonManager.s_rankData.Clear();
				RefreshOnceLadderRankData(TPCommonManager.s_loginPara.playerRank);
			}
			// Set right away so the title and badge below update before the request returns.
			m_groupId = TPCommonManager.s_loginPara.playerRank.groupId + 1000;
		}
		else
		{
			m_heroTopBtn.SetActive(false);
			m_myTopBtn.SetActive(true);
			StartCoroutine(MyLadderTop(1));
			m_groupId = 1001;
			// Clearing after StartCoroutine works because the coroutine has not handled its reply
			// yet.
			MyLadderLibClear();
		}

		m_groupName.text = MyLadderTopName (m_groupId);
		m_groupIcon.spriteName = "BadgeIcon" + m_groupId;

	}
	//排行榜页面
	private void OnGameClick(GameObject go)
	{
		// Ignores taps made with more than one finger down.
		if(Input.touchCount>1)
		{
			return;
		}
		if (go.name.Equals ("BackBtn"))
		{
			TPCommonManager.s_ZenviRioManager.OnDestroyUI ();
			TPCommonManager.s_ZenviRioManager.OnCreateUI (E_UIType.MAINUI);
		}
	}

	/// <summary>
	/// Returns every drawn row to the pool and hides it, so the next list starts from an empty
	/// column.
	/// </summary>
	private void MyLadderLibClear()
	{
		for(int i=0;i<m_ladderUsedObjLib.Count;i++)
		{
			m_ladderObjLib.Add(m_ladderUsedObjLib[i]);
			m_ladderUsedObjLib[i].gameObject.SetActive(false);
		}
		m_ladderUsedObjLib.Clear();
	}
	//初始化阶梯类型的榜单 默认本服第一名数据
	private void InitLadderTop ()
	{
		// Replaces the shared rank store and login parameters, discarding whatever an earlier
		// screen left there.
		TPCommonManager.s_rankData = new Dictionary<int, TPRankInfo>();
		TPCommonManager.s_loginPara = new TPLoginPara ();
		TPCommonManager.s_loginPara.ladderRank = new TPRankInfo ();
		//请求属于玩家的部队名次
		if (PlayerPrefs.HasKey("MyTopName"))
		{
			// A saved name opens the player-centered view; without one the menu opens on group 1
			// from the top.
			StartCoroutine(MyPlayerInfo(PlayerPrefs.GetString("MyTopName")));
			m_heroTopBtn.SetActive(true);
			m_myTopBtn.SetActive(false);
		}
		else
		{
			m_groupId = 1001;
			StartCoroutine(MyLadderTop(1));
			m_heroTopBtn.SetActive(false);
			m_myTopBtn.SetActive(true);
		}
		
		// On the saved-name path m_groupId is still 0 here, which gives an empty title until
		// MyPlayerInfo sets the real group.
		m_groupName.text = MyLadderTopName (m_groupId);
		m_groupIcon.spriteName = "BadgeIcon" + m_groupId;
		
	}
	
	
	//请求玩家自身的排名数据
	private IEnumerator MyPlayerInfo(string userName)
	{
		string url = TPCommonManager.s_loginBaseUrl + m_playerInfoUrl;
		WWWForm wwwfrom = new WWWForm();
		wwwfrom.AddField("name" ,userName);
		WWW www = new WWW(url,wwwfrom);
		// A wait animation is placed under the manager's Anchor in front of the menu (z -30) and
		// destroyed when the download ends, whether it failed or succeeded.
		GameObject waitObj = Instantiate (Resources.Load ("Prefabs/UI/Menu/AnimationShow")) as GameObject;
		// The prefab's own scale is restored after reparenting, because setting Transform.parent
		// adjusts localScale to keep the world scale.
		Vector3 scale = waitObj.transform.localScale;
		waitObj.transform.parent = TPCommonManager.s_ZenviRioManager.transform.FindChild ("Anchor");
		waitObj.transform.localPosition = new Vector3 (0, 0, -30);
		waitObj.transform.localScale = scale;
		#region 处理请求回来的部队名次
		yield return www;
		Destroy(waitObj);
		if(www.error!=null)
		{
			Debug.Log ("error is :" + www.error);
			TPCommonManager.s_ZenviRioManager.CreateLabelShow("Unable to connect \nto the network！");
		}
		else
		{
			Debug.Log(www.text);
			TPPlayerInfo m_rankData = JsonMapper.ToObject<TPPlayerInfo> (www.text);
			// A reply whose result is not 1, or that has no playerRank, leaves the screen
			// unchanged.
			if(m_rankData.result == 1 && m_rankData.playerRank != null)
			{
				TPCommonManager.s_loginPara.playerRank = m_rankData.playerRank ;
				// Group 51 is drawn as the player's single row instead of a fetched list.
				if(TPCommonManager.s_loginPara.playerRank.groupId == 51)
				{
					RefreshOnceLadderRankData(TPCommonManager.s_loginPara.playerRank);
				}
				else
				{
					StartCoroutine(MyLadderTop(TPCommonManager.s_loginPara.playerRank.groupId ,false));
				}
				m_groupId = TPCommonManager.s_loginPara.playerRank.groupId + 1000;
				m_groupName.text = MyLadderTopName (m_groupId);
				m_groupIcon.spriteName = "BadgeIcon" + m_groupId;
			}			
		}
		#endregion
	}


	//请求阶梯类型的本服第一名数据
	private IEnumerator MyLadderTop(int groupId , bool isHero = true)
	{
		// With isHero true the list is drawn from the top; with false RefreshLadderData centers it
		// on the player's rank.
		string url = TPCommonManager.s_loginBaseUrl + m_ladderTopUrl;
		WWWForm wwwfrom = new WWWForm();
		wwwfrom.AddField("groupId" ,groupId);
		WWW www = new WWW(url,wwwfrom);
		GameObject waitObj = Instantiate (Resources.Load ("Prefabs/UI/Menu/AnimationShow")) as GameObject;
		Vector3 scale = waitObj.transform.localScale;
		waitObj.transform.parent = TPCommonManager.s_ZenviRioManager.transform.FindChild ("Anchor");
		waitObj.transform.localPosition = new Vector3 (0, 0, -30);
		waitObj.transform.localScale = scale;
		#region 处理请求的第一名部队数据
		yield return www;
		Destroy(waitObj);
		if(www.error!=null)
		{
			Debug.Log ("error is :" + www.error);
			TPCommonManager.s_ZenviRioManager.CreateLabelShow("Unable to connect \nto the network！");
		}
		else
		{
			Debug.Log (www.text);
			TPLadderTopData m_rankData = JsonMapper.ToObject<TPLadderTopData> (www.text);
			if (m_rankData != null)
			{	
				// Result 0 or a missing list only logs a message, and the rows already on screen
				// stay.
				if (m_rankData.result == 0 || m_rankData.playerRanks == null)
				{
					print("请求的数据为null！");
				}
				else if(m_rankData.result == 1)
				{	
					//清除工作
					if(TPCommonManager.s_rankData!=null)
					{
						TPCommonManager.s_rankData.Clear();
					}
					//初始化数据
					for(int i = 0 ;i<m_rankData.playerRanks.Length ; i++)
					{
						//兼容数据
						if(m_rankData.playerRanks[i].rank == 0)
						{
							// Rank 0 is stored as rank 1. Dictionary.Add throws on a repeated key,
							// so ranks must be unique after this mapping.
							m_rankData.playerRanks[i].rank = 1;
						}
						// UpdateLadderRankInfo looks entries up by rank, so the keys must run from
						// 1 to Count with no gaps for every window to resolve.
						TPCommonManager.s_rankData.Add(m_rankData.playerRanks[i].rank, m_rankData.playerRanks[i]);
					}
					RefreshLadderData(isHero);
				}
				else
				{
					print("请求的数据为null！");
				}		
			}
			else
			{
				print("排行榜无数据！");
			}
		}
		#endregion
	}

	//设置滚动页面拖动状态下 创建跟删除预制单项
	private void MyLadderTopRefresh(Vector3 position)
	{
		//	当位置大于中心点  上加
		if(position.y > (m_ladderHead-1) * m_groupDis - 65 )
		{
			// Past the threshold (head-1)*110-65, which is -65 while head is 1, the next five
			// ranks below m_ladderEnd are drawn, clamped to Count. With end 20 and 23 entries this
			// draws 21..23 and end becomes 23.
			if(m_ladderEnd >= TPCommonManager.s_rankData.Count)
			{
				return;
			}
			UpdateLadderRankInfo(m_ladderEnd + 1 , (m_ladderEnd + 5 > TPCommonManager.s_rankData.Count ? TPCommonManager.s_rankData.Count : m_ladderEnd + 5));
			m_ladderEnd = m_ladderEnd + 5 > TPCommonManager.s_rankData.Count ? TPCommonManager.s_rankData.Count : m_ladderEnd + 5;
		}
		else
		{
			// Otherwise up to five ranks above m_ladderHead are drawn: head 12 draws 7..11 and
			// becomes 7. Rows are only added here and are freed only by MyLadderLibClear.
			if(m_ladderHead <= 1)
			{
				return;
			}
			UpdateLadderRankInfo( m_ladderHead - 5 < 1 ? 1:m_ladderHead-5 , m_ladderHead - 1);
			m_ladderHead = m_ladderHead - 5 < 1 ? 1 : m_ladderHead-5;
		}
	}
	//刷新阶梯部队排名数据
	private void RefreshLadderData(bool isRefresh)
	{
		// RefreshOnceLadderRankData compares each row against this copied entry to decide where
		// the Me marker goes.
		TPCommonManager.s_loginPara.ladderRank = TPCommonManager.s_loginPara.playerRank;
		UIPanel pan = m_topShowDataObj.GetComponent<UIPanel>();
		if (isRefresh)
		{
			// The top view draws ranks 1..min(20, Count) and resets the panel offset and clip
			// center to the top.
			if(TPCommonManager.s_rankData.Count <= 20)
			{
				m_ladderHead = 1;
				m_ladderEnd = TPCommonManager.s_rankData.Count;
			}
			else
			{
				m_ladderHead = 1;
				m_ladderEnd = 20;
			}
			m_topShowDataObj.transform.localPosition = new Vector3(0 , -65 , 0);
			pan.clipRange = new Vector4(0 , 0 , pan.clipRange.z , pan.clipRange.w);
		}
		else
		{
			// The player view draws rank-9..rank+10, clamped to 1..Count. For rank 35 of 100 that
			// is 26..45, with the panel moved to 34*110-65 = 3675 and the clip center to -3740, so
			// the player's row is in view.
			m_ladderHead = TPCommonManager.s_loginPara.ladderRank.rank - 9;
			m_ladderEnd = TPCommonManager.s_loginPara.ladderRank.rank + 10;
			m_ladderHead = m_ladderHead < 1 ? 1 : m_ladderHead;
			m_ladderEnd = m_ladderEnd > TPCommonManager.s_rankData.Count ? TPCommonManager.s_rankData.Count : m_ladderEnd;
			m_topShowDataObj.transform.localPosition = new Vector3(0 , (TPCommonManager.s_loginPara.ladderRank.rank - 1 ) * m_groupDis - 65 , 0);	
			pan.clipRange = new Vector4(0 , -(TPCommonManager.s_loginPara.ladderRank.rank - 1 ) * m_groupDis , pan.clipRange.z , pan.clipRange.w);
		}
		UpdateLadderRankInfo (m_ladderHead,m_ladderEnd);
	}
	//更新阶梯类型部队数据
	private void UpdateLadderRankInfo(int start , int end)
	{
		// Both bounds are inclusive. Each drawn rank takes a fresh row from CreateLadderObj, so
		// callers pass only ranks that are not already shown.
		if(start == end)
		{
			RefreshOnceLadderRankData(TPCommonManager.s_rankData[start]);
		}
		else
		{
			for(int i=start;i<end+1;i++)
			{
				RefreshOnceLadderRankData(TPCommonManager.s_rankData[i]);
			}
		}

	}

	//初始化阶梯类型单项预制物 保存到列表
	private void InitSaveLibData()
	{
		// Rows already placed under "Child" in the scene become the first pool, hidden. If that
		// child is missing nothing is pooled and rows are instantiated on demand.
		Transform staticObj = m_topShowDataObj.transform.FindChild ("Child");
		if(staticObj == null)
		{
			return ;
		}		
		for(int i=0;i<staticObj.childCount;i++)
		{
			m_ladderObjLib.Add(staticObj.GetChild(i));
			staticObj.GetChild(i).gameObject.SetActive(false);
		}		
	}
	
	//获取阶梯类型榜单单项物体 优先从物体库中获取
	private Transform CreateLadderObj()
	{
		// A reused row keeps its old contents and active state; RefreshOnceLadderRankData resets
		// them.
		if(m_ladderObjLib.Count!=0)
		{
			m_ladderUsedObjLib.Add(m_ladderObjLib[0]);
			Transform returnObj = m_ladderObjLib[0];
			m_ladderObjLib.RemoveAt(0);
			m_libNumber ++;
			return returnObj;
		}
		// When the pool is empty, a new PlayerInfo prefab is created under Child at unit scale and
		// counted as drawn.
		GameObject go = Instantiate(Resources.Load("Prefabs/UI/Menu/PlayerInfo")) as GameObject;
		Transform backObj = go.transform;
		backObj.parent = m_topShowDataObj.transform.Find ("Child").transform;
		backObj.localScale = Vector3.one;
		m_ladderUsedObjLib.Add(backObj);
		return backObj;
	}
	//刷新阶梯类型单项榜单数据
	private void RefreshOnceLadderRankData(TPRankInfo info)
	{	
		Transform go = CreateLadderObj();
		//	设置当前团体的标头
		go.gameObject.SetActive(true);
		// Clears any Me marker a reused row still carries from an earlier entry.
		if(go.Find ("Me").gameObject.activeSelf)
		{
			go.Find ("Me").gameObject.SetActive(false);
		}
		go.name = "PlayerInfo" + info.rank;
		// Row y falls by 110 per rank from 365: rank 1 sits at 255 and rank 2 at 145.
		go.localPosition = new Vector3(0 , 365 - info.rank * m_groupDis ) ;
		if(!go.gameObject.activeSelf)
		{
			go.gameObject.SetActive(true);
		}
		// The picture sprite comes from planeId: planeId 101 gives "comm0028".
		go.FindChild("Image").GetComponent<UISprite>().spriteName = "comm00" + (27 + info.planeId - 100);
		// typeId 2 makes ranks 1 to 3 use the dedicated Top prefabs instead of digits.
		LoadMyNumber (go.Find ("RankNum"), info.rank, "Rank/", 2);

		if(TPCommonManager.s_loginPara.ladderRank != null)
		{
			// The Me marker shows only when both rank and group match the copied player entry.
			if(TPCommonManager.s_loginPara.ladderRank.rank == info.rank && TPCommonManager.s_loginPara.ladderRank.groupId == info.groupId)
			{
				go.Find ("Me").gameObject.SetActive(true);
			}
		}
		go.FindChild("Name").GetComponent<UILabel>().text = info.name;
		TPImageReplaceWord.ShowScore(string.Empty + info.score,go.FindChild("Score").gameObject ,4,2,1f);
	}


	//載入数字
	private void LoadMyNumber(Transform parent ,int number , string name ,int typeId = 1)
	{
		// Old digits are destroyed first. Destroy takes effect at the end of the frame, so
		// childCount stays fixed during this loop.
		if (parent.childCount != 0)
		{
			for(int i=0;i<parent.childCount;i++)
			{
				Destroy(parent.GetChild(i).gameObject);
			}
		}

		// -1 draws the Max prefab instead of digits.
		if (number == -1)
		{
			LoadNumberPrefabs (name + "Max", parent, Vector3.zero);
			return;
		}

		// Values above 10000 or below 0 draw nothing, which leaves the parent empty.
		if (number > 10000 || number < 0)
		{
			return;
		}

		if (typeId == 2 && number <=3)
		{
			LoadNumberPrefabs(name + "Top" + number, parent, Vector3.zero);
		}
		else
		{
			// Digits are split out and laid 30 units apart, centered on the parent. 345 gives 3,
			// 4, 5 at -30, 0, 30, and 1234 gives 1, 2, 3, 4 at -45, -15, 15, 45. The branch is
			// chosen by the highest nonzero digit, so leading zeros are skipped.
			int a1 = number / 10000;
			int a2 = (number / 1000) % 10;
			int a3 = (number / 100) % 10;
			int a4 = (number / 10) % 10;
			int a5 = number % 10;
			if(a1 != 0)
			{
				LoadNumberPrefabs (name + a1, parent, new Vector3(-60,0,0));
				LoadNumberPrefabs (name + a2, parent, new Vector3(-30,0,0));
				LoadNumberPrefabs (name + a3, parent, new Vector3(0,0,0));
				LoadNumberPrefabs (name + a4, parent, new Vector3(30,0,0));
				LoadNumberPrefabs (name + a5, parent, new Vector3(60,0,0));
			}
			else if(a2 != 0)
			{
				LoadNumberPrefabs (name + a2, parent, new Vector3(-45,0,0));
				LoadNumberPrefabs (name + a5, parent, new Vector3(45,0,0));
				LoadNumberPrefabs (name + a3, parent, new Vector3(-15,0,0));
				LoadNumberPrefabs (name + a4, parent, new Vector3(15,0,0));
			}
			else if(a3 != 0)
			{
				LoadNumberPrefabs (name +  a3, parent, new Vector3(-30,0,0));
				LoadNumberPrefabs (name +  a4, parent, Vector3.zero);
				LoadNumberPrefabs (name +  a5, parent, new Vector3(30,0,0));
			}
			else if(a4 != 0)
			{
				LoadNumberPrefabs (name +  a4, parent, new Vector3(-15,0,0));
				LoadNumberPrefabs (name +  a5, parent, new Vector3(15,0,0));
			}
			else
			{
				LoadNumberPrefabs (name +  a5, parent, Vector3.zero);
			}
		}
	}
	//载入数字单图
	private void LoadNumberPrefabs(string path ,Transform parent , Vector3 positon)
	{
		// Loads from Prefabs/Numbers/ plus the path (for example Prefabs/Numbers/Rank/7), keeps
		// the prefab's scale after reparenting and names the object after the path.
		GameObject numberObject = Instantiate(Resources.Load("Prefabs/Numbers/" + path ,typeof(GameObject))) as GameObject;
		Vector3 scale = numberObject.transform.localScale;
		numberObject.transform.parent = parent;
		numberObject.transform.localScale = scale;
		numberObject.transform.localPosition = positon;
		numberObject.name = path;
	}

	//计算阶梯类型下战团ID与战团名称的对应关系
	public string MyLadderTopName(int groupId)
	{
		// Maps 1001..1051 to a title; any other id returns an empty string.
		switch(groupId)
		{
		case 1001:
			return "Command";
		case 1002:
			return "Commander in chief";
		case 1003:
			return "Commander";
		case 1004:
			return "Grand Marshal";
		case 1005:
			return "Field Marshal";
		case 1006:
			return "Young Marshal";
		case 1007:
			return "Vice Marshal";
		case 1008:
			return "General of the army";
		case 1009:
			return "General";
		case 1010:
			return "General of the Armies";
		case 1011:
			return "Six star general";
		case 1012:
			return "Five star general";
		case 1013:
			return "Four star general";
		case 1014:
			return "Three star general";
		case 1015:
			return "Two star general";
		case 1016:
			return "One star general";
		case 1017:
			return "Lieutenant general";
		case 1018:
			return "Commandant general";
		case 1019:
			return "Rear admiral";
		case 1020:
			return "Senior Brigadier General";
		case 1021:
			return "Brigadier General";
		case 1022:
			return "Senior Colonel";
		case 1023:
			return "Colonel";
		case 1024:
			return "Lieutenant Colonel";
		case 1025:
			return "Commandant Colonel";
		case 1026:
			return "Major";
		case 1027:
			return "Senior Collimation";
		case 1028:
			return "Collimation";
		case 1029:
			return "Senior captain";
		case 1030:
			return "Captain";
		case 1031:
			return "Lieutenant";
		case 1032:
			return "Commandant";
		case 1033:
			return "Second lieutenant";
		case 1034:
			return "Senior warrant officer";
		case 1035:
			return "Warrant officer";
		case 1036:
			return "Sergeant Major";
		case 1037:
			return "First Sergeant";
		case 1038:
			return "Master Sergeant";
		case 1039:
			return "Sergeant First Class";
		case 1040:
			return "Starshina ";
		case 1041:
			return "Staff Sergeant";
		case 1042:
			return "Sergeant";
		case 1043:
			return "Corporal";
		case 1044:
			return "Caporal";
		case 1045:
			return "Private E-1";
		case 1046:
			return "Private E-2";
		case 1047:
			return "Private E-3";
		case 1048:
			return "Private E-4";
		case 1049:
			return "Private E-5";
		case 1050:
			return "Recruit";
		case 1051:
			return "Reserve";
		default:
			return string.Empty;
		}
	}		

	void OnDestroy()
	{
		// Removes every handler added in Start, including the one on the static SpringPanel event.
		UIEventListener.Get (m_backBtn).onClick -= OnGameClick;
		UIEventListener.Get (m_heroTopBtn).onClick -= OnTopClick;
		UIEventListener.Get (m_myTopBtn).onClick -= OnTopClick;
		SpringPanel.MyPanelReturnEvent -= MyLadderTopRefresh;
	}
}

/*
 * Shows the result panel after a boss fight. It reads the boss index and star rating from shared
 * game state, sets the star sprites and reward rows, adds the gold reward to the saved total and
 * reports it to analytics. The back and again buttons share one handler, which restores the time
 * scale and starts a scene-load coroutine. Update polls the stored load operations and, once one
 * finishes, swaps the UI through the shared UI manager. Playing again uses up one boss challenge
 * from both the saved count and the in-memory counter.
 */
using UnityEngine;

using System.Collections;

public class TPBossEndUI : MonoBehaviour
{
    public GameObject m_tpObj;
    public GameObject m_backBtn;
    public GameObject m_againBtn;
    public GameObject m_award1;
    public GameObject m_award2;
	public GameObject m_award3;
	//图片名
	private UISprite m_spriteBg;
	private UISprite m_awardsprite1;
	private UISprite m_awardsprite4;
	//奖励数量
	private UILabel m_awardCount1;
	private UILabel m_awardCount2;
	private UILabel m_awardCount3;
	//评级星星
	public UISprite m_star1;
	public UISprite m_star2;
	public UISprite m_star3;

	private int m_bossId;	//boss的ID
	private int m_star;     //boss的评级

	private int goldCount;  //金币数量
	private int diamondCount;  //钻石数量
	private int debrisCount;  //奖励的碎片数

	//载入场景id===== 0 代表BOSS（UI）  1 代表 主界面（UI）
	AsyncOperation asyncOperation3;

	/// <summary>
	/// Set by gotoFristScene and gotoSecondScene; Update polls them to choose which UI to build
	/// once the load completes.
	/// </summary>
	AsyncOperation asyncOperation;
	AsyncOperation asyncOperation1;
	void Awake()
	{
		// Marks the run as ended in shared state; btnOnClick clears it again when the player
		// leaves this panel.
		TPCommonManager.s_isEnd=true;
		// Each award object must have children named border and count, since GetComponent is
		// called on the FindChild result directly.
		m_spriteBg = m_award1.transform.FindChild("border").GetComponent<UISprite>();
		m_awardCount1 = m_award1.transform.FindChild("count").GetComponent<UILabel>();
		m_awardCount2 = m_award2.transform.FindChild("count").GetComponent<UILabel>();
	}
    void Start()
    {
		// The level number is offset to get the boss id, and the remaining lives become the
		// rating: for example, s_level 9 with three lives left gives id 1, star 3 and the key
		// "1|3".
		m_bossId = (int)TPCommonManager.s_level - 8;
		m_star = (int)TPCommonManager.s_playerOfLive;
		
		print(m_bossId+"|"+m_star);
		// The id|star key format matches the boss award lookup below.
		string m_idAndStar = m_bossId+"|"+m_star;
		
		InitShow(m_star);

		UIEventListener.Get(m_backBtn).onClick += btnOnClick;
		UIEventListener.Get(m_againBtn).onClick += btnOnClick;

		// A zero rating gives no reward, so the award rows are hidden and no gold is added.
		if (m_star == 0)
		{
			m_award1.SetActive(false);
			m_award2.SetActive(false);
		}
		else
		{
			TPBossAward bossAward = TPDataManager.Instance().m_bossAward[m_idAndStar];

			m_awardCount1.text = "x "+bossAward.gold;

			//增加金币
			goldCount=bossAward.gold;
 
			// The new total is saved to PlayerPrefs under PlayerGold straight away; for example,
			// 200 gold plus a reward of 50 stores 250.
			TPCommonManager.s_goldCount += goldCount;
			PlayerPrefs.SetInt("PlayerGold",(int)TPCommonManager.s_goldCount);
			
			// Analytics events are sent only for a non-zero gain.
			if(goldCount!=0){
				//国外DC统计
				DCCoin.gain("BOSS关卡奖励","金币",goldCount,(int)TPCommonManager.s_goldCount);
				//国外GA统计
				Umeng.GA.Bonus(goldCount,Umeng.GA.BonusSource.Source3);
			}

			XMLManager.GetInstances().WriteDebrisFile();	//换成角色碎片
		}
    }
	/// <summary>
	/// 扫荡boss模式
	/// </summary>
	private IEnumerator gotoBoss()
	{
		// Stores the load operation so that Update rebuilds the boss list UI once asyncOperation3
		// is done.
		yield return asyncOperation3=Application.LoadLevelAsync(0);
	}

	//按钮点击
	void btnOnClick (GameObject obj){
		// Resets lives to three and ends the run state before leaving.
		TPCommonManager.s_playerOfLive = 3;
		TPCommonManager.s_isEnd=false;
		// This must run before the coroutines below: Finish sets the time scale to zero, and their
		// WaitForSeconds delays would not advance while it stays zero.
		OnParse (false);

		// Buttons are told apart by GameObject name, so renaming backBtn or playAgain in the scene
		// stops this switch from matching.
		switch (obj.name) {
			case "backBtn":
			StartCoroutine(gotoFristScene());
				break;
			case "playAgain":
				playAgain();
				break;
		}

	}
	
	/// <summary>
	/// Replaces any existing tween with a fresh one; type 0 slides the panel in and type 1 slides
	/// it out, as set up in changePosition.
	/// </summary>
	void ShowBossEndUI(int type)
	{
		if (null == m_tpObj)
		{
			return;
		}
		if (null != m_tpObj.GetComponent<TweenPosition>())
		{
			Destroy(m_tpObj.GetComponent<TweenPosition>());
		}
		changePosition(type, m_tpObj);
	}
	
	void changePosition(int type, GameObject obj)
	{
		TweenPosition tp = obj.AddComponent<TweenPosition>();
		// The case labels join the object's name with the type, so only an object named BossEndUI
		// matches; for example, "BossEndUI" plus 0 gives "BossEndUI0".
		switch (obj.name + type)
		{
		case "BossEndUI0":
			tp.from = new Vector3(0f, 860f, 0f);
			tp.to = Vector3.zero;
			tp.duration = 0.5f;
			tp.eventReceiver = gameObject;
			// Only the slide-in calls Finish when done, which pauses the game while the panel is
			// showing.
			tp.callWhenFinished = "Finish";
			break;
		case "BossEndUI1":
			tp.from = Vector3.zero;
			tp.to = new Vector3(0f, 860f, 0f);
			tp.duration = 0.5f;
			tp.eventReceiver = obj;
			break;
		}
	}

	void Finish()
	{
		OnParse (true);
	}

	void OnParse(bool flag)
	{
		if (flag)
		{
			// Pausing sets the scale to zero; resuming restores the stored shared time scale
			// rather than 1.
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = TPCommonManager.s_timeScale;
		}
	}

	/// <summary>
	/// 继续游戏
	/// </summary>
	private void playAgain()
	{
		// Both branches show the same one-second reminder when no challenges are left. Otherwise a
		// result of 1 reloads scene 0 through gotoSecondScene, and anything else goes straight to
		// gotoBossUI with type 1.
		if (TPCommonManager.s_endBossStypeParam != null && TPCommonManager.s_endBossStypeParam.result == 1)
		{
			if (TPCommonManager.s_bossStyleCount == 0)
			{
				//弹出提示对话框
				GameObject remind = Instantiate(Resources.Load("Prefabs/UI/Menu/Show/ReminderShow")) as GameObject;
				Vector3 scale = remind.transform.localScale;
				// Keeps the prefab's own scale after reparenting it next to this panel, and places
				// it in front at z -100.
				remind.transform.parent = transform.parent;
				remind.transform.localScale = scale;
				remind.transform.localPosition = new Vector3(0, 0, -100);
				remind.transform.FindChild("Label").gameObject.SetActive(true);
				remind.transform.FindChild("Label").GetComponent<UILabel>().text = "Number of \nchallenges to 0！";
				
				// The reminder removes itself after one second.
				Destroy(remind, 1);
			}
			else
			{
				StartCoroutine(gotoSecondScene());
			}
		}
		else
		{
			if (TPCommonManager.s_bossStyleCount == 0)
			{
				//弹出提示对话框
				GameObject remind = Instantiate(Resources.Load ("Prefabs/UI/Menu/Show/ReminderShow")) as GameObject;
				Vector3 scale = remind.transform.localScale;
				remind.transform.parent = transform.parent;
				remind.transform.localScale = scale;
				remind.transform.localPosition = new Vector3 (0, 0, -100);
				remind.transform.FindChild ("Label").gameObject.SetActive (true);
				remind.transform.FindChild ("Label").GetComponent<UILabel>().text = "Number of \nchallenges to 0！";
				
				Destroy (remind, 1);
			}
			else
			{
				Debug.Log(TPCommonManager.s_bossStyleCount);
				StartCoroutine(gotoBossUI(0.5f, 1));
			}
		}
	}

	/// <summary>
	/// Polls the load operations started by the navigation coroutines. The first two hand off to
	/// gotoBossUI with type 0 (boss list) or 1 (restart the fight); the third rebuilds the boss UI
	/// directly.
	/// </summary>
	void Update()
	{
		if (null != asyncOperation)
		{
			if (asyncOperation.isDone)
			{
				StartCoroutine(gotoBossUI(0.5f, 0));
			}
		}

		if (null != asyncOperation1)
		{
			if (asyncOperation1.isDone)
			{
				StartCoroutine(gotoBossUI(0.5f, 1));
			}
		}
		//扫荡
		if (null != asyncOperation3) 
		{
			if (asyncOperation3.isDone) 
			{
				// Clears all UI before recreating the boss screen; the main background is turned
				// on only if it is set.
				TPCommonManager.s_ZenviRioManager.OnDestroyUI();
				//显示主界面背景
				if (TPCommonManager.s_MainBg) 
				{
					TPCommonManager.s_MainBg.SetActive(true);
				}
				TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSUI);
			}
		}
	}

	/// <summary>
	/// 界面跳转
	/// </summary>
	System.Collections.IEnumerator gotoFristScene()
	{
		//按钮受保护时间 0.4s
		yield return new WaitForSeconds(0.4f);
		// The operation is stored in the field that Update polls, so the next UI is chosen there
		// and not after this yield.
		yield return asyncOperation = Application.LoadLevelAsync(0);
	}

	//显示boss怪
	System.Collections.IEnumerator gotoSecondScene()
	{
		//按钮受保护时间 0.4s
		yield return new WaitForSeconds(0.4f);
		yield return asyncOperation1 = Application.LoadLevelAsync(0);
	}
    

  
    //type == 0 进入boss列表  1 显示boss怪物
	System.Collections.IEnumerator gotoBossUI(float time, int type)
	{
		yield return new WaitForSeconds(time);

		// Both this panel and the fight UI are torn down before the main background is shown.
		TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BOSSENDUI);
		TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.FIGHTUI);
		
		//显示主界面背景
		TPCommonManager.s_MainBg.SetActive(true);
		if (type == 0)
		{
			//进入boss界面
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSUI);
		}
		else
		{
			// A retry uses up one challenge: the saved BossCount and s_bossStyleCount each go down
			// by one, for example from 3 to 2.
			int count = PlayerPrefs.GetInt("BossCount") - 1;
			PlayerPrefs.SetInt("BossCount", count);
			TPCommonManager.s_bossStyleCount--;

			// Player data is reset and every UI removed before the loading UI takes over.
			TPCommonManager.OnResetOfPlayerData();
			TPCommonManager.s_ZenviRioManager.OnDestroyUI();
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
		}
	}

	void OnDestroy()
	{
		StopCoroutine("gotoBossUI");
		StopCoroutine("bossStyleGameEnd");
		
		StopCoroutine("gotoLoadUI");
		StopCoroutine("gotoFristScene");
		StopCoroutine("gotoSecondScene");
	}
	
	#region 初始化ui

	/// <summary>
	/// Lit stars use BossFight004 and unlit ones BossFight005. Ratings 1 to 3 show only the first
	/// award row. Any other rating leaves award visibility as it was and shows three unlit stars.
	/// </summary>
	private void InitShow(int star) {
        
        switch (star) {

		case 1:
			m_award1.SetActive (true);
			m_award2.SetActive (false);
			m_award3.SetActive (false);

			m_star1.spriteName="BossFight004";
			m_star2.spriteName="BossFight005";
			m_star3.spriteName="BossFight005";

			break;
		case 2:
			m_award1.SetActive (true);
			m_award2.SetActive (false);
			m_award3.SetActive (false);

			m_star1.spriteName="BossFight004";
			m_star2.spriteName="BossFight004";
			m_star3.spriteName="BossFight005";

			break;
		case 3:
			m_award1.SetActive (true);
			m_award2.SetActive (false);
			m_award3.SetActive (false);

			m_star1.spriteName="BossFight004";
			m_star2.spriteName="BossFight004";
			m_star3.spriteName="BossFight004";
			break;
		default:
			m_star1.spriteName="BossFight005";
			m_star2.spriteName="BossFight005";
			m_star3.spriteName="BossFight005";
            break;
        }
    }

	//获取奖励数量和评级
	private void getCountByIdAndStar(string idAndStar){
		TPBossAward bossAward = TPDataManager.Instance ().m_bossAward [idAndStar];

		string str="x ";
		switch (idAndStar) 
		{
			case "1|1":
				m_awardCount1.text = str+bossAward.propCount;

				DCItem.get("炸弹","消耗品",bossAward.propCount,"战斗奖励");
				//国外GA统计
				Umeng.GA.Bonus("Item101",1,500,Umeng.GA.BonusSource.Source3);
				break;
			case "2|1":
			case "3|1":
			case "4|1":
			case "5|1":
			case "6|1":
			case "7|1":
				m_awardCount1.text = str+bossAward.gold;
				break;
			case "1|2":
			case "2|2":
			case "3|2":
			case "4|2":
			case "5|2":
			case "6|2":
			case "7|2":
				m_awardCount1.text = str+bossAward.debrisCount;
				break;
			case "1|3":
			case "2|3":
			case "3|3":
			case "4|3":
			case "5|3":
			case "6|3":
			case "7|3":
				m_awardCount1.text = str+bossAward.debrisCount;
				break;
		}
	}

	#endregion
}

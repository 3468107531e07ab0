/*
 * Drives one wingman card in the pet screen. It finds its child widgets, fills them from its
 * TPWingman entry, and shows the buy, upgrade, one-tap upgrade and fight buttons according to
 * ownership and level. Click handlers act only when this card's wingmanID equals
 * TPCommonManager.s_wingmanID, so only the centered card responds. Buying and upgrading spend
 * TPCommonManager.s_goldCount, update the shared s_wingmanInfo entry, save it through XMLManager
 * and redraw through OnShowInfo. The one-tap upgrade starts a payment, and its result comes back
 * through TPUIManager.PayReturnEvent. m_info must be set before Start runs.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// TP item component.
/// </summary>
public class TPItemComponent : MonoBehaviour {

    [HideInInspector]
	public TPWingman m_info;//item info
    private GameObject m_btnFight, m_btnBuy, m_btnUp, //three operation button
                       m_btnOneUp,m_goldBuyGO,m_goldGO,m_goldBuy;
    private GameObject m_fire, m_gold, m_fighting, m_pet1, m_pet2;
    private Transform m_tf;//transform
    private UISprite m_petSprite1, m_petSprite2;
    private UISlider m_slider;
    private Transform m_desInfo;
    private UILabel m_fireData,m_goldData,m_goldDataBuy;
    private GameObject m_screen;
    /// <summary>
    /// m_screenPos places the overlay in front of the UI; m_screenUnactivePos parks it far
    /// off-screen instead of deactivating it.
    /// </summary>
    private Vector3 m_screenPos = new Vector3(0f, 0f, -100f), m_screenUnactivePos = new Vector3(100000f, 0, 0);
	void Start () {
        if (m_info == null) 
		{
			
			return;
		}
		// OnInit must run first, since OnBtnInit and OnShowInfo use m_tf and the widgets it finds,
		// and OnAddDesInfo inside it reads m_info.wingmanID.
		OnInit ();
        OnBtnInit();
        OnShowInfo(m_info);
        // Every card subscribes here and removes itself in OnDestroy; the handler itself filters
        // by wingman id.
        TPUIManager.PayReturnEvent += TPUIManager_PayReturnEvent;
	}
	/// <summary>
	/// 初始化
	/// </summary>
	private void OnInit()
    {
        m_tf = transform;
        m_goldBuyGO = m_tf.FindChild("GoldBuy").gameObject;
        m_goldBuy = m_tf.FindChild("GoldBuy/Data").gameObject;
        m_goldGO = m_tf.FindChild("Gold").gameObject;
        m_fire = m_tf.Find("Fire/Data").gameObject;
        m_gold = m_tf.Find("Gold/Data").gameObject;
        m_slider = m_tf.Find("LVProgress").GetComponent<UISlider>();
        if (m_fire != null)
            m_fireData = m_fire.GetComponent<UILabel>();
        if (m_gold != null)
            m_goldData = m_gold.GetComponent<UILabel>();
        if (m_goldBuy != null)
            m_goldDataBuy = m_goldBuy.GetComponent<UILabel>();
        
        // The assignment stores the child, and the condition then tests it with
        // UnityEngine.Object's bool conversion.
        if (m_pet1 = m_tf.Find("pet1").gameObject)
            m_petSprite1 = m_pet1.GetComponent<UISprite>();
        if (m_pet2 = m_tf.Find("pet2").gameObject)
            m_petSprite2 = m_pet2.GetComponent<UISprite>();
        m_fighting = m_tf.Find("fighting").gameObject;
        m_desInfo = m_tf.Find("DesInfo");
        OnAddDesInfo();
    }
	/// <summary>
	/// Shows the info.
	/// </summary>
	/// <param name="info">Info.</param>
	public void OnShowInfo(TPWingman info)
    {
        m_info = info;
        // Both pet sprites get the same name built from the id, so id 3 gives "pet3".
        m_petSprite1.spriteName = "pet" + info.wingmanID;
        m_petSprite2.spriteName = "pet" + info.wingmanID; 
        // The slider assumes ten levels: level 4 shows 0.4, and level 10 fills it.
        m_slider.sliderValue = info.level / 10.0f;
        m_fireData.text = info.fireNum + string.Empty;
        
        // Buttons and gold labels are refreshed on every call, so a buy or an upgrade only needs
        // to call OnShowInfo.
        OnBtnManger();
	}
    /// <summary>
    /// 添加simltor描述信息
    /// </summary>
    void OnAddDesInfo()
    {
        // Loads a description prefab chosen by id (id 3 loads .../des3) and parents it under
        // DesInfo, then restores the scale and local position it had before reparenting.
        GameObject goDesInfo = Instantiate(Resources.Load("Prefabs/UI/UIScenes/wingmen/des" + m_info.wingmanID)) as GameObject;
            Vector3 pos = goDesInfo.transform.localPosition;
            Vector3 size = goDesInfo.transform.localScale;
            goDesInfo.transform.parent = m_desInfo;
            goDesInfo.transform.localScale = size;
            goDesInfo.transform.localPosition = pos;
    }
    /// <summary>
    /// 根据等级显示星星
    /// </summary>
    void OnChangeStar(Transform tf, int level)
    {
        // Children below index level get the yellow sprite and the rest get the other one: level 2
        // with five children lights the first two.
        for (int i = 0; i < tf.childCount; i++)
        {
            UISprite s = tf.GetChild(i).GetComponent<UISprite>();
            if (i < level)
            {
                s.spriteName = "Pet0008";//黄色颗粒
                continue;
            }
            s.spriteName = "Pet0009";
        }
    }
	/// <summary>
	/// Gets the operation button.
	/// </summary>
	private void OnBtnInit()
    {
        m_btnBuy = m_tf.FindChild("btn/Buy").gameObject;
        m_btnUp = m_tf.FindChild("btn/Up").gameObject;
        m_btnFight = m_tf.FindChild("btn/Fight").gameObject;
        m_btnOneUp = m_tf.FindChild("btn/OneUp").gameObject;
    }

	/// <summary>
	/// 按钮控制
	/// </summary>
	private void OnBtnManger()
    {
        // Handlers are removed first, so repeated calls from OnShowInfo never attach the same
        // handler twice.
        UIEventListener.Get(m_btnBuy).onClick -= OnBuy;
        UIEventListener.Get(m_btnUp).onClick -= OnUpgrade;
        UIEventListener.Get(m_btnOneUp).onClick -= OnUpgrade;
        UIEventListener.Get(m_btnFight).onClick -= OnFight;
        if (m_info.isOwn == 0)//未拥有
        {
            UIEventListener.Get(m_btnBuy).onClick += OnBuy;
            m_btnFight.SetActive(false);
            m_btnBuy.SetActive(true);
            m_btnUp.SetActive(false);
            m_btnOneUp.SetActive(false);
        }
        else//已拥有
        {
            m_btnFight.SetActive(true);
            m_btnBuy.SetActive(false);
            if (m_info.isMax == 1)//满级
            {
                
                m_btnUp.SetActive(false);
                m_btnOneUp.SetActive(false);
                
            }
            else
            {
                m_btnUp.SetActive(true);
                m_btnOneUp.SetActive(true);
            }
            // At max level the upgrade handlers stay attached while the buttons are hidden;
            // OnUpgrade also checks isMax.
            UIEventListener.Get(m_btnUp).onClick += OnUpgrade;
            UIEventListener.Get(m_btnOneUp).onClick += OnUpgrade;
            UIEventListener.Get(m_btnFight).onClick += OnFight;
        }
        if (m_info.isOwn == 1)//已拥有
        {
            m_goldGO.SetActive(true);
            m_goldBuyGO.SetActive(false);
            // Owned cards show the next upgrade cost, and the line below hides it again at max
            // level; unowned cards show the hire price.
            m_goldData.text = "x " + m_info.goldNext;
            m_goldGO.SetActive(m_info.isMax == 0);
        }
        else
        {
            m_goldGO.SetActive(false);
            m_goldBuyGO.SetActive(true);
            m_goldDataBuy.text = "x" + m_info.goldbuy;
        }
        if (m_info.isFight == 0)
        {
            m_fighting.SetActive(false);
        }
        else
        {
            m_fighting.SetActive(true);
        }
	}
    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="go"></param>
    private void OnBuy(GameObject go)
    {
        // Only the centered card reacts, because TPPetUI writes the centered card's id to
        // s_wingmanID.
        if (TPCommonManager.s_wingmanID != m_info.wingmanID)
            return;
        if (null != TPCommonManager.s_audioManager)
        {
            TPCommonManager.s_audioManager.PlayingInputBtnAudio();
        }
        // Works on the shared dictionary entry rather than m_info, so the change lands in the data
        // that is written to file below.
        TPWingman info = TPCommonManager.s_wingmanInfo[(int)TPCommonManager.s_wingmanID];
        if (info.isOwn == 1)
        {
            print("不必重复雇佣");
            return;
        }
        // With too little gold this opens the reminder with type 1, which also opens the gold
        // supply menu, and nothing is spent.
        if (TPCommonManager.s_goldCount < info.goldbuy)
        {
            OnShow(1);
            return;
        }
        TPCommonManager.s_goldCount -= info.goldbuy;
        // The new balance is stored under the PlayerGold key before the hire is logged and the
        // wingman and debris files are written.
        PlayerPrefs.SetInt("PlayerGold", TPCommonManager.s_goldCount);
        string itemid = "Wingman" + info.wingmanID;
        DCCoin.lost("雇佣僚机", "金币", info.goldbuy, TPCommonManager.s_goldCount);
        Umeng.GA.Buy(itemid, 1, info.goldbuy);
        info.isOwn = 1;
        XMLManager.GetInstances().WriteWingmanFile(m_info.wingmanID);
        XMLManager.GetInstances().WriteDebrisFile();
        OnShowInfo(info);
    }
	/// <summary>
	/// Tps the user interface manager pay return event.
	/// </summary>
    /// <param name="result">Result.</param>
    /// <param name="payCode">Pay code.</param>
	void TPUIManager_PayReturnEvent (int result, string payCode)
	{
		// The pay-in-progress flag is cleared for any result; only result 1 with one of the two
		// pay codes below changes data.
		TPCommonManager.s_isPayObject = false;
		if (result != 1)
			return;
        if (payCode == "30000867745611" || payCode == "0011")
        {
            if ((int)TPCommonManager.s_wingmanID == m_info.wingmanID)
            {
                // A successful payment sets seriaID straight to 11 instead of stepping it, then
                // saves and redraws the card.
                TPCommonManager.s_wingmanInfo[(int)TPCommonManager.s_wingmanID].seriaID = 11;
                XMLManager.GetInstances().WriteWingmanFile((int)TPCommonManager.s_wingmanID);
                TPWingman info = TPCommonManager.s_wingmanInfo[(int)TPCommonManager.s_wingmanID];
                OnShowInfo(info);
                int campatID = PlayerPrefs.GetInt("FightPet", 0);
                // If this wingman is the one stored under FightPet, its bonus is copied into the
                // shared values: fireAdd times 100 as an int, and fireAdd divided by 1000.
                if (campatID == info.wingmanID)
                {
                    TPCommonManager.s_fireAddOfPet = (ObscuredInt)(int)(info.fireAdd * 100);
                    TPCommonManager.s_fireAdditionOfPet = (ObscuredFloat)(info.fireAdd / 1000);
                }
            }
        }
	}
	/// <summary>
    /// 升级
    /// </summary>
    /// <param name="go"></param>
    private void OnUpgrade(GameObject go)
    {
        if (TPCommonManager.s_wingmanID != m_info.wingmanID)
            return;
        if (null != TPCommonManager.s_audioManager)
        {
            TPCommonManager.s_audioManager.PlayingInputBtnAudio();
        }
        TPWingman info = TPCommonManager.s_wingmanInfo[(int)TPCommonManager.s_wingmanID];
        // The OneUp button, matched by its GameObject name, starts a payment on the current pay
        // channel instead of spending gold; with a channel other than 1 or 2 it does nothing.
        if(go.name == "OneUp")
        {
            if (TPCommonManager.s_myPayChannel == 1)
            {
                TPCommonManager.s_ZenviRioManager.BKKPayExpend("0011", 2);
            }
            else if (TPCommonManager.s_myPayChannel == 2)
            {
                TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("11");
            }
            return;
        }
        if (info.isOwn == 0)
        {
            print("请先雇佣");
            return;
        }
        if (info.isMax == 1)
        {
            print("以满级");
            return;
        }
        // The balance check runs only for a positive cost, so a goldNext of zero goes straight to
        // the subtraction below.
        if (info.goldNext > 0)
        {
            if (TPCommonManager.s_goldCount < info.goldNext)
            {
                OnShow(1);
                return;
            }
        }
        TPCommonManager.s_goldCount -= info.goldNext;
        // Refreshes the top bar with the new gold and diamond counts.
        TPTopUI.ShowGoldAndDiamond(TPCommonManager.s_goldCount, TPCommonManager.s_diamondCount, 2);
        // An upgrade is recorded by incrementing seriaID on the shared entry; info is re-read
        // afterwards so OnShowInfo draws the updated data.
        TPCommonManager.s_wingmanInfo[(int)TPCommonManager.s_wingmanID].seriaID ++;
        DCCoin.lost("升级僚机", "金币", info.goldNext, TPCommonManager.s_goldCount);
        Umeng.GA.Buy("WmUp", 1,info.goldNext);
        XMLManager.GetInstances().WriteWingmanFile((int)TPCommonManager.s_wingmanID);
        info = TPCommonManager.s_wingmanInfo[(int)TPCommonManager.s_wingmanID];
        OnShowInfo(info);
        int wingmanid = PlayerPrefs.GetInt("FightPet", 0);
        if (wingmanid == info.wingmanID)
        {
            TPCommonManager.s_fireAddOfPet = (int)(info.fireAdd * 100);
            TPCommonManager.s_fireAdditionOfPet = info.fireAdd / 1000;
        }
	}
	/// <param name="type">Type.</param>
	private void OnShow(int type)
	{
			GameObject go = Instantiate (Resources.Load ("Prefabs/UI/Menu/Show/ReminderShow")) as GameObject;
			Vector3 scal = go.transform.localScale;
			// The popup is attached to the ancestor five levels above this card, and its prefab
			// scale is restored after reparenting.
			go.transform.parent = this.transform.parent.parent.parent.parent.parent;
			go.transform.localScale = scal;
			go.transform.localPosition = new Vector3 (0f, 0f, -100f);
			go.transform.FindChild ("Label").gameObject.SetActive (true);
			string lbText2 = string.Empty;
			// Types 1 and 2 show the same text, but only type 1 opens the gold supply menu; any
			// other type leaves the label empty.
			switch (type) 
			{
			    case 1:
				   lbText2 = "Your gold COINS！";
				   TPCommonManager.s_ZenviRioManager.CreateNoGoldMenu ("GoldSupplyUI");
			         break;
			    case 2:
				    lbText2 = "Your gold COINS！";
			         break;
			    case 3:
				    lbText2 = "something wrong\n with the network！";
			         break;
			}
			go.transform.FindChild ("Label").GetComponent<UILabel> ().text = lbText2;
			// The popup destroys itself after one second.
			Destroy (go, 1.0f);
	}
	/// <summary>
	/// Ons the fight.
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnFight(GameObject go)
	{
		if((int)TPCommonManager.s_wingmanID != m_info.wingmanID)
			return;
		if(null != TPCommonManager.s_audioManager)
		{
			TPCommonManager.s_audioManager.PlayingInputBtnAudio();
		}
		int wingmanID = m_info.wingmanID;
		if(m_info.isOwn == 1)//处于开启状态
		{
			// FightPet in PlayerPrefs holds the id of the wingman that is fighting, so pressing
			// Fight on that same wingman does nothing.
			int systemWingManID = PlayerPrefs.GetInt("FightPet", 0);
			if(systemWingManID == wingmanID)
				return;
			PlayerPrefs.SetInt ("FightPet", wingmanID);
			TPCommonManager.s_wingmanIDForFight = wingmanID;
			//将之前的return 掉
			foreach (KeyValuePair<int, TPWingman> temp in TPCommonManager.s_wingmanInfo)
			{
				// Clears only the first entry marked as fighting and redraws its card, which is
				// found among this card's siblings through the id used as its name.
				if(temp.Value.isFight == 1)
				{
					temp.Value.isFight = 0;
					m_tf.parent.FindChild(temp.Key.ToString()).GetComponent<TPItemComponent>().OnShowInfo(temp.Value);
					break;
				}
			}
			TPWingman wingman;
			if (TPCommonManager.s_wingmanInfo.TryGetValue(wingmanID, out wingman))
			{
				// The entry is removed and then added back under wingman.wingmanID once isFight is
				// set and its bonus is copied into the shared values.
				TPCommonManager.s_wingmanInfo.Remove(wingmanID);
				wingman.isFight = 1;
				PlayerPrefs.SetInt ("FightPet", wingmanID);
				TPCommonManager.s_fireAddOfPet = (int)(wingman.fireAdd * 100);
				TPCommonManager.s_fireAdditionOfPet = wingman.fireAdd / 1000;
				TPCommonManager.s_wingmanInfo.Add(wingman.wingmanID, wingman);
				OnShowInfo(wingman);
			}
				
			// Writes the whole wingman file, unlike the single-id writes in OnBuy and OnUpgrade.
			XMLManager.GetInstances().WriteWingmanFile();
		}
	}
    /// <summary>
    /// 创建屏蔽
    /// </summary>
    void OnCreateScreen()
    {
        // Builds the overlay under the same fifth ancestor that the reminder popup uses.
        m_screen = Instantiate(Resources.Load("Prefabs/UI/Menu/AnimationShow")) as GameObject;
        Vector3 scal = m_screen.transform.localScale;
        m_screen.transform.parent = m_tf.parent.parent.parent.parent.parent;
        m_screen.transform.localScale = scal;
    }
    /// <summary>
    /// 显示或隐藏屏蔽
    /// </summary>
    /// <param name="flag"></param>
    void OnShowScreen(bool flag)
    {
        // The overlay is created on first use; hiding moves it to m_screenUnactivePos instead of
        // deactivating it.
        if (m_screen == null)
            OnCreateScreen();
        if (flag)
            m_screen.transform.localPosition = m_screenPos;
        else
            m_screen.transform.localPosition = m_screenUnactivePos;
    }
    void OnDestroy()
    {
        Destroy(m_screen);
        // A card placed without m_info returned from Start before finding its buttons.
        if (m_btnBuy == null)
            return;
        // Undoes the subscriptions made by OnBtnManger and Start.
        UIEventListener.Get(m_btnBuy).onClick -= OnBuy;
        UIEventListener.Get(m_btnUp).onClick -= OnUpgrade;
        UIEventListener.Get(m_btnOneUp).onClick -= OnUpgrade;
        UIEventListener.Get(m_btnFight).onClick -= OnFight;
        TPUIManager.PayReturnEvent -= TPUIManager_PayReturnEvent;
    }
}

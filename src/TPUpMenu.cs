/*
 * Runs the upgrade screen for the selected plane, which has four upgrade tracks stored as a
 * comma-separated string of levels under a key built from "MyPlane" and s_MySelectPlaneId.
 * InitData parses that string into m_addLevel and fills labels, prices, sliders and buttons from
 * TPDataManager's level table for the plane. A track rises one level for gold through OnUpClick
 * and GoldUpPlane, or jumps to 10 through OnUpMaxClick. OnUpMaxClick only starts a payment, and
 * the level changes when PayReturnEvent receives a matching code and calls RmbUpPlane. Both paths
 * rewrite the stored string and copy the new bonus into TPCommonManager fields.
 */
using UnityEngine;
using DataEyeMission;
using CodeStage.AntiCheat.ObscuredTypes;

public class TPUpMenu : MonoBehaviour
{
	
    public GameObject m_backBtn;
    public GameObject m_beginBtn;
    /// <summary>
    /// Current level of each track. Index 0 to 3 matches the button names Up1 to Up4 and MaxUp1 to
    /// MaxUp4, and the updates read fireAdd, scoreAdd, bombHit and time in that order.
    /// </summary>
    int[] m_addLevel = new int[4];

    /// <summary>
    /// Each of these arrays is indexed by track and needs at least four entries, because Start and
    /// InitData loop over four.
    /// </summary>
    public UILabel[] m_addLabel;
    public UILabel[] m_goldNumber;
    //升级显示的金额
    public GameObject[] m_upMax;
    public GameObject[] m_upBtn;
    public GameObject[] m_goldShow;
    public UISlider[] m_slider;

    void Start()
    {
        TPCommonManager.s_SceneName = "UpMenu";

        // Both buttons share OnGameClick, which tells them apart by GameObject name; assigning
        // with = replaces any handler already on the listener.
        UIEventListener.Get(m_backBtn).onClick = OnGameClick;
        UIEventListener.Get(m_beginBtn).onClick = OnGameClick;

        // Removed in OnDestroy, because the event is static and would otherwise keep calling into
        // a destroyed menu.
        TPUIManager.PayReturnEvent += PayReturnEvent;
        for (int i = 0; i < 4; i++)
        {
            UIEventListener.Get(m_upMax[i]).onClick = OnUpMaxClick;
            UIEventListener.Get(m_upBtn[i]).onClick = OnUpClick;
        }
        InitData();
    }

    //支付成功以后的回调时调用的方法
    private void PayReturnEvent(int result,string payCode)
    {
        // Only result 1 counts here; any other result returns before s_isPayObject is cleared.
        if(result != 1)
        {
            return;
        }
        if (TPCommonManager.s_myPayChannel == 1)
        {
            switch (payCode)
            {
                case "0007":
                    RmbUpPlane(0);
                    // Example: at fire level 10 with s_fireAddOfPet 2 this gives 10 * 100 + 1000 +
                    // 20 = 2020, while the label shows the table's fireAdd rather than this sum.
                    TPCommonManager.s_playerWeaponAdd = m_addLevel[0] * 100 + 1000 + TPCommonManager.s_fireAddOfPet * 10;
                    m_addLabel[0].text = "" + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[0]].fireAdd;
                    break;
                case "0008":
                    RmbUpPlane(1);
                    // With (int)s_MySelectPlaneId 103 at level 4 this is 4 * (30 + 2 * 10) = 200,
                    // so each plane past 101 adds 10 per level.
                    TPCommonManager.s_scoresBonus_a1 = m_addLevel[1] * (30 + ((int)TPCommonManager.s_MySelectPlaneId - 101) * 10);
                    m_addLabel[1].text = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[1]].scoreAdd + "";
                    break;
                case "0009":
                    RmbUpPlane(2);
                    // The bomb and time tracks copy the table value straight into the global and
                    // show that same number.
                    TPCommonManager.s_bombHitData = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[2]].bombHit;
                    m_addLabel[2].text = "" + TPCommonManager.s_bombHitData;
                    break;
                case "0010":
                    RmbUpPlane(3);
                    TPCommonManager.s_intensifyTime = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[3]].time;
                    m_addLabel[3].text = "" + TPCommonManager.s_intensifyTime;
                    break;
            }
        }
        else if (TPCommonManager.s_myPayChannel == 2)
        {
            // The codes here must stay matched to OnUpMaxClick, where on this channel track 2
            // sends 13 and track 3 sends 12.
            switch (payCode)
            {
                case "YOUR_MM_PAYCODE_07":
                    RmbUpPlane(0);
                    TPCommonManager.s_playerWeaponAdd = m_addLevel[0] * 100 + 1000 + TPCommonManager.s_fireAddOfPet * 10;
                    m_addLabel[0].text = "" + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[0]].fireAdd;
                    break;
                case "YOUR_MM_PAYCODE_08":
                    RmbUpPlane(1);
                    TPCommonManager.s_scoresBonus_a1 = m_addLevel[1] * (30 + ((int)TPCommonManager.s_MySelectPlaneId - 101) * 10);
                    m_addLabel[1].text = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[1]].scoreAdd + "";
                    break;
                case "YOUR_MM_PAYCODE_13":
                    RmbUpPlane(2);
                    TPCommonManager.s_bombHitData = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[2]].bombHit;
                    m_addLabel[2].text = "" + TPCommonManager.s_bombHitData;
                    break;
                case "YOUR_MM_PAYCODE_12":
                    RmbUpPlane(3);
                    TPCommonManager.s_intensifyTime = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[3]].time;
                    m_addLabel[3].text = "" + TPCommonManager.s_intensifyTime;
                    break;
            }
        }
        // Cleared for every result-1 callback, including codes that match no track.
        TPCommonManager.s_isPayObject = false;
    }

    void OnUpClick(GameObject go)
    {
        if(Input.touchCount > 1 || TPCommonManager.s_isPayObject)
        {
            return;
        }
        // The button name selects the track; any other name falls through and only clears
        // s_isPayObject below.
        switch (go.name)
        {
            case "Up1":
                if(GoldUpPlane(0))
                {
                    TPCommonManager.s_playerWeaponAdd = m_addLevel[0] * 100 + 1000 + TPCommonManager.s_fireAddOfPet * 10;
                    m_addLabel[0].text = "" + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[0]].fireAdd;
                }
                break;
            case "Up2":
                if(GoldUpPlane(1))
                {
                    TPCommonManager.s_scoresBonus_a1 = m_addLevel[1] * (30 + ((int)TPCommonManager.s_MySelectPlaneId - 101) * 10);
                    m_addLabel[1].text = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[1]].scoreAdd + "";
                }
                break;
            case "Up3":
                if(GoldUpPlane(2))
                {
                    TPCommonManager.s_bombHitData = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[2]].bombHit;
                    m_addLabel[2].text = "" + TPCommonManager.s_bombHitData;
                }
                break;
            case "Up4":
                if(GoldUpPlane(3))
                {
                    TPCommonManager.s_intensifyTime = TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[3]].time;
                    m_addLabel[3].text = "" + TPCommonManager.s_intensifyTime;
                }
                break;
        }
        TPCommonManager.s_isPayObject = false;
    }
    bool GoldUpPlane(int btnId)
    {
        // The row at the current level supplies the price of the next one, so level n costs row
        // n's nextMoney. That value is a string and must parse as an integer, and the table needs
        // a row for level 10 too because the label update and InitData read it.
        int price = int.Parse(TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[btnId]].nextMoney);
        // Gold is compared after truncating s_goldCount to int; when it falls short the gold
        // supply menu opens and no level or save changes.
        if (price > (int)TPCommonManager.s_goldCount)
        {
            TPCommonManager.s_ZenviRioManager.CreateNoGoldMenu("GoldSupplyUI");
            return false;
        }
        // The gold is deducted before the level rises, and the analytics calls are made after
        // ShowChangeGold, with the gold count as it stands at that point.
        TPCommonManager.s_goldShowManager.ShowChangeGold(-price);
        m_addLevel[btnId]++;
        DCCoin.lost("战机升级", "金币", price, (int)TPCommonManager.s_goldCount);
        Umeng.GA.Buy("FightUp", 1, price);
        // Reaching 10 here locks the track exactly as a paid upgrade does.
        SetBtnActive(m_addLevel[btnId], btnId);
        // The slider fills linearly, so level 7 shows 0.7 and level 10 a full bar.
        m_slider[btnId].sliderValue = m_addLevel[btnId] / 10f;
        // All four levels are rebuilt in the order InitData reads, so saving one track keeps the
        // others.
        string addLevel = m_addLevel[0] + "," + m_addLevel[1] + "," + m_addLevel[2] + "," + m_addLevel[3];
        PlayerPrefs.SetString("MyPlane" + TPCommonManager.s_MySelectPlaneId, addLevel);
        // The price label moves to the row of the new level.
        m_goldNumber[btnId].text = "X " + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[m_addLevel[btnId]].nextMoney;
        return true;
    }
    void RmbUpPlane(int btnId)
    {
        // A paid upgrade sets the track to 10 whatever its current level. SetBtnActive then
        // disables both buttons and hides m_goldShow, so the price label is left unchanged.
        m_addLevel[btnId] = 10;
        SetBtnActive(m_addLevel[btnId], btnId);
        m_slider[btnId].sliderValue = m_addLevel[btnId] / 10f;
        string addLevel = m_addLevel[0] + "," + m_addLevel[1] + "," + m_addLevel[2] + "," + m_addLevel[3];
        PlayerPrefs.SetString("MyPlane" + TPCommonManager.s_MySelectPlaneId, addLevel);
    }

    /// <summary>
    /// The track only changes later, when PayReturnEvent receives the matching code.
    /// </summary>
    void OnUpMaxClick(GameObject go)
    {
        switch (go.name)
        {
            case "MaxUp1":
                if (TPCommonManager.s_myPayChannel == 1)
                {
                    TPCommonManager.s_ZenviRioManager.BKKPayExpend("0007", 2);
                }else if(TPCommonManager.s_myPayChannel == 2){
                    TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("07");
                }
                break;
            case "MaxUp2":
                if (TPCommonManager.s_myPayChannel == 1)
                {
                    TPCommonManager.s_ZenviRioManager.BKKPayExpend("0008", 2);
                }else if(TPCommonManager.s_myPayChannel == 2){
                    TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("08");
                }
                break;
            case "MaxUp3":
                if (TPCommonManager.s_myPayChannel == 1)
                {
                    TPCommonManager.s_ZenviRioManager.BKKPayExpend("0009", 2);
                }else if(TPCommonManager.s_myPayChannel == 2){
                    TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("13");
                }
                break;
            case "MaxUp4":
                if (TPCommonManager.s_myPayChannel == 1)
                {
                    TPCommonManager.s_ZenviRioManager.BKKPayExpend("0010", 2);
                }else if(TPCommonManager.s_myPayChannel == 2){
                    TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("12");
                }
                break;
        }
    }

    //当点击事件发生的时候调用的方法
    void OnGameClick(GameObject go)
    {
        if(Input.touchCount > 1 || TPCommonManager.s_isPayObject)
        {
            return;
        }
 		//点击开始游戏按钮
		if (go.name.Equals("BeginBtn"))
		{
			//将是否开始游戏设置为true
            TPCommonManager.s_isStartGame = true;
            // Fight values are set before loading: protect blood becomes 200 and current blood is
            // copied from s_playerBlood.
            TPCommonManager.s_playerProtectBlood = 200;
			if (null != TPCommonManager.s_audioManager)
			{
				TPCommonManager.s_audioManager.PlayingInputBtnAudio();	
			}
			//销毁所有的UI创建战斗界面
			TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PROPUI);
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
            TPCommonManager.s_playerBloodNew = TPCommonManager.s_playerBlood;
            // A saved bomb count, when present, overrides the in-memory count and also sets
            // s_skillNum.
            if (PlayerPrefs.HasKey("PlayerBoom"))
            {
                TPCommonManager.s_itemBomb.itemNumber = PlayerPrefs.GetInt("PlayerBoom");
                TPCommonManager.s_skillNum = TPCommonManager.s_itemBomb.itemNumber;
            }
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
            TPCommonManager.s_isNewGame = true;
		}
		else if (go.name.Equals("BackBtn"))	
        {
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
			return;
        }
         else if(go.name.Equals("GoldBtn"))
        {
			//添加当前界面的购买金币界面
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BUYGOLDUI);
        }
    }

    private void InitData()
    {
        // Precondition: the key must hold at least four comma-separated integers. They are written
        // by GoldUpPlane, RmbUpPlane or a purchase grant such as "0,0,0,0", and each must index a
        // row of the plane's level table.
        string[] level = PlayerPrefs.GetString("MyPlane" + TPCommonManager.s_MySelectPlaneId).Split(',');
        m_addLabel[0].text = "" + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[int.Parse(level[0])].fireAdd;
        m_addLabel[1].text = "" + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[int.Parse(level[1])].scoreAdd;
        m_addLabel[2].text = "" + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[int.Parse(level[2])].bombHit;
        m_addLabel[3].text = "" + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[int.Parse(level[3])].time;
        for (int i = 0; i < 4; i++)
        {
            m_goldNumber[i].text = "X " + TPDataManager.Instance().m_planeData[(int)TPCommonManager.s_MySelectPlaneId].m_levelMoney[int.Parse(level[i])].nextMoney;
            m_addLevel[i] = int.Parse(level[i]);
            m_slider[i].sliderValue = m_addLevel[i] / 10f;
            // Applies the lock for tracks already at 10 when the menu opens.
            SetBtnActive(m_addLevel[i], i);
        }
    }
    /// <summary>
    /// There is no branch below 10, so those buttons keep their prefab state; levels only rise on
    /// this screen, so a lock never needs undoing.
    /// </summary>
    private void SetBtnActive(int level, int id)
    {
        if (level >= 10)
        {
            m_upBtn[id].GetComponent<BoxCollider>().enabled = false;
            // Each upgrade and max button needs a child named Background that carries a UISprite.
            m_upBtn[id].transform.Find("Background").GetComponent<UISprite>().spriteName = "shengji1";
            m_upMax[id].GetComponent<BoxCollider>().enabled = false;
            m_upMax[id].transform.Find("Background").GetComponent<UISprite>().spriteName = "manji1";
            m_goldShow[id].SetActive(false);
        }
    }
    void OnDestroy(){
        TPUIManager.PayReturnEvent -= PayReturnEvent;
    }
}

/*
 * Main-menu controller for choosing a plane and starting a mode. Awake loads the selected plane id
 * and the gold total from PlayerPrefs, then turns that plane's saved upgrade levels into player
 * stats stored in TPCommonManager statics. After 0.1 s, Start opens either the daily gift menu or
 * the player panel, and it wires up the button clicks. The left and right arrows step through
 * plane ids 101 to 103, broadcast the new id through eventPlaneChange and save it. The mode
 * buttons either open the buy-plane dialog for an unowned plane or replace this menu with the
 * boss, upgrade, settings or rank screen.
 */
using UnityEngine;

public class TPMainUI : MonoBehaviour
{
    public GameObject m_beginGameBtn;//开始游戏
    public GameObject m_bossGameBtn;//boss战开始
    public GameObject m_planeUpBtn;//飞机升级
    public GameObject m_tyrantBtn;
    public GameObject m_rankBtn;
    public GameObject m_leftBtn;//左边移动飞机
    public GameObject m_rightBtn;//右边移动飞机
    public GameObject m_setBtn;
    public UISprite[] m_point;
    public UISprite m_planeIcon;
    public UISprite m_planeName;
    /// <summary>
    /// Every call in this class passes only the plane id, so listeners always receive type 0 from
    /// here.
    /// </summary>
    public delegate void PlaneAnimationChange(int PlaneId, int type = 0);
    public static event PlaneAnimationChange eventPlaneChange;
    /// <summary>
    /// The arrow handling keeps this between 101 and 103, and m_point is indexed by id minus 101.
    /// </summary>
    private int m_selectPlaneId = 101;
    void Awake()
    {
        InitMyData();
    }

    /// <summary>
    /// The flag is cleared after the player panel is requested, so the gift menu is not shown on
    /// later visits until something sets the flag again.
    /// </summary>
    void ShowDay()
    {
        if (TPCommonManager.s_isCanBuyEveryDayGift)
        {
            TPCommonManager.s_ZenviRioManager.CreateNoGoldMenu("EveryDayUI");
        }
        CreatePlayer();
        TPCommonManager.s_isCanBuyEveryDayGift = false;
    }

    void Start()
    {
        // s_isMyGoing chooses between the daily gift path and just creating the player panel. Both
        // run after a 0.1 s delay.
        if (!TPCommonManager.s_isMyGoing)
        {
            Invoke("ShowDay", 0.1f);
        }
        else
        {
            Invoke("CreatePlayer", 0.1f);
        }
        // All mode buttons share OnGameClick, which tells them apart by GameObject name.
        UIEventListener.Get(m_beginGameBtn).onClick += OnGameClick;
        UIEventListener.Get(m_bossGameBtn).onClick += OnGameClick;
        UIEventListener.Get(m_planeUpBtn).onClick += OnGameClick;
        UIEventListener.Get(m_setBtn).onClick += OnGameClick;
        UIEventListener.Get(m_rankBtn).onClick += OnGameClick;
        UIEventListener.Get(m_tyrantBtn).onClick += OnTyrantBtn;
        UIEventListener.Get(m_leftBtn).onClick += OnMoveClick;
        UIEventListener.Get(m_rightBtn).onClick += OnMoveClick;
    }

    void OnTyrantBtn(GameObject go)
    {
        // Ignores taps made while more than one finger is down.
        if (Input.touchCount > 1)
            return;
        if (go.name.Equals("TyrantBtn"))
        {
            TPCommonManager.s_ZenviRioManager.CreateNoGoldMenu("GoldSupplyUI");
        }
    }

    void CreatePlayer()
    {
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PLAYER);
    }
    //按钮的点击方式
    void OnMoveClick(GameObject go)
    {
        if (Input.touchCount > 1)
            return;
        // Any sender not named "LeftBtn" is treated as the right arrow.
        if (go.name.Equals("LeftBtn"))
        {
            m_selectPlaneId--;
            TPCommonManager.s_MySelectPlaneId = m_selectPlaneId;
            if (eventPlaneChange != null)
            {
                eventPlaneChange(m_selectPlaneId);
            }
            // The left arrow hides itself at 101. Stepping down from 103 to 102 shows the right
            // arrow again, because it was hidden at 103.
            if (m_selectPlaneId == 101)
            {
                go.SetActive(false);
            }
            else if (m_selectPlaneId == 102)
            {
                m_rightBtn.SetActive(true);
            }
        }
        else
        {
            m_selectPlaneId++;
            TPCommonManager.s_MySelectPlaneId = m_selectPlaneId;
            if (eventPlaneChange != null)
            {
                eventPlaneChange(m_selectPlaneId);
            }
            if (m_selectPlaneId == 103)
            {
                go.SetActive(false);
            }
            else if (m_selectPlaneId == 102)
            {
                m_leftBtn.SetActive(true);
            }
        }
        SetPoint(m_selectPlaneId);
        m_planeIcon.spriteName = "playerIcon" + m_selectPlaneId;
        // The sprite suffix is the id minus 88, so plane 102 gives "planeInfo0014".
        m_planeName.spriteName = "planeInfo00" + (m_selectPlaneId - 88);
        // Saved right away so the choice survives a restart.
        PlayerPrefs.SetInt("MySelectPlaneID", m_selectPlaneId);
    }
    /// <summary>
    /// Gives the dot for the current id the point2 sprite and sets the others to point1. Any other
    /// id leaves every dot unchanged.
    /// </summary>
    void SetPoint(int id)
    {
        switch (id)
        {
            case 101:
                m_point[0].spriteName = "point2";
                m_point[1].spriteName = "point1";
                m_point[2].spriteName = "point1";
                break;
            case 102:
                m_point[1].spriteName = "point2";
                m_point[0].spriteName = "point1";
                m_point[2].spriteName = "point1";
                break;
            case 103:
                m_point[2].spriteName = "point2";
                m_point[0].spriteName = "point1";
                m_point[1].spriteName = "point1";
                break;
        }
    }
    //用来做点击事件
    void OnGameClick(GameObject go)
    {
        if (Input.touchCount > 1)
            return;
        // Turns off the collider to block repeated clicks. It is turned back on only when the buy
        // dialog opens, because otherwise this menu is destroyed.
        go.GetComponent<BoxCollider>().enabled = false;
        TPCommonManager.s_MySelectPlaneId = m_selectPlaneId;
        if (go.name.Equals("BossStartBtn"))
        {
            TPCommonManager.s_isBossStyle = 1;
            // A plane counts as owned when a "MyPlane<id>" key exists. Without it, only the buy
            // dialog for that id opens.
            if (!PlayerPrefs.HasKey("MyPlane" + m_selectPlaneId))
            {
                GameObject bpgo = Instantiate(Resources.Load("Prefabs/UI/ShowFrame/BuyPlaneUI")) as GameObject;
                go.GetComponent<BoxCollider>().enabled = true;
                bpgo.GetComponent<TPBuyPlaneShow>().SetInitData(m_selectPlaneId);
                return;
            }
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSUI);
        }
        else if (go.name.Equals("ClassicStartBtn") || go.name.Equals("UpgradeBtn"))
        {
            TPCommonManager.s_isBossStyle = 0;
            TPCommonManager.s_level = 1;
            if (!PlayerPrefs.HasKey("MyPlane" + m_selectPlaneId))
            {
                GameObject pgo = Instantiate(Resources.Load("Prefabs/UI/ShowFrame/BuyPlaneUI")) as GameObject;
                go.GetComponent<BoxCollider>().enabled = true;
                pgo.GetComponent<TPBuyPlaneShow>().SetInitData(m_selectPlaneId);
                return;
            }
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.UPMENU);
        }
        else
        {
            // Settings and Rank land here. The menu is torn down and the stats are recomputed
            // before the panel below is created.
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            DoInit();
        }
        // This check runs after the chain above, so only SettingsBtn and RankBtn reach a create
        // call here.
        if (go.name.Equals("SettingsBtn"))
        {
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.SETUI);
        }

        else if (go.name.Equals("RankBtn"))
        {
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.RANKMENU);
        }
    }

    void InitMyData()
    {
        if (TPCommonManager.s_audioManager != null)
        {
            TPCommonManager.s_audioManager.PlayBackgroudMusic();
        }

        // Plane 101 is always owned, starting with four upgrade levels of zero.
        if (!PlayerPrefs.HasKey("MyPlane101"))
        {
            PlayerPrefs.SetString("MyPlane101", "0,0,0,0");
        }

        if (PlayerPrefs.HasKey("MySelectPlaneID"))
        {
            m_selectPlaneId = PlayerPrefs.GetInt("MySelectPlaneID");
        }
        else
        {
            m_selectPlaneId = 101;
        }
        // Written back so the key exists even on the first run.
        PlayerPrefs.SetInt("MySelectPlaneID", m_selectPlaneId);
        TPCommonManager.s_MySelectPlaneId = m_selectPlaneId;
        m_planeIcon.spriteName = "playerIcon" + m_selectPlaneId;
        m_planeName.spriteName = "planeInfo00" + (m_selectPlaneId - 88);
        DoInit();
        if (eventPlaneChange != null)
        {
            eventPlaneChange(m_selectPlaneId);
        }

        //判断左右移动按钮的显示
        if (m_selectPlaneId == 101)
        {
            m_leftBtn.SetActive(false);
        }
        else if (m_selectPlaneId == 103)
        {
            m_rightBtn.SetActive(false);
        }
        TPCommonManager.s_SceneName = "MAIN";

        // Only the current dot is set here; the other dots keep their editor sprites.
        m_point[m_selectPlaneId - 101].spriteName = "point2";
        // On the first run the player gets 2000 gold, stored in both the static field and
        // PlayerPrefs.
        if (!PlayerPrefs.HasKey("PlayerGold"))
        {
            TPCommonManager.s_goldCount = 2000;
            PlayerPrefs.SetInt("PlayerGold", 2000);
        }
        else
        {
            TPCommonManager.s_goldCount = PlayerPrefs.GetInt("PlayerGold");
        }
    }

    void OnDestroy()
    {
        UIEventListener.Get(m_beginGameBtn).onClick -= OnGameClick;
        UIEventListener.Get(m_bossGameBtn).onClick -= OnGameClick;
        UIEventListener.Get(m_planeUpBtn).onClick -= OnGameClick;
        UIEventListener.Get(m_setBtn).onClick -= OnGameClick;
        UIEventListener.Get(m_rankBtn).onClick -= OnGameClick;
        UIEventListener.Get(m_tyrantBtn).onClick -= OnTyrantBtn;
        UIEventListener.Get(m_leftBtn).onClick -= OnMoveClick;
        UIEventListener.Get(m_rightBtn).onClick -= OnMoveClick;
        // The selection is saved again when the menu is destroyed.
        PlayerPrefs.SetInt("MySelectPlaneID", m_selectPlaneId);
    }
    /// <summary>
    /// Reads the selected plane's upgrade record and sets the player stat statics from it. An
    /// unowned plane returns early and leaves the previous stats in place.
    /// </summary>
    void DoInit()
    {
        if (!PlayerPrefs.HasKey("MyPlane" + m_selectPlaneId))
        {
            return;
        }
        TPCommonManager.s_MySelectPlaneId = m_selectPlaneId;
        int[] temp = new int[4];
        // The record holds four comma-separated levels, used in order for weapon power, score
        // bonus, bomb hit and intensify time, for example "0,0,0,0".
        string[] inits = PlayerPrefs.GetString("MyPlane" + m_selectPlaneId).Split(',');
        for (int i = 0; i < 4; i++)
        {
            temp[i] = int.Parse(inits[i]);
        }
        if (TPCommonManager.s_audioManager != null)
        {
            TPCommonManager.s_audioManager.PlayingPageAudio();
        }
        if (TPDataManager.Instance().m_planeData.ContainsKey(m_selectPlaneId))
        {
            // Only the weapon level is checked as a key in m_levelMoney. Indexes 2 and 3 are
            // looked up directly.
            if (TPDataManager.Instance().m_planeData[m_selectPlaneId].m_levelMoney.ContainsKey(temp[0]))
            {
                // For plane 102 at weapon level 2 with no pet bonus: 2*10*6 + 1000 = 1120.
                TPCommonManager.s_playerWeaponAdd = (temp[0] * 10 * (5 + (m_selectPlaneId - 101)) + 1000 + (int)TPCommonManager.s_fireAddOfPet * 10);
                // For plane 103 at score level 3: 3*(30 + 20) = 150.
                TPCommonManager.s_scoresBonus_a1 = temp[1] * (30 + ((int)TPCommonManager.s_MySelectPlaneId - 101) * 10);
                TPCommonManager.s_bombHitData = TPDataManager.Instance().m_planeData[m_selectPlaneId].m_levelMoney[temp[2]].bombHit;
                TPCommonManager.s_intensifyTime = TPDataManager.Instance().m_planeData[m_selectPlaneId].m_levelMoney[temp[3]].time;
            }
        }
        else
        {
            Debug.Log("武器火力加成有误！");
        }
        // Gold is copied into s_golden before OnResetOfPlayerData runs.
        TPCommonManager.s_golden = TPCommonManager.s_goldCount;
        TPCommonManager.OnResetOfPlayerData();
        // Closes the player panel once the stats are set.
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PLAYER);
    }
}

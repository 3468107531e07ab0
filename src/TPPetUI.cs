/*
 * Builds the wingman selection screen, with one TPItemComponent card for each entry in
 * TPCommonManager.s_wingmanInfo, placed in a grid inside a spring-driven scroll. m_itempos tracks
 * the centered card. Arrow clicks and the centering event update it, and OnUIInfo then copies that
 * card's id into TPCommonManager.s_wingmanID, which the cards compare against before they react to
 * clicks. The top and bottom panels slide in on start and out on return, and then the main and
 * player UIs are rebuilt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class TPPetUI : MonoBehaviour
{
    /// <summary>
    /// The card prefab, cloned once per wingman; without it no cards are created.
    /// </summary>
    public GameObject m_item;
    public UIDraggablePanel m_panel;
    private SpringPanel m_spanel;
    private Transform m_tf, m_scroll, m_scrollBase;
    private GameObject m_return, m_name, m_left, m_right;
    /// <summary>
    /// Index of the centered card among the grid's children.
    /// </summary>
    private int m_itempos = 0;
    /// <summary>
    /// Spacing of one card in the scroll. It must match the grid cell width; OnLeft and OnRight
    /// step by it.
    /// </summary>
    private int m_des = 550;
    private Transform m_max, m_up, m_down;
    /// <summary>
    /// Endpoints for the slide tweens: the top panel moves between y 800 and 0, and the bottom
    /// panel moves between two x positions.
    /// </summary>
    private Vector3 m_upPos1 = new Vector3(0, 0, 0), m_upPos2 = new Vector3(0, 800f, 0), m_downPos2 = new Vector3(235.63f, 479.1502f, 0), m_downPos1 = new Vector3(320.5224f, 479.1502f, 0);
    private GameObject m_nowItem;
    private UISprite m_nameSprite;
    // Use this for initialization
    void Start()
    {
        OnInit();
        OnShowUI(true);
        OnListener();
        TPCommonManager.s_SceneName = "PET";
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void OnInit()
    {
        m_tf = transform;
        m_scrollBase = m_tf.Find("Center/main/up/Scroll");
        m_scroll = m_scrollBase.Find("Grid");
        m_return = m_tf.Find("BottomLeft/down/return").gameObject;
        m_left = m_tf.Find("Center/main/up/left").gameObject;
        m_right = m_tf.Find("Center/main/up/right").gameObject;
        m_up = m_tf.Find("Center/main");
        m_down = m_tf.Find("BottomLeft/down");
        if (m_name = m_tf.Find("Center/main/Name").gameObject)
            m_nameSprite = m_name.GetComponent<UISprite>();

        // Reuses the scroll's SpringPanel or adds one, because OnMovePanel scrolls by setting its
        // target.
        if ((m_spanel = m_scrollBase.GetComponent<SpringPanel>()) == null)
        {
            m_spanel = m_scrollBase.gameObject.AddComponent<SpringPanel>();
        }
        // Cards must exist and be laid out by the grid before OnScrollInit picks one and scrolls
        // to it, and before OnUIInfo reads the child at m_itempos.
        OnCreateItem();
        m_scroll.GetComponent<UIGrid>().Reposition();
        OnScrollInit();
        OnUIInfo();
    }
    void OnShowUI(bool flag)
    {
        if (flag)
        {
            OnItween(m_up, 1);
            OnItween(m_down, 5);
        }
        else
        {
            OnItween(m_up, 2);
            OnItween(m_down, 6);
        }
    }
    void OnItween(Transform tran, int type)
    {
        // Any existing tween is destroyed and a fresh TweenPosition is added, so each call
        // restarts from its from value.
        TweenPosition tp = tran.GetComponent<TweenPosition>();
        Vector3 from = Vector3.zero, to = Vector3.zero;
        if (tp != null)
        {
            Destroy(tp);
        }
        tp = tran.gameObject.AddComponent<TweenPosition>();
        // Types 1 and 2 move the top panel in and out, and types 5 and 6 move the bottom panel;
        // any other type tweens from zero to zero.
        switch (type)
        {
            case 1://上到下
                from = m_upPos2;
                to = m_upPos1;
                break;
            case 2://下到上
                from = m_upPos1;
                to = m_upPos2;
                break;
            case 5://左到右
                from = m_downPos2;
                to = m_downPos1;
                break;
            case 6:
                from = m_downPos1;
                to = m_downPos2;
                break;
        }
        tp.from = from;
        tp.to = to;
        // Half a second, matching the wait in OnReutrnEvent.
        tp.duration = 0.5f;
    }
    /// <summary>
    /// 监听事件
    /// </summary>
    void OnListener()
    {
        UIEventListener.Get(m_return).onClick += OnReturn;
        UIEventListener.Get(m_left).onClick += OnLeft;
        UIEventListener.Get(m_right).onClick += OnRight;
        // This is a static event, so OnDestroy unsubscribes from it.
        UICenterOnChild.EventCenterChild += UICenterOnChild_EventCenterChild;

    }
    void UICenterOnChild_EventCenterChild(GameObject go)
    {
        // Finds the index of the newly centered card; if it is not a child of the grid, m_itempos
        // keeps its old value.
        for (int i = 0; i < m_scroll.childCount; i++)
        {
            GameObject _go = m_scroll.GetChild(i).gameObject;
            if (_go == go)
            {
                m_itempos = i;
                break;
            }
        }
        OnUIInfo();
    }

    void OnMovePanel(float des)
    {
        if (m_spanel == null)
        {
            return;
        }
        // Targets accumulate, so two right clicks move the target 1100 units left, and enabling
        // the component makes it spring there.
        m_spanel.target.x += des;
        m_spanel.enabled = true;
    }
    /// <summary>
    /// 左右切换
    /// </summary>
    /// <param name="go"></param>
    private void OnRight(GameObject go)
    {
        // Ignored while a payment is in progress.
        if (TPCommonManager.s_isPayObject)
            return;
        if (null != TPCommonManager.s_audioManager)
        {
            TPCommonManager.s_audioManager.PlayingInputBtnAudio();
        }
        // The index moves first and is checked afterwards; past the last card nothing scrolls.
        m_itempos++;
        if (m_itempos >= m_scroll.childCount)
            return;
        OnMovePanel(-m_des);
        OnUIInfo();

    }

    /// <summary>
    /// Ons the left.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnLeft(GameObject go)
    {
        if (null != TPCommonManager.s_audioManager)
        {
            TPCommonManager.s_audioManager.PlayingInputBtnAudio();
        }
        m_itempos--;
        if (m_itempos < 0)
            return;
        // Moving left shifts the target right by one card width.
        OnMovePanel(m_des);
        OnUIInfo();
    }
    /// <summary>
    /// Ons the return.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnReturn(GameObject go)
    {
        if (TPCommonManager.s_isPayObject)
            return;
        if (null != TPCommonManager.s_audioManager)
        {
            TPCommonManager.s_audioManager.PlayingPageAudio();
        }
        OnShowUI(false);
        StartCoroutine(OnReutrnEvent());
    }
    IEnumerator OnReutrnEvent()
    {
        // Waits for the 0.5 s slide-out, then tears down this UI and builds the main and player
        // UIs.
        yield return new WaitForSeconds(0.5f);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PLAYER);
    }

    /// <summary>
    /// 创建卡片
    /// </summary>
    void OnCreateItem()
    {
        if (m_item == null)
        {
            Debug.LogError("Item is not exist");
            return;
        }
        foreach (KeyValuePair<int, TPWingman> temp in TPCommonManager.s_wingmanInfo)
        {
            // Cards follow the dictionary's enumeration order.
            OnCreateItem(temp.Value);
        }
    }
    /// <summary>
    /// 创建卡片
    /// </summary>
    void OnCreateItem(TPWingman info)
    {
        GameObject item = Instantiate(m_item) as GameObject;
        Vector3 size = item.transform.localScale;
        item.transform.parent = m_scroll;
        item.transform.localScale = size;
        item.transform.localPosition = Vector3.zero;
        TPItemComponent tp = item.AddComponent<TPItemComponent>();
        tp.m_info = info;
        // The card is named by its wingman id; OnUIInfo, OnScrollInit and TPItemComponent.OnFight
        // find cards and ids through this name.
        item.name = info.wingmanID.ToString();
    }
    /// <summary>
    /// UI信息
    /// </summary>
    void OnUIInfo()
    {
        // The centered card's name is parsed back into the id that the cards check; the name
        // sprite uses it too, so id 2 shows petname2.
        m_nowItem = m_scroll.GetChild(m_itempos).gameObject;
        TPCommonManager.s_wingmanID = int.Parse(m_nowItem.name);
        m_nameSprite.spriteName = "petname" + TPCommonManager.s_wingmanID;
        m_left.SetActive(true);
        m_right.SetActive(true);
        // With a single card both arrows are hidden.
        if (m_itempos == 0)
        {
            m_left.SetActive(false);
        }
        if (m_itempos == m_scroll.childCount - 1)
        {
            m_right.SetActive(false);
        }
    }
    void OnDestroy()
    {
        UIEventListener.Get(m_return).onClick -= OnReturn;
        UIEventListener.Get(m_left).onClick -= OnLeft;
        UIEventListener.Get(m_right).onClick -= OnRight;
        UICenterOnChild.EventCenterChild -= UICenterOnChild_EventCenterChild;
    }
    /// <summary>
    /// 初始化ScrollView
    /// </summary>
    void OnScrollInit()
    {
        // Starts on the fighting wingman. If no FightPet is saved, or the saved one is known but
        // not owned, it starts at the first card; otherwise it searches for the card with that id,
        // and if none matches the index stays as it was.
        int systemWingManID = PlayerPrefs.GetInt("FightPet", 0);
        if (systemWingManID == 0)
        {
            m_itempos = 0;
        }
        else if (TPCommonManager.s_wingmanInfo.ContainsKey(systemWingManID) && TPCommonManager.s_wingmanInfo[systemWingManID].isOwn == 0)
        {
            m_itempos = 0;
        }
        else
        {
            for (int i = 0; i < m_scroll.childCount; i++)
            {
                GameObject _go = m_scroll.GetChild(i).gameObject;
                if (int.Parse(_go.name) == systemWingManID)
                {
                    m_itempos = i;
                    break;
                }
            }
        }
        m_nowItem = m_scroll.GetChild(m_itempos).gameObject;
        TPCommonManager.s_wingmanID = int.Parse(m_nowItem.name);
        // Scrolls straight to that card: index 3 shifts the spring target by -1650.
        OnMovePanel(-(m_des * m_itempos));
    }


}

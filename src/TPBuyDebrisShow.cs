/*
 * Shows the diamond cost of buying a number of debris items and carries out the purchase when the
 * buy button is clicked. Start finds the money, buy and close children under m_btn, prints price
 * times count into the money anchor, and then hooks up the two buttons, so the hidden fields must
 * be filled before Start runs. A local purchase checks the shared diamond count, adds the debris
 * to the shared table, saves it through XMLManager, deducts the diamonds and closes the panel. A
 * network variant posts a request and applies the counts the server returns, moving a loading
 * screen away once the reply arrives.
 */
using UnityEngine;
using System.Collections;
using System;

public class TPBuyDebrisShow : MonoBehaviour
{
    /// <summary>
    /// Hidden from the Inspector. The ID, count and price must be assigned before Start, because
    /// OnInit computes the shown cost from them only once.
    /// </summary>
    [HideInInspector]
    public int m_debrisID;
    [HideInInspector]
    public int m_debrisNum;
    [HideInInspector]
    public int m_debrisPrice;
    [HideInInspector]
    public TPItemComponent m_item;

    public Transform m_debris;
	/// <summary>
	/// Parent of the children named money, btnBuy and ret. If it is null, OnInit returns before
	/// finding them or showing the cost.
	/// </summary>
	public Transform m_btn;
    private Transform m_tf;

    private GameObject m_moneyAnchor;
    private GameObject m_btnBuy;
    private GameObject m_btnClose;

    private int m_money;

    private GameObject m_screen;
    /// <summary>
    /// Local positions for the loading screen. One places it in front of the panel; the other parks
    /// it far to the side, which hides it without destroying it.
    /// </summary>
    private Vector3 m_screenPos = new Vector3(0, 0, -100);
    private Vector3 m_screenUnactivePos = new Vector3(100000, 0, 0);

    void Start()
    {
        // OnInit runs first so the button objects have been found before OnEventListener attaches
        // handlers to them.
        OnInit();
        OnEventListener();
    }

    private void OnInit()
    {
        m_tf = transform;
		if (m_btn == null) {
			return;
		}

        m_moneyAnchor = m_btn.FindChild("money").gameObject;
        m_btnBuy = m_btn.FindChild("btnBuy").gameObject;
        m_btnClose = m_btn.FindChild("ret").gameObject;
        OnShowNum();
    }


    private void OnShowNum()
    {
        // The cost is price times count. For example, a price of 5 and a count of 3 shows 15.
        m_money = m_debrisPrice * m_debrisNum;
        TPImageReplaceWord.ShowScore(m_money.ToString(), m_moneyAnchor, 2, 1, 1f, false);
        
    }

    private void OnEventListener()
    {
        UIEventListener.Get(m_btnBuy).onClick += OnBuyDebrisEvent;
        UIEventListener.Get(m_btnClose).onClick += OnCloseEvent;
    }

    private void OnBuyDebrisEvent(GameObject go)
    {
        OnBuyDebrisEvent();
    }

    private void OnCloseEvent(GameObject go)
    {
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BuyDebris);
    }

    private void OnBuyDebrisEvent()
    {
        // A count of zero buys nothing, so the click is ignored before any sound plays or any
        // charge is made.
        if (m_debrisNum == 0)
            return;
        if (null != TPCommonManager.s_audioManager)
        {
            TPCommonManager.s_audioManager.PlayingInputBtnAudio();
        }
        // For example, 3 items at 5 each cost 15. A balance of 14 then shows reminder type 2 and
        // leaves every count unchanged.
        int money = m_debrisNum * m_debrisPrice;
        if (TPCommonManager.s_diamondCount < money)
        {
            //error
            OnShow(2);
            return;
        }

        // The index assumes m_debrisID is already a key in s_debris. The count is raised before
        // the debris file is written, so the save includes this purchase.
        TPCommonManager.s_debris[m_debrisID].number += m_debrisNum;

        XMLManager.GetInstances().WriteDebrisFile();

        // The diamonds are deducted after the save. The top bar is refreshed next, and then the
        // panel removes itself.
        TPCommonManager.s_diamondCount -= money;
        TPTopUI.ShowGoldAndDiamond((int)(TPCommonManager.s_goldCount), (int)(TPCommonManager.s_diamondCount), 2);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BuyDebris);
    }

    private IEnumerator OnBuyDebris(TPBuyDebrisNet net)
    {
        // The request URL is the login base URL plus the path built by net, and the form built by
        // net is posted with it.
        string url = TPCommonManager.s_loginBaseUrl + net.TOString();
        Debug.Log(url);
        WWW www = new WWW(url, net.OnGetForm());
        yield return www;
        // The loading screen is moved off screen as soon as the request ends, whether it failed or
        // not. OnShowScreen creates the screen first if it does not exist yet.
        OnShowScreen(false);
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
            //error
            OnShow(3);
        }
        else
        {
            Debug.Log(www.text);
            TPBuyDebris m_petData = LitJson.JsonMapper.ToObject<TPBuyDebris>(www.text);
            if (m_petData != null)
            {
                // A result of 0 ends the coroutine without changing any counts.
                if (m_petData.result == 0)
                {
                    Debug.Log("僚机信息加载失败!");

                    yield break;
                }
                // Counts are replaced with the server's values rather than incremented. The
                // purchase is reported through JavaHelper.Buy only when the returned debris ID
                // exists locally.
                if (TPCommonManager.s_debris.ContainsKey(m_petData.debrisID))
                {
                    JavaHelper.Buy("007", net.m_debrisNum, m_debrisPrice * net.m_debrisNum);

                    TPCommonManager.s_debris[m_petData.debrisID].number = m_petData.number;
                    TPCommonManager.s_diamondCount = m_petData.diamond;
                    TPTopUI.ShowGoldAndDiamond((int)(TPCommonManager.s_goldCount), (int)(TPCommonManager.s_diamondCount), 2);
                    TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BuyDebris);
                }
            }
        }
    }

    private void OnShow(int type)
    {
        // Each call creates a new reminder under this panel at z -100, fills its label with the
        // message for the given type, and destroys it after one second. A type other than 1, 2 or
        // 3 leaves the label empty.
        GameObject m_screen = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Menu/Show/ReminderShow")) as GameObject;
        Vector3 a = m_screen.transform.localScale;
        m_screen.transform.parent = m_tf;
        m_screen.transform.localScale = a;
        m_screen.transform.localPosition = new Vector3(0, 0, -100);
        m_screen.transform.FindChild("Label").gameObject.SetActive(true);
        string info = string.Empty;
        switch(type)
        {
            case 1:
                info = "你的金币不足！";
                break;
            case 2:
                info = "你的钻石不足！";
                break;
            case 3:
                info = "网络不给力啊！";
                break;
        }
        m_screen.transform.FindChild("Label").GetComponent<UILabel>().text = info;
        UnityEngine.Object.Destroy(m_screen, 1f);
    }


    private void OnCreateScreen()
    {
        m_screen = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Menu/AnimationShow")) as GameObject;
        Vector3 a = m_screen.transform.localScale;
        m_screen.transform.parent = m_tf;
        m_screen.transform.localScale = a;
    }
    private void OnShowScreen(bool flag)
    {
        // The loading object is created lazily on first use. After that it is only moved between
        // the visible and parked positions.
        if (m_screen == null)
        {
            OnCreateScreen();
        }

        if (flag)
        {
            m_screen.transform.localPosition = m_screenPos;
        }
        else
        {
            m_screen.transform.localPosition = m_screenUnactivePos;
        }
    }
}

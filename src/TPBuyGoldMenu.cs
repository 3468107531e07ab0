/*
 * Shows the gold shop. Each buy button starts a payment on pay channel 1, and the static
 * TPUIManager.PayReturnEvent later credits the matching gold pack through the gold display. Start
 * wires the buttons and subscribes to that static event, and OnDestroy undoes both so the event
 * does not keep calling a destroyed menu. The back button closes this UI and reopens the screen
 * named by TPCommonManager.s_SceneName.
 */
using UnityEngine;

public class TPBuyGoldMenu : MonoBehaviour 
{
    public GameObject[] m_buyBtn;
    public GameObject m_backBtn;

	// Use this for initialization
	void Start () {
        for (int i = 0; i < m_buyBtn.Length; i++)
        {
            UIEventListener.Get(m_buyBtn[i]).onClick += OnBuyClick;
        }

        UIEventListener.Get(m_backBtn).onClick += OnBackClick;
        TPUIManager.PayReturnEvent += PayReturnEvent;
	}

    /// <summary>
    /// Only result 1 credits gold, and a pay code outside 0003 to 0005 changes nothing here. For
    /// example, 0004 adds 15000 through ShowChangeGold, which also saves the new total.
    /// </summary>
    private void PayReturnEvent(int result, string payCode)
    {
        //成功
        if (result != 1)
        {
            return;
        }

        if (payCode.Equals("0003"))
        {
            TPCommonManager.s_goldShowManager.ShowChangeGold(5000);
        }
        else if (payCode.Equals("0004"))
        {
            TPCommonManager.s_goldShowManager.ShowChangeGold(15000);
        }
        else if (payCode.Equals("0005"))
        {
            TPCommonManager.s_goldShowManager.ShowChangeGold(50000);
        }
    }

    private void OnBuyClick(GameObject go)
    {
        // Taps made while more than one finger is down are ignored.
        if (Input.touchCount > 1)
        {
            return;
        }
        // The packs pay codes 0003 to 0005 in the order of m_buyBtn, as PayReturnEvent grants them.
        int pack = System.Array.IndexOf(m_buyBtn, go) + 3;
        // Payment is started only on channel 1; on any other channel the tap does nothing. For
        // example, the second button has index 1, so pack is 4 and pay code 0004 is sent.
        if (TPCommonManager.s_myPayChannel == 1)
        {
            TPCommonManager.s_ZenviRioManager.BKKPayExpend("000" + pack, 0);
        }
    }

    private void OnBackClick(GameObject go)
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        //响应关闭UI事件
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BUYGOLDUI);
        //加载相关UI
        if (!string.IsNullOrEmpty(TPCommonManager.s_SceneName))
        {
            // MAIN and GRADE both reopen the main UI. An empty scene name, or one not listed here,
            // leaves nothing reopened after this UI is destroyed.
            switch (TPCommonManager.s_SceneName)
            {
                case "SET":
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.SETUI);
                    break;
                case "MAIN":
                case "GRADE":
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
                    break;
                case "PROP":
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PROPUI);
                    break;
                case "BOSS":
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSUI);
                    break;
                case "PET":
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.WINGMAN);
                    break;
                case "UpMenu":
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.UPMENU);
                    break;
            }
        }
        
    }

    private void OnDestroy()
    {
        for (int i = 0; i < m_buyBtn.Length; i++)
        {
            UIEventListener.Get(m_buyBtn[i]).onClick -= OnBuyClick;
        }

        UIEventListener.Get(m_backBtn).onClick -= OnBackClick;

        TPUIManager.PayReturnEvent -= PayReturnEvent;
    }
}

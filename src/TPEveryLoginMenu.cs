/*
 * Runs the daily gift-pack offer, which becomes the upgrade pack after a finished game at level 1
 * or more. OnOkClick tells the two buttons apart by GameObject name: "ok" starts the payment on
 * channel 1 or 2, and the other button closes the menu. PayReturnEvent handles the reply from the
 * static TPUIManager.PayReturnEvent. For any result or pay code it clears
 * TPCommonManager.s_isPayObject and destroys this menu, so one reply ends the offer.
 */
using UnityEngine;

public class TPEveryLoginMenu : MonoBehaviour 
{
    public GameObject m_okBtn;
    public GameObject m_cancelBtn;
    public UISprite m_name;

	// Use this for initialization
	void Start () {
        // Both buttons share one handler, assigned with = so any earlier click handler on these
        // objects is replaced.
        UIEventListener.Get(m_okBtn).onClick = OnOkClick;
        UIEventListener.Get(m_cancelBtn).onClick = OnOkClick;

        TPUIManager.PayReturnEvent += PayReturnEvent;

        // s_isGameEnd is true while the end-of-game panel exists, and here it swaps the title
        // sprite for the after-game offer.
        if (TPCommonManager.s_isGameEnd)
        {
            m_name.spriteName = "benju";
        }
	}

    /// <summary>
    /// Results 1 and 2 both count as a purchase. Each pack grants the same three values through
    /// SetIntPlayerPrefs. The daily pack (0012 on channel 1) also sets IsBuyGiftBag to 0, while the
    /// upgrade pack (0016 on channel 1) tears down all UI and opens the main UI instead. Channel 2
    /// uses its own codes in the same two roles.
    /// </summary>
    private void PayReturnEvent(int result, string payCode)
    {
        if (TPCommonManager.s_myPayChannel == 1)
        {
            if (payCode.Equals("0012"))
            {
                switch (result)
                {
                    case 1:
                    case 2:
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(2, 10000);//金币
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3, 10);//刷新次数
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1, 5);//炸弹
                        PlayerPrefs.SetInt("IsBuyGiftBag", 0);
                        break;
                }
            }
            else if (payCode.Equals("0016"))
            {
                switch (result)
                {
                    case 1:
                    case 2:
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(2, 10000);//金币
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3, 10);//刷新次数
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1, 5);//炸弹
                        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
                        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
                        break;
                }
            }
        }
        else if (TPCommonManager.s_myPayChannel == 2)
        {
            if (payCode.Equals("MM_PAYCODE_PLACEHOLDER_10"))
            {
                switch (result)
                {
                    case 1:
                    case 2:
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(2, 10000);//金币
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3, 10);//刷新次数
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1, 5);//炸弹
                        PlayerPrefs.SetInt("IsBuyGiftBag", 0);
                        break;
                }
            }
            else if (payCode.Equals("MM_PAYCODE_PLACEHOLDER_09"))
            {
                switch (result)
                {
                    case 1:
                    case 2:
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(2, 10000);//金币
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3, 10);//刷新次数
                        TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1, 5);//炸弹
                        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
                        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
                        break;
                }
            }
        }

        // Reached for every reply whatever its result or code, so a failed payment or one with
        // another code also closes the menu.
        TPCommonManager.s_isPayObject = false;
        DestroyObject(this.gameObject);
    }

    private void OnOkClick(GameObject go)
    {
        // Clicks are ignored while another payment is pending.
        if (Input.touchCount > 1 || TPCommonManager.s_isPayObject)
        {
            return;
        }
        if (go.name.Equals("ok"))
        {
            //支付SDK
            if (TPCommonManager.s_isGameEnd && (int)TPCommonManager.s_level >= 1)
            {
                //升级优惠礼包扩展点   0016
                if (TPCommonManager.s_myPayChannel == 1)
                {
                    TPCommonManager.s_ZenviRioManager.BKKPayExpend("0016", 2);
                }
                else if (TPCommonManager.s_myPayChannel == 2)
                {
                    TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("09");
                }
            }
            else
            {
                //每日优惠礼包扩展点     0012
                if (TPCommonManager.s_myPayChannel == 1)
                {
                    TPCommonManager.s_ZenviRioManager.BKKPayExpend("0012", 2);
                }
                else if (TPCommonManager.s_myPayChannel == 2)
                {
                    TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("10");
                }
            }
        }
        else
        {
            // Unity destroys the object at the end of the frame, so the lines after this still
            // run.
            DestroyObject(this.gameObject);
            if (TPCommonManager.s_isGameEnd && (int)TPCommonManager.s_level >= 1)
            {
                TPCommonManager.s_ZenviRioManager.OnDestroyUI();
                TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
            }
        }
    }

    private void OnDestroy()
    {
        TPUIManager.PayReturnEvent -= PayReturnEvent;
    }
}

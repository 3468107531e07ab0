/*
 * Offers one gold pack. The ok button starts the payment and sets TPCommonManager.s_isPayObject,
 * which blocks this back button and the gold button until the reply arrives. PayReturnEvent then
 * credits gold on success, clears the flag and destroys the panel for any reply.
 */
using UnityEngine;

public class TPGoldSupply : MonoBehaviour 
{
    public GameObject m_backBtn;
    public GameObject m_okBtn;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(m_backBtn).onClick += OnBackClick;
        UIEventListener.Get(m_okBtn).onClick += OnOkClick;

        TPUIManager.PayReturnEvent += PayReturnEvent;
	}

    private void PayReturnEvent(int result, string payCode)
    {
        if (result == 1)
        {
            // The channel 2 code and 0002 both map to the same 40000-gold grant, and results other
            // than 1 grant nothing. DCCoin.gain and Umeng.GA.Bonus record the grant after
            // ShowChangeGold has updated s_goldCount.
            if (payCode.Equals("MM_PAYCODE_PLACEHOLDER_02") || payCode.Equals("0002"))
            {
                TPCommonManager.s_goldShowManager.ShowChangeGold(40000);
                DCCoin.gain("充值奖励", "金币", 40000L, (int)TPCommonManager.s_goldCount);  //DC CODE

                Umeng.GA.Bonus(50000, Umeng.GA.BonusSource.Source4);
            }
        }
        Destroy(this.gameObject);
        TPCommonManager.s_isPayObject = false;
    }
    private void OnOkClick(GameObject go)
    {
        // Set before the pay call so back and gold-button taps are refused while waiting for the
        // reply.
        TPCommonManager.s_isPayObject = true;
        //BKK支付方式
        if (TPCommonManager.s_myPayChannel == 1)
        {
            TPCommonManager.s_ZenviRioManager.BKKPayExpend("0002", 2);
        }
        else if (TPCommonManager.s_myPayChannel == 2)
        {
            TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("02");
        }
    }
    private void OnBackClick(GameObject go)
    {
        if (Input.touchCount > 1 || TPCommonManager.s_isPayObject)
        {
            return;
        }
        Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        TPUIManager.PayReturnEvent -= PayReturnEvent;
    }
}

/*
 * Runs a purchase dialog that reports its outcome through EventParse. The OK button starts a
 * payment on channel 1 or 2. The NO and return buttons raise 2 and 3 and close the dialog. A
 * successful payment with a matching code raises 1. Any payment result closes the dialog and
 * clears TPCommonManager.s_isPayObject, which blocks all three buttons while a payment is pending.
 * A failed payment raises nothing, and unlike the other purchase dialogs this one leaves the time
 * scale alone.
 */
using UnityEngine;
using System.Timers;


public class TPParse : MonoBehaviour {
	
	public delegate void DelegateParse(int result);
	public static event DelegateParse EventParse;
	
	public GameObject m_btnOK;
	public GameObject m_btnNO;
    public GameObject m_btnRet;
	
	void Start () {
		UIEventListener.Get(m_btnOK).onClick+= OnOKClick;
		UIEventListener.Get(m_btnNO).onClick+= OnNOClick;
		UIEventListener.Get(m_btnRet).onClick += OnRetClick;
		TPUIManager.PayReturnEvent+=new TPUIManager.PayReturnHandle(TPUIManager_PayReturnEvent);
		
	}
	
	void TPUIManager_PayReturnEvent (int result, string payCode)
	{
		TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PARSEUI);
		TPCommonManager.s_isPayObject =false;
		// A failed result returns here, so listeners get no EventParse call for it.
		if(result != 1)//1:æ¯ä»æå,0:æ¯ä»å¤±è´¥
			return;
		if(payCode == "30000867745603" || payCode == "0017")
		{
			if(EventParse != null)
				EventParse(1);
		}
	
	}
	
	private void OnOKClick(GameObject go)
	{
		if(TPCommonManager.s_isPayObject)
			return;
		TPCommonManager.s_isPayObject =true;
		if(TPCommonManager.s_myPayChannel == 1)
		{
            TPCommonManager.s_ZenviRioManager.BKKPayExpend("0017",2);
		}
		else if(TPCommonManager.s_myPayChannel == 2)
		{
			TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("03");
		}
	}
	
	private void OnNOClick(GameObject go)
	{
		if(TPCommonManager.s_isPayObject)
			return;
		if(EventParse != null)
			EventParse(2);
		TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PARSEUI);
	}

    private void OnRetClick(GameObject go)
    {
        if (TPCommonManager.s_isPayObject)
            return;
        if (EventParse != null)
            EventParse(3);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PARSEUI);
    }
	
	void OnDestroy()
	{
		UIEventListener.Get(m_btnOK).onClick-= OnOKClick;
		UIEventListener.Get(m_btnNO).onClick-= OnNOClick;
        UIEventListener.Get(m_btnRet).onClick -= OnRetClick;
		// The static subscription must be removed, or the handler of a destroyed dialog would keep
		// running on later payment results.
		TPUIManager.PayReturnEvent-=new TPUIManager.PayReturnHandle(TPUIManager_PayReturnEvent);
	}
	
}

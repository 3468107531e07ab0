/*
 * Runs a dialog that freezes time while the player decides on a purchase. The continue button
 * starts a payment on channel 1 or 2. The return button, or any payment result, restores
 * TPCommonManager.s_timeScale and closes the dialog. EventBuyBoom gets 1 for a successful payment
 * with a matching code and 0 for a failure or a return. TPCommonManager.s_isPayObject blocks both
 * buttons while a payment is pending.
 */
using UnityEngine;
using System;
using System.Timers;


public class TPBuyBoom : MonoBehaviour {
	
	public delegate void DelegateBuyBoom(int result);
	public static event DelegateBuyBoom EventBuyBoom;
	
	public GameObject m_ret;
	public GameObject m_goon;
	
	void Start () {
	
		UIEventListener.Get(m_ret).onClick+=Ret;
		UIEventListener.Get(m_goon).onClick+=GoOn;
		TPUIManager.PayReturnEvent+=new TPUIManager.PayReturnHandle(TPUIManager_PayReturnEvent);
		
		Time.timeScale =0;
	}
	
	void TPUIManager_PayReturnEvent (int result, string payCode)
	{
		TPCommonManager.s_isPayObject =false;
		TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BUYBOOM);
		 
		Time.timeScale =TPCommonManager.s_timeScale;
		if(result != 1)//1:æ¯ä»æå 0:æ¯ä»å¤±è´¥
		{
			if(EventBuyBoom !=null)
				EventBuyBoom(0);
			return;
		}
		// A success with any other pay code closes the dialog but raises no event.
		if(payCode == "30000867745605" || payCode.Equals("0014"))
		{
			if(EventBuyBoom != null)
				EventBuyBoom(1);
		}
		
	}
	
	private void GoOn(GameObject go)
	{
		if(TPCommonManager.s_isPayObject)
			return;
		// This is set before the pay call, so repeated clicks are ignored until PayReturnEvent
		// clears it.
		TPCommonManager.s_isPayObject =true;
		if(TPCommonManager.s_myPayChannel == 1)
		{
			TPCommonManager.s_ZenviRioManager.BKKPayExpend("0014",1);
		}
		if(TPCommonManager.s_myPayChannel == 2)
		{
			TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("05");
		}
		
	}
	
	private void Ret(GameObject go)
	{
		
		
		if(TPCommonManager.s_isPayObject)
			return;
		Time.timeScale =TPCommonManager.s_timeScale;
		if(EventBuyBoom!=null)
			EventBuyBoom(0);
		TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BUYBOOM);
		
	}
	
	void OnDestroy()
	{
		UIEventListener.Get(m_ret).onClick-=Ret;
		UIEventListener.Get(m_goon).onClick-=GoOn;
		TPUIManager.PayReturnEvent-=new TPUIManager.PayReturnHandle(TPUIManager_PayReturnEvent);
		
	}
	
}

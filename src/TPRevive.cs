/*
 * Shows a revive offer at the end of a run. On creation it recomputes the score bonus, compares
 * the boosted score with the stored best, and pauses time. The pay button is blocked for new
 * players and while a payment is pending; otherwise it requests a revive purchase. A matching
 * successful result removes the dialog's collider, stores a value through SetIntPlayerPrefs,
 * closes the dialog and raises eventRivive(1). The return button closes the dialog and goes to the
 * boss end screen or the game-over message.
 */
using UnityEngine;

public class TPRevive : MonoBehaviour {
	
	
	public delegate void DelegateRevive(int result);
	public static event DelegateRevive eventRivive;
	
	public UILabel m_info;
	
	public GameObject m_btnPay;
	public GameObject m_btnRet;

	
    
	void Awake()
	{
		int maxScore = PlayerPrefs.GetInt("UserMaxScore",0);

        TPCommonManager.s_scoresBase = TPCommonManager.s_scores;
        TPCommonManager.s_nowgold = 0;
        // Sums the rounded s_scoresBonus_a1, s_scoreAddOfPet and the multiplier's excess over 1 in
        // thousandths. For example, an s_scoreAddition of 1.2 gives (0.2*1000+0.5) truncated to
        // 200, and the +0.5 absorbs float error such as 199.99.
        TPCommonManager.s_scoresAddition = (int)(TPCommonManager.s_scoresBonus_a1 + 0.5f) + TPCommonManager.s_scoreAddOfPet + (int)((TPCommonManager.s_scoreAddition - 1) * 1000 + 0.5f);

        // s_scoresAddition counts thousandths, so 200 means ×1.2, and a score of 1000 becomes 1200
        // here.
        float finalScore = (int)(TPCommonManager.s_scores) * (1 + ((int)(TPCommonManager.s_scoresAddition) / 1000f));


        if (finalScore >= maxScore)
        {
            m_info.text = "You have exceeded your best record";
        }else{
			m_info.text = "only "+ (maxScore-(int)TPCommonManager.s_scores)+"scores to exceed\nyour best record";
		}
		
		
		TPUIManager.PayReturnEvent+=new TPUIManager.PayReturnHandle(TPUIManager_PayReturnEvent);
		UIEventListener.Get(m_btnRet).onClick+=OnClick;
		UIEventListener.Get(m_btnPay).onClick+=OnPayClick;
		
		Time.timeScale=0;
	}
	
	private void OnClick(GameObject go)
	{
		if(TPCommonManager.s_isPayObject)
			return;
		HideMenu();
	}
	
	void TPUIManager_PayReturnEvent (int result, string payCode)
	{
        if(TPCommonManager.s_myPayChannel == 1)
		{
			if(payCode == "0006" && result == 1)
			{
					// Removing the collider stops further clicks on the dialog before it closes.
					Destroy(gameObject.GetComponent<BoxCollider>());
					TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1,3);
					TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.REVIVEUI);
					
					if(eventRivive !=null)
					eventRivive(1);
			}
		}

        if (TPCommonManager.s_myPayChannel == 2)
        {
            if (payCode == "30000867745606" && result == 1)
			{
					Destroy(gameObject.GetComponent<BoxCollider>());
					TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1,3);
					TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.REVIVEUI);
					
					if(eventRivive !=null)
						eventRivive(1);
			}

        }
		// Time and the pending flag are restored on every payment result, matched or not.
		Time.timeScale=TPCommonManager.s_timeScale;
		TPCommonManager.s_isPayObject =false;
	}
	
	void OnDestroy()
	{
		TPUIManager.PayReturnEvent-=new TPUIManager.PayReturnHandle(TPUIManager_PayReturnEvent);
		UIEventListener.Get(m_btnRet).onClick-=OnClick;
		
		// Time is restored here too, so closing by the return path does not leave the game paused.
		Time.timeScale=TPCommonManager.s_timeScale;
	}
	
	private void OnPayClick(GameObject go)
	{
		if(TPCommonManager.s_isPayObject)
			return;
		// New players cannot buy a revive.
		if(TPCommonManager.s_isNewPlayer)//ä¸ä¸ºæ°æå®¶
			return;
		TPCommonManager.s_isPayObject =true;
		if(TPCommonManager.s_myPayChannel == 1)
		{
            TPCommonManager.s_ZenviRioManager.BKKPayExpend("0006", 1);
		}
		else if(TPCommonManager.s_myPayChannel == 2)
		{
			TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("06");
		}
	}
	
	private void HideMenu()
	{
		TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.REVIVEUI);
		// A value of 1 sends the run to the boss end screen instead of the normal game-over
		// message.
		if(TPCommonManager.s_isBossStyle == 1)
		{
			TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSENDUI);
		}
		else 
		{
			TPCommonManager.s_TPFightingUI.OnSendMsgOfGameOver();
		}
	}
}

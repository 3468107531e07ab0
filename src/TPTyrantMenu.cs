/*
 * Runs a two-item purchase screen: each buy button starts a payment through the manager, and the
 * items are granted when the result arrives on the static TPUIManager.PayReturnEvent. Which pay
 * call is made, and which returned codes are accepted, depends on TPCommonManager.s_myPayChannel
 * being 1 or 2. A granted purchase writes a PlayerPrefs key that later stops the same item from
 * being bought again.
 */
using UnityEngine;

public class TPTyrantMenu : MonoBehaviour {

	public GameObject m_backBtn;
	public GameObject[] m_buyBtn;

	// Use this for initialization
	void Start () 
	{
		//暴君界面按钮监听
		UIEventListener.Get (m_backBtn).onClick += OnGameClick;		//暴君界面 离开按钮
		foreach (var p in m_buyBtn) 
		{
			UIEventListener.Get(p).onClick += OnBuyClick;			//暴君界面 点击购买按钮
		}
		// This is a static event; OnDestroy removes the handler so a closed screen no longer
		// processes payments.
		TPUIManager.PayReturnEvent += PayReturnEvent;
		
	}
	private void PayReturnEvent(int result , string payCode)
	{
		// Only results 1 and 2 count as success; any other result returns without clearing
		// s_isPayObject.
		if (result != 1 && result != 2)
		{
			return;
		}
		// Clearing this flag unblocks the back button in OnGameClick.
		TPCommonManager.s_isPayObject = false;
		if (TPCommonManager.s_myPayChannel == 1)
		{
			// "0001" and "YOUR_MM_APP_ID01" grant MyPlane103, 10 bombs and wingman 4; "0013" and
			// "YOUR_MM_APP_ID04" grant MyPlane102, 5 bombs and wingman 3.
			if (payCode.Equals ("0001"))
			{
				PlayerPrefs.SetString("MyPlane103" , "0,0,0,0");
				TPCommonManager.s_itemBomb.itemNumber += 10;
				TPWingman temp = TPCommonManager.s_wingmanInfo[4];
				// The key and the bombs are granted before this check, so an already owned wingman
				// skips only the flag and the file writes.
				if(temp.isOwn==1)
				{
					print ("不必重复雇佣");
					return ;
				}
				temp.isOwn = 1;
				XMLManager.GetInstances ().WriteWingmanFile (4);
				XMLManager.GetInstances ().WriteDebrisFile ();
			}
			else if (payCode.Equals ("0013"))
			{
				PlayerPrefs.SetString("MyPlane102" , "0,0,0,0");
				TPCommonManager.s_itemBomb.itemNumber += 5;
				TPWingman temp = TPCommonManager.s_wingmanInfo[3];
				if(temp.isOwn==1)
				{
					print ("不必重复雇佣");
					return ;
				}
				temp.isOwn = 1;
				XMLManager.GetInstances ().WriteWingmanFile (3);
				XMLManager.GetInstances ().WriteDebrisFile ();
			}
		}
		else if (TPCommonManager.s_myPayChannel == 2)
		{
			if (payCode.Equals("YOUR_MM_APP_ID01"))
			{
				PlayerPrefs.SetString("MyPlane103" , "0,0,0,0");
				TPCommonManager.s_itemBomb.itemNumber += 10;
				TPWingman temp = TPCommonManager.s_wingmanInfo[4];
				if(temp.isOwn==1)
				{
					print ("不必重复雇佣");
					return ;
				}
				temp.isOwn = 1;
				XMLManager.GetInstances ().WriteWingmanFile (4);
				XMLManager.GetInstances ().WriteDebrisFile ();	
			}
			else if (payCode.Equals("YOUR_MM_APP_ID04"))
			{
				PlayerPrefs.SetString("MyPlane102" , "0,0,0,0");
				TPCommonManager.s_itemBomb.itemNumber += 5;
				TPWingman temp = TPCommonManager.s_wingmanInfo[3];
				if(temp.isOwn==1)
				{
					print ("不必重复雇佣");
					return ;
				}
				temp.isOwn = 1;
				XMLManager.GetInstances ().WriteWingmanFile (3);
				XMLManager.GetInstances ().WriteDebrisFile ();					
			}
		}
	}
	//暴君页面按钮
	private void OnBuyClick (GameObject go)
	{
		if(Input.touchCount>1)
		{
			return;
		}
		// BuyBtn1 sends the codes ("0013" or "04") whose results grant MyPlane102. If that key
		// already exists, the click is ignored.
		if (go.name.Equals ("BuyBtn1"))
		{	
			if (PlayerPrefs.HasKey ("MyPlane102")) 
			{				
				return;
			}
			if (TPCommonManager.s_myPayChannel == 1)
			{
				TPCommonManager.s_ZenviRioManager.BKKPayExpend("0013" , 1);
			}
			else if (TPCommonManager.s_myPayChannel == 2)
			{
				TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("04");
			}			
		}
		else if (go.name.Equals ("BuyBtn2"))
		{
			if (PlayerPrefs.HasKey ("MyPlane103"))
			{
				return;
			}
			if (TPCommonManager.s_myPayChannel == 1)
			{
				TPCommonManager.s_ZenviRioManager.BKKPayExpend("0001" , 3);
			}
			else if (TPCommonManager.s_myPayChannel == 2)
			{
				TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("01");
			}
		}
	}

	//暴君页面
	private void OnGameClick(GameObject go)
	{
		// Leaving is blocked while a payment is pending or while more than one finger is down.
		if(Input.touchCount > 1 || TPCommonManager.s_isPayObject)
		{
			return;
		}
		if (go.name.Equals ("BackBtn"))
		{
			TPCommonManager.s_ZenviRioManager.OnDestroyUI ();
			TPCommonManager.s_ZenviRioManager.OnCreateUI (E_UIType.MAINUI);
		}
	}

	//销毁时
	void OnDestroy()
	{
		UIEventListener.Get (m_backBtn).onClick -= OnGameClick;
		foreach (var p in m_buyBtn) 
		{
			UIEventListener.Get(p).onClick -= OnBuyClick;
		}
		TPUIManager.PayReturnEvent -= PayReturnEvent;
	}
}

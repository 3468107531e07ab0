/*
 * Shows a purchase offer for one of two planes and grants its bundle once the payment callback
 * reports success. SetInitData fills the labels and sprites for id 102 or 103. OnOkClick starts a
 * payment on the channel held in TPCommonManager.s_myPayChannel, choosing the product from the
 * selected plane rather than from the id given to SetInitData. PayReturnEvent, attached to the
 * static TPUIManager.PayReturnEvent in Start, grants gold or bombs plus a wingman and a plane's
 * upgrade record, then destroys the panel and clears TPCommonManager.s_isPayObject.
 */
using UnityEngine;
using DataEyeMission;

public class TPBuyPlaneShow : MonoBehaviour {

    public GameObject m_okBtn;
    public GameObject m_noBtn;
    public UILabel m_name;
    public UISprite m_firstSprite;
    public UILabel m_thirdLabel;
    public UISprite m_thirdSprite;
    public UILabel m_secondLabel;
    public UISprite m_secondSprite;
    public UILabel m_label;
	// Use this for initialization
	void Start () {

        UIEventListener.Get(m_okBtn).onClick += OnOkClick;
        UIEventListener.Get(m_noBtn).onClick += OnNoClick;
        // The event is static and outlives this panel, so OnDestroy removes the handler again.
        TPUIManager.PayReturnEvent += PayReturnEvent;
	}
	
    //支付成功以后的回调
    private void PayReturnEvent(int result,string payCode)
    {
        // Any result other than 1 or 2 returns here, leaving the panel open and s_isPayObject
        // untouched.
        if(result != 1 && result != 2)
        {
            return;
        }
        if(TPCommonManager.s_myPayChannel == 1)
        {
            if(payCode.Equals("0001"))
            {
                // Writing "0,0,0,0" under MyPlane103 gives that plane four upgrade tracks at level
                // 0, the format TPUpMenu.InitData splits and parses.
                PlayerPrefs.SetString("MyPlane103", "0,0,0,0");
                TPCommonManager.s_goldShowManager.ShowChangeGold(30000);
                DCCoin.gain("充值奖励", "金币", 30000, (int)TPCommonManager.s_goldCount);
                Umeng.GA.Bonus(30000,Umeng.GA.BonusSource.Source4);
                TPWingman t = TPCommonManager.s_wingmanInfo[4];
                // The wingman and debris files are rewritten only when ownership actually changes,
                // so a repeated purchase still grants the gold but skips the writes.
                if(t.isOwn != 1)
                {
                    t.isOwn = 1;
                    XMLManager.GetInstances().WriteWingmanFile(4);
                    XMLManager.GetInstances().WriteDebrisFile();
                }
            }
            else if(payCode.Equals("0013"))
            {
                PlayerPrefs.SetString("MyPlane102", "0,0,0,0");
                TPCommonManager.s_itemBomb.itemNumber += 5;
                DCItem.get("炸弹", "消耗品", 5, "充值奖励");
                Umeng.GA.Bonus("Item101", 1, 500, Umeng.GA.BonusSource.Source4);
                TPWingman t = TPCommonManager.s_wingmanInfo[3];
                if(t.isOwn != 1)
                {
                    t.isOwn = 1;
                    XMLManager.GetInstances().WriteWingmanFile(3);
                    XMLManager.GetInstances().WriteDebrisFile();
                }
            }
        }
        else if(TPCommonManager.s_myPayChannel == 2)
        {
            // This channel repeats the first branch with its own codes, so a change to a bundle
            // has to be made in both places.
            if(payCode.Equals("YOUR_MM_PAYCODE_01"))
            {
                PlayerPrefs.SetString("MyPlane103", "0,0,0,0");
                TPCommonManager.s_goldShowManager.ShowChangeGold(30000);
                DCCoin.gain("充值奖励", "金币", 30000, (int)TPCommonManager.s_goldCount);
                Umeng.GA.Bonus(30000,Umeng.GA.BonusSource.Source4);
                TPWingman t = TPCommonManager.s_wingmanInfo[4];
                if (t.isOwn != 1)
                {
                    t.isOwn = 1;
                    XMLManager.GetInstances().WriteWingmanFile(4);
                    XMLManager.GetInstances().WriteDebrisFile();
                }
            }
            else if (payCode.Equals("YOUR_MM_PAYCODE_04"))
            {
                PlayerPrefs.SetString("MyPlane102", "0,0,0,0");
                TPCommonManager.s_itemBomb.itemNumber += 5;
                DCItem.get("炸弹", "消耗品", 5, "充值奖励");
                Umeng.GA.Bonus("Item101", 1, 500, Umeng.GA.BonusSource.Source4);
                TPWingman t = TPCommonManager.s_wingmanInfo[3];
                if (t.isOwn != 1)
                {
                    t.isOwn = 1;
                    XMLManager.GetInstances().WriteWingmanFile(3);
                    XMLManager.GetInstances().WriteDebrisFile();
                }
            }
        }

        // Any result of 1 or 2 closes the panel, even when the pay code matched neither branch.
        Destroy(gameObject);
        TPCommonManager.s_isPayObject = false;
    }
    public void SetInitData(int id)
    {
        // Only ids 102 and 103 are handled; any other id leaves the prefab's labels and sprites as
        // they are.
        if (id == 102)
        {
            m_name.text = "Twilight fighter";
            m_firstSprite.spriteName = "Plane102";
            m_thirdSprite.spriteName = "pet3";
            m_secondLabel.text = "Bomb x 5";
            m_secondSprite.spriteName = "prop0005";
            m_thirdLabel.text = "Venom";
            m_label.text = "Hint: Only $1 can receive";
        }
        else if(id == 103){
            m_name.text = "Fierce fighter";
            m_firstSprite.spriteName = "Plane103";
            m_thirdSprite.spriteName = "pet4";
            m_thirdLabel.text = "Red Gang";
            m_secondLabel.text = "Coin x 30000";
            m_secondSprite.spriteName = "prop0007";
            // Only the coin icon is rescaled; the bomb branch keeps the sprite's existing scale.
            m_secondSprite.transform.localScale = new Vector3(54f, 52f, 0f);
            m_label.text = "Hint: Only $3 can receive";
        }
    }

    void OnOkClick(GameObject go)
    {

        // A tap made while two or more fingers are down is ignored, here and in OnNoClick.
        if (Input.touchCount >= 2)
        {
            return;
        }
        // While plane102 is selected the request uses 0013 or 04, otherwise 0001 or 01, and
        // PayReturnEvent grants the matching bundle when that code comes back.
        if(TPCommonManager.s_MySelectPlaneId == PlaneType.plane102)
        {
            if(TPCommonManager.s_myPayChannel == 1)
            {
                TPCommonManager.s_ZenviRioManager.BKKPayExpend("0013",1);
            }
            else if(TPCommonManager.s_myPayChannel == 2)
            {
                TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("04");
            }
        }
        else
        {
            if (TPCommonManager.s_myPayChannel == 1)
            {
                TPCommonManager.s_ZenviRioManager.BKKPayExpend("0001",3);
            }
            else if (TPCommonManager.s_myPayChannel == 2)
            {
                TPCommonManager.s_ZenviRioManager.MobileMMPayExpend("01");
            }
        }
    }
    void OnNoClick(GameObject go)
    {
        // Closing is blocked while TPCommonManager.s_isPayObject is set.
        if(Input.touchCount >= 2 || TPCommonManager.s_isPayObject)
        {
            return;
        }
        // Disabling the collider stops further clicks from reaching this handler before Destroy
        // takes effect at the end of the frame.
        go.GetComponent<BoxCollider>().enabled = false;
        Destroy(gameObject);
    }
    void OnDestroy()
    {
        TPUIManager.PayReturnEvent -= PayReturnEvent;
    }
  
}

/*
 * Shows the player's gold and gives other menus one place to add gold. Awake registers the
 * instance as TPCommonManager.s_goldShowManager, and ShowChangeGold adds to the shared total,
 * saves it and refreshes the label.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TPGoldShowMenu : MonoBehaviour 
{
    public GameObject m_goldBtn;
    public UILabel m_label;
    
	// Use this for initialization
	void Awake () 
    {
        TPCommonManager.s_goldShowManager = this;
        m_label.text = "" + TPCommonManager.s_goldCount;
	}

    void Start()
    {
        UIEventListener.Get(m_goldBtn).onClick += OnGoldClick;
    }

    private void OnGoldClick(GameObject go)
    {
        // Blocked on the gold shop scene itself and while a payment is pending.
        if (Input.touchCount > 1 || TPCommonManager.s_SceneName == "BuyGold" || TPCommonManager.s_isPayObject )
        {
            return;
        }
        TPCommonManager.s_ZenviRioManager.CreateNoGoldMenu("GoldSupplyUI");
    }
    public void ShowChangeGold(int gold)
    {
        TPCommonManager.s_goldCount += gold;
        PlayerPrefs.SetInt("PlayerGold", (int)TPCommonManager.s_goldCount);
        m_label.text = "" + TPCommonManager.s_goldCount;
        // Needs a TPTopUI component on the same GameObject.
        GetComponent<TPTopUI>().ShowDigits();
    }
}

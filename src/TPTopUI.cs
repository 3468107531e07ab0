/*
 * Top bar showing the gold and diamond counts, with buttons that leave the current menus and open
 * the diamond or gold shop. A click raises the static eventHideMainUI if it has subscribers,
 * closes several menus at once, and half a second later closes the main menus and opens the shop
 * named by the clicked button. Other screens call the static ShowGoldAndDiamond after they change
 * the counts.
 */
using UnityEngine;
using System.Collections;

public class TPTopUI : MonoBehaviour
{
    public GameObject[] m_buyBtns; // 0 钻石 1 金币
    public GameObject m_Gold;
    public GameObject m_Diamond;

    public static event HideMainUI eventHideMainUI;
    public delegate void HideMainUI();

    void Start()
    {
        TPUIManager.ShowTopUI(0);
        if (m_buyBtns.Length > 0)
        {
            // All buttons share OnBtnClick, which tells them apart by object name.
            for(int i = 0; i < m_buyBtns.Length; i++)
                UIEventListener.Get(m_buyBtns[i]).onClick += OnBtnClick;
        }
        ShowDigits();
    }

    public void ShowDigits()
    {
        TPImageReplaceWord.ShowScore(string.Empty + TPCommonManager.s_goldCount, m_Gold, 2, 2, 1f, false);
        TPImageReplaceWord.ShowScore(string.Empty + TPCommonManager.s_diamondCount, m_Diamond, 2, 2, 1f, false);
    }

    private void OnBtnClick(GameObject Obj)
    {
        // Taps made while two or more touches are down are ignored.
        if (Input.touchCount >= 2)
        {
            return;
        }
        if (TPCommonManager.s_audioManager != null)
        {
            TPCommonManager.s_audioManager.PlayingInputBtnAudio();
        }
        
        if (eventHideMainUI != null)
        {
            eventHideMainUI();
            TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PLAYER);
        }
        // The shop switch in the coroutine runs half a second later, after the menus closed below
        // are already gone.
        StartCoroutine(hideMainUI(0.5f, Obj));
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PLAYER);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PROPUI);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.SETUI);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BOSSUI);
        if (TPCommonManager.s_audioManager != null)
        {
            TPCommonManager.s_audioManager.PlayingPageAudio();
        }

    }

    /// <summary>
    /// Saves the gold, and the open top bar shows the gold and diamond counts. The type argument is not used here.
    /// </summary>
    public static void ShowGoldAndDiamond(int gold, int diamond,int type)
    {
        PlayerPrefs.SetInt("PlayerGold", gold);
        if (TPCommonManager.s_goldShowManager)
            TPCommonManager.s_goldShowManager.ShowChangeGold(0);
    }
  
    private IEnumerator hideMainUI(float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PLAYER);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.MAINUI);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.WINGMAN);
        // The button name chooses the shop. AddDiamond closes the gold shop and opens the diamond
        // shop, AddGold does the reverse, and any other name opens nothing.
        switch (obj.name)
        {
            case "AddDiamond":
                TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BUYGOLDUI);
                TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BUYDIAMONDUI);
                break;
            case "AddGold":
                TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BUYDIAMONDUI);
                TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BUYGOLDUI);
                break;
        }
    }
    void OnDestroy()
    {
        StopCoroutine("hideMainUI");
        // Removes the handlers that Start added to each button.
        if (m_buyBtns.Length > 0)
        {
            for (int i = 0; i < m_buyBtns.Length; i++)
                UIEventListener.Get(m_buyBtns[i]).onClick -= OnBtnClick;
        }
    }
   
}

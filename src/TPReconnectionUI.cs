/*
 * Shows the reconnect prompt. Every button in m_btnevent goes to OnClickEvent, which restores the
 * UI background music and then hands the choice to the fight UI.
 */
using UnityEngine;

/// <summary>
/// 断线重连UI
/// </summary>
public class TPReconnectionUI : MonoBehaviour 
{
    public GameObject[] m_btnevent;

	// Use this for initialization
	void Start () 
    {
        OnInit();
	}
	
    private void OnInit()
    {
        for (int i = 0; i < m_btnevent.Length; i++)
        {
            UIEventListener.Get(m_btnevent[i]).onClick += OnClickEvent;
        }
    }

    private void OnClickEvent(GameObject go)
    {
        TPCommonManager.s_bgMusicPath = "UIBg";

        if (TPCommonManager.s_audioManager != null)
        {
            TPCommonManager.s_audioManager.PlayBackgroudMusic();
        }

        // The "ret" button only calls InputName(2). Any other button destroys this UI and calls
        // InputName(0) on TPCommonManager.s_TPFightingUI.
        if (go.name == "ret")
        {
            //名字方法
            TPFightingUI.fightUI.InputName(2);
        }
        else
        { 
            TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.RECONNECTION);
            //不新创建一局游戏
            TPCommonManager.s_TPFightingUI.InputName(0);
        }
    }
}

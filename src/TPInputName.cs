/*
 * Collects the player name. The OK button accepts a trimmed name of at most 6 width units, stores
 * it in TPCommonManager.s_playerName and calls TPFightingUI.fightUI.InputName(1) before closing.
 * The return button closes the panel instead, and OnDestroy then calls InputName(2), so that call
 * happens only on the return path.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

/// <summary>
/// //输入姓名按钮
/// </summary>
public class TPInputName : MonoBehaviour
{
    public UILabel m_name;
    public GameObject m_btnOK;
    public GameObject m_rsg;
    public GameObject m_btnRet;

    private string m_txtname;
    private bool m_isRet= false;
	private void Start () 
    {
        UIEventListener.Get(m_btnOK).onClick += OnClick;
        UIEventListener.Get(m_btnRet).onClick += Ret;
        HideMsg();
	}

    private void Ret(GameObject go)
    {
        m_isRet = true;
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.INPUTNAME);
    }
    private void OnDestroy()
    {
        if (m_isRet)
        {
            TPFightingUI.fightUI.InputName(2);
        }
    }

    /// <summary>
    /// 确定
    /// </summary>
    /// <param name="go"></param>
    private void OnClick(GameObject go)
    {
        m_txtname = m_name.text.Trim();
        // An empty or over-long name shows m_rsg and hides it one second later. The Invoke string
        // must match the HideMsg method name.
        if (string.IsNullOrEmpty(m_txtname) || GetBytesOfString(m_txtname) > 6)
        {
            OnShowMsg(true);
            Invoke("HideMsg",1f);
            return;
        }
        TPCommonManager.s_playerName = m_txtname;
        TPFightingUI.fightUI.InputName(1);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.INPUTNAME);
    }

    private void OnShowMsg(bool flag)
    {
        m_rsg.SetActive(flag);
    }

    private void HideMsg()
    {
        
        OnShowMsg(false);
    }

    /// <summary>
    /// the size of the string
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private int GetBytesOfString(string str)
    {
        // Encoding.Unicode is UTF-16 little-endian, two bytes per char. The low byte at an even
        // index always counts 1, and the high byte counts only if nonzero. For example, "ab" gives
        // hex 61 00 62 00, width 2, while 中 (U+4E2D) gives 2D 4E, also width 2, so six Latin
        // letters or three such characters fit.
        byte[] array = Encoding.Unicode.GetBytes(str);
        int number = 0;
        for (int i = 0; i < array.GetLength(0); i++)
        {
            if (i % 2 == 0)
                number++;
            else
            {
                if (array[i] > 0)
                    number++;
            }
        }
        return number;
    }


}

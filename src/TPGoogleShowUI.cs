/*
 * Runs a settings sub-page with links and two confirm dialogs. The disclaimer button and each
 * button in m_btn open web pages, the email button opens an email dialog, and the vote button
 * opens a rating dialog whose OK opens the app's store page. Both dialogs share one handler, which
 * hides them and acts only for the OK button pressed. The back button returns to the settings UI.
 */
using UnityEngine;

public class TPGoogleShowUI : MonoBehaviour
{
    public GameObject[] m_btn;
    public GameObject m_disclaimerBtn;
    public GameObject m_backBtn;
    public GameObject m_emeilBtn;
    public GameObject m_voteBtn;
    public GameObject m_show;
    public GameObject m_okBtn;
    public GameObject m_cancelBtn;
    public GameObject m_emailShow;
    public GameObject m_emailOkBtn;
    public GameObject m_emailCancelBtn;
    public UILabel m_label;

    private void Start()
    {
        //设置监听
        UIEventListener.Get(m_disclaimerBtn).onClick = OnInternelClick;
        UIEventListener.Get(m_backBtn).onClick = OnBackBtn;
        for (int i = 0; i < m_btn.Length; i++)
        {
            UIEventListener.Get(m_btn[i]).onClick = OnBtnClick;
        }
        UIEventListener.Get(m_emeilBtn).onClick = OnInternelClick;
        UIEventListener.Get(m_voteBtn).onClick = OnInternelClick;
        UIEventListener.Get(m_okBtn).onClick = OnOkClick;
        UIEventListener.Get(m_cancelBtn).onClick = OnOkClick;
        UIEventListener.Get(m_emailOkBtn).onClick = OnOkClick;
        UIEventListener.Get(m_emailCancelBtn).onClick = OnOkClick;
    }

    private void OnBackBtn(GameObject go)
    {
        TPCommonManager.s_audioManager.PlayingPageAudio();
        //返回设置界面
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.GOOGLESHOW);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.SETUI);
    }

    private void OnInternelClick(GameObject go)
    {
        // Buttons are matched by GameObject name, so the three buttons need distinct names for
        // each branch to be reachable.
        if (go.name.Equals(m_disclaimerBtn.name))
        {
            TPCommonManager.s_ZenviRioManager.OpenInternetWeb("http://www.gamestudio.example/app-disclaimer/");
        }
        else if (go.name.Equals(m_emeilBtn.name))
        {
            m_emailShow.SetActive(true);
        }
        else if (go.name.Equals(m_voteBtn.name))
        {
            m_show.SetActive(true);
        }
    }

    private void OnOkClick(GameObject go)
    {
        // Any of the four dialog buttons closes both dialogs; the cancel buttons do nothing else.
        m_show.SetActive(false);
        m_emailShow.SetActive(false);
        if (go.name.Equals(m_okBtn.name))
        {
            TPCommonManager.s_ZenviRioManager.OpenInternetWeb("https://play.google.com/store/apps/details?id=eu.dorvelia.rainbowfighter");
        }
        else if (go.name.Equals(m_emailOkBtn.name))
        {
            // An empty field is replaced by a prompt text, and that text is then passed on as the
            // email content.
            if (string.IsNullOrEmpty(m_label.text))
            {
                m_label.text = "Plase Input text!";
            }
            TPCommonManager.s_ZenviRioManager.MySetEmail(m_label.text);
        }
    }
    private void OnBtnClick(GameObject go)
    {
        TPCommonManager.s_ZenviRioManager.OpenInternetWeb("http://www.gamestudio.example");
    }
}

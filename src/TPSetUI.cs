/*
 * Settings screen: on start it saves default music and sound states, reflects them on the toggle
 * buttons, slides its panels in, and routes every button in m_btnArr to BtnClick by object name.
 * Leaving by the back or logout button slides the panels out with 0.5 s tweens. A coroutine then
 * waits 0.5 s before swapping this UI for the main menu or the login UI. The service button closes
 * this UI and opens another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TPSetUI : MonoBehaviour
{
    public GameObject[] m_btnArr;
    public GameObject[] m_tweenObjs;
    public UIDraggablePanel m_panel;
    private bool m_flag = false;


    public GameObject m_serviceBtn;

	void Start () {
        // Each toggle is stored as -1 or 1, starting at -1; -1 shows the button's Background child
        // and 1 hides it, the same mapping BtnClick uses.
        if (!PlayerPrefs.HasKey("musicCotrol"))
        {
            PlayerPrefs.SetInt("musicCotrol", -1);
        }

        if (!PlayerPrefs.HasKey("voiceCotrol"))
        {
            PlayerPrefs.SetInt("voiceCotrol", -1);
        }

        ShowSetInfo(0);
       if(m_btnArr.Length > 0)
       {
           for(int i = 0;i < m_btnArr.Length;i++)
           {
               GameObject temp = m_btnArr[i];
               if((temp.name.Equals("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == -1)
                   || (temp.name.Equals("musicCotrol") && PlayerPrefs.GetInt("musicCotrol") == -1))
               {
                   // A value other than -1 or 1 leaves the Background as the prefab has it.
                   temp.transform.FindChild("Background").gameObject.SetActive(true);
               }
               else if((temp.name.Equals("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
                   || (temp.name.Equals("musicCotrol") && PlayerPrefs.GetInt("musicCotrol") == 1))
               {
                   temp.transform.FindChild("Background").gameObject.SetActive(false);  
               }

               UIEventListener.Get(temp).onClick += BtnClick;
           }
       }
       UIEventListener.Get(m_serviceBtn).onClick += OnServiceClick;
	}

    void OnServiceClick(GameObject go)
    {
        TPCommonManager.s_audioManager.PlayingPageAudio();
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.SETUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.GOOGLESHOW);
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    /// <param name="m_obj"></param>
    private void BtnClick(GameObject m_obj)
    {
        switch(m_obj.name)
        {
            case "backBtn":
                // Removing the collider stops a second click during the 0.5 s slide-out, which
                // would start another return coroutine.
                Destroy(m_obj.GetComponent<BoxCollider>());
                ShowSetInfo(1);
                StartCoroutine(showPlane(0.5f));
                break;
            case "musicCotrol":
                // Each click flips the saved value between 1 and -1 and shows or hides the
                // Background to match. Music playback is re-applied after the change, while the
                // sound toggle only saves.
                if (PlayerPrefs.GetInt("musicCotrol") == 1)
                {
                    m_obj.transform.FindChild("Background").gameObject.SetActive(true);
                    PlayerPrefs.SetInt("musicCotrol", -1);
                }
                else if (PlayerPrefs.GetInt("musicCotrol") == -1)
                {
                    m_obj.transform.FindChild("Background").gameObject.SetActive(false);
                    PlayerPrefs.SetInt("musicCotrol", 1);
                }
                TPCommonManager.s_audioManager.PlayBackgroudMusic();
                break;
            case "voiceCotrol":
                if (PlayerPrefs.GetInt("voiceCotrol") == 1)
                {
                    m_obj.transform.FindChild("Background").gameObject.SetActive(true);
                    PlayerPrefs.SetInt("voiceCotrol", -1);
                }
                else if (PlayerPrefs.GetInt("voiceCotrol") == -1)
                {
                    m_obj.transform.FindChild("Background").gameObject.SetActive(false);
                    PlayerPrefs.SetInt("voiceCotrol", 1);
                }
                break;
            case "aboutBtn":
                if (m_panel != null)
                {
                    // m_flag records which page is shown: each click moves the panel 560 units the
                    // other way and swaps the button sprite to match.
                    if (m_flag == false)
                    {
                        m_flag = true;
                        m_panel.MoveRelative(new Vector3( - 560f,0,0));
                        m_obj.GetComponentInChildren<UISprite>().spriteName = "btn038";
                    }
                    else
                    {
                        m_flag = false;
                        m_panel.MoveRelative(new Vector3(560f, 0, 0));
                        m_obj.GetComponentInChildren<UISprite>().spriteName = "btn027";
                    }

                }
                TPCommonManager.s_audioManager.PlayingInputBtnAudio();
                break;
            case "logoutBtn":
                // Logout marks the session as logged out in memory and in PlayerPrefs, slides the
                // panels out and opens the login UI after 0.5 s. The item table is replaced with
                // an empty dictionary, and the player UI is created with s_isShowPlayer cleared.
                TPCommonManager.s_isLoginOut = true;
                PlayerPrefs.SetInt("LoginOut", 1);
                ShowSetInfo(1);
                StartCoroutine(GoToLoginScene(0.5f));
                TPDataManager.Instance().m_itemDefine = new Dictionary<int, TPPlaneItem>();
                TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PLAYER);
                TPCommonManager.s_isShowPlayer = false;
                break;
        }
    }

    void ShowSetInfo(int type)
    {
        if (m_tweenObjs.Length <= 0)
            return;
        for (int i = 0; i < m_tweenObjs.Length; i++)
        {
            // Any tween already on the object is destroyed before a new one is added, so only the
            // new one drives it.
            if (null != m_tweenObjs[i].GetComponent<TweenPosition>())
            {
                Destroy(m_tweenObjs[i].GetComponent<TweenPosition>());
            }
            DoPosition(m_tweenObjs[i], type);
        }
    }

    void DoPosition(GameObject tpObj, int type)
    {
        TweenPosition tp = tpObj.AddComponent<TweenPosition>();
        // The case key is the object name plus the type, e.g. "main" and 1 give "main1", which
        // slides from the origin up to 760. Type 0 cases slide in and type 1 cases slide out;
        // other names get a tween with no values set here.
        switch (tpObj.name + type)
        {
            case "BackBtn0":
                tp.from = new Vector3(-360, -446, 0);
                tp.to = new Vector3(-277, -446, 0);
                tp.duration = 0.5f;
                tp.eventReceiver = tpObj;
                break;
            case "BackBtn1":
                tp.from = new Vector3(-277, -446, 0);
                tp.to = new Vector3(-360, -446, 0);
                tp.duration = 0.5f;
                tp.eventReceiver = tpObj;
                break;
            case "main0":
                tp.from = new Vector3(0, 760, 0);
                tp.to = Vector3.zero;
                tp.duration = 0.5f;
                break;
            case "main1":
                tp.from = Vector3.zero;
                tp.to = new Vector3(0, 760, 0);
                tp.duration = 0.5f;
                break;

        }
    }

    IEnumerator showPlane(float time)
    {
        // The wait matches the 0.5 s slide-out before this UI is replaced by the main menu.
        yield return new WaitForSeconds(time);
        TPCommonManager.s_audioManager.PlayingPageAudio();
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.SETUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
    }

    /// <summary>
    /// 改变精灵状态
    /// </summary>
    /// <param name="obj"></param>
    private void ChangeSprite(GameObject obj)
    {
        // Plays the button sound for the help, about and logout buttons only; other names do
        // nothing.
        switch(obj.name)
        {
            case "helpBtn":
                TPCommonManager.s_audioManager.PlayingInputBtnAudio();
                break;
            case "aboutBtn":
                TPCommonManager.s_audioManager.PlayingInputBtnAudio();
                break;
            case "logoutBtn":
                TPCommonManager.s_audioManager.PlayingInputBtnAudio();
                break;
        }
    }

    IEnumerator GoToLoginScene(float time)
    {
        // After the same 0.5 s wait as showPlane, the settings UI gives way to the login UI.
        yield return new WaitForSeconds(time);
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.SETUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOGINUI);
    }

    void OnDestory()
    {
        StopCoroutine("GoToLoginScene");
    }
}

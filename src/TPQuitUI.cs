/*
 * Quit confirmation dialog: both buttons share one click handler, where "ok" quits the application
 * and any other button closes this dialog.
 */
using UnityEngine;

public class TPQuitUI : MonoBehaviour
{
    private GameObject m_ok;
    private GameObject m_cancel;
    // Use this for initialization
    void Start()
    {
        // The children must be named ok and cancel, because OnClick tells them apart by name.
        m_ok = transform.Find("ok").gameObject;
        m_cancel = transform.Find("cancel").gameObject;
        UIEventListener.Get(m_ok).onClick += OnClick;
        UIEventListener.Get(m_cancel).onClick += OnClick;
    }

    void OnClick(GameObject go)
    {
        if (go.name == "ok")
        {
            Application.Quit();
        }
        else
            TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.QUITUI);
    }

    void OnDestroy()
    {
        UIEventListener.Get(m_ok).onClick -= OnClick;
        UIEventListener.Get(m_cancel).onClick -= OnClick;
    }
}

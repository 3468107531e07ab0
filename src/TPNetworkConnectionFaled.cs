/*
 * Handles the network failure dialog: the back and reconnect buttons both quit the application,
 * and cancel destroys the dialog.
 */
using UnityEngine;

/// <summary>
/// 网络连接失败
/// </summary>
public class TPNetworkConnectionFaled : MonoBehaviour
{
    public GameObject m_backBtn;
    public GameObject m_beginConnectionBtn;
    public GameObject m_cancelBtn;

    private void Start()
    {
        UIEventListener.Get(m_backBtn).onClick += OnBackClick;
        // The reconnect button shares the quit handler, so it also exits the application.
        UIEventListener.Get(m_beginConnectionBtn).onClick += OnBackClick;
        UIEventListener.Get(m_cancelBtn).onClick += OnCancelClick;
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    private void OnCancelClick(GameObject go)
    {
        // Ignores taps made while two or more fingers touch the screen; the quit handler uses the
        // same guard.
        if (Input.touchCount >= 2)
        {
            return;
        }
        Destroy(this.gameObject);
    }

	/// <summary>
	/// 退出游戏按钮
	/// </summary>
	private void OnBackClick(GameObject go)
    {
        if (Input.touchCount >= 2)
        {
            return;
        }

        Application.Quit();
    }

}

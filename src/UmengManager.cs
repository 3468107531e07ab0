using UnityEngine;
using Umeng;


public class UmengManager : MonoBehaviour
{

    /// <summary>
    /// Whether the application is paused, as Unity's last pause callback said; Awake reports a
    /// resume.
    /// </summary>
    private bool isPause=false;
  // Use this for initialization

    void Awake()
    {
        // Keeps the reporter alive across scene loads.
        DontDestroyOnLoad(this.transform.gameObject);
        Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        isPause = pauseStatus;
        if (isPause)
        {
            Analytics.onPause();
        }
        else
        {
            Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
        }

    }

    void OnApplicationQuit()
    {
        Analytics.onKillProcess();
    }

}

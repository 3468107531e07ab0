using UnityEngine;
using Umeng;


public class UmengManager : MonoBehaviour
{

    /// <summary>
    /// Starts true so the first pause callback after the Awake resume reports a pause; later calls
    /// then alternate pause and resume.
    /// </summary>
    private bool isPause=true;
  // Use this for initialization

    void Awake()
    {
        // Keeps the reporter alive across scene loads.
        DontDestroyOnLoad(this.transform.gameObject);
        Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
    }

    void OnApplicationPause()
    {
        if (isPause)
        {
            Analytics.onPause();
        }
        else
        {
            Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
        }
        isPause = !isPause;

    }

    void OnApplicationQuit()
    {
        Analytics.onKillProcess();
    }

}

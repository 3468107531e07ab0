/*
 * Opens the wingman screen when clicked: it plays the page sound, destroys the current UI and
 * creates the WINGMAN UI.
 */
using UnityEngine;
/// <summary>
/// TP pet manager.
/// </summary>
public class TPPetManager : MonoBehaviour {
    private void OnClick()
    {
        if (null != TPCommonManager.s_audioManager)
        {
            TPCommonManager.s_audioManager.PlayingPageAudio();
        }
        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.WINGMAN);
    }
}

/*
 * When BuyBtn is clicked, replaces the current menu with the gold-purchase screen and destroys
 * this dialog.
 */
using UnityEngine;

public class TPNoGoldShow : MonoBehaviour
{
    void Start()
    {
        UIEventListener.Get(transform.Find("BuyBtn").gameObject).onClick += OnBuyClick;
    }

    void OnBuyClick(GameObject go)
    {
        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BUYGOLDUI);
        Destroy(gameObject);
    }
}

/*
 * Blinks its GameObject: it is first shown after 0.1 s and then every m_changeSpeed seconds, and
 * each time hidden again after m_animationTime seconds.
 */
using UnityEngine;

public class TPWeaponEffectShow : MonoBehaviour
{

    public float m_changeSpeed = 5;
    public float m_animationTime = 1;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("ShowGameObject", 0.1f, m_changeSpeed);
    }

    private void ShowGameObject()
    {
        gameObject.SetActive(true);
        Invoke("HideGameObject", m_animationTime);
    }

    private void HideGameObject()
    {

        CancelInvoke("HideGameObject");
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        CancelInvoke("ShowGameObject");
    }
}

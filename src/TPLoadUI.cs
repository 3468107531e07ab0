/*
 * Loading screen: Start decides from the shared TPCommonManager state whether to begin loading the
 * level scene, then starts two repeating animations over the loading-bar sprites and the pad
 * icons. loadScene stores the async load operation and Update polls it. Once the load finishes,
 * the screen hides itself and swaps the UI for the fight UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TPLoadUI : MonoBehaviour
{
    public Transform m_center;
    public Transform m_catpad;
    private int m_countForScroll = 0;
    private int m_countForCat = 0;
    public float m_speedForScoll = 0.1f;
    public float m_speedForCat = 0.2f;
    private UISprite[] m_scrolls;
    private GameObject[] m_catpads;
    private Color m_basecolor;
    AsyncOperation asyncOperation;

	// Use this for initialization
    void Start()
    {
        // New players always load level 13. Otherwise a boss style of 0 loads at once, a boss
        // style of 1 loads only when the play type is not 1, and any play type other than 1 closes
        // the top UI.
        if (TPCommonManager.s_isNewPlayer)
        {
            TPCommonManager.s_level = 13;
            StartCoroutine(loadScene());
        }

        else
        {
            if (TPCommonManager.s_isBossStyle == 0)
            {
                StartCoroutine(loadScene());
            }
            if (TPCommonManager.s_playType != 1)
            {
                TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.TOPUI);
                if (TPCommonManager.s_isBossStyle == 1)
                {
                    StartCoroutine(loadScene());
                }
            }
        }
        m_scrolls = m_center.GetComponentsInChildren<UISprite>();
        m_catpads = new GameObject[m_catpad.childCount];
        // Pads are looked up by the names "1" up to childCount, so every child must be named by
        // its 1-based position.
        for (int i = 0; i < m_catpad.childCount; i++)
        {
            m_catpads[i] = m_catpad.FindChild((i + 1).ToString()).gameObject;
        }
        // The first sprite's colour is the base that OnScroll scales every sprite from, so
        // m_center needs at least one sprite.
        m_basecolor = m_scrolls[0].color;
        InvokeRepeating("OnScroll", 0.1f, m_speedForScoll);
        InvokeRepeating("OnCatPadMove", 0.1f, m_speedForCat);
	}
    /// <summary>
    /// 加载条背景变换
    /// </summary>
    private void OnScroll()
    {
        // With eight sprites, the one at the counter index is at full brightness and each earlier
        // one, wrapping around, is 10% darker. At count 2, indices 0, 1, 2, 3 and 7 get 0.8, 0.9,
        // 1.0, 0.3 and 0.7 of the base colour, alpha included.
        m_countForScroll %= 8;
        UISprite temp;
        float value = 0f;
        for (int i = 0; i < m_scrolls.Length; i++)
        {
            temp = m_scrolls[i];
            if (i <= m_countForScroll)
            {
                value = (i - m_countForScroll) / 10f;
            }
            else
            {
                value = (i - m_countForScroll - 8) / 10f;
            }
            temp.color = m_basecolor * (1f + value);
        }
        m_countForScroll++;
    }

    private void OnCatPadMove()
    {
        // At count 7 every pad is hidden and the count starts again from 1.
        GameObject temp;
        bool isdeactive = false;
        for (int i = 0; i < m_catpads.Length; i++)
        {
            temp = m_catpads[i];
            // Across calls the number of leading pads shown goes 0, 1, 2 up to 6, then back to
            // none.
            if ((m_countForCat > 0 && m_countForCat % 7 == 0))
            {
                temp.SetActive(false);
            }
            else
            {
                if (i >= m_countForCat)
                {
                    temp.SetActive(false);
                }
                else
                    temp.SetActive(true);
            }
        }
        m_countForCat %= 7;
        m_countForCat++;
    }

    // Update is called once per frame
	void Update () {
        if (asyncOperation != null && asyncOperation.isDone == false)
        {
        }
        else if (asyncOperation != null && asyncOperation.isDone == true)
        {
            // Deactivating this object stops Update, so this switch to the fight UI runs once.
            gameObject.SetActive(false);

            //移除加载界面
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.FIGHTUI);    
        }
	}

    IEnumerator loadScene()
    {
        if (TPCommonManager.s_level != 0)
        {
            // Level 0 sends no level-start events; the second call reports the level plus 100.
            DCLevels.begin(TPCommonManager.s_level, "关卡" + TPCommonManager.s_level);
            Umeng.GA.StartLevel("" + (100 + TPCommonManager.s_level));
        }
        print("第" + TPCommonManager.s_level);
        yield return new WaitForSeconds(0.5f);
        // The assignment keeps the operation for Update to poll, and yielding it suspends the
        // coroutine until the scene has loaded.
        yield return asyncOperation = Application.LoadLevelAsync(TPCommonManager.s_level);//开始异步加载场景
        print("load Complete!");
    }
}

/*
 * Startup on the login screen: Awake reads and seeds saved player values from PlayerPrefs into
 * TPCommonManager and initialises the data manager's tables. After two seconds, OnJump replaces
 * the UI with the loading screen for new players or the main menu otherwise. InitBossStyleCount
 * refills the daily boss attempts when the saved login day has changed.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TPLogin : MonoBehaviour
{
    void Awake()
    {
        MyInitData();
        Invoke("OnJump", 2f);     
    }

/// <summary>
/// 判断是否为新玩家
/// </summary>
    private void MyInitData()
    {
        //登录的时候判断是否新玩家
        TPCommonManager.s_isNewPlayer = (PlayerPrefs.GetInt("NewPlayer", 0) == 0);
        if (!PlayerPrefs.HasKey("LoginOut"))
        {
            PlayerPrefs.SetInt("LoginOut", 0);
        }

        // On the first run only the saved values are written. The static gold and diamond counts
        // are read from PlayerPrefs only on later runs, where a missing diamond key reads as 3000.
        if (!PlayerPrefs.HasKey("FirstLogin"))
        {
            PlayerPrefs.SetInt("FirstLogin", 1);
            PlayerPrefs.SetInt("PlayerGold", 3000);
            PlayerPrefs.SetInt("PlayerDiamond", 0);
        }
        else
        {
            TPCommonManager.s_goldCount = PlayerPrefs.GetInt("PlayerGold", 3000);
            TPCommonManager.s_diamondCount = PlayerPrefs.GetInt("PlayerDiamond", 3000);
        }

        //帧率
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Application.targetFrameRate = 60;
        }

        TPDataManager.Instance().MyItemData();
        //boss挑战数据
        TPDataManager.Instance().m_bossAward = new System.Collections.Generic.Dictionary<string, TPBossAward>();
        TPDataManager.Instance().MyBossAward();

        // The selected pet is cleared on every launch, so TPPlayerShow shows no pet until FightPet
        // is saved again.
        PlayerPrefs.DeleteKey("FightPet");
        #region 机械手
        TPDataManager.Instance().OnInitWingmanData();
        TPDataManager.Instance().OnInitDebrisData();
        #endregion
        InitBossStyleCount();
        PlayerPrefs.DeleteKey("PlayerPro");
    }

    void OnJump()
    {
        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
        // New players go to the loading screen, which sends them straight to level 13.
        if (TPCommonManager.s_isNewPlayer)
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI); // create loadUI
        else
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);//create mainUI
    }

    /// <summary>
    /// 每天5次挑战boss次数
    /// </summary>
    private void InitBossStyleCount()
    {
        if (PlayerPrefs.HasKey("LastTimeLogin"))
        {
            string timer = PlayerPrefs.GetString("LastTimeLogin");
             // The saved value is a yyyyMMdd string, and it is overwritten with today's date right
             // after being parsed.
             int year0 = int.Parse(timer.Substring(0, 4));
            int month0 = int.Parse(timer.Substring(4, 2));
            int day0 = int.Parse(timer.Substring(6, 2));
            PlayerPrefs.SetString("LastTimeLogin", System.DateTime.Now.ToString("yyyyMMdd"));
            TimeSpan ts = System.DateTime.Now - new System.DateTime(year0, month0, day0);
            // Elapsed time is measured from midnight of the saved day, so Days reaches 1 once the
            // calendar day has changed. A save made yesterday read at 00:30 gives 24.5 hours, Days
            // 1, and a reset to five attempts.
            if (ts.Days >= 1)
            {
                PlayerPrefs.SetInt("BossCount", 5);
                TPCommonManager.s_bossStyleCount = 5;
                TPCommonManager.s_isCanBuyEveryDayGift = true;
            }
            else
            {
                TPCommonManager.s_bossStyleCount = PlayerPrefs.GetInt("BossCount");
                // A negative saved count is clamped to zero.
                if (TPCommonManager.s_bossStyleCount <= 0)
                {
                    TPCommonManager.s_bossStyleCount = 0;
                    PlayerPrefs.SetInt("BossCount", 0);
                }
            }
        }
        else
        {
            // First run: five attempts, saved as BossCount.
            PlayerPrefs.SetInt("BossCount", 5);
            TPCommonManager.s_bossStyleCount = 5;
            PlayerPrefs.SetString("LastTimeLogin", System.DateTime.Now.ToString("yyyyMMdd"));
        }
        //是否可用购买至尊大礼包
        if (PlayerPrefs.HasKey("IsBuyGiftBag"))
        {
            // The gift flag is set true when the key is missing or nonzero. A stored zero leaves
            // it as it was, which the day reset above may already have made true.
            if (PlayerPrefs.GetInt("IsBuyGiftBag") != 0)
                TPCommonManager.s_isCanBuyEveryDayGift =true;
        }
        else
        {
            TPCommonManager.s_isCanBuyEveryDayGift = true;
        }

        if (PlayerPrefs.HasKey("PlayerBoom"))
        {
            TPCommonManager.s_itemBomb.itemNumber = PlayerPrefs.GetInt("PlayerBoom");
        }
    }
}

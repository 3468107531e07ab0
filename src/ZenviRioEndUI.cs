/*
 * Game-over panel. Start pauses the game with Time.timeScale 0, marks TPCommonManager.s_isGameEnd,
 * shows the high-score icon and the four totals, then wires the buttons. Each button handler first
 * restores the saved time scale, sets the music path to UIBg and resets player data before moving
 * to another UI. Returning in boss style loads scene 0 asynchronously in ChangeScene, and Update
 * polls that operation to rebuild the UI once loading is done. OnDestroy clears s_isGameEnd, which
 * TPEveryLoginMenu reads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 游戏结束面板
/// </summary>
public class ZenviRioEndUI : MonoBehaviour 
{
    public  GameObject m_btnAgain;                          //再来一次按钮
    public  GameObject m_btnReturn;                         //返回按钮

    public GameObject m_highScore;                          //最高分的图标

    public GameObject m_num1;                               //当前得分
    public GameObject m_num2;                               //基本得分
    public GameObject m_num3;                               //额外加分
    public GameObject m_num4;                               //获得总金币

    public  GameObject m_btnGet;                            //领取按钮
    public  GameObject m_btnUp;                            //超级升级按钮

    private GameObject m_de1;                               //动画1
    private GameObject m_bg1;                               //马赛克


    /// <summary>
    /// Null until ChangeScene runs; Update acts only once it is set and finished.
    /// </summary>
    private AsyncOperation asyncOperation;                 //场景跳转
    
    private void Start()
    {
        TPCommonManager.s_curEnergyCount = 0f;
        OnInit();
        OnGetListener();
        OnParse(true);
    }

    private void OnParse(bool flag)
    {
        if ( flag )
        {
            Time.timeScale = 0;
        }
        else
        {
            // Restores the time scale kept in TPCommonManager.s_timeScale rather than 1.
            Time.timeScale =TPCommonManager.s_timeScale;
        }
    }

    private void OnInit()
    {
        // Stays true while this panel exists, so a menu opened from it (see OnGet) sees the
        // finished game.
        TPCommonManager.s_isGameEnd = true;
        //是否最高分
        if (TPCommonManager.s_playType != 1)
        {
            int maxScores = 0;

            if (PlayerPrefs.HasKey("UserMaxScore"))
            {
                maxScores = PlayerPrefs.GetInt("UserMaxScore");
            }
            if ((int)TPCommonManager.s_scores >= maxScores)
            {
                m_highScore.SetActive( true );
            }
            else
            {
                m_highScore.SetActive(false);
            }
        }

        //计算数值
        TPImageReplaceWord.ShowScore(TPCommonManager.s_scores.ToString(), m_num1, 11, 2, 1f, false);
        TPImageReplaceWord.ShowScore(TPCommonManager.s_scoresBase.ToString(), m_num2, 8, 2, 1f, false);
        TPImageReplaceWord.ShowScore(TPCommonManager.s_scoresAddition.ToString(), m_num3, 8, 2, 1f, false);
        TPImageReplaceWord.ShowScore(TPCommonManager.s_nowgold.ToString(), m_num4, 8, 2, 1f, false);

    }
    private void OnGetListener()
    {
        UIEventListener.Get(m_btnAgain).onClick += OnPlayAgain;//重玩
        UIEventListener.Get(m_btnReturn).onClick += OnReturn;//返回
        UIEventListener.Get(m_btnGet).onClick += OnGet;//领取
        UIEventListener.Get(m_btnUp).onClick += OnUp;//超级升级
    }

    private void OnUp(GameObject go)
    {
        OnParse(false);
        TPCommonManager.s_bgMusicPath = "UIBg";
        TPCommonManager.OnResetOfPlayerData();
        TPBulletManager.Instance.MyUnLoad();
        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.UPMENU);
    }

    private void OnGet(GameObject go)
    {
        OnParse(false);
        TPCommonManager.s_bgMusicPath = "UIBg";
        TPCommonManager.OnResetOfPlayerData();
        TPBulletManager.Instance.MyUnLoad();
        // Unlike the other buttons, this one does not tear the panel down, so s_isGameEnd stays
        // true while the opened menu is shown.
        TPCommonManager.s_ZenviRioManager.CreateNoGoldMenu("EveryDayUI");
    }

    private void OnPlayAgain(GameObject go)
    {
        OnParse(false);
        TPCommonManager.s_bgMusicPath = "UIBg";
        TPCommonManager.OnResetOfPlayerData();
        TPBulletManager.Instance.MyUnLoad();
        TPCommonManager.s_ZenviRioManager.OnDestroyUI();
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
    }

    private void OnReturn(GameObject go)
    {
       
        OnParse(false);
        TPCommonManager.OnResetOfPlayerData();
        TPCommonManager.s_bgMusicPath = "UIBg";

        // Play type 1 and non-boss games return straight to the main and player UIs; boss style 1
        // first reloads scene 0.
        if ( TPCommonManager.s_playType == 1 )
        {
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PLAYER);
        }
        else
        {
            if (TPCommonManager.s_isBossStyle == 1 )
            {
                StartCoroutine(ChangeScene());
            }
            else
            {
                TPCommonManager.s_ZenviRioManager.OnDestroyUI();
                TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
                TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PLAYER);
           }
            
        }
    }

    void Update()
    {
        // Polled here because ChangeScene only starts the load. Once it is done, the main
        // background is re-shown if it exists and the boss UI replaces the end and fight UIs.
        if ( asyncOperation != null && asyncOperation.isDone )
        {
            TPCommonManager.s_ZenviRioManager.OnDestroyUI();

            if ( TPCommonManager.s_MainBg )
                TPCommonManager.s_MainBg.SetActive( true );

            TPCommonManager.s_ZenviRioManager.OnDestroyUI( E_UIType.GAMEENDUI );
            TPCommonManager.s_ZenviRioManager.OnDestroyUI( E_UIType.FIGHTUI );

            TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.BOSSUI);  
        }
    }

    IEnumerator ChangeScene()
    {
        // The assignment inside yield return sets the field that Update polls; the coroutine does
        // nothing after the load.
        yield return asyncOperation =Application.LoadLevelAsync( 0 );
    }

    private void OnDestroy()
    {
        TPCommonManager.s_isGameEnd = false;
        UIEventListener.Get(m_btnAgain).onClick -= OnPlayAgain;
        UIEventListener.Get(m_btnReturn).onClick -= OnReturn;
        CancelInvoke();
    }
}

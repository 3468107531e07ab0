/*
 * Keeps one persistent UI root alive across level loads and builds each UI screen on demand from a
 * prefab under Resources. OnCreateUI records the requested type in the static m_nowUIType and
 * dispatches to a per-type helper. Most helpers first reload level 0 and show the background, then
 * call OnGetUILoad, which caches one instance per E_UIType in m_dicForUI. OnDestroyUI and
 * OnRemoveType are the only ways entries leave that cache, so a type can be rebuilt only after its
 * entry is gone. The same object also wraps the Android payment callbacks, the stored life, gold
 * and bomb counts in PlayerPrefs, and analytics reporting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// UIManager类负责整个游戏所有的UI显示和加载，统一受引导类管理
/// </summary>
public class TPUIManager : MonoBehaviour
{
    /// <summary>
    /// Shared by every caller and read by Update to decide whether the back key is handled; it
    /// starts as LOGINUI so Start opens the login flow.
    /// </summary>
    public static E_UIType m_nowUIType = E_UIType.LOGINUI;
    /// <summary>
    /// Static marker for the first instance; a second copy finds it set in Start and destroys
    /// itself.
    /// </summary>
    static GameObject m_go=null;                        //该类的自身一个对象
    
    /// <summary>
    /// Holds at most one live object per UI type; 10 is only the initial capacity, not a limit.
    /// </summary>
    Dictionary<E_UIType, GameObject> m_dicForUI = new Dictionary<E_UIType, GameObject>(10);               //存储已经创建了的UI类，表示为key:指定UI类型，value:创建好的UI预制
   

    /// <summary>
    /// This object's own transform, kept across level loads by DontDestroyOnLoad, so UI parented
    /// here survives Application.LoadLevel.
    /// </summary>
    Transform m_root = null;                            //加载出来对象的父节点，始终不变的根节点
    GameObject m_bg=null;                               //加载处UI的时候关闭的背景
    /// <summary>
    /// Static so the static ShowTopUI can reach the gold bar without an instance; it is set by
    /// OnTopUI and never cleared here.
    /// </summary>
    public static GameObject m_topUI = null;
    /// <summary>
    /// Overwritten by MobileMMPayExpend with the last full code sent to the Java side.
    /// </summary>
    private string payCode = "0001";
    /// <summary>
    /// Last raw string received by resultMessgae or MobileBuySuccess.
    /// </summary>
    private string result = string.Empty;

    void Start()
    {
        // Unity's bool conversion is false for a destroyed object, so a copy that arrives with a
        // later scene sees the first instance and removes itself before touching any shared state.
        if (m_go)           //确定是否为第一次进入游戏
        {
            GameObject.Destroy(this.gameObject);
            return;
        }
        m_go = this.gameObject;
        // Saves the time scale in effect at startup into shared state before any UI can change it.
        TPCommonManager.s_timeScale = Time.timeScale;
        TPCommonManager.s_ZenviRioManager = this;

        m_root = this.transform;
        // The background must be found before OnCreateUI below, because most screen helpers read
        // m_bg; a missing "Anchor/Texture" child throws here.
        m_bg = m_root.FindChild("Anchor/Texture").gameObject;
        TPCommonManager.s_MainBg = m_bg;

        DontDestroyOnLoad(this.gameObject);

        // Builds the first screen from the static type, LOGINUI unless it was changed earlier.
        OnCreateUI(m_nowUIType);

        //umeng统计
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "YOUR_UMENG_CHANNEL_ID");
        // Turns on the analytics SDK's own logging after the session is started above.
        Umeng.Analytics.SetLogEnabled(true);

        #region 多盟统计
        //多盟统计
        DCAgent.onResume();
        #endregion
    }

    #region 多盟统计
    /// <summary>
    /// Pauses and resumes the DCAgent session as the app goes to and returns from the background,
    /// pairing with the onResume call in Start.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            DCAgent.onPause();
        }
        else
        {
            DCAgent.onResume();
        }
    }
    #endregion
    /// <summary>
    /// Signature of the handlers raised by Update just before the quit screen is created.
    /// </summary>
    public delegate void DelegateQuit();
    public static event DelegateQuit EventQuit;
    /// <summary>
    /// 创建玩家信息UI
    /// </summary>
    private void CreatePlayer()
    {
        // Goes through OnCreateUI rather than OnGetUILoad, so m_nowUIType becomes PLAYER as a side
        // effect.
        OnCreateUI(E_UIType.PLAYER);
    }

    /// <summary>
    /// 根据类型创建和获取UI预制
    /// </summary>
    /// <param name="type">UI类型</param>
    /// <returns>返回对应的UI实例</returns>
    GameObject OnGetUILoad(E_UIType type)
    {
        GameObject temp = null;
        // Returns the cached object if one exists, so repeated calls for a type never load or
        // instantiate twice.
        if (!m_dicForUI.TryGetValue(type, out temp)) //如果该类型已经存在这直接获取，如果不存在这创建一个该类型的UI预制
        {
            // An unmapped type yields an empty path from OnGetPath; Resources.Load then returns
            // null and OnCreateUIByGameObject throws on it.
            GameObject obj = Resources.Load(OnGetPath(type), typeof(GameObject)) as GameObject;
            temp = OnCreateUIByGameObject(obj, type);
            // The entry is added only after a successful instantiate, so an exception leaves the
            // cache unchanged.
            m_dicForUI.Add(type, temp);
        }
        return temp;
    }


    /// <summary>
    /// 实例化UI
    /// </summary>
    /// <param name="temp">合成的UI</param>
    /// <param name="type">类型</param>
    /// <returns>返回创建的UI对象</returns>
    GameObject OnCreateUIByGameObject(GameObject temp,E_UIType type)
    {
        // Scale and position are read from the prefab before instantiation so they can be
        // reapplied after reparenting, which keeps world values and would otherwise change the
        // local ones.
        Vector3 tempScale = temp.transform.localScale;
        Vector3 tempPos = temp.transform.localPosition;
        // Popup types get a fixed negative depth: quit at -60, game end and debris at -50,
        // reconnection at -40, revive at -20; every other type keeps the prefab's own z.
        if (type == E_UIType.GAMEENDUI)
        {
            tempPos.z = -50;
        }
        else if (type == E_UIType.REVIVEUI)
        {
            tempPos.z = -20;
        }
        else if (type == E_UIType.QUITUI)
        {
            tempPos.z = -60;
        }
        else if (type == E_UIType.BuyDebris)
        {
            tempPos.z = -50;
        }
        else if (type == E_UIType.RECONNECTION)
        {
            tempPos.z = -40;
        }

        GameObject GO = Instantiate(temp) as GameObject;

        // Seven types (player, quit, input name, revive, bomb, parse, daily login) stay unparented
        // at the scene root; they are not under the DontDestroyOnLoad root, so a level load
        // destroys them like any scene object.
        if (type != E_UIType.PLAYER && type != E_UIType.QUITUI && type != E_UIType.INPUTNAME && type != E_UIType.REVIVEUI && type != E_UIType.BUYBOOM && type != E_UIType.PARSEUI&&type!=E_UIType.EVERYDAYLOGIN)
        {
            GO.transform.parent = m_root;
        }
        else if (type == E_UIType.PLAYER )
        {
            
            // Only the player UI is explicitly activated after instantiation.
            GO.SetActive(true);
        }
        GO.transform.localScale = tempScale;
        GO.transform.localPosition = tempPos;
        // Instantiate appends "(Clone)"; splitting at the first '(' restores the prefab name, e.g.
        // "mainUI(Clone)" becomes "mainUI".
        GO.name = GO.name.Split('(')[0];
        return GO;
    }

    /// <summary>
    /// 根据类型获取预制的路径
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    string OnGetPath(E_UIType type)
    {
        // Stays empty for any type with no case below, such as NONE.
        string path = string.Empty;

        switch (type)
        {
            case E_UIType.LOGINUI:
                path = "Prefabs/UI/UIScenes/loginUI";
                break;
            case E_UIType.LOADUI:
                path = "Prefabs/UI/UIScenes/loadUI";
                break;
            case E_UIType.MAINUI:
                path = "Prefabs/UI/UIScenes/mainUI";
                break;
            case E_UIType.FIGHTUI:
                path = "Prefabs/UI/UIScenes/FightUI";
                break;
            case E_UIType.GAMEENDUI:
                path = "Prefabs/UI/UIScenes/GameEndUI";
                break;
            case E_UIType.REVIVEUI:
                // Resources paths are relative to a Resources folder and omit the file extension.
                path = "Prefabs/UI/UIScenes/NreviveUI";
                break;
            case E_UIType.PROPUI:
                path = "Prefabs/UI/UIScenes/buyPropUI";
                break;
            case E_UIType.SETUI:
                path = "Prefabs/UI/UIScenes/setUI";
                break;
            case E_UIType.PLAYER:
                path = "Prefabs/UI/UIScenes/Player";
                break;
            case E_UIType.BUYGOLDUI:
                path = "Prefabs/UI/UIScenes/buyGoldUI";
                break;
            case E_UIType.TOPUI:
                path = "Prefabs/UI/UIScenes/GoldShow";
                break;
            case E_UIType.AWARDUI:
                path = "Prefabs/UI/UIScenes/LadderAwardUI";
                break;
            case E_UIType.QUITUI:
                path = "Prefabs/UI/UIScenes/QuitUI";
                break;
            case E_UIType.BUYDIAMONDUI:
                path = "Prefabs/UI/UIScenes/buyDiamondUI";
                break;
            case E_UIType.WINGMAN:
                path = "Prefabs/UI/UIScenes/wingmen/PetUI";
                break;
            case E_UIType.BOSSUI:
                path = "Prefabs/UI/UIScenes/BossUI";
                break;
            case E_UIType.BOSSENDUI:
                path = "Prefabs/UI/UIScenes/BossEndUI";
                break;
            case E_UIType.BuyDebris:
                path = "Prefabs/UI/UIScenes/BuyDebrisShow";
                break;
            case E_UIType.RECONNECTION:
                path = "Prefabs/UI/UIScenes/ReconnectionUI";
                break;
            case E_UIType.UPMENU:
                path = "Prefabs/UI/UIScenes/UpMenu";
                break;
            case E_UIType.RANKMENU:
                path = "Prefabs/UI/UIScenes/RankMenu";
                break;
            case E_UIType.TYRANTMENU:
                path = "Prefabs/UI/UIScenes/TyrantMenu";
                break;
            case E_UIType.PROMPTSHOWUI:
                path = "Prefabs/UI/RewardsShowUI/PromptShowUI";
                break;
            case E_UIType.EVERYDAYLOGIN:
                path = "Prefabs/UI/UIScenes/EveryDayUI";
                break;
            case E_UIType.INPUTNAME:
                path = "Prefabs/UI/UIScenes/InputNameUI";
                break;
            case E_UIType.BUYBOOM:
                path = "Prefabs/UI/UIScenes/NboomUI";
                break;
            case E_UIType.PARSEUI:
                path = "Prefabs/UI/UIScenes/NParseUI";
                break;
            case E_UIType.GOOGLESHOW:
                path = "Prefabs/UI/UIScenes/GoogleShowUI";
                break;                                                                                                           
        }
        return path;
    }




    /// <summary>
    /// 创建UI场景对应的UI
    /// </summary>
    /// <param name="type"></param>
    public void OnCreateUI(E_UIType type)
    {
        // Set before the cache check, so asking for an already built screen still changes the
        // current type.
        m_nowUIType = type;     
        if (m_dicForUI.ContainsKey(type))
        {
            // An existing entry means the screen is already built; none of the side effects below
            // run, including level reloads and background changes.
            return;
        }
        switch (type)
        {
            case E_UIType.LOGINUI:
                OnGotoLoginUI();
                break;
            case E_UIType.GAMEENDUI:
                OnCreateGameEndUI();
                break;
            // After this case m_nowUIType is PLAYER, not MAINUI, because CreatePlayer calls back
            // into this method.
            case E_UIType.MAINUI:
                OnCreateMainUI();
                CreatePlayer();
           
                OnTopUI();
                break;
            case E_UIType.AWARDUI:
                OnCreateAwardUI();
                break;
            case E_UIType.LOADUI:
                OnGotoLoadUI();
                break;
            case E_UIType.PROPUI:
                OnGotoPropUI();
              
                OnTopUI();
                break;
            case E_UIType.FIGHTUI:
                OnGotoFightUI();
                break;
            case E_UIType.REVIVEUI:
                OnGotoReviveUI();
                break;
            case E_UIType.SETUI:
                OnGotoSetUI();
                break;
            case E_UIType.BUYGOLDUI:
                OnBuyGoldUI();
                // The gold bar is shared by several screens, but OnGetUILoad builds it only once
                // while its entry exists.
                OnTopUI();
                break;
            case E_UIType.QUITUI:
                OnCreateQuitUI();
                break;
            case E_UIType.PLAYER:
                OnCreatePlayerUI();
                break;
            case E_UIType.BUYDIAMONDUI:
                OnBuyDiamondUI();
                break;
            case E_UIType.WINGMAN:
                OnCreatePetUI();
                break;
            case E_UIType.BOSSUI:
                OnCreateBossUI();
                break;
            case E_UIType.BOSSENDUI:
                OnCreateBossEndUI();
                break;
            case E_UIType.BuyDebris:
                OnBuyDebrisUI();
                break;
            case E_UIType.RECONNECTION:
                OnReconnUI();
                break;
            case E_UIType.UPMENU:
                OnCreateUpUI();
                OnTopUI();
                break;
            case E_UIType.RANKMENU:
                OnCreateRankUI();
                break;
            case E_UIType.TYRANTMENU:
                OnCreateTyrantUI();
                break;
            case E_UIType.PROMPTSHOWUI:
                OnCreatePromptUI();
                break;
            case E_UIType.EVERYDAYLOGIN:
                OnCreateEveryUI();
                break;
            case E_UIType.INPUTNAME:
                OnInputNameUI();
                break;
            case E_UIType.BUYBOOM:
                OnBuyBoomUI();
                break;
            case E_UIType.PARSEUI:
                OnParseUI();
                break;
            case E_UIType.GOOGLESHOW:
                OnGoogleShowUI();
                break;
        }

    }


    #region 自己设置UI
    void OnGoogleShowUI()
    {
        OnGetUILoad(E_UIType.GOOGLESHOW);
    }

    void OnParseUI()
    {
        OnGetUILoad(E_UIType.PARSEUI);
    }

    void OnBuyBoomUI()
    {
        OnGetUILoad(E_UIType.BUYBOOM);
    }

    void OnInputNameUI()
    {
        OnGetUILoad(E_UIType.INPUTNAME);
    }

    void OnCreateEveryUI()
    {
        OnGetUILoad(E_UIType.EVERYDAYLOGIN);
    }

    void OnCreatePromptUI()
    {
        OnGetUILoad(E_UIType.PROMPTSHOWUI);
    }

    void OnCreateTyrantUI()
    {
        // The background is shown before the level reload here, while the other screen helpers
        // reload first; both orders end in the same state.
        if (!m_bg.activeSelf)
        {
            m_bg.SetActive(true);
        }
        // Level 0 is the menu level; UI parented to m_root survives the reload because the root is
        // DontDestroyOnLoad.
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
        }
        OnGetUILoad(E_UIType.TYRANTMENU);
    }

    void OnCreateRankUI()
    {
        OnGetUILoad(E_UIType.RANKMENU);
    }

    void OnCreateUpUI()
    {
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
        }
        if (!m_bg.activeSelf)
        {
            m_bg.SetActive(true);
        }
        OnGetUILoad(E_UIType.UPMENU);
    }

    public void OnReconnUI()
    {
        OnGetUILoad(E_UIType.RECONNECTION);
    }

    public GameObject OnBuyDebrisUI()
    {
        return OnGetUILoad(E_UIType.BuyDebris);
    }

    void OnCreateBossEndUI()
    {
        OnGetUILoad(E_UIType.BOSSENDUI);
    }

    void OnCreateBossUI()
    {
        OnGetUILoad(E_UIType.BOSSUI);
    }

    void OnCreatePetUI()
    {
        OnGetUILoad(E_UIType.WINGMAN);
    }

    void OnCreateQuitUI()
    {
        OnGetUILoad(E_UIType.QUITUI);
    }

    void OnTopUI()
    {
        // Stores the gold bar so ShowTopUI can animate it; a cached instance is returned when it
        // already exists.
        m_topUI = OnGetUILoad(E_UIType.TOPUI);
    }

    /// <summary>
    /// Slides the "Top" child of the gold bar: type 0 moves it from y 518 down to 440, any other
    /// value moves it back up, each over 0.5 seconds. Nothing happens before OnTopUI has run.
    /// </summary>
    public static void ShowTopUI(int type)
    {
        if (null != m_topUI)
        {
            TweenPosition tp = m_topUI.transform.FindChild("Top").GetComponent<TweenPosition>();
            if (null != tp)
            {
                // Destroy is deferred to the end of the frame, so for the rest of this frame the
                // old tween and the new one coexist on the same object.
                Destroy(tp);
            }
            // A fresh tween is added on every call rather than reusing the old one, so from, to
            // and duration are always set from scratch.
            tp = m_topUI.transform.FindChild("Top").gameObject.AddComponent<TweenPosition>();
            if (0 == type)
            {
                tp.from = new Vector3(0, 518, 0);
                tp.to = new Vector3(0, 440, 0);
                tp.duration = 0.5f;
            }
            else
            {
                tp.from = new Vector3(0, 440, 0);
                tp.to = new Vector3(0, 518, 0);
                tp.duration = 0.5f;
            }
        }
    }
    void OnBuyGoldUI()
    {
        OnGetUILoad(E_UIType.BUYGOLDUI);
    }

    void OnBuyDiamondUI()
    {
        // The shared flag is cleared before the diamond screen is loaded, including when the
        // screen is already cached and only this call runs.
        TPCommonManager.s_isCloseBuyCollder = false;
        OnGetUILoad(E_UIType.BUYDIAMONDUI);
    }

    void OnGotoSetUI()
    {
        OnGetUILoad(E_UIType.SETUI);
    }
    #endregion

    /// <summary>
    /// 销毁对应类型的UI
    /// </summary>
    /// <param name="type">销毁的UI类型</param>
    public void OnDestroyUI(E_UIType type)
    {
        // The current type is reset even when the type was not cached.
        m_nowUIType = E_UIType.NONE;
        GameObject temp = null;
        if (m_dicForUI.TryGetValue(type, out temp))
        {
            // Removing the entry lets a later OnCreateUI rebuild this type.
            m_dicForUI.Remove(type);
            Destroy(temp);

            // The player UI is created together with the main menu, so it is destroyed with it;
            // the gold bar entry is kept.
            if (type == E_UIType.MAINUI)
            {
                if (m_dicForUI.TryGetValue(E_UIType.PLAYER, out temp))
                {
                    m_dicForUI.Remove(E_UIType.PLAYER);
                    Destroy(temp);
                }
            }
        }
    }

    public void OnDestroyUI()
    {
        m_nowUIType = E_UIType.NONE;
        // Destroying while iterating is allowed because Destroy does not change the dictionary;
        // Clear runs after the loop.
        foreach (KeyValuePair<E_UIType, GameObject> temp in m_dicForUI)
        {
            Destroy(temp.Value);
        }
        m_dicForUI.Clear();
    }
    /// <summary>
    /// 除去UI类型
    /// </summary>
    /// <param name="type">类型</param>
    public void OnRemoveType(E_UIType type, GameObject go)
    {
        // Removes the entry only if it still refers to this exact object, so a stale object cannot
        // evict a newer instance of the same type. The object itself is not destroyed.
        if (m_dicForUI.ContainsKey(type) && m_dicForUI[type] == go)
        {
            m_dicForUI.Remove(type);
        }
    }
    /// <summary>
    /// 显示登陆界面
    /// </summary>
    void OnGotoLoginUI()
    {
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
        }
        if (!m_bg.activeSelf)
        {
            m_bg.SetActive(true);
        }
        // With a successful stored login result that has not been logged out, the main menu is
        // shown instead of the login screen. It is built directly, so no player UI or gold bar is
        // added and m_nowUIType stays LOGINUI.
        if ((TPCommonManager.s_loginPara != null) && (TPCommonManager.s_loginPara.result == 1) && (!TPCommonManager.s_isLoginOut))
        {
            OnGetUILoad(E_UIType.MAINUI);
        }
        else
        {
            OnGetUILoad(E_UIType.LOGINUI);
        }
    }

    






    void OnCreatePlayerUI()
    {
        OnGetUILoad(E_UIType.PLAYER);
    }

    /// <summary>
    /// 显示战斗界面
    /// </summary>
    void OnGotoFightUI()
    {
        // The background is hidden during play and shown again by the menu helpers.
        m_bg.SetActive(false);
        // Clears the shared end flag that OnCreateGameEndUI sets.
        TPCommonManager.s_isEnd = false;
        OnGetUILoad(E_UIType.FIGHTUI);
    }

    void OnGotoReviveUI()
    {
        OnGetUILoad(E_UIType.REVIVEUI);
    }

    void OnGotoPropUI()
    {
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
        }
        if (!m_bg.activeSelf)
        {
            m_bg.SetActive(true);
        }
        OnGetUILoad(E_UIType.PROPUI);
    }

    void OnGotoLoadUI()
    {
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
        }
        OnGetUILoad(E_UIType.LOADUI);
    }
    /// <summary>
    /// 创建结束UI
    /// </summary>
    void OnCreateGameEndUI()
    {
        // On level 0 no end screen is built, but OnCreateUI has already set m_nowUIType to
        // GAMEENDUI, so Update still ignores the back key.
        if (Application.loadedLevel == 0)
        {
            return;
        }
        TPCommonManager.s_isEnd = true;       
        OnGetUILoad(E_UIType.GAMEENDUI);
    }

    void OnCreateMainUI()
    {
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
        }
        if (!m_bg.activeSelf)
        {
            m_bg.SetActive(true);
        }
        OnGetUILoad(E_UIType.MAINUI);
    }

    void OnCreateAwardUI()
    {
        if (Application.loadedLevel != 0)
        {
            Application.LoadLevel(0);
        }
        if (!m_bg.activeSelf)
        {
            m_bg.SetActive(true);
        }
        OnGetUILoad(E_UIType.AWARDUI);
    }

    /// <summary>
    /// 手机震动方法
    /// </summary>
    public static void Shake()
    {
        Handheld.Vibrate();
    }

    /// <summary>
    /// 判断游戏是否结束
    /// </summary>
    /// <returns>游戏结束的状态值</returns>
    public int OnIsGameOver()
    {
        // Reads the lives stored in PlayerPrefs through the shared manager reference, which Start
        // points at this instance.
        int ExcessNumber = TPCommonManager.s_ZenviRioManager.GetIntPlayerPrefs(1);
        // Codes returned: 0 for boss levels or a non-boss game on level 8 with lives left, 1 to
        // carry on, 2 when lives run out in normal play, 4 when they run out with play type 1.
        // Example: s_playerOfLive 0 and 2 stored lives on level 3 in normal play gives 2 > 0, so
        // 1.
        if ((Application.loadedLevel <= 8) && (TPCommonManager.s_isBossStyle == 0))
        {
            if (TPCommonManager.s_playType == 1)
            {
                if (((int)TPCommonManager.s_playerOfLive + ExcessNumber) > 0)
                {
                    return 1;
                }
                else
                {
                    return 4;
                }
            }
            else
            {
                if (((int)TPCommonManager.s_playerOfLive + ExcessNumber) > 0)
                {
                    if (Application.loadedLevel == 8)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 2;
                }
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Unlike OnIsGameOver, only the in-memory life count is checked here; stored lives are
    /// ignored. True needs a level above 8, boss style 1 and no lives left.
    /// </summary>
    public bool OnIsBossGameOver()
    {
        if ((Application.loadedLevel > 8) && (TPCommonManager.s_isBossStyle == 1))
        {
            if ((int)TPCommonManager.s_playerOfLive <= 0)
            {
                return true;
            }
        }
        return false;
    }

    void Update()
    {
        // The back key is ignored while the reconnection, game-end or boss-end screen is current,
        // and for play type 1.
        if (m_nowUIType == E_UIType.RECONNECTION)
        {
            return;
        }
        if (m_nowUIType == E_UIType.GAMEENDUI)
        {
            return;
        }
        if (m_nowUIType == E_UIType.BOSSENDUI)
        {
            return;
        }
        if (TPCommonManager.s_playType == 1)
        {
            return;
        }

        // Checked each frame on Android only, where the back button arrives as KeyCode.Escape.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (EventQuit != null)
                {
                    // Handlers run before the quit screen exists; if the quit screen is already
                    // cached, OnCreateUI only sets m_nowUIType.
                    EventQuit();
                }
                OnCreateUI(E_UIType.QUITUI);
            }
        }
    }

    /// <summary>
    /// 创建提示菜单
    /// </summary>
    public void CreateNoGoldMenu(string path)
    {
        // The prefab name is appended to a fixed folder; the new object is not parented or cached,
        // so its lifetime is left to the prefab.
        GameObject menuObj = Instantiate(Resources.Load("Prefabs/UI/ShowFrame/" + path)) as GameObject;
    }

    /// <summary>
    /// 创建提示跳转
    /// </summary>
    /// <param name="str"></param>
    public void CreateLabelShow(string str)
    {
        GameObject temp = Instantiate(Resources.Load("Prefabs/UI/Menu/Show/ReminderShow")) as GameObject;
        Vector3 tempScale = temp.transform.localScale;
        // Parented under the persistent root's Anchor, with the prefab scale reapplied because
        // reparenting keeps world scale.
        temp.transform.parent = m_root.Find("Anchor");
        temp.transform.localScale = tempScale;
        // z -100 places it closer than every popup depth set in OnCreateUIByGameObject.
        temp.transform.localPosition = new Vector3(0, 0, -100);
        temp.transform.FindChild("Label").gameObject.SetActive(true);
        temp.transform.FindChild("Label").GetComponent<UILabel>().text = str;
        // Destroyed one second after creation, so each call shows the message briefly and needs no
        // cleanup.
        Destroy(temp, 1);
    }

    #region 短信回调
        /// <summary>
        /// Payment result callback taking a ';'-separated string: the first field is the status and
        /// the third is the pay code passed on to listeners and used for the amount.
        /// </summary>
        private void resultMessgae(string strx)
        {
            print(strx);

            result = strx;
            //防止消息回调控制
            string[] strMsg = strx.Split(';');
            // Starts at 4, so a status matching no case below reports 4, the same as "error".
            int res = 4;
            switch (strMsg[0])
            {
                case "success":
                    res = 1;
                    break;
                case "pass":
                    res = 2;
                    // Every status except "success" clears the shared pay flag.
                    TPCommonManager.s_isPayObject = false;
                    break;
                case "pause":
                    res = 3;
                    TPCommonManager.s_isPayObject = false;
                    break;
                case "error":
                    res = 4;
                    TPCommonManager.s_isPayObject = false;
                    break;
                case "fail":
                    TPCommonManager.s_isPayObject = false;
                    res = 5;
                    break;
                case "cancel":
                    TPCommonManager.s_isPayObject = false;
                    res = 6;
                    break;
                default:
                    TPCommonManager.s_isPayObject = false;
                    break;
            }
       
            // Listeners hear about every outcome; only success continues to the analytics below.
            if (PayReturnEvent != null)
            {
                PayReturnEvent(res, strMsg[2]);
            }
            if (res != 1)
            {
                return;
            }

            //统计
            int cash = 0;
            // Maps the pay code to the amount reported, e.g. "success;x;0004" gives res 1 and cash
            // 5. A code with no case here still reports 0.
            switch (strMsg[2])
            {
                case "0001": cash = 15; //统计充值金额
                    break;
                case "0002": cash = 10;
                    break;
                case "0003": cash = 2;
                    break;//统计充值金额
                case "0004": cash = 5; //统计充值金额
                    break;
                case "0005": cash = 10;
                    break;
                case "0006": cash = 2;
                    break;
                case "0007": cash = 2;
                    break;
                case "0008": cash = 2;
                    break;

                case "0009": cash = 2;
                    break;
                case "0010": cash = 2;
                    break;
                case "0011": cash = 2;
                    break;
                case "0012": cash = 6; //统计充值金额
                    break;
                case "0013": cash = 10;
                    break;
                case "0014": cash = 2;
                    break;
                case "0016": cash = 2;
                    break;
                case "0017": cash = 2;
                    break;
            }
            print(cash);
            DCVirtualCurrency.onChargeOnlySuccess(cash, "$", "短信支付");
        }
        /// <summary>
        /// 花钱的。
        /// </summary>
        /// <param name="code"></param>
        public void MyPayExpend(string code)
        {
        }

        /// <summary>
        /// Builds the full code by prefixing the given suffix and passes it to the Java activity's
        /// PurchaseByAction with three empty strings; AndroidJavaClass works only in an Android
        /// player.
        /// </summary>
        public void MobileMMPayExpend(string code)
        {
            // The shared pay flag is cleared before the purchase is started.
            TPCommonManager.s_isPayObject = false;
            payCode = "YOUR_MM_APP_ID" + code;
            //安卓移动接口
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = (AndroidJavaObject)jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("PurchaseByAction", payCode, string.Empty, string.Empty, string.Empty);
            Debug.Log(payCode);
        }
        /// <summary>
        /// 移动支付成功回调
        /// </summary>
        /// <param name="strx"></param>
        public void MobileBuySuccess(string strx)
        {
            print(strx);

            result = strx;
            //防止消息回调控制
            int res = 1;
            if (PayReturnEvent != null)
            {
                PayReturnEvent(res, strx);
            }
            //统计                        
            int cash = 0;
            // Matched against the full prefixed code as built by MobileMMPayExpend, e.g. the
            // suffix "02" reports 10; unlisted codes report 0.
            switch (strx)
            {
                case "YOUR_MM_APP_ID01": //统计充值金额
                    cash = 15;
                    break;
                case "YOUR_MM_APP_ID02":
                    cash = 10;
                    break;
                case "YOUR_MM_APP_ID03":
                    cash = 6;
                    break;//统计充值金额
                case "YOUR_MM_APP_ID04":  //统计充值金额
                    cash = 6;
                    break;

                case "YOUR_MM_APP_ID05":
                    cash = 2;
                    break;
                case "YOUR_MM_APP_ID06":
                    cash = 2;
                    break;
                case "YOUR_MM_APP_ID07":
                    cash = 2;
                    break;

                case "YOUR_MM_APP_ID08":
                    cash = 2;
                    break;
                case "YOUR_MM_APP_ID09":
                    cash = 6;
                    break;
                case "YOUR_MM_APP_ID10":  //统计充值金额

                    cash = 6;
                    break;
                case "YOUR_MM_APP_ID11":
                    cash = 2;
                    break;
                case "YOUR_MM_APP_ID12":
                    cash = 2;
                    break;
                case "YOUR_MM_APP_ID13":
                    cash = 2;
                    break;
            }
            print(cash);
            DCVirtualCurrency.onChargeOnlySuccess(cash, "RMB", "短信支付");
        }

        #endregion

        /// <summary>
        /// BKK游戏内支付方法
        /// </summary>
        /// <param name="str"></param>
        /// <param name="money"></param>
        public void BKKPayExpend(string str, int money)
        {
            string prversion = string.Empty;

            // Translates the four-digit pay code into the product id sent to the Java side; a code
            // with no case sends an empty string.
            switch (str)
            {
                case "0001":
                    prversion = "pririrex007";
                    break;
                case "0002":
                    prversion = "pririrex002";
                    break;
                case "0006":
                    prversion = "pririrex009";
                    break;
                case "0007":
                    prversion = "pririrex003";
                    break;
                case "0008":
                    prversion = "pririrex004";
                    break;
                case "0009":
                    prversion = "pririrex005";
                    break;
                case "0010":
                    prversion = "pririrex006";
                    break;
                case "0011":
                    prversion = "pririrex013";
                    break;
                case "0012":
                    prversion = "pririrex001";
                    break;
                case "0013":
                    prversion = "pririrex008";
                    break;
                case "0014":
                    prversion = "pririrex012";
                    break;
                case "0016":
                    prversion = "pririrex010";
                    break;
                case "0017":
                    prversion = "pririrex011";
                    break;
            }
            TPCommonManager.s_isPayObject = false;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = (AndroidJavaObject)jc.GetStatic<AndroidJavaObject>("currentActivity");
            //调起支付
            jo.Call("purchaseByAction", str, prversion);
        }
        /// <summary>
        /// Success callback for purchases started by BKKPayExpend; it receives the four-digit code
        /// and always reports result 1 to listeners.
        /// </summary>
        public void OnBuySuccess(string str)
        {
            Debug.Log(str);


            //防止消息回调控制
            int res = -1;

            res = 1;
            
            if (PayReturnEvent != null)
            {
                PayReturnEvent(res, str);
            }
            if (res != 1)
            {
                return;
            }
            int shuangti = 0;
            // Two steps: the code picks a tier from 1 to 3, then the tier picks the amount. For
            // example "0001" gives tier 3 and 2.30, "0013" gives tier 1 and 0.89; unknown codes
            // give tier 0 and amount 0.
            switch (str)
            {

                case "0001":
                    shuangti = 3;
                    break;
                case "0002":
                    shuangti = 2;
                    break;//统计充值金额
                case "0006":  //统计充值金额
                    shuangti = 1;
                    break;

                case "0007":
                    shuangti = 2;
                    break;
                case "0008":
                    shuangti = 2;
                    break;
                case "0009":
                    shuangti = 2;
                    break;

                case "0010":
                    shuangti = 2;
                    break;
                case "0011":
                    shuangti = 2;
                    break;
                case "0012":  //统计充值金额

                    shuangti = 2;
                    break;
                case "0013":
                    shuangti = 1;
                    break;
                case "0014":
                    shuangti = 1;
                    break;
                case "0016":
                    shuangti = 2;
                    break;
                case "0017":
                    shuangti = 2;
                    break;
            }
            double payMoney = 0;

            switch (shuangti)
            {
                case 1:
                    payMoney = 0.89;
                    break;
                case 2:
                    payMoney = 1.54;
                    break;
                case 3:
                    payMoney = 2.30;
                    break;
            }
            print(payMoney);
            //统计现金支付
            DCVirtualCurrency.onChargeOnlySuccess(payMoney, "€", "移动支付");
            // Only code "0002" passes 40000 as the third argument of the Umeng pay report; every
            // other code passes 0.
            if (str.Equals("0002"))
            {
                Umeng.GA.Pay(payMoney, Umeng.GA.PaySource.Source9, 40000);
            }
            else
            {
                Umeng.GA.Pay(payMoney, Umeng.GA.PaySource.Source9, 0);
            }
        }






        /// <summary>
        /// 设置与修改玩家本地数量
        /// </summary>
        /// <param name="type"></param>
        /// <param name="args"></param>
        public void SetIntPlayerPrefs(int type,int args)
        {
            int val = 0;
            if (type == 1)
            {
                val = PlayerPrefs.GetInt("PlayerLive", 0) + args;
                // Totals are clamped at zero, e.g. 1 stored life with args -3 gives -2 and saves
                // 0.
                val = val < 0 ? 0 : val;
                PlayerPrefs.SetInt("PlayerLive", val);
                //统计生命变化
                if (args > 0)
                {
                    // Gains report the full args amount, while losses below always report a
                    // quantity of 1 whatever args is.
                    DCItem.get("生命", "消耗品", args, "充值奖励");
                    Umeng.GA.Bonus("Item102", 1, 500, Umeng.GA.BonusSource.Source4);
                }
                else if (args < 0)
                {
                    DCItem.consume("生命", "消耗品", 1, "玩家战斗消耗");
                    //消耗。
                    Umeng.GA.Use("Item102", 1, 500);
                }
            }
            else if (type == 2)
            {
                val = PlayerPrefs.GetInt("PlayerGold", 0) + args;
                val = val < 0 ? 0 : val;
                PlayerPrefs.SetInt("PlayerGold", val);
                // Gold is read back after saving so the shared count matches the stored, clamped
                // value before the display is refreshed.
                TPCommonManager.s_goldCount = PlayerPrefs.GetInt("PlayerGold");
                if (TPCommonManager.s_goldShowManager)
                {
                    TPCommonManager.s_goldShowManager.ShowChangeGold(0);
                }
                //统计金币变化
                if (args > 0)
                {
                    DCCoin.gain("奖励", "金币", args, (int)TPCommonManager.s_goldCount);
                    //本地收益
                    Umeng.GA.Bonus(args, Umeng.GA.BonusSource.Source2);
                }
            }
            else if (type == 3)
            {
                val = PlayerPrefs.GetInt("PlayerBoom", 0) + args;
                val = val < 0 ? 0 : val;
                PlayerPrefs.SetInt("PlayerBoom", val);
                // The shared bomb count is set from the clamped value.
                TPCommonManager.s_skillNum = val;
                //统计炸弹变化
                if (args > 0)
                {
                    DCItem.get("炸弹", "消耗品", args, "充值奖励");
                    Umeng.GA.Bonus("Item101", 1, 500, Umeng.GA.BonusSource.Source4);

                }
                else if (args < 0)
                {
                    DCItem.consume("炸弹", "消耗品", 1, "玩家战斗消耗");
                    //消耗
                    Umeng.GA.Use("Item101", 1, 500);
                }
            }
            // Flushes the change to disk right away instead of waiting for application quit.
            PlayerPrefs.Save();
        }
        
        /// <summary>
        /// Stored lives are spent first; only when none remain is the in-memory s_playerOfLive
        /// reduced, which matches the sum OnIsGameOver checks.
        /// </summary>
        public void ReduceLive()
        {
            int val = PlayerPrefs.GetInt("PlayerLive", 0);
            if (val > 0)
            {
                val--;
                PlayerPrefs.SetInt("PlayerLive", val);
                PlayerPrefs.Save();
            }
            else
            {
                TPCommonManager.s_playerOfLive--;
            }
        }

        /// <summary>
        /// Only types 1 (lives) and 3 (bombs) are read; 2 and any other value return 0, so stored
        /// gold is not available here.
        /// </summary>
        public int GetIntPlayerPrefs(int type)
        {
            int val = 0;
            if (type == 1)
            {
                val = PlayerPrefs.GetInt("PlayerLive", 0);
            }
            else if (type == 3)
            {
                val = PlayerPrefs.GetInt("PlayerBoom", 0);
            }
            return val;
        }

        /// <summary>
        /// Removes stored lives, bombs and two score entries; PlayerGold is not among the keys
        /// removed.
        /// </summary>
        public void DeletePlayerPrefs()
        {
            PlayerPrefs.DeleteKey("PlayerLive");
            PlayerPrefs.DeleteKey("PlayerBoom");
            PlayerPrefs.DeleteKey("MyTopName");
            PlayerPrefs.DeleteKey("UserMaxScore");
        }

        /// <summary>
        /// 跳转网页协议
        /// </summary>
        /// <param name="address">链接地址</param>
        public void OpenInternetWeb(string address)
        {
            // Calls the openweb method on the current Android activity with the given address.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("openweb", address);
        }

        /// <summary>
        /// 发送邮箱协议
        /// </summary>
        /// <param name="str">文字内容</param>
        public void MySetEmail(string str)
        {
            // Calls WriteEmailUs on the current Android activity with the given text.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("WriteEmailUs", str);
        }
        /// <summary>
        /// Receives the result code (1 for success, 2 to 6 for other outcomes, 4 also for unknown)
        /// and the pay code or raw string from the callback.
        /// </summary>
        public delegate void PayReturnHandle(int result, string payCode);

        /// <summary>
        /// Static so listeners can subscribe without a reference to this object; each payment
        /// callback above raises it once.
        /// </summary>
        public static event PayReturnHandle PayReturnEvent;
}

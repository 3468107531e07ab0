/*
 * Spawns and respawns the player's plane under this object and attaches its pets. Awake sets up
 * the fight music and the bullet sound for the chosen plane. Start creates the player unless an
 * object tagged Player already exists, then subscribes to the player death and revive events. On
 * death, the manager respawns the player after two seconds, shows the revive UI or ends the game;
 * a successful revive spawns a new player. Prefabs are loaded from Resources once per id and
 * cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class TPPlayerManager : MonoBehaviour
{
    public delegate void TPNewPlayerGuideHandle(int type);

    public  static event TPNewPlayerGuideHandle TPNewPlayerGuideEvent;
    private Transform m_tf;
    private Dictionary<int, Object> m_players = new Dictionary<int, Object>();

    void Awake()
    {    
        if (TPCommonManager.s_audioManager != null)
        {
            TPCommonManager.s_bgMusicPath = "FightBg";

            TPCommonManager.s_audioManager.PlayBackgroudMusic();

            // Only ids 101 to 103 set a bullet sound path; any other id leaves the previous path
            // in place.
            switch (TPCommonManager.s_MySelectPlaneId)
            {
                case 101:
                    TPCommonManager.s_playerBulletSendPath = "BulletSendPlayer11";
                    break;
                case 102:
                    TPCommonManager.s_playerBulletSendPath = "BulletSendPlayer21";
                    break;
                case 103:
                    TPCommonManager.s_playerBulletSendPath = "BulletSendPlayer31";
                    break;
            }
        }
        TPCommonManager.s_Player = transform;
    }

    void Start()
    {
        m_tf = transform;       
        if (GameObject.FindGameObjectWithTag("Player") == null)
        {
            OnCreatePlayer();
        }

        // Both events are static, so OnDestroy removes these handlers to stop the events from
        // calling a destroyed manager.
        TPPlayerPlane.eventDeathForPlayer += TPPlayerPlane_eventDeathForPlayer;
        TPRevive.eventRivive += TPRevive_eventRivive;
    }

    void OnClick(GameObject go)
    {}

    #region  回调

    void TPRevive_eventRivive(int result)
    {
        if (result == 1)
        {
            OnCreatePlayer();
        }
    }

    void TPPlayerPlane_eventDeathForPlayer()
    {
        int addlive = TPCommonManager.s_ZenviRioManager.GetIntPlayerPrefs(1);
        // Remaining lives are the counter plus the stored extra lives. For example, 0 plus 0 means
        // none are left, and play type 1 then ends the game after 2 s instead of offering a
        // revive.
        if ((int)TPCommonManager.s_playerOfLive + addlive <= 0)
        {      
            if (TPCommonManager.s_playType != 1)
            {
                ShowRevive();
            }
            else
            {
                Invoke("OnEndGame", 2);
            }
        }
        else
        {
            Invoke("OnCreatePlayer", 2);
        }
    }

    void OnEndGame()
    {
        TPCommonManager.s_TPFightingUI.OnSendMsgOfGameOver();
    }
    #endregion
    /// <summary>
    /// 主要角色
    /// </summary>
    void OnCreatePlayer()
    {
        TPCommonManager.s_Player = null;
        int playerId = 0;
        // A new player always gets plane 103 and pet 1, and the stored selection is overwritten to
        // match.
        if (TPCommonManager.s_isNewPlayer)
        {
            TPCommonManager.s_MySelectPlaneId = 103;
            playerId = 103;
        }
        else
        {
            playerId = TPCommonManager.s_MySelectPlaneId;
        }
        Object obj = GetObj(playerId, 0);
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(obj);
        Vector3 localScale = go.transform.localScale;
        go.transform.parent = m_tf;
        go.transform.localScale = localScale;
        Vector3 pos = go.transform.position;
        // Spawns below the bottom edge: with the manager at y 0 and a standard height of 1280, y
        // becomes -740. x and z stay as instantiated.
        pos.y = m_tf.position.y - (TPCommonManager.s_MyStandardHeight / 2) - 100;
        go.transform.position = pos;
        go.name = "Player";
        TPCommonManager.s_isJustBeCreatedOfPlayer = true;
        go.GetComponent<TPPlayerPlane>().m_blood = 1;

        #region 创建宠物

        int petid = 0;
        Transform anchor1 = go.transform.FindChild("anchor1");
        Transform anchor2 = go.transform.FindChild("anchor2");
        if (TPCommonManager.s_isNewPlayer)
        {
            // For new players the anchors are deactivated. Pets are still created under them, but
            // they stay inactive in the hierarchy along with their parents.
            anchor1.gameObject.SetActive(false);
            anchor2.gameObject.SetActive(false);
            petid = 1;
        }
        else
        {
            // The default value 0 loads PetPlane0. If Resources has no such prefab, OnCreatePet
            // returns without creating a pet.
            petid = PlayerPrefs.GetInt("FightPet", 0);
        }
        if(anchor1 != null && anchor2 != null)
        {
            OnCreatePet(anchor1, anchor2, petid);
        }
        #endregion
    }

    Object GetObj(int id, int type)
    {
        // The path is the type's prefix plus the id; for example, player 103 loads
        // Prefabs/Plane/PlayerPlane/PlayerPlane103.
        string resPath = type == 0 ? "Prefabs/Plane/PlayerPlane/PlayerPlane" : "Prefabs/Plane/PlayerPlane/Pet/PetPlane";
         Object obj;
        // The cache is keyed by id alone, so player ids and pet ids share it. A null load result
        // is cached as well.
        if (!m_players.TryGetValue(id, out obj))
        {
            obj = Resources.Load(resPath + id);
            m_players.Add(id, obj);
        }
        return obj;
    }

    /// <summary>
    /// 创建宠物
    /// </summary>
    void OnCreatePet(Transform anchor1, Transform anchor2, int id)
    {
        Object obj = GetObj(id, 1);
        if(obj == null)
        {
            return;
        }
        GameObject go1 = (GameObject)UnityEngine.Object.Instantiate(obj);
        GameObject go2 = (GameObject)UnityEngine.Object.Instantiate(obj);

        //计算临时变量
        Vector3 localScale = go1.transform.localScale;
        // After reparenting, each pet keeps its prefab's local position under its anchor, takes
        // the first pet's local scale and gets identity rotation.
        Vector3 localPos = go1.transform.localPosition;
        go1.transform.parent = anchor1;
        go1.transform.localScale = localScale;
        go1.transform.localRotation = new Quaternion(0, 0, 0, 1);
        go1.transform.localPosition = localPos;

        Vector3 localPosForGo2 = go2.transform.localPosition;
        go2.transform.parent = anchor2;
        go2.transform.localScale = localScale;
        go2.transform.localRotation = new Quaternion(0, 0, 0, 1);
        go2.transform.localPosition = localPosForGo2;
    }

    void OnOverTheGame()
    {
        
    }

    void OnDestroy()
    {
        TPPlayerPlane.eventDeathForPlayer -= TPPlayerPlane_eventDeathForPlayer;
        TPRevive.eventRivive -= TPRevive_eventRivive;
    }

    void ShowRevive()
    {
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.REVIVEUI);
    }
}

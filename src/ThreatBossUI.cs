/*
 * Boss selection screen. A horizontal scroll view holds the bosses, and the arrow buttons move a
 * SpringPanel target 200 units at a time to page between them. Every 0.1 seconds ControlBossInfo
 * reads the spring target back, derives the current boss number, shows that boss's info object,
 * description and name sprite, and sets which arrows are visible, so m_bossId follows the scroll
 * position. The challenge button spends one remaining challenge, sets the starting level and
 * player data, and opens the loading UI. The back button returns to the main menu after half a
 * second.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
public class ThreatBossUI : MonoBehaviour
{
    public GameObject m_scorllObj; //上下滚动Object
    public GameObject[] m_tpObjs;// 0 back 1 Creact 2 threat;
    public GameObject m_leftBtn;
    public GameObject m_rightBtn;
    public GameObject m_threatBtn;
    public GameObject m_backBtn;

    private SpringPanel m_springPanel = null;
    /// <summary>
    /// Boss number, counted from 1. The arrow buttons change it, and every ControlBossInfo tick
    /// overwrites it from the scroll target.
    /// </summary>
    private int m_bossId = 1;
    public GameObject[] m_infoList;
    public UILabel m_bossDescription1;
    public UILabel m_bossDescription2;
    public UILabel m_bossDescription3;
    public UISprite m_bossName;
    public GameObject m_countList;

    void Start()
    {
        // The challenge marks are drawn once at start from the shared challenge count.
        showCount(TPCommonManager.s_bossStyleCount);
        TPCommonManager.s_SceneName = "BOSS";
        // Base level for boss 1. The challenge button adds m_bossId minus 1, so boss 3 starts at
        // level 11.
        TPCommonManager.s_level = 9;
        // get or add a springPanel component on scrollView
        if (m_scorllObj.GetComponent<SpringPanel>())
        {
            m_springPanel = m_scorllObj.GetComponent<SpringPanel>();
        }
        else
            m_springPanel = m_scorllObj.AddComponent<SpringPanel>();

        // m_bossId starts at 1, so only the left arrow is hidden here. ControlBossInfo sets both
        // arrows again on its first tick.
        if (m_bossId == 1)
        {
            m_leftBtn.SetActive(false);
        }
        else if (m_bossId == 7)
        {
            m_rightBtn.SetActive(false);
        }
        UIEventListener.Get(m_rightBtn).onClick += btnClick;
        UIEventListener.Get(m_leftBtn).onClick += btnClick;
        UIEventListener.Get(m_threatBtn).onClick += btnClick;
        UIEventListener.Get(m_backBtn).onClick += btnClick;
        ShowBossById(m_bossId);
        // Invoked by method name. It first runs immediately and then repeats every 0.1 seconds for
        // as long as the object is active.
        InvokeRepeating("ControlBossInfo", 0f, 0.1f);
        
    }

    private void ControlBossInfo()
    {
        // The target x is formatted with the invariant culture and cut at the decimal point, which
        // truncates toward zero. For example, -399.7 becomes -399.
        int scrollPos = int.Parse(m_springPanel.target.x.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[0]);
        // Each boss lies 200 units further left. For example, x from 0 to -199 gives boss 1, -200
        // to -399 gives boss 2, and -600 gives boss 4.
        int bossId = (-scrollPos) / 200;
        m_bossId = bossId + 1;
        for (int i = 0; i < m_infoList.Length; i++)
        {
            string name = m_infoList[i].name;
            // The last character of each info object's name is its boss number, so every name must
            // end in one digit. Only the object matching the current boss stays active.
            int id = int.Parse(name.Substring(name.Length - 1, 1));
            if (m_bossId == id)
            {
                m_infoList[i].SetActive(true);
            }
            else
            {
                m_infoList[i].SetActive(false);
            }
        }
        showBossInfoById(m_bossId);
        // Arrow visibility is recomputed on every tick. Boss 1 hides the left arrow, boss 4 hides
        // the right arrow, and every other number shows both.
        if (m_bossId == 1)
        {
            m_leftBtn.SetActive(false);
            m_rightBtn.SetActive(true);
        }
        else if (m_bossId == 4)
        {
            m_rightBtn.SetActive(false);
            m_leftBtn.SetActive(true);
        }
        else
        {
            m_rightBtn.SetActive(true);
            m_leftBtn.SetActive(true);
        }
    }

    private void showBossInfoById(int id)
    {
        // The descriptions are cleared first, so an id outside 1 to 4 leaves them blank while the
        // name sprite keeps its previous value.
        m_bossDescription1.text = string.Empty;
        m_bossDescription2.text = string.Empty;
        m_bossDescription3.text = string.Empty;
        switch (id)
        {
            case 1:
                m_bossName.spriteName = "BossFight013";
                // Each boss's name sprite is sized by setting its transform scale directly.
                m_bossName.transform.localScale = new Vector3(141, 38, 1);
                m_bossDescription1.text = "    According to ancient egyptian mythology make";
                m_bossDescription2.text = "a armored,got amazing power including huge cannon";
                m_bossDescription3.text = "and bomb,and summon so many beetle to attack .";
                break;
            case 2:
                m_bossName.spriteName = "BossFight009";
                m_bossName.transform.localScale = new Vector3(154, 38, 1);
                m_bossDescription1.text = "    Has great power ,looks like a boat ,";
                m_bossDescription2.text = "actually it was a boat with a  weapon  in it,";
                m_bossDescription3.text = "main attack is electromagnetic beam and missile.";
                break;
            case 3:
                m_bossName.spriteName = "BossFight015";
                m_bossName.transform.localScale = new Vector3(163, 47, 1);
                m_bossDescription1.text = "    New style machine, add various weapons ,all power";
                m_bossDescription2.text = " from the kernel ,the kernel moving alltime to make energy ";
                m_bossDescription3.text = " for machine. Releasing untold quantities of laser and bomb.";
                break;
            case 4:
                m_bossName.spriteName = "BossFight020";
                m_bossName.transform.localScale = new Vector3(199, 24, 0);
                m_bossDescription1.text = " The development of CRESCENT-MOON showed the further improvement";
                m_bossDescription2.text = " of Gog Planet’s overall strength.the latest magic- disc and Guidance";
                m_bossDescription3.text = " Missile and integrated with CRESCENT-MOON.During the fighting. ";
                break;
        }
    }

    private void btnClick(GameObject btnObj)
    {
        //unexpected touch event on unity editor.
        if(Input.touchCount >= 2)
        {
            return; 
        }
        switch (btnObj.name)
        {
            case "threatBtn":
                TPCommonManager.OnResetOfPlayerData();
                // The collider is disabled at once so repeated taps cannot start a second
                // challenge. It is turned back on only when no challenges remain.
                btnObj.GetComponent<BoxCollider>().enabled = false;
                // With no challenges left, a reminder appears under this object's parent for one
                // second and nothing is spent.
                if (TPCommonManager.s_bossStyleCount == 0)
                {
                    GameObject m_screen = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Menu/Show/ReminderShow")) as GameObject;
                    Vector3 a = m_screen.transform.localScale;
                    m_screen.transform.parent = transform.parent;
                    m_screen.transform.localScale = a;
                    m_screen.transform.localPosition = new Vector3(0, 0, -100);
                    m_screen.transform.FindChild("Label").gameObject.SetActive(true);
                    m_screen.transform.FindChild("Label").GetComponent<UILabel>().text = "Number of \nchallenges to 0";
                    UnityEngine.Object.Destroy(m_screen, 1f);
                    btnObj.GetComponent<BoxCollider>().enabled = true;
                    break;
                }
                else
                {
                    // The stored BossCount and the in-memory s_bossStyleCount are each lowered by
                    // one. For example, 3 becomes 2.
                    int count = PlayerPrefs.GetInt("BossCount") - 1;
                    PlayerPrefs.SetInt("BossCount", count);
                    TPCommonManager.s_bossStyleCount -= 1;
                    TPCommonManager.s_level += (m_bossId - 1);
                    TPCommonManager.s_isStartGame = true;
                    TPCommonManager.s_playerProtectBlood = 200;
                    
                    if (null != TPCommonManager.s_audioManager)
                    {
                        TPCommonManager.s_audioManager.PlayingInputBtnAudio();
                    }
                    TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.PROPUI);
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
                    TPCommonManager.s_playerBloodNew = TPCommonManager.s_playerBlood;
                    // The bomb count is restored from PlayerPrefs only when the key exists.
                    // Otherwise the current item number is kept.
                    if (PlayerPrefs.HasKey("PlayerBoom"))
                    {
                        TPCommonManager.s_itemBomb.itemNumber = PlayerPrefs.GetInt("PlayerBoom");
                        TPCommonManager.s_skillNum = TPCommonManager.s_itemBomb.itemNumber;
                    }
                    TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BOSSUI);
                    TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.LOADUI);
                    TPCommonManager.s_isNewGame = true;
                    break;
                }
            case "leftBtn":
                // The arrows keep the boss between 1 and 4. Each step shifts the spring target by
                // 200 units: the left arrow raises x and the right arrow lowers it.
                if (m_bossId == 1)
                {
                    break;
                }
                else
                {
                    m_bossId -= 1;
                    if (m_bossId == 1)
                    {
                        m_leftBtn.SetActive(false);
                    }
                    m_rightBtn.SetActive(true);
                    // Enabling the spring panel makes it animate toward the new target. The next
                    // ControlBossInfo tick then reads that target back.
                    m_springPanel.enabled = true;
                    m_springPanel.target.x += 200;
                }
                break;
            case "BackBtn":
                // The collider is destroyed rather than disabled, so the back button stays inert
                // until the screen is created again.
                UnityEngine.Object.Destroy(btnObj.GetComponent<BoxCollider>());
                StartCoroutine(hideBossUI(0.5f));
                break;
            case "rightBtn":
                if (m_bossId == 4)
                {
                    break;
                }
                else
                {
                    m_bossId += 1;
                    if (m_bossId == 4)
                    {
                        m_rightBtn.SetActive(false);
                    }
                    m_leftBtn.SetActive(true);
                    m_springPanel.enabled = true;
                    m_springPanel.target.x -= 200;
                }
                break;
        }

    }
    
    private IEnumerator hideBossUI(float time)
    {
        yield return new WaitForSeconds(time);
        // The boss screen is removed before the main menu and the player UI are created.
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.BOSSUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.PLAYER);
    }

    private void ShowBossById(int bossId)
    {
        // Target positions are 600 units apart per id; for example, id 3 gives -1200. An id
        // outside 1 to 6 leaves the target as it was, and Start calls this with the initial id 1.
        m_springPanel.enabled = true;
        switch (bossId)
        {
            case 1: m_springPanel.target.x = 0; break;
            case 2: m_springPanel.target.x = -600; break;
            case 3: m_springPanel.target.x = -1200; break;
            case 4: m_springPanel.target.x = -1800; break;
            case 5: m_springPanel.target.x = -2400; break;
            case 6: m_springPanel.target.x = -3000; break;
        }
    }

    private void ShowBossInfo(int type)
    {
        // Replaces any running tween on each object in m_tpObjs with a new one for the given type.
        // Types 0 and 1 select opposite directions in DoPosition.
        if (m_tpObjs.Length <= 0)
        {
            return;
        }
        for (int i = 0; i < m_tpObjs.Length; i++)
        {
            if (null != m_tpObjs[i].GetComponent<TweenPosition>())
            {
                UnityEngine.Object.Destroy(m_tpObjs[i].GetComponent<TweenPosition>());
            }
            DoPosition(m_tpObjs[i], type);
        }
    }

    private void DoPosition(GameObject tpObj, int type)
    {
        TweenPosition t = tpObj.AddComponent<TweenPosition>();
        {
            // The key is the object's name followed by the type. Only objects named BackBtn,
            // Center or Threat get ranges, and only BackBtn sets an event receiver.
            switch (tpObj.name + type)
            {
                case "BackBtn0":
                    // BackBtn moves 83 units along x, Center moves between y 880 and -3, and
                    // Threat moves 94 units along y. Each move takes half a second.
                    t.from = new Vector3(-360, -444, 0);
                    t.to = new Vector3(-277, -444, 0);
                    t.duration = 0.5f;
                    t.eventReceiver = tpObj;
                    break;
                case "BackBtn1":
                    t.from = new Vector3(-277, -444, 0);
                    t.to = new Vector3(-360, -444, 0);
                    t.duration = 0.5f;
                    t.eventReceiver = tpObj;
                    break;
                case "Center0":
                    t.from = new Vector3(0, 880, 0);
                    t.to = new Vector3(0, -3, 0);
                    t.duration = 0.5f;
                    break;
                case "Center1":
                    t.from = new Vector3(0, -3, 0);
                    t.to = new Vector3(0, 880, 0);
                    t.duration = 0.5f;
                    break;
                case "Threat0":
                    t.from = new Vector3(108, -530, 0);
                    t.to = new Vector3(108, -436, 0);
                    t.duration = 0.5f;
                    break;
                case "Threat1":
                    t.from = new Vector3(108, -436, 0);
                    t.to = new Vector3(108, -530, 0);
                    t.duration = 0.5f;
                    break;
            }

        }
    }

    private void showCount(int count)
    {
        if (null == m_countList)
        {
            return;
        }
        else
        {
            // The last character of each mark's name is its number. Marks numbered up to count use
            // sprite BossFight018 and the rest use BossFight019; for example, a count of 2 gives
            // marks 1 and 2 the first sprite.
            for (int i = 0; i < m_countList.transform.childCount; i++)
            {
                GameObject obj = m_countList.transform.GetChild(i).gameObject;
                UISprite sp = obj.GetComponent<UISprite>();
                if (int.Parse(obj.name.Substring(obj.name.Length - 1, 1)) <= count)
                {
                    sp.spriteName = "BossFight018";
                }
                else
                {
                    sp.spriteName = "BossFight019";
                }
            }
        }
    }
}

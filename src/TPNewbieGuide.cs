/*
 * Runs the first-fight tutorial: each frame it reads the fight camera's y position and, as that
 * value passes rising thresholds scaled by TPCommonManager.s_bgScale, advances m_step and shows
 * the next panel from m_g. The first two panels show for three seconds while play continues; the
 * later ones pause through Parse until the F1 button is clicked. The click then enables the pet,
 * hands out a bomb, or writes starting values and opens the main UI, depending on the step
 * reached. Start makes the player unhittable, and OnDestroy undoes that and records the tutorial
 * as done.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TPNewbieGuide : MonoBehaviour {
    //UI的所有的控件
    public GameObject m_root;

    public GameObject m_f1;
    public System.Collections.Generic.List<GameObject> m_g;
    public GameObject m_screen;
    public GameObject m_camera;
    public GameObject m_btnF1;
    public GameObject m_boomShow;
	
	Transform m_targetCamera;//记录主摄像机
    float m_distance;//记录主摄像机的坐标
    /// <summary>
    /// Update sends values 0 to 4 to Step1 to Step5, and OnClick acts on values 3 to 5, which those
    /// steps leave behind.
    /// </summary>
    int m_step = 0;
	public static TPNewbieGuide m_tpNewbie = null;

	// Use this for initialization
	void Start () 
    {
        m_tpNewbie = this;
        // Needs an object tagged FightCamera in the scene, because Update reads its position every
        // frame.
        m_targetCamera = GameObject.FindGameObjectWithTag("FightCamera").transform;
        UIEventListener.Get(m_btnF1).onClick += OnClick;
        UIEventListener.Get(m_boomShow).onClick += OnBoomShow;
        ShowGameObj(m_camera, false);
        ShowGameObj(m_boomShow, false);
        // A zero s_timeScale is replaced with the current Time.timeScale so that Parse(false)
        // later restores a running speed instead of leaving the game frozen.
        if(TPCommonManager.s_timeScale == 0)
        {
            TPCommonManager.s_timeScale = Time.timeScale;
        }
        TPCommonManager.s_isPlayerNoHit = true;
        TPCommonManager.s_ZenviRioManager.DeletePlayerPrefs();
	}
    void OnBoomShow(GameObject go)
    {
        ShowGameObj(m_boomShow, false);
        ShowGameObj(m_root, true);
        ShowGameObj(m_camera, false);
        Parse(false);
        TPCommonManager.s_TPFightingUI.OnClickForBoom(this.gameObject);
    }

    void OnClick(GameObject go)
    {
        ShowGameObj(m_camera, false);
        Parse(false);
        // m_step has already been advanced by the Step method that opened the panel, so case 3
        // runs on the click after the 1000 threshold, case 4 after 3000 and case 5 after 4500.
        switch (m_step)
        {
            case 3:
                PlayerPrefs.SetInt("FightPet", 1);
                TPPlayerPlane.playerPlane.OpenPet();
                break;
            // Rather than resuming, the bomb step swaps the guide root for m_boomShow and pauses
            // again; OnBoomShow then resumes and fires the bomb.
            case 4:
                TPCommonManager.s_TPFightingUI.AddBoom();
                ShowBoom(true);
                ShowGameObj(m_camera, true);
                Parse(true);
                break;
            case 5:
                TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(2, 500);
                TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(1, 2);
                TPCommonManager.s_ZenviRioManager.SetIntPlayerPrefs(3, 2);
                TPCommonManager.s_bgMusicPath = "UIBg";
                if(TPCommonManager.s_audioManager != null)
                {
                    TPCommonManager.s_audioManager.PlayBackgroudMusic();
                }
                TPCommonManager.s_ZenviRioManager.OnDestroyUI();
                TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
                break;
        }
    }
    void ShowBoom(bool flag)
    {
        ShowGameObj(m_root, !flag);
        ShowGameObj(m_boomShow, flag);
    }
	
	// Update is called once per frame
	void Update () 
    {
        m_distance = FightDestance();
        switch (m_step)
        {
            case 0:
                Step1();
                break;
            case 1:
                Step2();
                break;
            case 2:
                Step3();
                break;
            case 3:
                Step4();
                break;
            case 4:
                Step5();
                break;
        }
	}
    void ShowGameObj(GameObject go,bool flag)
    {
        if(go != null)
        {
            go.SetActive(flag);
        }
    }
    //得到当前战斗的距离
    float FightDestance()
    {
        return m_targetCamera.position.y;
    }
    void ShowALLObj()
    {
        ShowGameObj(m_camera, true);
        ShowGameObj(m_screen, true);
        Parse(true);
    }
    /// <summary>
    /// Activates only the entry of m_g at index i and hides the rest; from index 2 on it also shows
    /// m_f1. An index past the list hides every entry.
    /// </summary>
    void ShowGift(int i)
    {
        int n = 0;
        foreach(GameObject g in m_g)
        {
            if(n == i)
            {
                ShowGameObj(g, true);
            }
            else
            {
                ShowGameObj(g, false);
            }
            n++;
        }
        if(i > 1 && !m_f1.activeSelf)
        {
            ShowGameObj(m_f1, true);
        }
    }
    void Step1()
    {
        // Example: with s_bgScale 1.5 this opens once the camera y exceeds 150; the later steps
        // scale 300, 1000, 3000 and 4500 the same way.
        if(m_distance > 100f*TPCommonManager.s_bgScale)
        {
            m_step = 1;
        }
        else
        {
            return;
        }
        // ShowALLObj pauses, and Parse(false) below resumes at once, so this panel shows while
        // play continues until Delay hides m_camera.
        ShowALLObj();
        ShowGift(0);
        ShowGameObj(m_screen, false);
        Parse(false);
        StartCoroutine(Delay(3f));
    }
    void Step2()
    {
        if (m_distance > 300f * TPCommonManager.s_bgScale)
        {
            m_step = 2;
        }
        else
        {
            return;
        }
        ShowALLObj();
        ShowGift(1);
        ShowGameObj(m_screen, false);
        Parse(false);
        StartCoroutine(Delay(3f));
    }
    void Step3()
    {
        if (m_distance > 1000f * TPCommonManager.s_bgScale)
        {
            m_step = 3;
        }
        else
        {
            return;
        }
        // From this step on the game stays paused after the panel appears, until the F1 click
        // calls Parse(false).
        ShowALLObj();
        ShowGift(2);
    }
    void Step4()
    {
        if (m_distance > 3000 * TPCommonManager.s_bgScale)
        {
            m_step = 4;
        }
        else
        {
            return;
        }
        ShowALLObj();
        ShowGift(3);
    }
    void Step5()
    {
        if (m_distance > 4500 * TPCommonManager.s_bgScale)
        {
            m_step = 5;
            TPCommonManager.s_isNewPlayer = false;
        }
        else
        {
            return;
        }
        ShowALLObj();
        ShowGift(4);
    }
    /// <summary>
    /// 控制游戏是否暂停
    /// </summary>
    /// <param name="flag">如果为真则暂停否则继续</param>
    void Parse(bool flag)
    {
        if (flag)
        {
            // Resuming restores the value captured in Start, not 1.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = TPCommonManager.s_timeScale;
        }
        TPCommonManager.s_isParse = flag;
    }
    IEnumerator Delay(float time)
    {
        // WaitForSeconds runs on scaled time, so this wait stalls while timeScale is 0.
        yield return new WaitForSeconds(time);
        ShowGameObj(m_camera, false);
    }
    void OnDestroy()
    {
        UIEventListener.Get(m_btnF1).onClick -= OnClick;
        UIEventListener.Get(m_boomShow).onClick -= OnBoomShow;
        // Tear-down marks the tutorial finished: the player can be hit again, NewPlayer is stored
        // as 1 and the level is set to 1.
        TPCommonManager.s_isPlayerNoHit = false;
        PlayerPrefs.SetInt("NewPlayer", 1);
        TPCommonManager.s_level = 1;
        TPCommonManager.s_isNewPlayer = false;
    }
}

/*
 * Scrolls this camera object up every frame by m_cameraSpeed times frame time times s_bgScale, and
 * shakes it sideways when planes die, all from one coroutine started in Start. Death events
 * subscribed in Awake add shake time to m_left: the player's death adds m_player, an elite enemy's
 * adds m_elite, and a boss death queues three pulses of m_boss after m_bossShakeTime. Each frame
 * with time left, OnShake spends m_decay and nudges X by a sine of the remaining time, while every
 * second frame snaps X and Z back to their values from Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TPMoveCamera : MonoBehaviour 
{
    public enum EShakeScene
    {
        Shake_Common = 0,       //通用
        Shake_PanelDialog       //弹窗界面
    }
    /// <summary>
    /// Shake settings; CheckOK holds only when duration, frequency and range are all above zero.
    /// </summary>
    public class ShakeCfg
    {
        public float m_duration;    //震动时长
        public int m_hz;  //频率
        public int m_range; //幅度
        public EShakeScene m_type;

        /// <summary>
        /// 缺省构造
        /// </summary>
        public ShakeCfg()
        {
            m_duration = 0.7f;
            m_hz = 75;
            m_range = 10;
            m_type = EShakeScene.Shake_Common;
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="duration">时长</param>
        /// <param name="hz">频率</param>
        /// <param name="range">幅度</param>
        /// <param name="type">场景</param>
        public ShakeCfg(float duration, int hz, int range, EShakeScene type)
        {
            m_duration = duration;
            m_hz = hz;
            m_range = range;
            m_type = type;
        }

        public bool CheckOK() //各个参数是否大于0
        {
            return (m_duration > 0 && m_hz > 0 && m_range > 0);
        }
    }

    private Transform m_tf;
    public float m_cameraSpeed = 1f;

    public ShakeCfg m_cfg;                 //相机震动幅度
    private GameObject m_shakeObj;
    /// <summary>
    /// Shake time left; each frame spends m_decay, so m_player 0.2 at decay 0.01 lasts about 20
    /// frames.
    /// </summary>
    private float m_left; 
    private float m_orginX;
    private float m_orginZ;

    public float m_batman = 0.05f ;
    public float m_elite = 0.05f;
    public float m_boss = 0.3f;
    public float m_decay = 0.01f ;
    public float m_player = 0.2f;  
    private int num = 1;
    void Awake () 
	{
	    m_tf = this.transform;
        m_shakeObj = gameObject;  //加载本身
        if (m_cfg == null)
        {
            m_cfg = new ShakeCfg();//构造函数
        }
        m_orginX=m_shakeObj.transform.localPosition.x;
        m_orginZ=m_shakeObj.transform.localPosition.z;

        // Handlers are removed in OnDestroy; both boss death events share one handler.
        TPEnemyPlane.eventDeathForEnemyPlane += new TPEnemyPlane.DelegateDeathForEnemyPlane(TPEnemyPlane_eventDeathForEnemyPlane);
        TPBossPlane.eventDeathForBoss += new TPBossPlane.DelegateDeathForBoss(TPBossPlane_eventDeathForBoss);
        TPBossPlaneForEntirety.eventDeathForBoss += new TPBossPlaneForEntirety.DelegateDeathForBoss(TPBossPlane_eventDeathForBoss);
        TPPlayerPlane.eventDeathForPlayer += new TPPlayerPlane.DelegateDeathForPlayer(TPPlayerPlane_eventDeathForPlayer);
	}

    /// <summary>
    /// Start
    /// </summary>
    IEnumerator Start()
    {
            while (true)
            {
                num++;
                // num runs 2, then 3 which resets it to 1, so this position reset fires on every
                // second frame.
                if (num % 3 == 0)
                {
                    num = 1;
                    m_shakeObj.transform.localPosition = new Vector3(m_orginX, m_shakeObj.transform.localPosition.y, m_orginZ);
                }
                if (m_left > 0) 
                {
                    OnShake();                            
                } 
                else if (m_bossShake>0) 
                {
                    // Boss pulses queue behind any running shake: a 0.3 pulse is added only once
                    // m_left is zero or below, so the three pulses run back to back.
                    m_bossShake = m_bossShake - 1;
                    m_left = m_left + m_boss;
                }
                m_tf.localPosition += new Vector3(0, m_cameraSpeed * Time.deltaTime * TPCommonManager.s_bgScale, 0);//镜头移动
                yield return 0;
            }
    }

    void OnShake()
    {
        m_left =m_left- m_decay ; 
        // The offset is sin(m_left·2π·hz)·range and is added on top of the previous one until the
        // every-second-frame reset restores X.
        float offsetX =(float)System.Math.Sin(m_left * 2f * 3.14d * m_cfg.m_hz) * m_cfg.m_range;       
		
		//左右摇晃
        m_shakeObj.transform.localPosition += new Vector3(offsetX, 0, 0);
    }


    void OnDestroy()
    {
        TPPlayerPlane.eventDeathForPlayer -= new TPPlayerPlane.DelegateDeathForPlayer(TPPlayerPlane_eventDeathForPlayer);
        TPEnemyPlane.eventDeathForEnemyPlane -= new TPEnemyPlane.DelegateDeathForEnemyPlane(TPEnemyPlane_eventDeathForEnemyPlane);
        TPBossPlane.eventDeathForBoss -= new TPBossPlane.DelegateDeathForBoss(TPBossPlane_eventDeathForBoss);
        TPBossPlaneForEntirety.eventDeathForBoss -= new TPBossPlaneForEntirety.DelegateDeathForBoss(TPBossPlane_eventDeathForBoss);
    }
    void TPPlayerPlane_eventDeathForPlayer()
    {
        m_left = m_left + m_player;
    }

    void TPBossPlane_eventDeathForBoss(int score, float lastTime)
    {
        Invoke("OnChangBossShake", m_bossShakeTime);
    }
    public float m_bossShakeTime = 0.1f;
    void OnChangBossShake()
    {
        // The count is set to 3 rather than added to, so boss deaths close together still give
        // three pulses.
        m_bossShake = 3;
    }
    int m_bossShake = 0;

    void TPEnemyPlane_eventDeathForEnemyPlane(int score, E_PLANETYPE type)
    {
        if (type == E_PLANETYPE.ELITE)
        {
            m_left = m_left + m_elite;
        }
       
    }
}

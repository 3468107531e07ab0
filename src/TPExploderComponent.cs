/*
 * Plays a timed burst of explosions around a fixed point, then destroys its own GameObject. Start
 * spreads m_times spawns evenly over m_time seconds. Each tick takes a pooled m_explode effect
 * from TPEffectManager, scales and scatters it, and marks it as an explosion when it has a
 * TPEffect. It also plays an explosion sound chosen by m_planeType.
 */
using UnityEngine;

public class TPExploderComponent : MonoBehaviour
{
    [HideInInspector]
    public GameObject m_explode;

    [HideInInspector]
    public Vector3 m_basePos;

    /// <summary>
    /// 爆炸次数
    /// </summary>
    [HideInInspector]
    public int m_times;

    /// <summary>
    /// 时间
    /// </summary>
    [HideInInspector]
    public float m_time;

    /// <summary>
    /// 比例因子
    /// </summary>
    [HideInInspector]
    public float m_scale;

    /// <summary>
    /// 偏移因子
    /// </summary>
    [HideInInspector]
    public float m_offset;
    [HideInInspector]
    public E_PLANETYPE m_planeType;

    private float m_createTime;

    private int m_count;

    // Use this for initialization
    void Start()
    {
        if (m_times <= 0)
        {
            return;
        }

        // Spawn interval: m_time 2 with m_times 4 gives one explosion every 0.5 s, after a first
        // delay of 0.1 s.
        m_createTime = m_time / m_times;

        InvokeRepeating("OnCreateExplode", 0.1f, m_createTime);

    }

    private void OnCreateExplode()
    {
        m_count++;
        // The call after the last spawn ends the burst. With m_times 4, calls 1 to 4 spawn effects
        // and call 5 cancels the repeat and destroys this object.
        if (m_count > m_times)
        {
            CancelInvoke("OnCreateExplode");
            Destroy(gameObject);
            return;
        }
        GameObject go = TPEffectManager.GetInstances().OnCreateEffect(m_explode);
        // The count has already advanced, so a tick that finds no free effect is simply lost.
        if (go == null)
        {
            return;
        }
        Vector3 localScale = go.transform.localScale;

        // Multiplies the effect's current scale by a random factor between 0.1 and m_scale.
        localScale *= Random.Range(0.1f, m_scale);

        go.transform.localScale = localScale;
        Vector3 pos = m_basePos;
        // z is forced to -1 before a random x and y offset of up to m_offset in each direction is
        // added.
        pos.z = -1;
        pos += OnRandomPos();
        go.transform.position = pos;

        if(go.GetComponent<TPEffect>() != null)
        {
            go.GetComponent<TPEffect>().m_effectPlayType = TPEffect.E_EffectPlayType.Explode;
        }



        // Plane types without a case here play no sound.
        switch (m_planeType)
        {
            /*小怪，又叫蝙蝠*/
            case E_PLANETYPE.BATMAN:
                if (TPCommonManager.s_audioManager != null)
                {
                    TPCommonManager.s_audioManager.PlayingSmallEnemyExplode();
                }
                break;
            case E_PLANETYPE.ELITE:/*精英*/
            case E_PLANETYPE.PARTS:/*部件*/
                if (TPCommonManager.s_audioManager != null)
                {
                    TPCommonManager.s_audioManager.PlayingMiddleEnemyExplode();
                }
                break;
            case E_PLANETYPE.BOSS:/*boss*/
                if (TPCommonManager.s_audioManager != null)
                {
                    TPCommonManager.s_audioManager.PlayingBigEnemyExplode();
                }
                break;
        }       
    }


    private Vector3 OnRandomPos()
    {
        float randomX = Random.Range(-m_offset, m_offset);
        float randomY = Random.Range(-m_offset, m_offset);

        return new Vector3(randomX, randomY, 0);
    }
}

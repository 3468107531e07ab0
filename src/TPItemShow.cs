using UnityEngine;

/// <summary>
/// A pooled pop-up, such as the "+ score" text: once handed out (m_flag set) it rises at m_speed
/// for m_showTime seconds, then goes back to TPPropManager's pool.
/// </summary>
public class TPItemShow : MonoBehaviour
{
    [HideInInspector]
    public bool m_flag;
    public float m_speed = 60;
    public float m_showTime = 1;

    private float m_start = -1;

    void Update()
    {
        if (!m_flag)
        {
            return;
        }
        if (m_start < 0)
        {
            m_start = Time.time;
        }
        transform.position += new Vector3(0, m_speed * Time.deltaTime, 0);
        if (Time.time - m_start >= m_showTime)
        {
            m_flag = false;
            m_start = -1;
            TPPropManager.GetInstances().DestroyPrefab(gameObject);
        }
    }
}

using UnityEngine;

/// <summary>
/// The beam of an overcharged weapon. While alive it grows its tiled sprite up to m_maxLength and,
/// every m_hitInterval seconds, hits each live enemy inside the beam.
/// </summary>
public class TPLaserBullet : MonoBehaviour
{
    [HideInInspector]
    public bool m_alive;
    public int m_attack = 10;
    public float m_width = 60;
    public float m_maxLength = 1200;
    public float m_speed = 3000;
    public float m_hitInterval = 0.1f;

    private float m_length;
    private float m_lastHit;

    public void BulletInit()
    {
        m_length = 0;
        m_lastHit = Time.time;
    }

    void Update()
    {
        if (!m_alive)
        {
            return;
        }
        m_length = Mathf.Min(m_length + m_speed * Time.deltaTime, m_maxLength);
        foreach (tk2dTiledSprite sprite in GetComponentsInChildren<tk2dTiledSprite>())
        {
            sprite.dimensions = new Vector2(sprite.dimensions.x, m_length);
        }
        if (Time.time - m_lastHit < m_hitInterval)
        {
            return;
        }
        m_lastHit = Time.time;
        Vector3 start = transform.position;
        foreach (TPEnemyPlane enemy in TPCommonManager.s_enemyAliveList.ToArray())
        {
            if (!TPBullet.IsTarget(enemy))
            {
                continue;
            }
            Vector3 at = enemy.transform.position - start;
            if (Mathf.Abs(at.x) < m_width / 2 + enemy.m_radiusForCollision && at.y >= 0 && at.y <= m_length)
            {
                enemy.OnHittedByPlane(m_attack);
            }
        }
    }
}

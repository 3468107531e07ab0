using UnityEngine;

/// <summary>
/// A pooled bullet, moved by TPBulletManager.MyUpdate along its own up axis. A player bullet hits
/// the first live enemy within that enemy's m_radiusForCollision; an enemy bullet hits the player
/// within the player's. Either way the bullet goes back to TPBulletManager, as it does once it is
/// m_decFromCamera away from the fight camera.
/// </summary>
public class TPBullet : MonoBehaviour
{
    public enum E_BulletSetParentType
    {
        Player,
        Enemy,
    }

    public enum E_BulletType
    {
        Normal,
        Laser,
    }

    [HideInInspector]
    public bool m_alive;
    public bool m_isEnemy;
    public int m_bulletID;
    public bool m_isTrackingObject;
    public E_BulletSetParentType m_bulletParent = E_BulletSetParentType.Enemy;
    public E_BulletType m_bulletType = E_BulletType.Normal;
    public int m_attack = 10;
    public float m_speed = 1000;
    public float m_rotateSpeed = 180;
    public float m_decFromCamera = 1000;

    void Awake()
    {
        TPBulletManager.Instance.m_bullet.Add(this);
    }

    void OnDestroy()
    {
        TPBulletManager.Instance.m_bullet.Remove(this);
    }

    public void MyUpdate()
    {
        if (m_bulletType != E_BulletType.Laser)
        {
            if (m_isTrackingObject)
            {
                OnTrack();
            }
            // Enemy bullets fly at the level's bullet speed coefficient.
            float speed = m_isEnemy ? m_speed * TPCommonManager.s_bulletSpeedCoefficient : m_speed;
            transform.Translate(0, speed * Time.deltaTime, 0);
        }
        if (m_isEnemy ? OnHitPlayer() : OnHitEnemy())
        {
            return;
        }
        Camera camera = TPCommonManager.m_FightCamera;
        if (camera != null && Vector2.Distance(transform.position, camera.transform.position) > m_decFromCamera * TPCommonManager.s_bgScale)
        {
            OnRecycle();
        }
    }

    private bool OnHitEnemy()
    {
        for (int i = 0; i < TPCommonManager.s_enemyAliveList.Count; i++)
        {
            TPEnemyPlane enemy = TPCommonManager.s_enemyAliveList[i];
            if (!IsTarget(enemy) || Vector2.Distance(transform.position, enemy.transform.position) >= enemy.m_radiusForCollision)
            {
                continue;
            }
            // Bullet damage * plane upgrade (per mille) * skill bonus * pet bonus.
            float attack = m_attack * (TPCommonManager.s_playerWeaponAdd / 1000f) * TPCommonManager.s_firePowerAddition * (1 + TPCommonManager.s_fireAdditionOfPet);
            enemy.OnHittedByPlane((int)attack);
            // The continue-hurt skill lets a bullet fly on through what it hits.
            if (!TPCommonManager.s_bulletContinueHurt)
            {
                OnRecycle();
                return true;
            }
        }
        return false;
    }

    private bool OnHitPlayer()
    {
        TPPlayerPlane player = TPCommonManager.s_playerCs;
        if (player == null || !player.gameObject.activeInHierarchy || Vector2.Distance(transform.position, player.transform.position) >= player.m_radiusForCollision)
        {
            return false;
        }
        player.OnHittedByPlane(m_attack);
        OnRecycle();
        return true;
    }

    /// <summary>
    /// A live enemy on the field: not a bullet and not parked at x = ±10000.
    /// </summary>
    public static bool IsTarget(TPEnemyPlane enemy)
    {
        return enemy != null && enemy.gameObject.activeInHierarchy && enemy.m_planeType != E_PLANETYPE.BULLET
            && Mathf.Abs(enemy.transform.localPosition.x) != 10000;
    }

    /// <summary>
    /// Turns toward the nearest target at m_rotateSpeed degrees a second.
    /// </summary>
    private void OnTrack()
    {
        Transform target = null;
        if (m_isEnemy)
        {
            target = TPCommonManager.s_playerCs == null ? null : TPCommonManager.s_playerCs.transform;
        }
        else
        {
            float best = float.MaxValue;
            foreach (TPEnemyPlane enemy in TPCommonManager.s_enemyAliveList)
            {
                float d = IsTarget(enemy) ? Vector2.Distance(transform.position, enemy.transform.position) : float.MaxValue;
                if (d < best)
                {
                    best = d;
                    target = enemy.transform;
                }
            }
        }
        if (target == null)
        {
            return;
        }
        Vector2 up = transform.up;
        Vector2 to = target.position - transform.position;
        float angle = Vector2.Angle(up, to);
        float side = up.x * to.y - up.y * to.x >= 0 ? 1 : -1;
        transform.Rotate(0, 0, side * Mathf.Min(angle, m_rotateSpeed * Time.deltaTime));
    }

    private void OnRecycle()
    {
        TPBulletManager.Instance.DestroyBullet(gameObject, m_bulletID);
    }
}

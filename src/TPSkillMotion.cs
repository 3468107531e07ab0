/*
 * Bomb skill: on Start it hits every live enemy in range once with TPCommonManager.s_bombHitData
 * damage. Every 0.1 s for one second it clears all live enemy bullets, optionally spawning a
 * pooled prefab at each. After one second the component removes itself, and OnDestroy cancels both
 * scheduled calls.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TPSkillMotion : MonoBehaviour
{

    /// <summary>
    /// 爆弹的攻击力
    /// </summary>
    public int m_skillAttack = 4000;
    public GameObject m_prefab;

    void Start()
    {
        // The inspector value is replaced by the global bomb damage.
        m_skillAttack = TPCommonManager.s_bombHitData;

        OnMotion();

        InvokeRepeating("DestroyBullet", 0, 0.1f);
        Invoke("Remove", 1);
    }

    private void Remove()
    {
        // Destroys only this component, not its GameObject.
        Destroy(this);
    }

    private void OnMotion()
    {
        GameObject obj = TPCommonManager.m_FightCamera.gameObject;
        if (obj == null)
        {
            return;
        }

        if (TPCommonManager.s_enemyAliveList == null)
        {
            return;
        }

        for (int i = 0; i < TPCommonManager.s_enemyAliveList.Count; i++)
        {

            if (TPCommonManager.s_enemyAliveList[i] == null)
            {
                continue;
            }

            if (Mathf.Abs(TPCommonManager.s_enemyAliveList[i].transform.localPosition.x) == 10000)
            {
                continue;
            }
            if (TPCommonManager.s_enemyAliveList[i] != null)
            {
                // The y distance is compared with half the screen height in pixels: on a
                // 1920-pixel screen, enemies up to 960 above the camera are hit.
                if (TPCommonManager.s_enemyAliveList[i].transform.position.y - obj.transform.position.y <= Screen.height / 2)
                    TPCommonManager.s_enemyAliveList[i].OnHittedByPlane(m_skillAttack);
            }
        }
    }

    private void DestroyBullet()
    {
        for (int i = 0; i < TPBulletManager.Instance.m_bullet.Count; i++)
        {
            TPBullet b = TPBulletManager.Instance.m_bullet[i];
            if (b.m_bulletParent == TPBullet.E_BulletSetParentType.Enemy && TPBulletManager.Instance.m_bullet[i].m_alive)
            {
                if (m_prefab != null)
                {
                    GameObject go = TPPropManager.GetInstances().GetPropGO(m_prefab);
                    go.transform.localPosition = b.transform.localPosition;
                }
                // Bullets are parked at x -10000 and marked not alive rather than destroyed.
                b.transform.localPosition = new Vector3(-10000, 0, 0);
                b.m_alive = false;
            }
        }
    }

    void OnDestroy()
    {
        CancelInvoke("DestroyBullet");
        CancelInvoke("Remove");
    }
}

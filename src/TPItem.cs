using UnityEngine;

/// <summary>
/// A dropped item. It drifts down at m_speed; when the player comes within reach it raises
/// eventItem with its type (a bullet item also powers up the player's weapon and a shield item
/// opens the player's shield) and leaves the field: back to TPPropManager's pool if it came from
/// there, else destroyed. It also leaves once it is m_decFromCamera away from the fight camera.
/// </summary>
public class TPItem : MonoBehaviour
{
    public delegate void DelegateItem(E_ItemType type);
    public static event DelegateItem eventItem;

    public E_ItemType m_itemType = E_ItemType.Gold;
    public float m_speed = 100;
    public float m_radius = 40;
    public float m_decFromCamera = 1000;

    private bool m_eaten;

    /// <summary>
    /// Makes a pooled item ready to be picked up again.
    /// </summary>
    public void Reset()
    {
        m_eaten = false;
    }

    void Update()
    {
        if (m_eaten)
        {
            return;
        }
        transform.position += new Vector3(0, -m_speed * Time.deltaTime, 0);
        TPPlayerPlane player = TPCommonManager.s_playerCs;
        if (player != null && player.gameObject.activeInHierarchy
            && Vector2.Distance(transform.position, player.transform.position) < TPCommonManager.s_radiusForCollisionForPlayer + m_radius)
        {
            m_eaten = true;
            TPWeaponManager weapon = player.GetComponentInChildren<TPWeaponManager>();
            if (m_itemType == E_ItemType.IntensifyBullet && weapon != null)
            {
                weapon.WeaponAddStrong();
            }
            else if (m_itemType == E_ItemType.Shield)
            {
                player.OpenProtected();
            }
            if (eventItem != null)
            {
                eventItem(m_itemType);
            }
            OnLeave();
            return;
        }
        Camera camera = TPCommonManager.m_FightCamera;
        if (camera != null && Vector2.Distance(transform.position, camera.transform.position) > m_decFromCamera * TPCommonManager.s_bgScale)
        {
            OnLeave();
        }
    }

    private void OnLeave()
    {
        // TPItemManager names the drops it makes "Item_..."; the rest are TPPropManager's.
        if (name.StartsWith("Item_"))
        {
            Destroy(gameObject);
        }
        else
        {
            TPPropManager.GetInstances().DestroyPrefab(gameObject);
        }
    }
}

/*
 * Shows the selected player plane in the menu and attaches the saved pet to it. Start shows the
 * plane for the current selection and subscribes to TPMainUI's plane-change event. OnChangePlane
 * activates the plane object whose name ends in that id, either now or after 0.6 s, and each shown
 * plane gets two pet clones on its anchor1 and anchor2 children. Loaded pet prefabs are cached in
 * a static dictionary that OnDestroy clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TPPlayerShow : MonoBehaviour
{
    private static Dictionary<int, UnityEngine.Object> m_objs = new Dictionary<int, UnityEngine.Object>();
    public GameObject[] m_player;
    private int m_planeID = 0;

    // Use this for initialization
    void Start()
    {
        OnChangePlane((int)TPCommonManager.s_MySelectPlaneId,0);
        TPMainUI.eventPlaneChange += OnChangePlane;
    }

    void OnCreatePet(Transform clone)
    {
        int id = 0;
        // FightPet holds the pet id; 0 or a missing key means no pet, and TPLogin deletes the key
        // on every launch.
        if ((id = PlayerPrefs.GetInt("FightPet", 0)) == 0)
            return;

        Transform anchor1 = clone.FindChild("anchor1");
        Transform anchor2 = clone.FindChild("anchor2");
        if (null == anchor1 || null == anchor2) return;

        OnCreatePet(anchor1, anchor2, id);
    }

    void OnCreatePet(Transform anchor1, Transform anchor2, int id)
    {
        UnityEngine.Object temp;
        // A failed load is stored as null too, so later requests for that id return early without
        // loading again.
        if (m_objs.TryGetValue(id, out temp) == false)
        {
            temp = Resources.Load("Prefabs/Plane/PlayerPlane/UIBullet/PetPlane" + id);
            m_objs.Add(id,temp);
        }
        
        if (temp == null) return;
        // The existing pet on each anchor is destroyed before new clones are added, so changing
        // pets replaces them rather than stacking them.
        if (anchor1.childCount > 0)
        {
            Transform child = anchor1.GetChild(0);
            if(child != null)
            {
                Destroy(child.gameObject);
            }
            child = anchor2.GetChild(0);
            if(child != null)
            {
                Destroy(child.gameObject);
            }
        }
        GameObject m_pet1 = OnInstantiatePet(temp, id, anchor1);
        // The plane id and pet id are concatenated as text: plane 101 with pet 2 gives "an1:1012".
        m_pet1.name = "an1:" + m_planeID + id;
        GameObject m_pet2 = OnInstantiatePet(temp, id, anchor2);
        m_pet2.name = "an2:" + m_planeID + id;
    }

    GameObject OnInstantiatePet(UnityEngine.Object temp, int id, Transform anchor)
    {
        GameObject ui = UnityEngine.Object.Instantiate(temp) as GameObject;
        // Local scale and position are read before parenting and reapplied after, so the pet keeps
        // the prefab's values relative to the anchor; rotation is reset to identity.
        Vector3 scale = ui.transform.localScale;
        Vector3 position = ui.transform.localPosition;
        ui.transform.parent = anchor;
        ui.transform.localScale = scale;
        ui.transform.localRotation = new Quaternion(0, 0, 0, 1);
        ui.transform.localPosition = position;
        return ui;
    }

    void IsShowPlane(bool flag)
    {
        // Hides or shows the parent; on show, pets are rebuilt on every active plane.
        this.transform.parent.gameObject.SetActive(flag);
        if ( flag == true)
        {
            for(int i = 0;i < this.transform.childCount;i++)
            {
                GameObject temp = this.transform.GetChild(i).gameObject;
                if(temp.activeSelf)
                    OnCreatePet(temp.transform);
            }
        }
    }

    //切换飞机
    void OnChangePlane(int id, int type)
    {
        if ( m_player.Length <= 0 )
            return;

        m_planeID = id;
        GameObject temp;
        for (int i = 0; i < m_player.Length; i++)
        {
            temp = m_player[i];
            // Planes are matched by the last three characters of their name, e.g. "Plane101" gives
            // 101; a shorter or non-numeric suffix throws. Non-matching planes are hidden at once.
            if (OnGetID(temp.name,3) == id)
            {
                // Type 0 shows the plane immediately; any other type waits 0.6 s in ShowPlane
                // first.
                if(type==0)
                {
                    temp.SetActive(true);
                    OnCreatePet(temp.transform);
                }
                else
                StartCoroutine(ShowPlane(temp));
            }
            else
                temp.SetActive(false);
        }
    }

    IEnumerator ShowPlane(GameObject temp)
    {
        yield return new WaitForSeconds(0.6f);
        temp.SetActive(true);
        OnCreatePet(temp.transform);
    }
    /// <summary>
    /// 操作武器
    /// </summary>
    /// <param name="obj">飞机出现时的对象</param>
    /// <param name="type">默认点亮 单神 双神 炸弹</param>
    void OnOperWeapon(GameObject obj, E_StartWeaponType type)
    {
        Transform arms = obj.transform.Find("LV1"); //当前所拥有的武器组
        for (int i = 0; i < arms.childCount; i++)
        {
            TPWeaponMotion wm = arms.GetChild(i).GetComponent<TPWeaponMotion>();
            if (wm == null)
                return;
        }

    }

    private int OnGetID(string name,int len)
    {
        return int.Parse(name.Substring(name.Length - len));
    }

    void OnDestroy()
    {
        // The event is static, so unsubscribing keeps it from calling this destroyed component.
        TPMainUI.eventPlaneChange -= OnChangePlane;
        TPCommonManager.s_ZenviRioManager.OnRemoveType(E_UIType.PLAYER, gameObject);
        m_objs.Clear();
        
    }
}

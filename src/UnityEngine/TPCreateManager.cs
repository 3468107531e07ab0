/*
 * Pools enemy plane instances per prefab and drives the live enemies. MyInit empties the pools.
 * MyLoad, which needs m_prefabLibrary set, finds or creates the "Create" parent and fills the
 * pools in advance through CreateMethod; these instances are parked far off-screen with behaviour
 * off and weapons closed. GetObjInList hands out a free instance: it switches on the TPEnemyPlane
 * behaviour, registers Enemy-tagged planes in TPCommonManager.s_enemyAliveList and resets weapons,
 * and it creates a new instance or pool when none is free. MyDestroy routes removals, sending
 * pooled planes back through HideCreate and deactivating or destroying the rest.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class TPCreateManager
    {

        /// <summary>
        /// Pool of instances made from m_prefab; pools are matched by prefab reference.
        /// </summary>
        public class createPool
        {
            public GameObject m_prefab;

            public List<TPPlanePool> m_list;
        }

        /// <summary>
        /// 存储
        /// </summary>
        public class TPPlanePool
        {
            public GameObject m_obj;

            public TPEnemyPlane[] m_planeCs;

            /// <summary>
            /// True while the instance is handed out; GetObjInList sets it, and HideCreate clears it.
            /// </summary>
            public bool m_live;

            public TPWeaponMotion[] m_weapon;
        }

        /// <summary>
        /// MyLoad and CreateMethod read this library: prefabs[i] is created num[i] times, and
        /// CreateMethod only creates prefabs listed here.
        /// </summary>
        public TPPreLoadedPrefabs m_prefabLibrary;
        public List<createPool> m_createPoolList = new List<createPool>();

        private GameObject m_parentObj;

        /// <summary>
        /// This class only reads this list; MyUpdate ticks each non-null entry.
        /// </summary>
        public List<TPEnemyCreate> m_enemyList = new List<TPEnemyCreate>();

        /// <summary>
        /// Holds the component that MyDestroy looks up.
        /// </summary>
        private TPEnemyPlane m_tpEnemy;

        public static TPCreateManager m_createManager = null;
        public static TPCreateManager GetInstance
        {
            get
            {
                if (m_createManager == null)
                {
                    m_createManager = new TPCreateManager();
                }
                return m_createManager;
            }
        }

        /// <summary>
        /// 生成
        /// </summary>
        public GameObject CreateMethod(GameObject myPrefab)
        {
            if (myPrefab == null)
            {
                return null;
            }
            GameObject obj = null;
            createPool cPool;
            bool isCreatd = false;
            // isCreatd records whether a pool for this prefab already exists.
            if (m_createPoolList.Count > 0)
            {
                for (int i = 0; i < m_createPoolList.Count; i++)
                {
                    if (m_createPoolList[i].m_prefab == myPrefab)
                    {
                        isCreatd = true;
                    }
                }
            }
            // A prefab missing from m_prefabLibrary is not created here, and the method returns
            // null.
            bool isbel = false;
            //确定是否可以创建
            for (int i = 0; i < m_prefabLibrary.prefabs.Length; i++)
            {
                if (m_prefabLibrary.prefabs[i] == myPrefab)
                {
                    isbel = true;
                }
            }
            if (isbel && !isCreatd)
            {
                // First instance of this prefab, so it starts a new pool.
                obj = (GameObject)Object.Instantiate(myPrefab);
                obj.transform.parent = m_parentObj.transform;
                // Parked far off-screen under the Create parent until GetObjInList hands it out.
                obj.transform.localPosition = new Vector3(-10000, 100000, 0);
                // Removes the "(Clone)" suffix Unity adds; for example, "Bat(Clone)" becomes
                // "Bat".
                obj.name = obj.name.Split('(')[0];
                cPool = new createPool();
                cPool.m_prefab = myPrefab;
                cPool.m_list = new List<TPPlanePool>();
                var plane = new TPPlanePool();
                plane.m_obj = obj;
                plane.m_live = false;
                // Planes created in advance start idle: behaviour off, not in the alive list, and
                // weapons closed by GetWmCs.
                plane.m_planeCs = GetPlaneCs(obj, false);
                plane.m_weapon = GetWmCs(obj);
                cPool.m_list.Add(plane);
                m_createPoolList.Add(cPool);
                return obj;
            }
            // A pool already exists, so the new instance is appended to the matching pool.
            if (isbel && isbel)
            {
                obj = (GameObject)Object.Instantiate(myPrefab);
                obj.transform.parent = m_parentObj.transform;
                obj.transform.localPosition = new Vector3(-10000, 100000, 0);
                obj.name = obj.name.Split('(')[0];
                for (int i = 0; i < m_createPoolList.Count; i++)
                {
                    if (m_createPoolList[i].m_prefab == myPrefab)
                    {
                        cPool = m_createPoolList[i];
                        cPool.m_prefab = myPrefab;
                        var plane = new TPPlanePool();
                        plane.m_obj = obj;
                        plane.m_live = false;
                        plane.m_planeCs = GetPlaneCs(obj, false);
                        plane.m_weapon = GetWmCs(obj);
                        cPool.m_list.Add(plane);
                    }
                }
                return obj;
            }
            return obj;
        }

        public GameObject GetObjInList(GameObject listObj, bool isInit = false)
        {
            bool isNull = false;
            GameObject obj = null;
            for (int i = 0; i < m_createPoolList.Count; i++)
            {
                if (listObj == m_createPoolList[i].m_prefab)
                {
                    // Entries are scanned in order and the first free one is reused; null entries
                    // are removed along the way.
                    for (int j = 0; j < m_createPoolList[i].m_list.Count; j++)
                    {
                        if (m_createPoolList[i].m_list[j] == null)
                        {
                            m_createPoolList[i].m_list.Remove(m_createPoolList[i].m_list[j]);
                            m_createPoolList[i].m_list.TrimExcess();
                            continue;
                        }
                        if (!m_createPoolList[i].m_list[j].m_live)
                        {
                            obj = m_createPoolList[i].m_list[j].m_obj;
                            m_createPoolList[i].m_list[j].m_live = true;

                            bool isUseBehaviour = false;

                            //预控制行为脚本
                            foreach (TPEnemyPlane eb in m_createPoolList[i].m_list[j].m_planeCs)
                            {
                                // Both flags are set on every plane in the instance, child planes
                                // included.
                                eb.m_isBehaviourAction = true;
                                eb.m_isBehaviourReset = true;
                                if (eb.gameObject.tag.Equals("Enemy"))
                                {
                                    // Removing and then adding keeps each plane in the alive list
                                    // only once, moved to the end.
                                    TPCommonManager.s_enemyAliveList.Remove(eb);
                                    TPCommonManager.s_enemyAliveList.Add(eb);
                                }

                                // If any plane drives its weapons by behaviour, none of the
                                // instance's weapons is reset here.
                                if (eb.m_weaponType == E_Behaviour_Weapon.USEBEHAVIOUR)
                                {
                                    isUseBehaviour = true;
                                }
                            }

                            if (!isUseBehaviour)
                            {
                                foreach (TPWeaponMotion wm in m_createPoolList[i].m_list[j].m_weapon)
                                {
                                    wm.ResetStartWeapon(true);
                                }
                            }
                            isNull = true;
                            break;
                        }
                    }
                    //没有找到
                    if (!isNull)
                    {
                        // Every entry is live, so a new instance joins this pool already live,
                        // with its Enemy-tagged planes registered and its weapons left as
                        // instantiated.
                        obj = (GameObject)Object.Instantiate(listObj);
                        obj.transform.parent = m_parentObj.transform;
                        obj.name = obj.name.Split('(')[0];
                        TPPlanePool plane = new TPPlanePool();
                        plane.m_obj = obj;
                        plane.m_live = true;
                        plane.m_planeCs = GetPlaneCs(obj, true);
                        plane.m_weapon = obj.GetComponentsInChildren<TPWeaponMotion>(true);
                        m_createPoolList[i].m_list.Add(plane);
                    }
                }
            }

            //直接new出一个
            if (!obj)
            {
                // No pool holds listObj, so a new pool is started with a live instance. Unlike
                // CreateMethod, this path needs no library entry.
                obj = (GameObject)Object.Instantiate(listObj);
                obj.transform.parent = m_parentObj.transform;
                obj.name = obj.name.Split('(')[0];
                createPool cPool = new createPool();
                cPool.m_prefab = listObj;
                cPool.m_list = new List<TPPlanePool>();
                var plane = new TPPlanePool();
                plane.m_obj = obj;
                plane.m_live = true;
                plane.m_planeCs = GetPlaneCs(obj, true);
                plane.m_weapon = obj.GetComponentsInChildren<TPWeaponMotion>(true);
                cPool.m_list.Add(plane);
                m_createPoolList.Add(cPool);
            }
            return obj;
        }


        /// <summary>
        /// Parks a pooled plane off-screen with its weapons closed and frees it for GetObjInList;
        /// false when obj is in no pool.
        /// </summary>
        public bool HideCreate(GameObject obj)
        {
            for (int i = 0; i < m_createPoolList.Count; i++)
            {
                createPool cPool = m_createPoolList[i];
                for (int j = 0; j < cPool.m_list.Count; j++)
                {
                    if (cPool.m_list[j].m_obj == obj)
                    {
                        // Parks the object at local x -10000 and y 0, keeping its z.
                        obj.transform.localPosition = new Vector3(-10000, 0, obj.transform.localPosition.z);
                        foreach (TPWeaponMotion wm in cPool.m_list[j].m_weapon)
                        {
                            wm.CloseWeapon();
                        }
                        // Marks the entry free, so the next GetObjInList for this prefab can reuse
                        // it.
                        cPool.m_list[j].m_live = false;
                        return true;
                    }
                }
            }
            return false;
        }

        public void DestoryCreate()
        {
            // Object.Destroy takes effect at the end of the frame, so childCount stays fixed while
            // the loop below runs.
            if (m_parentObj.transform.childCount <= 0)
            {
                return;
            }
            for (int i = 0; i < m_parentObj.transform.childCount; i++)
            {
                Object.Destroy(m_parentObj.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        ///释放资源用
        /// </summary>
        public void MyUnLoad()
        {
            // Clears the pools and the shared alive list; the pooled objects themselves are not
            // destroyed here.
            m_createPoolList.Clear();
            TPCommonManager.s_enemyAliveList.Clear();
        }

        public void MyLoad()
        {
            m_parentObj = GameObject.Find("Create");
            if (m_parentObj == null)
            {
                m_parentObj = new GameObject();
                m_parentObj.name = "Create";
            }
            if (m_prefabLibrary == null)
            {
                return;
            }
            for (int i = 0; i < m_prefabLibrary.prefabs.Length; i++)
            {
                for (int j = 0; j < m_prefabLibrary.num[i]; j++)
                {
                    CreateMethod(m_prefabLibrary.prefabs[i]);
                }
            }
        }

        public void MyInit()
        {
            if (m_createPoolList != null)
            {
                // Because the list is present, this also empties s_enemyAliveList.
                MyUnLoad();
            }
            m_createPoolList = new List<createPool>();
        }

        public void MyUpdate()
        {
            // Ticks the creators first, then every live enemy. Unity's overloaded == also makes
            // the null checks skip destroyed objects.
            for (int i = 0; i < m_enemyList.Count; i++)
            {
                if (m_enemyList[i] == null)
                {
                    continue;
                }
                m_enemyList[i].MyUpdate();
            }

            for (int i = 0; i < TPCommonManager.s_enemyAliveList.Count; i++)
            {
                if (TPCommonManager.s_enemyAliveList[i] != null)
                {
                    TPCommonManager.s_enemyAliveList[i].MyUpdate();
                }
            }
        }

        //在这儿设置一些参数
        private TPEnemyPlane[] GetPlaneCs(GameObject obj, bool isLive)
        {
            // Passing true includes inactive children, so disabled sub-planes are configured as
            // well.
            TPEnemyPlane[] planes = obj.GetComponentsInChildren<TPEnemyPlane>(true);
            foreach (TPEnemyPlane ep in planes)
            {
                // isLive false leaves the behaviour of a plane created in advance switched off;
                // true also registers Enemy-tagged planes as alive.
                ep.m_isBehaviourAction = isLive;

                //如果，发现存活的飞机就添加进去
                if (isLive && ep.gameObject.tag.Equals("Enemy"))
                {
                    TPCommonManager.s_enemyAliveList.Add(ep);
                }
            }
            return planes;
        }

        private TPWeaponMotion[] GetWmCs(GameObject obj)
        {
            TPWeaponMotion[] tpwm = obj.GetComponentsInChildren<TPWeaponMotion>(true);
            foreach (TPWeaponMotion t in tpwm)
            {
                t.CloseWeapon(true);
            }
            return tpwm;
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void MyDestroy(GameObject obj)
        {
            if (obj)
            {
                // The assignment inside the condition means only a TPEnemyPlane on the root has
                // its behaviour switched off.
                if (m_tpEnemy = obj.GetComponent<TPEnemyPlane>())
                {
                    m_tpEnemy.m_isBehaviourAction = false;
                }
            }
            //如果是子弹就不销毁,因为子弹全部在一个Create下
            // An object already gone (null or destroyed) is left alone too.
            if (!obj || obj.name.StartsWith("Bullet") || obj.name.StartsWith("Player_"))
            {
                return;
            }


            //如果是最终关卡的boss，就不销毁，防止引用丢失
            if (obj.GetComponentInChildren<TPBossPlaneForEntirety>() != null)
            {
                // Any object holding that boss component is only deactivated; it is neither
                // destroyed nor pooled.
                obj.SetActive(false);
                return;
            }

            // A pooled plane goes back to its pool, to be handed out again.
            if (HideCreate(obj))
            {
                return;
            }
            // Objects in no pool are destroyed.
            Object.Destroy(obj);
        }
    }
}

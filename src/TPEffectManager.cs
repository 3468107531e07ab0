/*
 * Keeps pools of effect objects made in advance, one pool per prefab, in a static list that every
 * caller shares. MyInit finds or creates the "Effect" parent object, and it must run before
 * MyLoad, which fills a pool for each preloaded prefab. Each instance is parked off-screen and
 * given a TPEffectComponent that records whether it plays particles or a sprite animation.
 * OnCreateEffect hands out a free instance, marks it live and restarts it. The component clears
 * the live flag itself when playback ends, which returns the instance to its pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class TPEffectManager
{
    public class EffectPool
    {
        /// <summary>
        /// 对应的预设体
        /// </summary>
        public GameObject m_prefabs;
        public List<GameObject> m_list = new List<GameObject>();
    }

    private static TPEffectManager m_effectManager = null;
    /// <summary>
    /// This list is static, so every manager instance shares it. MyUnLoad only empties the list and
    /// does not destroy the pooled objects.
    /// </summary>
    public static List<EffectPool> m_listOfEffects = new List<EffectPool>();

    private GameObject m_effectParent;

    public static TPEffectManager GetInstances()
    {
        if (m_effectManager == null)
        {
            m_effectManager = new TPEffectManager();
        }
        return m_effectManager;
    }


    public void MyInit()
    {
        m_effectParent = GameObject.Find("Effect");
        if (m_effectParent == null)
        {
            m_effectParent = new GameObject();
            m_effectParent.name = "Effect";
        }
    }

    public void MyUpdate()
    {

    }




    public void MyLoad(TPPreLoadedPrefabs preloaded)
    {
        // prefabs and num are read by the same index: prefab i gets num[i] instances.
        for (int i = 0; i < preloaded.prefabs.Length; i++)
        {
            OnCreatePrefabs(preloaded.prefabs[i], preloaded.num[i]);
        }
    }


    private void OnCreatePrefabs(GameObject obj, int num)
    {
        EffectPool em = new EffectPool();
        em.m_prefabs = obj;
        for (int j = 0; j < num; j++)
        {
            em.m_list.Add(OnCreatePrefabs(obj));
        }
        m_listOfEffects.Add(em);
    }

    private GameObject OnCreatePrefabs(GameObject obj)
    {
        GameObject go = (GameObject)Object.Instantiate(obj);
        Vector3 localScale = go.transform.localScale;
        // The position is set before parenting, so the instance sits at world x 20000. Assigning
        // the parent keeps that world position, and m_initPos then records the matching local
        // position as the parking spot that effects return to.
        go.transform.localPosition = new Vector3(20000, 0, 0);
        go.transform.parent = m_effectParent.transform;
        // Assigning a parent keeps the world scale, so the prefab's own local scale is put back
        // here.
        go.transform.localScale = localScale;
        ParticleSystem ps = go.GetComponent<ParticleSystem>();

        TPEffectComponent tec = go.AddComponent<TPEffectComponent>();
        tec.m_initPos = go.transform.localPosition;
        tec.m_initScale = go.transform.localScale;
        tec.m_live = false;
        tec.m_parent = m_effectParent.transform;
        // A ParticleSystem on the root takes priority. The animator is checked only when there is
        // none, and m_type is set only when one of the two is found.
        if (ps != null)
        {       
            tec.m_particly = ps;
            tec.m_type = E_TypeOfEffect.PARTICLE;
        }
        else
        {
            tk2dSpriteAnimator ani = go.GetComponent<tk2dSpriteAnimator>();
            if (ani != null)
            {             
                tec.m_animation = ani;
                tec.m_type = E_TypeOfEffect.ANIMATION;
            }
        }

        return go;
    }


    public void MyUnLoad()
    {
        m_listOfEffects.Clear();
    }


    public GameObject OnCreateEffect()
    {
        GameObject effect;
        TPEffectComponent tec;
        EffectPool em = null;
        // This overload uses only the first pool and never grows it. It returns null when that
        // pool has no prefab or when every instance is live.
        em = m_listOfEffects[0];
        if (em.m_prefabs == null)
        {
            return null;
        }
        for (int i = 0; i < em.m_list.Count; i++)
        {
            effect = em.m_list[i];
            tec = effect.GetComponent<TPEffectComponent>();
            if (tec.m_live)
            {
                continue;
            }
            tec.m_live = true;

            tec.OnRestart();

            return effect;
        }

        return null;
    }

    /// <summary>
    /// 根据传人的对象在特效库中查找相应的对象
    /// </summary>
    /// <param name="obj"></param>
    /// <returns>返回obj,未查找到则返回空</returns>
    public GameObject OnCreateEffect(GameObject obj)
    {
        EffectPool em = null;
        GameObject effect = null;
        TPEffectComponent tec;
        for (int i= 0; i<m_listOfEffects.Count; i++)
        {
            em = m_listOfEffects[i];
            if (em.m_prefabs == null)
            {
                continue;
            }
            if (em.m_prefabs != obj)
            {
                continue;
            }
            for (int j = 0; j < em.m_list.Count; j++)
            {
                effect = em.m_list[j];
                if (effect == null)
                {
                    continue;
                }
                tec = effect.GetComponent<TPEffectComponent>();
                if (tec.m_live)
                {
                    continue;
                }
                tec.m_live = true;

                tec.OnRestart();

                return effect;
            }

            // Every instance in the matching pool is live, so the pool grows by one new instance,
            // which is restarted and returned. If no pool holds obj, the result stays null.
            effect = OnCreatePrefabs(obj);
            em.m_list.Add(effect);
            tec = effect.GetComponent<TPEffectComponent>();
            if (tec.m_live)
            {
                continue;
            }
            tec.m_live = true;

            tec.OnRestart();

            return effect;
        }

        return effect;
    }

}

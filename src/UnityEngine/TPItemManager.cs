/*
 * Spawns item drops at a position, using parallel arrays of prefabs and percentages. CreateProp
 * chooses one of two modes: a single weighted pick, or an independent roll for each item.
 */
using System;
using UnityEngine;

namespace UnityEngine
{
    public class TPItemManager
    {
        public static TPItemManager m_itemManager=null;
        public static TPItemManager Instance
        {
            get 
            {
                if (m_itemManager == null)
                {
                    m_itemManager = new TPItemManager();
                }
                return m_itemManager;
            }
        } 
        public  void CreateProp (Vector3 position, GameObject[] prefabs, int[] probability, E_TypeOfProbability type)
        {
            // Any type other than SIMPLE or COMPLEX spawns nothing.
            switch (type)
            {
                case E_TypeOfProbability.SIMPLE:
                    OnSimpleFunForProp(position, prefabs, probability);
                    break;
                case E_TypeOfProbability.COMPLEX:
                    OnComplexFunForProp(position, prefabs, probability);
                    break;
            }
        }

        /// <summary>
        /// 简单型
        /// </summary>
        /// <param name="position"></param>
        /// <param name="prefabs"></param>
        /// <param name="probability"></param>
        private void OnSimpleFunForProp(Vector3 position, GameObject[] prefabs, int[] probability)
        {
            if (probability.Length == 0)
            {
                return;
            }

            // The integer Range excludes its upper bound, so the roll is 1 to 100.
            int ran = UnityEngine.Random.Range(1, 101);       
            int sum = 0;
            for (int i = 0; i < probability.Length; i++)
            {
                sum += probability[i];
                // Cumulative pick: with {20, 30}, rolls 1–20 drop prefab 0, rolls 21–50 drop
                // prefab 1, and rolls 51–100 drop nothing, so at most one item drops.
                if (ran <= sum)
                {
                    OnCreateProp(position, prefabs[i]);
                    break;
                }
            }
        }

        private void OnCreateProp(Vector3 pos, GameObject prefab)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
            // The item keeps the prefab's own z and takes x and y from the drop point.
            pos.z = go.transform.position.z;
            go.transform.position = pos;
            // The name is "Item_" plus the prefab name, for example Item_Coin.
            go.name = "Item_" + prefab.name;
        }

        /// <summary>
        /// 复合型
        /// </summary>
        /// <param name="position"></param>
        /// <param name="prefabs"></param>
        /// <param name="probability"></param>
        private void OnComplexFunForProp(Vector3 position, GameObject[] prefabs, int[] probability)
        {        
            int ran = 0;
            for (int i = 0; i < probability.Length; i++)
            {
                ran = UnityEngine.Random.Range(1, 101);
                // Each entry rolls on its own: with {50, 10}, item 0 drops half the time and item
                // 1 a tenth of the time, so zero, one or both can drop.
                if (ran <= probability[i])
                {  
                    OnCreateProp(position, prefabs[i]);                
                }
            }
        }

    }
}

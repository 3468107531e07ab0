/*
 * Pools bullet GameObjects by prefab, so firing can reuse a parked instance instead of creating a
 * new one. CreatBullet first looks for a pooled entry whose TPBullet is not alive. Otherwise it
 * instantiates a copy, adds it to that prefab's pool up to a cap and marks it alive. DestroyBullet
 * reverses this by marking the bullet dead and moving it to x = -10000. Enemy bullets join or
 * leave TPCommonManager.s_enemyAliveList along with their alive flag, and MyLoad prewarms the
 * pools through CreatBullet with pooling turned off.
 */
using System.Collections.Generic;

namespace UnityEngine
{			
	public class TPBulletManager
	{
		/// <summary>
		/// Optional prefab table. When set, num[n] caps the pool for prefabs[n], MyLoad prewarms
		/// from it, and new instances are parented under a "Bullet" object.
		/// </summary>
		public TPPreLoadedPrefabs m_bulletLibrary = null;
		/// <summary>
		/// One pool per prefab, matched by reference through m_prefab.
		/// </summary>
		public class TPBulletPool
		{
			public GameObject m_prefab = null;
			public List<TPBulletMyselfInfo> m_list = null;
		}
		public class TPBulletMyselfInfo
		{
			public GameObject m_obj = null;
			public TPBullet m_bulletCs = null;
		}
		public List<TPBulletPool> m_bulletPool = new List<TPBulletPool>();

		/// <summary>
		/// Fallback cap for prefabs that are absent from m_bulletLibrary.
		/// </summary>
		public int m_bulletMax = 20;
		public List<TPBullet> m_bullet = new List<TPBullet>();

		public TPBulletManager()
		{
		}
		public static TPBulletManager m_bulletManager = null;
		public static TPBulletManager Instance
		{
			get 
			{
				if(m_bulletManager == null)
				{
					m_bulletManager = new TPBulletManager();
				}
				return m_bulletManager;
			}
		}
		/// <summary>
		/// bsave skips pooling entirely: a fresh instance is returned unrecorded and its alive flag
		/// is left as is. isUsePool false skips the reuse search and stores the new instance dead.
		/// </summary>
		public GameObject CreatBullet(GameObject myPrefab,bool bsave = false,bool isUsePool = true)
		{
			if(myPrefab == null)
			{
				return null;
			}
			TPBulletMyselfInfo info = new TPBulletMyselfInfo();
			if(bsave)
			{
				info.m_obj = GameObject.Instantiate(myPrefab) as GameObject;
				info.m_bulletCs = info.m_obj.GetComponent<TPBullet>();
				return info.m_obj;
			}
			if(isUsePool)
			{
				for(int kk = 0;kk <this.m_bulletPool.Count ;kk++)
				{
					TPBulletPool pool = this.m_bulletPool [kk];
					if(pool == null)
					{
						continue;
					}
					if(pool.m_prefab == myPrefab)
					{
						for(int k = 0;k < pool.m_list.Count ;k++)
						{
							if(pool.m_list[k] == null)
							{
								continue;
							}
							// A slot is free when its object still exists, by Unity's bool check,
							// and its bullet is not alive.
							if(pool.m_list[k].m_obj && !pool.m_list[k].m_bulletCs.m_alive)
							{
								info = pool.m_list[k];
								if(info.m_bulletCs != null)
								{
									info.m_bulletCs.m_alive = true;
									if(info.m_bulletCs.m_isEnemy)
									{
										TPCommonManager.s_enemyAliveList.Add(info.m_obj.GetComponentInChildren<TPEnemyPlane>());
									}
								}
								return info.m_obj;
							}
						}
					}
				}
			}
			bool hasPool = false;
			info.m_obj = GameObject.Instantiate(myPrefab) as GameObject;
			info.m_bulletCs = info.m_obj.GetComponent<TPBullet>();

			if(null != this.m_bulletLibrary)
			{
				GameObject father = GameObject.Find("Bullet");
				if(father == null)
				{
					father = new GameObject();
					father.name = "Bullet";
				}
				info.m_obj.transform.parent = father.transform;
				// Moves the copy off to x = -10000 but keeps its z. DestroyBullet parks objects at
				// the same spot.
				info.m_obj.transform.localPosition = new Vector3(-10000,0,info.m_obj.transform.localPosition.z);
			}
			
			for(int k = 0;k < this.m_bulletPool.Count ;k++)
			{
				TPBulletPool pool = this.m_bulletPool [k];
				if(pool.m_prefab == myPrefab)
				{
					// Cap lookup: if prefabs[2] == myPrefab and num[2] = 30, max is 30. A prefab
					// that is not in the library keeps m_bulletMax, 20.
					int max = m_bulletMax;
					if(null != m_bulletLibrary)
					{
						for(int n = 0;n < m_bulletLibrary.prefabs.Length ;n++)
						{
							if(m_bulletLibrary.prefabs[n] == myPrefab)
							{
								max = m_bulletLibrary.num[n];
								break;
							}
						}
					}
					// The test is strictly greater. With max 20, a pool at 20 still accepts one
					// more and stops at 21. Beyond that, instances are returned alive but never
					// recorded.
					if(pool.m_list.Count > max)
					{
						if(info.m_bulletCs != null)
						{
							info.m_bulletCs.m_alive = true;
							if(info.m_bulletCs.m_isEnemy)
							{
								TPCommonManager.s_enemyAliveList.Add(info.m_obj.GetComponentInChildren<TPEnemyPlane>());
							}
						}
						return info.m_obj;
					}
					pool.m_list.Add(info);
					hasPool = true;
					break;
				}
			}
			// The first instance of a prefab starts its pool. This path adds without any cap
			// check.
			if(!hasPool)
			{
				TPBulletPool newPool = new TPBulletPool();
				newPool.m_prefab = myPrefab;
				newPool.m_list = new List<TPBulletMyselfInfo>();
				newPool.m_list.Add(info);
				this.m_bulletPool.Add(newPool);
			}
			// Prewarmed copies stay dead, so the reuse search above can claim them.
			if(!isUsePool)
			{
				if(info.m_bulletCs != null)
				{
					info.m_bulletCs.m_alive = false;
				}
			}
			else
			{
				if(info.m_bulletCs != null)
				{
					info.m_bulletCs.m_alive = true;
					if(info.m_bulletCs.m_isEnemy)
					{
						TPCommonManager.s_enemyAliveList.Add(info.m_obj.GetComponentInChildren<TPEnemyPlane>());
					}
				}
			}
			return info.m_obj;
		}
		/// <summary>
		/// bsave mirrors CreatBullet's bsave: the object is destroyed outright with no pool
		/// bookkeeping.
		/// </summary>
		public void DestroyBullet(GameObject obj,int bulletID,bool bsave = false)
		{
			if(bsave)
			{
				GameObject.Destroy(obj);
				return;
			}
			bool parked = false;
			for(int k = 0;k < this.m_bulletPool.Count ;k++)
			{
				TPBulletPool pool = this.m_bulletPool [k];
				for(int i = 0;i < pool.m_list.Count ;i ++)
				{
					if(pool.m_list[i] == null)
					{
						continue;
					}
					if(pool.m_list[i].m_bulletCs != null)
					{
						// The scan of a pool stops at the first entry whose m_bulletID differs, so
						// only pools whose bullets carry bulletID are searched in full.
						if(pool.m_list[i].m_bulletCs.m_bulletID != bulletID)
						{
							break;
						}
					}
					if(pool.m_list[i].m_obj == obj)
					{
						pool.m_list[i].m_bulletCs.m_alive = false;
						if(pool.m_list[i].m_bulletCs.m_isEnemy)
						{
							TPEnemyPlane enemy = obj.GetComponentInChildren<TPEnemyPlane>();
							if(enemy)
							{	
								TPCommonManager.s_enemyAliveList.Remove(enemy);
								TPCommonManager.s_enemyAliveList.TrimExcess();
							}
						}
						// Only moves the object to the parking spot. Nothing here deactivates it.
						obj.transform.localPosition = new Vector3(-10000,0,obj.transform.localPosition.z);
						parked = true;
						break;
					}
				}
			}
			// An object not found in any pool is destroyed, not parked; an enemy bullet handed out
			// past the pool's cap leaves the alive list first.
			if(!parked)
			{
				TPEnemyPlane enemy = obj.GetComponentInChildren<TPEnemyPlane>();
				if(enemy)
				{
					TPCommonManager.s_enemyAliveList.Remove(enemy);
				}
				GameObject.Destroy(obj);
			}
		}
		/// <summary>
		/// Drops the bookkeeping lists only. Existing GameObjects are not destroyed here.
		/// </summary>
		public void MyUnLoad()
		{
			this.m_bulletPool.Clear();
			this.m_bullet.Clear();
		}
		/// <summary>
		/// Prewarms num[i] copies of each library prefab. With num 20, the new-pool path plus
		/// nineteen capped adds leave 20 dead entries.
		/// </summary>
		public void MyLoad()
		{
			if(null == m_bulletLibrary)
			{
				return;
			}
			for(int i=0; i < m_bulletLibrary.prefabs.Length; i++)
			{
				for(int n = 0;n < m_bulletLibrary.num[i] ;n ++)
				{
					this.CreatBullet(m_bulletLibrary.prefabs[i],false,false);
				}
			}
		}
		public void MyInit()
		{
			MyUnLoad();
			this.m_bulletPool = new List<TPBulletPool>();
		}
		/// <summary>
		/// Ticks each non-null, alive bullet in m_bullet and skips dead ones.
		/// </summary>
		public void MyUpdate()
		{
			for (int  n = 0; n < this.m_bullet.Count; ++n) {
				if(null == this.m_bullet[n] || !this.m_bullet[n].m_alive)
				{
				    continue;
				}	
			
				this.m_bullet[n].MyUpdate();
			}
		}
	}
}

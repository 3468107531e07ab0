/*
 * Keeps reusable instances in the static list m_listOfProps, one pool per prefab. InitData must
 * run first, since every instance is created under the "Effect" object that it finds or makes.
 * MyLoad pre-creates the requested count for each prefab, parking each copy inactive far off
 * screen. GetPropGO hands out the first inactive instance, creating one when all are busy, and
 * DestroyPrefab returns an instance by deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道具生成管理器
/// </summary>
public class TPPropManager
{
	
	//单例
	private static TPPropManager m_propManager = null;
	
	private GameObject m_PropParent;
	//the initial position of the prefab
	private Vector3 m_baseVector3 = new Vector3(20000,0,0);
	
	private Vector3 m_baseScale = new Vector3(300f,300f,0f);
	
	/// <summary>
	/// The instance is created on the first call, and every caller then shares it and its
	/// m_PropParent.
	/// </summary>
	public static TPPropManager GetInstances()
	{
		//判断唯一性
		if(m_propManager == null)
		{
			m_propManager = new TPPropManager();
		}
		
		return m_propManager;
	}

	//初始化
	public void InitData()
	{
		m_PropParent = GameObject.Find("Effect");
		if(m_PropParent == null)
		{
			m_PropParent = new GameObject();
			m_PropParent.name = "Effect";
		}
	}
	
	#region 生成特效对象池

	/// <summary>
	/// 数据对于于预设结构体,对象池typeofprop属性中代写的是下面静态列表的索引
	/// </summary>
	[System.Serializable]
	public class PropPool
	{
		//预设
		public GameObject m_prefabs = null;
		
		//对象池中由该预设创建的对象
		public List<GameObject> m_list = new List<GameObject>();
	}
	
	//静态列表 包括对象池中的对象及预设
	public static List<PropPool> m_listOfProps = new List<PropPool>();

	//i这个变量代写有几种道具
	public void MyLoad(TPPreLoadedPrefabs preloaded)
	{
		// prefabs[i] is pooled with num[i] copies, so num needs at least as many entries as
		// prefabs. A null prefab still gets a pool, which Create fills with nulls.
		for (int i = 0; i < preloaded.prefabs.Length; i++)
			OnCreatePrefabs(preloaded.prefabs[i], preloaded.num[i]);
	}
	
	
	//通过对象池创建对象
	private void OnCreatePrefabs(GameObject go, int count)
	{
		PropPool pool = new PropPool();
		
		pool.m_prefabs = go;
		
		for (int j = 0; j < count; j++)
		{
			GameObject b = Create(go);
			pool.m_list.Add(b );
		}
		m_listOfProps.Add(pool);
	}
	
	/// <summary>
	/// 创建预设
	/// </summary>
	private GameObject Create(GameObject go)
	{
		if(go == null) return null;
		GameObject newGo = Object.Instantiate(go) as GameObject;
		
		newGo.transform.parent = m_PropParent.transform;
		newGo.transform.position = m_baseVector3;
		newGo.SetActive(false);
		
		return newGo;
	}
	
	//销毁特效对象循环利用不需要销毁
	public void DestroyPrefab(GameObject go)
	{
		// Deactivating is what frees the object for reuse, since both GetPropGO overloads pick
		// inactive entries.
		go.SetActive(false);
		if(go.name.StartsWith("Text"))
		{
			go.transform.localScale = m_baseScale;
		}
	}
	

	//游戏结束时清空所有池子
	public void MyUnLoad()
	{
		m_listOfProps.Clear();
	}
	#endregion


	public GameObject GetPropGO()
	{
		// This overload always serves the second loaded pool (index 1); with fewer than two pools
		// it has nothing to hand out.
		if(m_listOfProps.Count < 2) return null;
		
		
		PropPool pool = m_listOfProps[1];
		
		List<GameObject> listOfGo = pool.m_list;
		//遍历一次这个预设池 找到有没有抽取过的 (总是从0开始的索引)
		foreach (GameObject item in listOfGo)
		{
			if(item == null)
			{
				continue;
			}
			if(!item.activeSelf)
			{
				item.SetActive(true);
				// Reused and new objects alike need a TPItemShow component, because it is fetched
				// without a check.
				item.GetComponent<TPItemShow>().m_flag = true;
				return item;
			}
		}
		
		GameObject go = Create(pool.m_prefabs);
		go.SetActive(true);
		go.GetComponent<TPItemShow>().m_flag = true;
		pool.m_list.Add(go);
		return go;
	}
	


	public GameObject GetPropGO(GameObject prefab)
	{
		if(prefab == null) return null;
			
		GameObject returnObj = null;
		// The prefab is matched by reference, and only the first pool holding it is used.
		foreach (PropPool item in m_listOfProps)
		{
			if(item.m_prefabs == null)
			{
				continue;
			}
			if(item.m_prefabs != prefab)
			{
				continue;
			}
			List<GameObject> listOfGo = item.m_list;		
			
			foreach (GameObject li in listOfGo)
			{
				if(li == null)
				{
					continue;
				}
				if(li.activeSelf)
				{
					continue;
				}
				li.SetActive(true);
				returnObj= li;
				break;
			}
			
			if(returnObj == null)
			{
				returnObj = Create(prefab);
				returnObj.SetActive(true);
				item.m_list.Add(returnObj);
			}
			TPItemShow itemShow = returnObj.GetComponent<TPItemShow>();
			if(itemShow)
			{
				itemShow.m_flag = true;
			}
			TPItem tpItem = returnObj.GetComponent<TPItem>();
			if(tpItem)
			{
				tpItem.Reset();
			}
			return returnObj;
		}

		// An unknown prefab gets a new pool of ten inactive copies; the returned instance is
		// created apart from them.
		OnCreatePrefabs(prefab,10);
		returnObj = Create(prefab);
		returnObj.SetActive(true);
		
		TPItemShow newshow = returnObj.GetComponent<TPItemShow>();
		if(newshow)
		{
			newshow.m_flag = true;
		}
		
		TPItem newitem = returnObj.GetComponent<TPItem>();
		if(newitem)
		{
			newitem.Reset();
		}
		return returnObj;
	}
}

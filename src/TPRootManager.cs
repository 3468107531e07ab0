/*
 * Sets up and drives the scene's managers. Awake copies the inspector bonus values into
 * TPCommonManager and initialises the effect, bullet, create and prop singletons. It then loads
 * each manager's prefab library from a child object and sets the time scale to 0.8. Update ticks
 * only the bullet and create managers. A time-scale event from enemy planes is answered by
 * restoring 0.8 after 0.3 seconds, and a new player at guide step 7 is shown a hint panel.
 */
using UnityEngine;

/// <summary>
/// 各种管理器的总管
/// </summary>
public class TPRootManager : MonoBehaviour
{
	//特效管理器
	private TPEffectManager m_effectManager = null;
	//道具管理器
	private TPPropManager m_propManager = null;
	
	//子弹管理器
	private TPBulletManager m_bulletManager = null;
	//创建管理器
	private TPCreateManager m_createManager = null;
	
	//子弹伤害加成
	public float m_bloodCoefficient = 1f;	
	//子弹速度加成
	public float m_bulletSpeedCoefficient = 1f;	
	//分数加成
	public float m_scoreBaseLV = 1f;
	
	private TPPreLoadedPrefabs m_effectPrefabs;
	private TPPreLoadedPrefabs m_propPrefabs;
	
	/// <summary>
	/// The order matters: MyInit must initialise the managers before OnLoadScene hands them their
	/// libraries, and the prop manager needs its parent object before it pools anything.
	/// </summary>
	void Awake()
	{
		//在commonmanager中设置一个变量存储bloodCoefficient以及bulletSpeedCoefficient;
		TPCommonManager.s_bloodCoefficient = m_bloodCoefficient;
		TPCommonManager.s_bulletSpeedCoefficient = m_bulletSpeedCoefficient;
		TPCommonManager.s_scoreBaseLV = m_scoreBaseLV;
		//玩家飞机最终伤害=飞机自身伤害子弹* 具体的子弹加成*itempower的补助(PlayerDrive)
		//初始化一些预设变量
		MyInit();
		//加载资源
		OnLoadScene();
		Time.timeScale = 0.8f;
	}
	
	void Start()
	{
		// The event is static, so OnDestroy removes the handler to keep the event from calling
		// into a destroyed manager.
		TPEnemyPlane.PlaneChangeTimeScaleEvent += ChangeTimeScale;
		if(TPCommonManager.s_guideCount == 7 && TPCommonManager.s_isNewPlayer)
		{
			TPCommonManager.s_isNewBtnClick = true;
			GameObject go = Instantiate(Resources.Load("Prefabs/UI/Menu/UIShow")) as GameObject;
			TPShowManager show = go.GetComponent<TPShowManager>();
			show.m_btnObj.transform.localPosition = new Vector3(152f,-97f,-10f);
			show.m_showObj.transform.localPosition = new Vector3(0f,-322f,-10f);
			show.m_label.text = "首先让我们点击战机升级，提升战机的强度！";
		}
	}
	
	private void ChangeTimeScale()
	{
		// Invoke's delay runs on scaled time, so whatever scale the event set also stretches or
		// shrinks this 0.3 s wait.
		Invoke("ReturnTimeScale",0.3f);
	}
	
	private void ReturnTimeScale()
	{
		Time.timeScale = 0.8f;
	}
	
	void MyInit()
	{
		
		//实例化特效管理器
		m_effectManager = TPEffectManager.GetInstances();
		m_effectManager.MyInit();
		//实例化子弹管理器
		m_bulletManager = TPBulletManager.Instance;
		m_bulletManager.MyInit();
		//实例化创建管理器
		m_createManager = TPCreateManager.GetInstance;
		m_createManager.MyInit();
		//实例化道具管理器
		m_propManager = TPPropManager.GetInstances();
		m_propManager.InitData();
	}
	
	void Update()
	{
		MyUpdate();
	}
	
	void MyUpdate()
	{
		//子弹
		m_bulletManager.MyUpdate();
		//创建
		m_createManager.MyUpdate();
	}
	
	void MyLoad()
	{
		// Earlier effect, bullet and create data is unloaded before unused assets are released and
		// a collection is forced. The prop pools are not part of that unload.
		MyUnLoad();
		//清除所有加载资源缓存
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
			
		//每个场景都可以单个预设特效
		m_effectPrefabs = OnGetLevelPrefabsData(E_TypeOfPreLoadedPrefabs.EFFECT);
		if(m_effectPrefabs != null)
		{
			m_effectManager.MyLoad(m_effectPrefabs);
		}
		
		//子弹对象库
		m_bulletManager.m_bulletLibrary = OnGetLevelPrefabsData(E_TypeOfPreLoadedPrefabs.BULLET);
		// Bullet and create libraries also need a non-null prefab array before loading, while the
		// effect and prop checks test only the library itself.
		if(m_bulletManager.m_bulletLibrary != null && m_bulletManager.m_bulletLibrary.prefabs != null)
		{
			m_bulletManager.MyLoad();
		}
		//飞机怪物创建对象库
		m_createManager.m_prefabLibrary = OnGetLevelPrefabsData(E_TypeOfPreLoadedPrefabs.CREATE);
		if(m_createManager.m_prefabLibrary != null && m_createManager.m_prefabLibrary.prefabs != null)
		{
			m_createManager.MyLoad();
		}
		
		//道具对象库
		m_propPrefabs = OnGetLevelPrefabsData(E_TypeOfPreLoadedPrefabs.PROP);
		if(m_propPrefabs != null)
		{
			m_propManager.MyLoad(m_propPrefabs);
		}
	}
		
	TPPreLoadedPrefabs OnGetLevelPrefabsData(E_TypeOfPreLoadedPrefabs type)
	{
		string name = string.Empty;
		// Each type maps to the name of a direct child that holds a TPLibrary component.
		switch(type)
		{
		case E_TypeOfPreLoadedPrefabs.EFFECT:
			name = "EffectLibrary";
			break;
		case E_TypeOfPreLoadedPrefabs.BULLET:
			name += "BulletLibrary";
			break;
		case E_TypeOfPreLoadedPrefabs.CREATE:
			name += "CreateLibrary";
			break;
		case E_TypeOfPreLoadedPrefabs.PROP:
			name += "PropLibrary";
			break;
		}
		
		GameObject go = null;
		// A missing child, or a child without TPLibrary, yields null, which MyLoad treats as no
		// library for that type.
		if(transform.FindChild(name) != null)
		{
			go = transform.FindChild(name).gameObject;
		}
		else
		{
			return null;
		}
		
		TPPreLoadedPrefabs preLoaded = null;
		TPLibrary library = null;
		if(go != null)
		{
			library = go.GetComponent<TPLibrary>();
			if(library != null)
			{
				// The arrays are assigned by reference, so they are shared with the TPLibrary
				// component.
				preLoaded = new TPPreLoadedPrefabs();
				
				//子弹和怪物
				preLoaded.prefabs = library.m_prefab;
				//对象个数或是最大值
				preLoaded.num = library.m_prefabNum;
			}
		}
		return preLoaded;
	}
	
	void MyUnLoad()
	{
		m_effectManager.MyUnLoad();
		//子弹卸载
		m_bulletManager.MyUnLoad();
		
		//飞机怪物工厂卸载
		m_createManager.MyUnLoad();
	}
	
	//加载场景资源的方法
	public void OnLoadScene()
	{
		MyLoad();
	}
	
	void OnDestroy()
	{
		TPEnemyPlane.PlaneChangeTimeScaleEvent -= ChangeTimeScale;
	}
}

//预加载对象
public class TPPreLoadedPrefabs
{
	//预设
	public GameObject[] prefabs;
	//个数
	public int[] num;
}

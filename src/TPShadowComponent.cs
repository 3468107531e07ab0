/*
 * Attaches a tinted, scaled shadow to an object and keeps it offset beneath it. When no shadow is
 * assigned, Start finds the "Shadow" child. On some levels it then hides the shadow and removes
 * the component; otherwise it styles the shadow sprite and its direct children. The owner must
 * call MyUpdate each frame for the shadow to follow.
 */
using UnityEngine;
//阴影挂载组件
public class TPShadowComponent : MonoBehaviour
{
	public GameObject m_shadowObject = null;
	public Color m_shadowSpriteColor = new Color(0,0,0,120/255f);

	//阴影贴图的比例
	public Vector3 m_shadowSpriteScale = new Vector3(0.50f,0.50f,1f);
	//阴影偏移量
	public float m_offsetX = 60f;
	public float m_offsetY = -80f;

	public bool m_isStartHaveShadow = true;
	
	void Start()
	{
		if(m_shadowObject == null)
		{
			Transform temp = transform.FindChild("Shadow");
			if(temp != null)
			{
				m_shadowObject = temp.gameObject;
			}
			else
			{
				return;
			}
		}
		// Levels whose remainder by 5 is 0 or 4 (0, 4, 5, 9, 10 and so on) get no shadow.
		if(((TPCommonManager.s_level)%5 == 0 || (TPCommonManager.s_level)%5 == 4) && TPCommonManager.s_level >= 0)
		{
			m_shadowObject.gameObject.SetActive(false);
			m_shadowObject = null;
			Destroy(this);
		}
		else
		{
			m_shadowObject.SetActive(m_isStartHaveShadow);
			InitMyShadowSprite();
		}
	}
	
	private void InitMyShadowSprite()
	{
		//初始化该阴影图片材质颜色
		tk2dSprite shadowSprite = m_shadowObject.GetComponent<tk2dSprite>();
		if(shadowSprite!=null)
		{
			shadowSprite.color = m_shadowSpriteColor;
			//设置阴影比例
			shadowSprite.scale = m_shadowSpriteScale;
		}
		//如果阴影物体下子级有阴影图片
		if(m_shadowObject.transform.childCount!=0)
		{
			for(int i = 0;i<m_shadowObject.transform.childCount;i++)
			{
				//初始化这些阴影子级图片材质颜色
				tk2dSprite shadowChildSprite = m_shadowObject.transform.GetChild(i).GetComponent<tk2dSprite>();
				if(shadowChildSprite!=null)
				{
					shadowChildSprite.color = m_shadowSpriteColor;
					//设置阴影比例
					shadowChildSprite.scale = m_shadowSpriteScale;
				}
			}
		}
	}
	
	private void RefreshMyShadowPosition()
	{
		if(m_shadowObject == null)
		{
			return;
		}
		//阴影预设偏移量
		m_shadowObject.transform.position = new Vector3(transform.position.x + m_offsetX,transform.position.y + m_offsetY,0);
		// Only z is changed here, in local space, after x and y were set in world space from the
		// offsets.
		m_shadowObject.transform.localPosition=new Vector3(m_shadowObject.transform.localPosition.x,m_shadowObject.transform.localPosition.y,1);
	}
	
	public void MyUpdate()
	{
		//刷新阴影位置
		RefreshMyShadowPosition();
	}
}

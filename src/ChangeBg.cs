/*
 * Scales a background so it still fills screens whose aspect ratio differs from the standard size
 * held in TPCommonManager. Awake records the screen size, and SetBackgroundSize then enlarges
 * either the UITexture (after MakePixelPerfect) or, when there is none, the object's own
 * transform. It stores the chosen factor in TPCommonManager.s_bgScale. TPChangeTK2dBg separately
 * divides a unit scale by TPCommonManager.s_playerRange.
 */
using UnityEngine;

public class TPChangeBgScale : MonoBehaviour 
{
	//该背景不应该这么写 为了适应机型，应先拉伸至全屏
	float m_device_width = 0f;
	float m_device_height = 0f;
	float m_standard_width = TPCommonManager.s_MyStandardWidth;//720;
	float m_standard_height = TPCommonManager.s_MyStandardHeight;//1280;
	
	void Awake()
	{
		m_device_width = Screen.width;
		m_device_height = Screen.height;
		SetBackgroundSize();
	}
	//to change the bg scale
	void SetBackgroundSize()
	{

		UITexture look = GetComponent<UITexture>();
		if (look != null)
		{
			//设置背景图为全屏
			look.MakePixelPerfect();

			//获取背景图的宽高
			float image_width = look.transform.localScale.x;
			float image_height = look.transform.localScale.y;
			//进行缩放时 我们要等比缩放
			float standard_scale = m_standard_width / m_standard_height;
			float device_scale = m_device_width / m_device_height;
			float image_scale = 0f;
			float temp_scale = 0f;
			//如果当前屏幕比标准全屏比宽，则用本地x缩放(背景图内的宽)计算
			//如图的改变比，相等时比例是1
			if (device_scale > standard_scale)
			{
				// Example with a 720x1280 standard (aspect 0.5625) on a 1536x2048 screen (aspect
				// 0.75): temp_scale is 1.333, and a 720-wide image gives image_scale 1.
				temp_scale = device_scale / standard_scale;//本地宽为2时temp_scale为2，本地宽为1.5f时temp_scale为1.5f
				//计算标准宽高比例比
				image_scale = image_width / m_standard_width;
			}
			else//如果当前屏幕比标准全屏窄，则用本地y缩放（背景图内的高）计算
			{
				temp_scale = standard_scale / device_scale;//本地宽为0.5f时temp_scale为2，本地宽为0.3f时temp_scale为1.66f
				image_scale = image_height / m_standard_height;//给图片的高度赋比值
			}
			// The image grows only when the ratio demands it: a 360-wide image (image_scale 0.5)
			// is scaled by 2.667 to 960, which is 1.333 times the standard width. A 1440-wide
			// image is left alone, yet s_bgScale still gets the undivided 1.333.
			if (image_scale < temp_scale)
			{
				//temp_scale得到的值是大于1 即设备宽高比偏大或偏小于标准宽高比的数值
				//image_scale比temp_scale多一个标准尺寸的宽或高的比值 即多出标准宽高中本地背景图内的宽与标准宽的比
				//所以我们让temp_scale扩张到包含比例为1的标准尺寸下本地背景图长或宽的比例
				//eg.设备尺寸为标准宽高的1.2倍时 temp_scale为1.2 image_scale为1.8
				temp_scale /= image_scale;
				look.transform.localScale *= temp_scale;
			}
			
			Vector3 scale = look.transform.localScale;
			// Multiplying the whole vector also scaled z, so depth is put back to 1.
			scale.z = 1;
			look.transform.localScale = scale;
		
			TPCommonManager.s_bgScale = temp_scale;
		}
		else//2d
		{
			float image_width = transform.localScale.x;
			float image_height = transform.localScale.y;
			float standard_scale = m_standard_width / m_standard_height;
			float device_scale = m_device_width / m_device_height;
			float image_scale = 0f;
			float temp_scale = 0f;
		
			if (device_scale > standard_scale)
			{
				temp_scale = device_scale / standard_scale;
				image_scale = image_width / m_standard_width;
			}
			else
			{
				temp_scale = standard_scale / device_scale;
				image_scale = image_height / m_standard_height;
			}
			if (image_scale < temp_scale)
			{
				transform.localScale *= temp_scale;
			}
			
			Vector3 scale = transform.localScale;
			scale.z = 1;
			transform.localScale = scale;
		
			TPCommonManager.s_bgScale = temp_scale;
		}
	}
}

/// <summary>
/// change bg scale 2d
/// </summary>

public class TPChangeTK2dBg:MonoBehaviour
{
	void Update()
	{
		// This acts only while the scale is exactly one, so after one division (s_playerRange 2
		// gives 0.5) later frames return early.
		if(transform.localScale != Vector3.one) return;

		transform.localScale = transform.localScale / TPCommonManager.s_playerRange;
	}
}

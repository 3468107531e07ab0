using UnityEngine;


//主要解决预设体加载问题
public class TPLibrary : MonoBehaviour
{
    /// <summary>
    /// 预设体
    /// </summary>
    public GameObject[] m_prefab;

    /// <summary>
    /// 预设体数量
    /// </summary>
    public int[] m_prefabNum;

}

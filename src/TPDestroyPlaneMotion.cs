/*
 * When this object is destroyed, switches on a linked effect object and turns it about z to the
 * sum of the listed objects' local z angles.
 */
using UnityEngine;

public class TPDestroyPlaneMotion : MonoBehaviour
{	
	[HideInInspector]
	public enum E_MotionType
	{
		Activate = 1
	}
	public E_MotionType m_MotionType = E_MotionType.Activate;

	//relative property
	public GameObject m_effectObj;
	public GameObject[] m_rotates;

	void OnDestroy( )
	{
		if(m_MotionType == E_MotionType.Activate && m_effectObj != null)
		{
			m_effectObj.SetActive(true);

			// Angles of 30 and 45 give an effect rotation of 75 degrees.
			float tm_tempRotateZ=0;

			for(int i=0;i<m_rotates.Length;i++)
			{
				tm_tempRotateZ+=m_rotates[i].transform.localEulerAngles.z;
			}

			m_effectObj.transform.localRotation = Quaternion.Euler(0f,0f,tm_tempRotateZ);
		}
	}
}

/*
 * Destroys its object once m_destroyTime seconds have passed since Start.
 */
using UnityEngine;

public class TPObjComponent : MonoBehaviour
{	
	private float m_now;
	public float m_destroyTime;
	void Start()
	{
		m_now = Time.time;
	}

	void Update()
	{
		if(Time.time - m_now > m_destroyTime)
		{
			Destroy(gameObject);
		}
	}
}

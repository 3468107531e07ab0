/*
 * Plays the attached TweenScale from its first-cached endpoints on each OnChangeScaleForNum call;
 * the finish callback then swaps the endpoints and clears itself.
 */
using UnityEngine;

public class NumScaleChangeManager : MonoBehaviour {

	/// <summary>
	/// label缩放的组件
	/// </summary>
	private TweenScale m_tw;
	private Vector3 m_from;
	private Vector3 m_to;
	
	public void OnChangeScaleForNum()
	{
		// The endpoints are cached only on the first call, so later calls restore them after the
		// finish callback has swapped them.
		if(m_tw == null){
			m_tw = transform.GetComponent<TweenScale>();
			m_from = m_tw.from;
			m_to = m_tw.to;
		}
		m_tw.Reset();
		m_tw.from = m_from;
		m_tw.to = m_to;
		m_tw.callWhenFinished = "OnCallWhenScaleFinished";

		m_tw.enabled = true; 
	}

	void OnCallWhenScaleFinished()
	{
		m_tw.Reset();
		m_tw.from = m_to;
		m_tw.to = m_from;
		m_tw.callWhenFinished = string.Empty;
	}
}

/*
 * Runs an inspector-assigned behaviour tree node: Awake initialises it, then Start launches a
 * coroutine that executes it once every frame for as long as the object lives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TPBehaviour : MonoBehaviour
{
	public TPBehaviourTreeNode m_behaviour_temp;
	
	void Awake()
	{
		if(m_behaviour_temp!=null)
		{
			m_behaviour_temp.Init();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		if(m_behaviour_temp!=null)
		{
			StartCoroutine(OnMove());
		}
	}

	protected IEnumerator OnMove()
	{
		while(true)
		{
			m_behaviour_temp.Execute();

			yield return 0;
		}
	}
}

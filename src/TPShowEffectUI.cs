/*
 * Drives a behaviour-tree node for a UI effect: Awake initialises it, and Start runs Execute once
 * every frame in a coroutine. With no node assigned, neither happens.
 */
using UnityEngine;
using System.Collections;

public class TPShowEffectUI : MonoBehaviour
{
    public TPBehaviourTreeNode m_behaviour_temp;

	
    void Awake()
    {
        if (m_behaviour_temp != null)
        {
            m_behaviour_temp.Init();
        }
    }
	
    // Use this for initialization
    void Start()
    {
        if (m_behaviour_temp != null)
        {
            StartCoroutine(OnMove());
        }
    }
	
    protected IEnumerator OnMove()
    {
       
        while (true)
        {
            m_behaviour_temp.Execute();
            // Waits one frame. The loop ends only when Unity stops the coroutine, such as when
            // this object is destroyed or deactivated.
            yield return 0;
        }
    }
}

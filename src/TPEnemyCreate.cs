using UnityEngine;

/// <summary>
/// Makes a level's enemies through TPCreateManager. Entry i makes m_prefabs[i] at m_positions[i]
/// from the fight camera: by time, m_times[i] seconds after the level starts (Default), or all at
/// once when a trigger calls CreateByCondition (Condition).
/// </summary>
public class TPEnemyCreate : MonoBehaviour
{
    public E_CreateType m_createType = E_CreateType.Default;
    public GameObject[] m_prefabs;
    public Vector3[] m_positions;
    public float[] m_times;

    private int m_next;
    private float m_start;

    void Awake()
    {
        TPCreateManager.GetInstance.m_enemyList.Add(this);
    }

    void Start()
    {
        m_start = Time.time;
    }

    void OnDestroy()
    {
        TPCreateManager.GetInstance.m_enemyList.Remove(this);
    }

    public void MyUpdate()
    {
        if (m_createType != E_CreateType.Default)
        {
            return;
        }
        while (m_next < m_prefabs.Length && Time.time - m_start >= m_times[m_next])
        {
            OnCreate(m_next++);
        }
    }

    /// <summary>
    /// A condition creator makes all its enemies the first time it is triggered.
    /// </summary>
    public void CreateByCondition()
    {
        if (m_createType != E_CreateType.Condition)
        {
            return;
        }
        while (m_next < m_prefabs.Length)
        {
            OnCreate(m_next++);
        }
    }

    private void OnCreate(int i)
    {
        GameObject go = TPCreateManager.GetInstance.GetObjInList(m_prefabs[i]);
        Camera camera = TPCommonManager.m_FightCamera;
        Vector3 pos = (camera == null ? Vector3.zero : camera.transform.position) + m_positions[i] * TPCommonManager.s_bgScale;
        pos.z = m_positions[i].z;
        go.transform.position = pos;
    }
}

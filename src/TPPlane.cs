/*
 * Shared base for planes: it tracks health, runs an optional behaviour tree in a coroutine, and
 * handles hits and death. Awake initialises the tree and sets a facing direction from the z
 * rotation. Start calls the OnInit hook, records the starting blood as the maximum, and starts
 * OnMove. A hit goes from OnHittedByPlane to OnBeHitted, which either flashes the TPAnimation or
 * calls OnDeath. OnDeath drops props, hands the object to TPCreateManager and spawns an explosion
 * effect. Code outside this class calls MyUpdate, which forwards to the OnMotion hook and to the
 * child shadow components.
 */
using System.Collections;
using UnityEngine;

public class TPPlane : MonoBehaviour
{
    /// <summary>
    /// While true, OnMove runs the behaviour tree every frame; while false it only checks again
    /// every 0.2 seconds.
    /// </summary>
    [HideInInspector]
    public bool m_isBehaviourAction = true;

    public TPBehaviourTreeNode m_behaviour_temp;
    /// <summary>
    /// Setting this makes OnMove rebuild the direction and re-init and reset the tree on its next
    /// pass; OnMove then clears the flag itself, so each request runs once.
    /// </summary>
    [HideInInspector]
    public bool m_isBehaviourReset;

    /// <summary>
    /// The maximum blood, captured in Start; it is the denominator of the damage colour scale in
    /// OnChangeColor.
    /// </summary>
    protected int m_allBlood;
    public int m_blood = 1;
    public int m_attack = 1;
    public float m_speedOfMove;
    public float m_speedOfRotate;
    public int m_times = 1;
    public float m_radiusForCollision = 200;
    public GameObject m_effectOfDestroy;
    public GameObject m_prefabScore;

    public float m_time;

    public float m_scale;
    public float m_offset;

    private Vector3 m_cur;

    /// <summary>
    /// The setter zeroes z, so the direction stays in the XY plane even when a 3D vector is
    /// assigned.
    /// </summary>
    [HideInInspector]
    public Vector3 m_curDirection
    {
        get { return m_cur; }
        set
        {
            m_cur = value;
            m_cur.z = 0;
        }
    }
    public float m_width;
    public float m_height;

    public E_PLANETYPE m_planeType = E_PLANETYPE.BATMAN;

    public E_TypeOfProbability m_typeOfProbability;
    public GameObject[] m_props;
    public int[] m_probabilitys;
    
    protected bool m_isDead;

    void Awake()
    {
        if (m_behaviour_temp != null)
        {
            m_behaviour_temp.Init();
            // The angle is converted from degrees to radians: z = 90 gives (0, 1, 0) and z = 0
            // gives (1, 0, 0).
            m_curDirection = new Vector3(Mathf.Cos(Mathf.PI * (transform.localEulerAngles.z / 180)), Mathf.Sin(Mathf.PI * (transform.localEulerAngles.z / 180)), 0).normalized;
        }
    }

    protected virtual void OnInit()
    {

    }

    void Start()
    {
        OnInit();
        // Taken after OnInit, so a subclass that changes m_blood there also sets the maximum.
        m_allBlood = m_blood;
        if (m_behaviour_temp != null)
        {
            // The coroutine is started only when a tree exists, so OnMove uses m_behaviour_temp
            // without a null check.
            StartCoroutine(OnMove());
        }
    }
    
    public void MyUpdate()
    {
        if (m_planeType == E_PLANETYPE.BULLET) return;
        OnMotion();
        if (m_shadowCp != null)
        {
            foreach (TPShadowComponent each in m_shadowCp)
                each.MyUpdate();
        }
        else
        {
            // Shadow components are looked up once, including inactive children, and the cached
            // array is reused on later calls.
            m_shadowCp = this.gameObject.GetComponentsInChildren<TPShadowComponent>(true);
            foreach (TPShadowComponent each in m_shadowCp)
                each.MyUpdate();
        }
    }

    private TPShadowComponent[] m_shadowCp;

    public virtual void OnReset()
    {

    }

    protected IEnumerator OnMove()
    {
        while (true)
        {
            if (m_isBehaviourReset)
            {
                m_curDirection = new Vector3(Mathf.Cos(Mathf.PI * (transform.localEulerAngles.z / 180)), Mathf.Sin(Mathf.PI * (transform.localEulerAngles.z / 180)), 0).normalized;
                OnReset();
                m_behaviour_temp.Init();
                m_behaviour_temp.Reset();
                m_isBehaviourReset = false;
            }
            if (m_isBehaviourAction)
            {
                m_behaviour_temp.Execute();
                yield return 0;
            }
            else
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    protected virtual void OnMotion()
    {

    }

    /// <summary>
    /// 变色
    /// </summary>
    private void OnChangeColor()
    {
        OnChangeColor(gameObject);
    }

    protected void OnChangeColor(GameObject go)
    {
        TPAnimation animation = go.GetComponent<TPAnimation>();
        if (animation != null)
        {
            // The fraction of health lost: a maximum of 10 and blood of 4 give 0.6. A zero maximum
            // gives 0 instead of dividing by zero.
            animation.m_scaleOfBlood = m_allBlood == 0 ? 0 : (float)(m_allBlood - m_blood) / m_allBlood;
            animation.m_colorIntervalTime = 0.2f;
            animation.e_flashType = E_HurtFlashType.Count;
            animation.PlayFlash(E_HurtFlashType.Count);
        }
    }

    public virtual void OnHittedByPlane(int attack)
    {
        OnBeHitted(attack);
    }

    protected virtual void OnBeHitted(int m_attack)
    {
        // Blood is reduced even after death; the m_isDead check below only stops a second death or
        // flash.
        m_blood = m_blood - m_attack;

        if (m_isDead)
        {
            return;
        }

        if (m_blood <= 0)
        {
            OnDeath();
        }
        else
        {
            //已被击中，开始变色
            OnChangeColor();
        }
    }

    /// <summary>
    /// 当飞机死亡时。
    /// </summary>
    public virtual void OnDeath()
    {
        // Props drop and the object is released before the effect is created, so a null effect
        // only skips the explosion.
        TPItemManager.Instance.CreateProp(this.transform.position, m_props, m_probabilitys, this.m_typeOfProbability);
        TPCreateManager.GetInstance.MyDestroy(this.gameObject);
        if (m_effectOfDestroy != null)
        {
            var effect = TPEffectManager.GetInstances().OnCreateEffect(m_effectOfDestroy);
            if (effect == null)
            {
                return;

            }
            Vector3 v = transform.position;
            // The effect is placed at z -1 whatever depth the plane had.
            v.z = -1;
            effect.transform.position = v;
            if (effect.GetComponent<TPEffect>() != null)
            {
                effect.GetComponent<TPEffect>().m_effectPlayType = TPEffect.E_EffectPlayType.BlowUp;
            }
        }
    }
}

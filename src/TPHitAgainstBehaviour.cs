/*
 * A motion node that charges at a point fixed on its first run. Its speed is multiplied by
 * m_multiply in Init. It steers straight at that point until it is within 60 units, then keeps the
 * plane's current direction.
 */
using UnityEngine;

public class TPHitAgainstBehaviour : TPMotionBehaviour
{
    private Vector3 m_targetPosition;
    public float m_multiply;
    private bool m_motionFlag;

    public override void Init()
    {
        base.Init();
        // The speed is multiplied on each Init. For example, a speed of 100 with m_multiply 3
        // becomes 300.
        m_speed *= m_multiply;
    }

    protected override void ExecuteForOneTime()
    {
        base.ExecuteForOneTime();
        m_motionFlag = false;

        // The target point is captured only once. With no target, the plane aims at its own spot,
        // which is already within the 60-unit range.
        if (m_target == null)
            m_targetPosition = m_transform.position;
        else
        m_targetPosition = m_target.position;
    }

    protected override void CaculateTargetDirection()
    {
        // The distance is measured in X and Y only. Once within range, the flag stays set for the
        // rest of the run, so the plane flies on past the point instead of turning back.
        if (Vector2.Distance(m_transform.position, m_targetPosition) < 60)
        {
            m_motionFlag = true;
        }

        if (m_motionFlag)
        {
            m_targetDirection = m_tempTPenemyPlane.m_curDirection;
        }
        else
        {
            m_targetDirection = (m_targetPosition - m_transform.position).normalized;
        }
    }

    public override E_BEHAVIOUR_STATUS Execute()
    {
        return base.Execute();
    }

}

/*
 * Rotates or oscillates an object each frame according to m_rotationType. It can spin freely,
 * sweep back and forth through a fixed angle, or move up-down or left-right over a fixed length.
 * Motion waits m_beganRotationTime seconds. If m_continueTime is non-zero, motion stops that many
 * seconds after Start. Both timers work by changing the fields that Update checks.
 */
using UnityEngine;

public class ZenviRioObjectRotationMotion : MonoBehaviour
{
	[HideInInspector]
	public enum E_MyRotationType
	{
		Myself = 1,
		FixedAngle = 4,
		UpDownMove = 6,
		LeftRightMove = 7
	}
	public E_MyRotationType m_rotationType = E_MyRotationType.Myself;
	public float m_beganRotationTime;
	public float m_perSecondRotationAngle;
	public float m_objRotationMaxAngle;
	private float m_alreadyRotationAngle;
	public bool m_loopRotation;
	public float m_perSecondMoveSpeed;
	public float m_moveLength;
	private float m_alreadyMoveDis;
	public float m_continueTime;
	
	void Start () 
	{
		// Starting at half the range makes the first sweep cover only half of it, so an object
		// that starts centred swings evenly. With a maximum of 90, it turns 45 one way, then full
		// 90-degree sweeps back and forth.
		m_alreadyRotationAngle = m_objRotationMaxAngle/2;
		m_alreadyMoveDis = m_moveLength/2;
		Invoke("SettingBeginRotation",m_beganRotationTime);
		if(m_continueTime != 0)
		{
			Invoke("SettingStopRotation",m_continueTime);
		}
	}

	void MyRotation()
	{
		// Both speeds at zero means there is nothing to do. A non-looping sweep ends by setting
		// its speed to zero.
		if(m_perSecondRotationAngle == 0 && m_perSecondMoveSpeed == 0)
		{
			return;
		}
		if(m_rotationType == E_MyRotationType.Myself)
		{
			transform.Rotate(new Vector3(0, 0, m_perSecondRotationAngle*Time.deltaTime));		
		}
		else if(m_rotationType == E_MyRotationType.FixedAngle)
		{
			// Full steps are taken while more than one frame's travel remains. The last step
			// covers exactly the remainder, in the speed's sign, and looping then reverses
			// direction and resets the count. Example: maximum 90, 40 degrees per second, 45
			// already done and 0.5 s frames go 65, then 85, then a final step of 5.
			if(m_objRotationMaxAngle - m_alreadyRotationAngle > Mathf.Abs(m_perSecondRotationAngle)*Time.deltaTime)
			{
				transform.Rotate(new Vector3(0, 0, m_perSecondRotationAngle*Time.deltaTime));	
				m_alreadyRotationAngle += Mathf.Abs((m_perSecondRotationAngle*Time.deltaTime));
			}
			else
			{
				transform.Rotate(new Vector3(0, 0, (m_objRotationMaxAngle-m_alreadyRotationAngle)*m_perSecondRotationAngle/Mathf.Abs(m_perSecondRotationAngle)));
				if(m_loopRotation)
				{
					m_alreadyRotationAngle = 0f;
					m_perSecondRotationAngle = -m_perSecondRotationAngle;
				}
				else
				{
					m_perSecondRotationAngle = 0f;
				}
			}
		}
		else if(m_rotationType == E_MyRotationType.UpDownMove)
		{
			// The two move modes repeat the fixed-angle scheme along local y or x, using
			// m_moveLength and m_perSecondMoveSpeed.
			if(m_moveLength - m_alreadyMoveDis > Mathf.Abs(m_perSecondMoveSpeed)*Time.deltaTime)
			{
				transform.Translate(new Vector3(0, m_perSecondMoveSpeed*Time.deltaTime,0));
				m_alreadyMoveDis += Mathf.Abs(m_perSecondMoveSpeed*Time.deltaTime);
			}
			else
			{
				transform.Translate(new Vector3(0, (m_moveLength-m_alreadyMoveDis)*m_perSecondMoveSpeed/Mathf.Abs(m_perSecondMoveSpeed),0));
				if(m_loopRotation)
				{
					m_alreadyMoveDis = 0f;
					m_perSecondMoveSpeed = -m_perSecondMoveSpeed;
				}
				else
				{
					m_perSecondMoveSpeed = 0f;
				}
			}
		}
		else if(m_rotationType == E_MyRotationType.LeftRightMove)
		{
			if(m_moveLength - m_alreadyMoveDis > Mathf.Abs(m_perSecondMoveSpeed)*Time.deltaTime)
			{
				transform.Translate(new Vector3(m_perSecondMoveSpeed*Time.deltaTime, 0, 0));
				m_alreadyMoveDis += Mathf.Abs(m_perSecondMoveSpeed*Time.deltaTime);
			}
			else
			{
				transform.Translate(new Vector3((m_moveLength-m_alreadyMoveDis)*m_perSecondMoveSpeed/Mathf.Abs(m_perSecondMoveSpeed), 0, 0));
				if(m_loopRotation)
				{
					m_alreadyMoveDis = 0f;
					m_perSecondMoveSpeed = -m_perSecondMoveSpeed;
				}
				else
				{
					m_perSecondMoveSpeed = 0f;
				}
			}
		}
	}

	void SettingBeginRotation()
	{
		m_beganRotationTime = 0;
		CancelInvoke("SettingBeginRotation");
	}

	void SettingStopRotation()
	{
		m_continueTime = -1;
		CancelInvoke("SettingStopRotation");
	}

	void Update () 
	{
		// m_beganRotationTime becomes 0 when the start delay ends, and m_continueTime becomes -1
		// when the run time ends. A start delay of 0 set in the inspector starts motion at once.
		if(m_beganRotationTime !=0 || m_continueTime == -1)
		{
			return;	
		}
		MyRotation();
	}


}

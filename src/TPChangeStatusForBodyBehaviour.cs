/*
 * Fades a sprite and its child "Shadow" sprite in or out over a timed phase from
 * TPTimeControlBehaviour. The one-time step caches both sprites and their colours. Each run maps
 * elapsed time since m_now over m_lastTime to a 0–1 level and scales both alphas by it. INTOSEA
 * fades out from the sprites' own alphas, and OUTSEA fades in to 1 and 0.5.
 */
using UnityEngine;
public class TPChangeStatusForBodyBehaviour :TPTimeControlBehaviour{

	public E_MoveStatus m_status;

	private tk2dSprite m_sprite;
	private tk2dSprite m_spriteForShadow;
	private Color c;
	private Color c_shadow;
	private float m_lv;
	private float m_shadowA = 0.5f;
	private float m_a = 1;

	/// <summary>
	/// Snaps values near the ends so the fade finishes exactly: 0.001 or less becomes 0, and 0.95
	/// or more becomes 1, so 0.97 is stored as 1.
	/// </summary>
	private float m_Lv{
		get{return m_lv;}
		set{
			if(value <= 0.001f)
			{
				value = 0;
			}
			else if(value >= 0.95f)
			{
				value = 1;
			}
			m_lv = value;
		}
	}

	protected override void OnExecuteForOneTime ()
	{
		base.OnExecuteForOneTime ();
		if(m_transform != null)
		{
			m_sprite = m_transform.GetComponent<tk2dSprite>();
			c = m_sprite.color;

			m_spriteForShadow = m_transform.FindChild("Shadow").GetComponent<tk2dSprite>();
			c_shadow = m_spriteForShadow.color;
			// Only INTOSEA takes the current alphas as full strength; OUTSEA keeps the defaults of
			// 1 for the body and 0.5 for the shadow.
			if(this.m_status == E_MoveStatus.INTOSEA)
			{
				m_a = c.a;
				m_shadowA = c_shadow.a;
			}
		}
	}
	
	protected override void OnExecute ()
	{
		if(m_sprite == null)
		{
			return;
		}
		// Example: 1.5 s into a 3 s phase gives 0.5.
		m_Lv = (Time.time - m_now) / m_lastTime;
		if(this.m_status == E_MoveStatus.INTOSEA)
		{
			// The flip goes through the setter again, so an elapsed level of 0.97, stored as 1,
			// becomes 0.
			m_Lv = 1.0f - m_Lv;
		}
		// Color is a struct, so the changed copies must be written back to the sprites before the
		// fade shows.
		c.a = m_a * m_Lv;
		c_shadow.a = m_shadowA * m_Lv;
		m_sprite.color = c;
		m_spriteForShadow.color = c_shadow;
	}
	
	public enum E_MoveStatus{
		INTOSEA,
		OUTSEA
	}
}

/*
 * Replays a sibling ParticleAndAnimation every interval when looping, or otherwise activates
 * another object after the delay and destroys this one.
 */
using UnityEngine;

public class TPPlayEffects : MonoBehaviour {

	public bool m_isLoop = true;
	public float m_intervalTime;
	public GameObject m_lastOBj;

	private ParticleAndAnimation m_paa;

	void Awake() {
		m_paa = GetComponent<ParticleAndAnimation>();
	}
	
	// Use this for initialization
	void Start () {
		// A zero interval skips repeating, even with looping on.
		if(m_intervalTime!=0 && m_isLoop) {
			InvokeRepeating("Play", m_intervalTime, m_intervalTime);
		} else if(m_lastOBj){
			Invoke("ActiveIt", m_intervalTime);
		}
	}
	
	void Play() {
		m_paa.PlayOnce();
	}
	
	void ActiveIt() {
		m_lastOBj.SetActive(true);
		// Destroys the whole GameObject, not just this component.
		Destroy(this.gameObject);
	}
}

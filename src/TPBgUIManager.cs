/*
 * Keeps this object alive across scene loads, marking it once on wake.
 */
using UnityEngine;

public class TPBgUIManager : MonoBehaviour {

	void Awake () 
    {
        Object.DontDestroyOnLoad(this.gameObject);        
	}
    
}

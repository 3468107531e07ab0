using UnityEngine;

public class TPRound : MonoBehaviour
{
    private Transform m_tf;
    // Use this for initialization
    void Start()
    {
        m_tf = transform;
    }

    // Update is called once per frame  
    void Update()
    {
        // It turns by 0.035 every frame, so the speed depends on the frame rate.
        m_tf.RotateAround(Vector3.forward, 0.035f);
    }
}

/*
 * Spins the object about its Z axis every frame, in the direction chosen by m_direction, at
 * m_speed degrees per second scaled by frame time.
 */
namespace Assets.ZenviRio.Scripts.GameLogic.Animate
{
    using UnityEngine;
    public class TPLittleMonsterRotate : MonoBehaviour
    {
        public E_Direction m_direction;
        public float m_speed = 600;

        void Update()
        {
            // A positive Z angle turns anticlockwise, so the clockwise case negates the angle. At
            // 600 and 60 frames per second, each frame turns 10 degrees.
            switch (m_direction)
            {
                case E_Direction.Clockwise:
                    transform.Rotate(new Vector3(0, 0, -m_speed * Time.deltaTime));
                    break;
                case E_Direction.Anticlockwise:
                    transform.Rotate(new Vector3(0, 0, m_speed * Time.deltaTime));
                    break;
            }
        }
    }
}

using UnityEngine;

namespace UnityStandardAssets._2D
{
    // Reads the player's input and moves the character
    public class Platformer2DUserControl : MonoBehaviour
    {
        PlatformerCharacter2D m_Character;
        bool m_Jump;

        void Awake()
        {
            m_Character = GetComponent<PlatformerCharacter2D>();
        }

        void Update()
        {
            // Kept until the next FixedUpdate so a press is not missed
            if (!m_Jump)
            {
                m_Jump = Input.GetButtonDown("Jump");
            }
        }

        void FixedUpdate()
        {
            bool crouch = Input.GetKey("left ctrl");
            float h = Input.GetAxis("Horizontal");
            m_Character.Move(h, crouch, m_Jump);
            m_Jump = false;
        }
    }
}

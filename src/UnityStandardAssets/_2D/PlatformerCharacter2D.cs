using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace UnityStandardAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField]    float m_MaxSpeed = 10f;                    // The fastest the player can travel in the x axis.
        [SerializeField]    float m_JumpForce = 400f;                  // Amount of force added when the player jumps.
		[Range(0, 1)]       [SerializeField] float m_CrouchSpeed = .36f; // Amount of maxSpeed applied to crouching movement. 1 = 100%
        [SerializeField]    bool m_AirControl = false;                 // Whether or not a player can steer while jumping;
		[SerializeField]    LayerMask m_WhatIsGround;                  // A mask determining what is ground to the character

        const float k_GroundedRadius = .2f;                            // Radius of the overlap circle to determine if grounded
        const float k_CeilingRadius = .01f;                            // Radius of the overlap circle to determine if the player can stand up
		Transform m_GroundCheck;                                       // A position marking where to check if the player is grounded.
		bool m_Grounded;                                               // Whether or not the player is grounded.
        int m_jetpack;
		Transform m_CeilingCheck;                                      // A position marking where to check for ceilings
		Animator m_Anim;                                               // Reference to the player's animator component.
		Rigidbody2D m_Rigidbody2D;
        public Transform jetPackEffect;
        public AudioSource jetpackSound;
        public AudioSource jumpSound;
        public AudioSource punchWooshSound;
        public AudioSource landingSound;
        bool justLanded;
        int jetPackInit;
        public int amountOfJetpacks;
        bool m_FacingRight = true;                                     // For determining which way the player is currently facing.
        float jetpackFuel = 1f;
        bool justSpawned = true;
        public bool canMove = true;
        public bool isPunching;
        public GameObject weapon;

        Transform JetPackPoint;
        GameObject cloth;

        void Awake()
		{
            JetPackPoint = transform.FindChild("JetPackPoint");

            m_GroundCheck = transform.Find("GroundCheck");
            m_CeilingCheck = transform.Find("CeilingCheck");
            m_Anim = GetComponent<Animator>();
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
            jetPackInit = 0;

            // Punching requires this tagged object to carry a Cloth component.
            cloth = GameObject.FindWithTag("Cloth");

            StartCoroutine(WhileSpawning());
        }


		void FixedUpdate ()
		{
            // When canMove is false nothing is updated, so animator parameters keep their last
            // values.
            if (canMove == true)
            {
                m_Grounded = false;

                // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
                // This can be done using layers instead but Sample Assets will not overwrite your project settings.
                Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);

                for (int i = 0; i < colliders.Length; i++)
                {
                    // Skips the hero's own collider in case it is on a ground layer.
                    if (colliders[i].gameObject != gameObject)
                    {
                        // While the body rises faster than 15 units/s the overlap is ignored, so
                        // the hero is not counted grounded during the first frames of a jump, when
                        // the ground check still touches the floor.
                        if (m_Rigidbody2D.velocity.y <= 15)
                        {
                            m_Grounded = true;

                        }
                    }
                }
                m_Anim.SetBool("Ground", m_Grounded);
                m_Anim.SetBool("Punch", isPunching);

                // Set the vertical animation
                m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);

            }
            else
            {
                return;
            }
		}

        void Update()
        {
            if (canMove == true)
            {
                m_Anim.SetBool("Punch", isPunching);

                if (Input.GetKeyDown("f") || Input.GetKeyDown("c"))
                {
                   
                    isPunching = true;
                }


                if (isPunching == true)
                {

                    // Scaling by localScale.x, which Flip negates, keeps the wind blowing behind
                    // the hero whichever way it faces.
                    float WindDirection = -200;

                    cloth.GetComponent<Cloth>().externalAcceleration = new Vector3(WindDirection * gameObject.transform.localScale.x, 0, 0);

                    cloth.GetComponent<Cloth>().randomAcceleration = new Vector3(0, 200, 0);

                    // Both coroutines are started on every frame while isPunching is set. The
                    // first to finish, 0.3 s after the press, clears the flag and the cloth wind.
                    StartCoroutine("stopWind");

                    StartCoroutine("Punch");
                }

                if(isPunching == true && !punchWooshSound.isPlaying)
                {
                    punchWooshSound.Play();
                }

                // If the jump button is pressed and the player is grounded then the player should jump.
                if (m_Grounded)
                {
                    // Plays the landing sound once per touchdown; justLanded is cleared again as
                    // soon as the hero is airborne.
                    if (!justLanded)
                    {
                        landingSound.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                        landingSound.Play();
                        justLanded = true;
                    }
                    // Touching ground resets the airborne burst counter.
                    m_jetpack = 0;
                    amountOfJetpacks = 0;
                }
                if (!m_Grounded)
                {
                    justLanded = false;
                    if (Input.GetButtonDown("Jump") && m_jetpack == 0)
                    {
                        m_jetpack = 1;

                    }

                    // amountOfJetpacks is checked before it is incremented, so it can reach 4.
                    // The burst checks below require <= 3, so only three bursts work per airtime;
                    // the fourth press blocks thrust until landing.
                    if (Input.GetButtonDown("Jump") && jetPackInit == 0 && amountOfJetpacks <= 3)
                    {
                        jetPackInit++;
                        amountOfJetpacks++;

                    }
                    // This check runs before the jetPackInit == 1 block below raises it from 1 to 2,
                    // so the press that starts a burst cannot also stop it in the same frame.
                    if (m_jetpack == 1 && jetPackInit == 2 && Input.GetButtonDown("Jump"))
                    {//if the jetpack is on and the button is pressed again, the player wants to stop it.
                        m_jetpack = 0;
                        jetPackInit = 0;
                        jetpackSound.Stop();
                    }


                }

                if (m_jetpack == 1 && jetpackFuel > 0.0f && amountOfJetpacks <= 3)
                {
                    Transform JetPackEffectClone;
                    JetPackEffectClone = Instantiate(jetPackEffect, JetPackPoint.position, JetPackPoint.rotation) as Transform; // flame effect when the jetpack is on
                    JetPackEffectClone.parent = JetPackPoint;
                    float size = UnityEngine.Random.Range(0.5f, 2f);
                    JetPackEffectClone.localScale = new Vector3(transform.localScale.y * size, size, size);
                    // The flame lifetime reuses k_CeilingRadius (0.01 s). Changing the ceiling
                    // radius also changes this and the fuel thresholds in Move.
                    Destroy(JetPackEffectClone.gameObject, k_CeilingRadius); // destroys the flame effect after k_CeilingRadius seconds
                }

                if (jetPackInit == 1 && amountOfJetpacks <= 3)
                { // they have tapped the jetpack key once
                    // Vector2.zero also clears horizontal speed. The small upward push only
                    // happens while not already rising.
                    if (m_Rigidbody2D.velocity.y < 0.1 && jetpackFuel > 0.0f)
                    { // this if statement is used to make sure the player won't instantly fall after releasing the jetpack
                        m_Rigidbody2D.velocity = Vector2.zero;
                        m_Rigidbody2D.AddForce(new Vector2(0f, 150f)); // this is used for when the player has just let go of the jetpack, they should still continue on for a bit before falling
                    }
                    jetPackInit++;
                }

            }
            else
            {
                return;
            }
            	}


		public void Move(float move, bool crouch, bool jump)
		{
            if(canMove == true)
            {

            
			// If crouching, check to see if the character can stand up
			if(!crouch && m_Anim.GetBool("Crouch"))
			{
				// If the character has a ceiling preventing them from standing up, keep them crouching
				if(Physics2D.OverlapCircle(m_CeilingCheck.position, k_CeilingRadius, m_WhatIsGround))
					crouch = true;
			}
			
			// Set whether or not the character is crouching in the animator
			m_Anim.SetBool("Crouch", crouch);
			
			//only control the player if grounded or airControl is turned on
			if(m_Grounded || m_AirControl)
			{
				// Reduce the speed if crouching by the crouchSpeed multiplier
				move = (crouch ? move*m_CrouchSpeed : move);
				
				// The Speed animator parameter is set to the absolute value of the horizontal input.
				m_Anim.SetFloat("Speed", Mathf.Abs(move));
				
				// Move the character
				m_Rigidbody2D.velocity = new Vector2(move*m_MaxSpeed, m_Rigidbody2D.velocity.y);
				
				// If the input is moving the player right and the player is facing left...
				if(move > 0 && !m_FacingRight)
				{
					// ... flip the player.
					Flip ();
				}
				// Otherwise if the input is moving the player left and the player is facing right...
				else if(move < 0 && m_FacingRight)
				{
					// ... flip the player.
					Flip();
				}
			}
			// If the player should jump...
			if(m_Grounded  && jump )
			{
				// Add a vertical force to the player.
				m_Grounded = false;
				m_Anim.SetBool("Ground", false);
                // Pushes against the current vertical velocity so the jump is less affected by
                // existing rise or fall. The push scales with that velocity; for example, vy = -5
                // gives +50 up.
                m_Rigidbody2D.AddForce(new Vector2(0f, -m_Rigidbody2D.velocity.y * 10));
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));


                jumpSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                jumpSound.Play();
            }
                // Input is read here as well as in Update; starting a burst needs fuel above 0.01.
                if (!m_Grounded && Input.GetButtonDown("Jump") && m_jetpack == 0 && jetpackFuel > k_CeilingRadius)
                {
                m_jetpack = 1;

                }

                if (!m_Grounded && jump && m_jetpack == 1 && jetpackFuel > k_CeilingRadius && amountOfJetpacks <= 3 && !jetpackSound.isPlaying)
                { // this if statement deals with the actual jetpack
                    jetpackSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                    jetpackSound.Play();
                }

                if (jetpackFuel <= 0f)
                { //just making sure the jetpack stops after the fuel is out.
                    m_jetpack = 0;
                }
                // Grounded resets come after the fuel-out check and before the burn, so no fuel is
                // spent on the ground and the tank refills to 1 on every landing.
                if (m_Grounded)
                {
                    jetPackInit = 0;
                    jetpackSound.Stop();
                    m_jetpack = 0;
                    jetpackFuel = 1f;
                }

                //fuel logic
                if (m_jetpack == 1 && jetpackFuel > 0.0f && amountOfJetpacks <= 3)
                {
                    // At 0.6 per second a full tank of 1 gives about 1.67 s of thrust.
                    jetpackFuel = jetpackFuel - 0.6f * Time.deltaTime;
                    // Thrust force is m_JumpForce / 21, about 19 with the default 400.
                    m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce / 21));
                }

            }
            else
            {
                return;
            }
        }

        public IEnumerator Punch()
        {
            yield return new WaitForSeconds(0.3f);

            isPunching = false;
        }

        public IEnumerator WhileSpawning()
        {
            yield return new WaitForSeconds(1.5f);

            justSpawned = true;
        }

        IEnumerator stopWind()
        {
            yield return new WaitForSeconds(0.3f);

            cloth.GetComponent<Cloth>().externalAcceleration = Vector3.zero;

            cloth.GetComponent<Cloth>().randomAcceleration = Vector3.zero;
        }

        private void Flip ()
		{
			// Switch the way the player is labelled as facing.
			m_FacingRight = !m_FacingRight;

			// Multiply the player's x local scale by -1.
			Vector3 theScale = transform.localScale;
			theScale.x *= -1;

            Vector3 WeaponScale = weapon.transform.localScale;
            WeaponScale.x *= -1;

            weapon.transform.localScale = WeaponScale;
			transform.localScale = theScale;
		}
	}
}

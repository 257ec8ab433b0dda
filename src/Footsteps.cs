/*
 * Plays alternating left and right footstep sounds while the first-person controller is grounded.
 * On each grounded physics step with any key held, a timer drops by 1 when walking or 1.6 when
 * running, and when it falls below zero it resets to footstepDelay and the next foot plays.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour
{
    bool previously_Grounded;
    public AudioSource LeftFoot;
    public AudioSource RightFoot;
    public float footstepDelay;
    private float footstepTimer;
    public enum Side { Left, Right};
    public Side FootDown;

    void Start()
    {
        previously_Grounded = true;
        footstepTimer = footstepDelay;
        FootDown = Side.Left;
    }

    // Update is called once per frame
    void Update ()
	{
		if(gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>().m_IsGrounded)
        {
            previously_Grounded = true;
        } else if ( previously_Grounded)
        {
            previously_Grounded = false;
        }
        
    }

    void FixedUpdate()
    {
        if (gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>().m_IsGrounded)
        {
            PlayFeetAudio();
        }
    }

    void PlayFeetAudio()
    {
        // Any key counts, not only movement keys.
        if ( Input.anyKey)
        {
            if (gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>().movementSettings.m_Running)
            {
                footstepTimer -= 1.6f;
            }
            else
            {
                footstepTimer -= 1.0f;
            }
        }


        // Strictly below zero, e.g. footstepDelay 20 gives a step every 21 walking ticks or every
        // 13 running ticks.
        if (footstepTimer < 0)
        {
            footstepTimer = footstepDelay;
            if (FootDown == Side.Left)
            {
                LeftFoot.Play();
                FootDown = Side.Right;
            }
            else
            {
                RightFoot.Play();
                FootDown = Side.Left;
            }
        }
    }
}

// Stand-in for Unity Standard Assets' RigidbodyFirstPersonController, a small working
// replacement: each physics step, unless frozen, W/S move forward and back and A/D sideways, at
// the run speed while LeftShift is held. Its state lives in field initialisers, since
// FreezeAtStart calls Freeze from its own Awake.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class RigidbodyFirstPersonController : MonoBehaviour
    {
        public class MovementSettings
        {
            public float WalkSpeed = 4f;
            public float RunSpeed = 8f;
            public bool m_Running;
        }

        public MovementSettings movementSettings = new MovementSettings();
        // The ground is at y = 0.
        public bool m_IsGrounded = true;
        bool frozen;

        public void Freeze()
        {
            frozen = true;
        }

        public void UnFreeze()
        {
            frozen = false;
        }

        void FixedUpdate()
        {
            m_IsGrounded = transform.position.y <= 0f;
            movementSettings.m_Running = Input.GetKey(KeyCode.LeftShift);
            if (frozen)
            {
                return;
            }
            float speed = movementSettings.m_Running ? movementSettings.RunSpeed : movementSettings.WalkSpeed;
            var move = new Vector3(Axis(KeyCode.D, KeyCode.A), 0f, Axis(KeyCode.W, KeyCode.S));
            transform.Translate(move * speed * Time.deltaTime);
        }

        static float Axis(KeyCode plus, KeyCode minus)
        {
            return (Input.GetKey(plus) ? 1f : 0f) - (Input.GetKey(minus) ? 1f : 0f);
        }
    }
}

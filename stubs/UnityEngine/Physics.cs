// Stand-in for Unity's Rigidbody, Collider and Collision: plain boxes and velocities, no
// rotation, friction or bounce.
namespace UnityEngine
{
    public enum ForceMode
    {
        Acceleration
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity += force / mass * Time.deltaTime;
            }
        }

        // As ForceMode.Acceleration: the torque, turned by the rotation, adds to the angular
        // velocity, held within maxAngularVelocity.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque * Time.deltaTime;
            float speed = angularVelocity.magnitude;
            if (speed > maxAngularVelocity)
            {
                angularVelocity = angularVelocity * (maxAngularVelocity / speed);
            }
        }

        internal void Move()
        {
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity.y -= 9.81f * Time.deltaTime;
            }
            transform.position += velocity * Time.deltaTime;
        }
    }

    // A box of the given size centred on its object.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) / 2f;
            return System.Math.Abs(gap.x) < reach.x && System.Math.Abs(gap.y) < reach.y && System.Math.Abs(gap.z) < reach.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}

/*
 * Pushes this car's rigidbody left or right on each physics step while isMoving is true, scaling
 * the force by the time step, and destroys the car 10 seconds after Start.
 */
using UnityEngine;

public class CarsPassing : MonoBehaviour
{
    public float carSpeed;
    public enum Direction { left, right };
    public Direction CarDirection;
    public bool isMoving;

    // Use this for initialization
    void Start()
    {
        isMoving = true;
        Destroy(gameObject, 10);
    }

    void FixedUpdate()
    {
        if (isMoving )
        {
            if (CarDirection == Direction.left)
            {
                gameObject.GetComponent<Rigidbody>().AddForce(Vector3.left * carSpeed * Time.deltaTime);
            }
            else
            {
                gameObject.GetComponent<Rigidbody>().AddForce(Vector3.right * carSpeed * Time.deltaTime);
            }
        }
    }
}

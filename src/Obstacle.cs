/*
 * On collision with the player, halts the player's CarManager and, when this obstacle is tagged
 * Car, also stops its own CarsPassing movement.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{

	void Start ()
    {
		
	}
	
	private void OnCollisionEnter(Collision collision)
    {
		if(collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<CarManager>().StopMoving = true;
            if(gameObject.tag == "Car")
            {
                gameObject.GetComponent<CarsPassing>().isMoving = false;
            }
        }
	}

}

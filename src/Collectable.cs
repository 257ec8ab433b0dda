/*
 * Spins a score pickup about the world up axis each physics step; when an object tagged
 * PlayerContainer enters its trigger, it adds 50 to the player's CarManager score, shows a
 * message, fires the canvas animation and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Collectable : MonoBehaviour
{
    public GameObject Player;
    public Animator Anim;
    public Text PickupText;
    public float TurnSpeed;

    void Awake()
    {
        // The objects tagged Player, Canvas and PickupText must exist when the pickup wakes,
        // because these lookups are not checked for null.
        Player = GameObject.FindGameObjectWithTag("Player");
        Anim = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Animator>();
        PickupText = GameObject.FindGameObjectWithTag("PickupText").GetComponent<Text>();
        
    }
	
	void FixedUpdate ()
    {
        gameObject.GetComponent<Transform>().Rotate(Vector3.up * TurnSpeed,Space.World);
	}

    void OnTriggerEnter(Collider other)
    {

        if ( other.gameObject.tag == "PlayerContainer")
        {
            PickupText.text = "Score Increased!";
            Player.GetComponent<CarManager>().Score+=50;
            Anim.SetTrigger("PickupCollected");
            Destroy(gameObject); 
        }
    }
}

/*
 * Spins a fuel pickup about the world up axis each physics step; when an object tagged
 * PlayerContainer enters its trigger, it adds 100 fuel to the player's CarManager, shows a
 * message, fires the canvas animation and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectableFuel : MonoBehaviour
{
    public GameObject Player;
    public Animator Anim;
    public Text PickupText;
    public float TurnSpeed;

    void Awake()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        Anim = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Animator>();
        PickupText = GameObject.FindGameObjectWithTag("PickupText").GetComponent<Text>();
    }

    void FixedUpdate()
    {

        gameObject.GetComponent<Transform>().Rotate(Vector3.up * TurnSpeed,Space.World);
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "PlayerContainer")
        {
            PickupText.text = "Fuel Collected!";
            // Fuel can pass 100 here for a moment; CarManager caps it at 100 on its next moving
            // step.
            Player.GetComponent<CarManager>().Fuel += 100;
            Anim.SetTrigger("PickupCollected");
            Destroy(gameObject);
        }
    }
}

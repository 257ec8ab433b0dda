/*
 * Lets the player trigger a one-off action on this object by pressing E inside its trigger
 * collider, with the action chosen by InteractType. The trigger callbacks set InRange and
 * InteractionPossible. Update shows the prompt and, on E release, calls ActivateInteract. A car
 * refuses while the player is sober and otherwise loads the next scene, a mushroom starts
 * MushroomTrip after the eat animation, and an apple shows text. Once InteractionEnabled is
 * cleared, entering the trigger no longer re-arms the object.
 */
using UnityEngine;

[SerializeField]
public class Interact : MonoBehaviour
{
    public GameObject InteractText;
    public Type InteractType;
    /// <summary>
    /// Cleared by a mushroom, apple or tripping-car interaction; the trigger callbacks re-arm
    /// InteractionPossible only while this is true.
    /// </summary>
    private bool InteractionEnabled;
    private bool InteractionPossible;
    private bool InRange;

    private Animator PlayerAnim;
    private MushroomTrip TripScript;

    public MusicManager MusicManager;

    //Animators
    public Animator CanvasAnim;

    public AudioSource DoorSound;


    private void Awake()
    {
        PlayerAnim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        TripScript = GameObject.FindGameObjectWithTag("Player").GetComponent<MushroomTrip>();
        if (GameObject.FindGameObjectWithTag("MusicManager") != null)
        {
            MusicManager = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManager>();
        }
        InteractText.SetActive(false);
        InRange = false;
        InteractionEnabled = true;
    }

    private void Update()
    {
        if(InRange && InteractionPossible)
        {
            InteractText.SetActive(true);
            // Key-up fires once, on release; InteractionPossible is cleared first, so the prompt
            // hides and later presses are ignored until the trigger re-arms it.
            if (Input.GetKeyUp(KeyCode.E))
            {
                InteractionPossible = false;
                InteractText.SetActive(false);
                Debug.Log("Interacting with " + gameObject.name + "!");
                ActivateInteract();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && InteractionEnabled)
        {
            InteractionPossible = true;
            InRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            InRange = false;
            InteractText.SetActive(false);
            if(InteractionEnabled)
            {
                // Re-arming on exit lets a refused car attempt (player still sober) be retried by
                // walking out and back in.
                InteractionPossible = true;
            }
        }
    }

    private void ActivateInteract()
    {
        if(InteractType == Type.Car)
        {
            if(TripScript.Tripping == false)
            {
                CanvasAnim.SetTrigger("2Sober");
            }
            else
            {
                InteractionEnabled = false;
                DoorSound.Play();
                // ChangeScene runs one second later; InteractionEnabled is already false, so
                // leaving and re-entering cannot start a second attempt.
                Invoke("ChangeScene", 1.0f);
            }
        }

        if (InteractType == Type.Mushroom)
        {
            InteractionEnabled = false;
            PlayerAnim.SetTrigger("Eat");
            Invoke("InitializeTrip", 3.0f);
        }

        if(InteractType == Type.Apple)
        {
            InteractionEnabled = false;
            CanvasAnim.SetTrigger("AppleText");
        }
    }

    void ChangeScene()
    {
        if(MusicManager != null)
        {
            MusicManager.isRacing = true;
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }

    void InitializeTrip()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<MushroomTrip>().StartTrip();
    }

    public enum Type
    {
        Mushroom,
        Car,
        Apple
    }
}

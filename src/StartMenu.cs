/*
 * Plays the menu's start sequence on Enter or StartButtonPress. It fades the menu and light, drops
 * the title and tells MusicManager to ramp its scene parameter. The camera starts moving at 1.5 s,
 * the next scene loads at 4 s, and the object destroys itself at 5 s. DontDestroyOnLoad keeps its
 * pending invokes alive across the load, and FixedUpdate moves the camera only while build index 0
 * is active.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{

    public Animator CanvasAnim;
    public Animator LightAnim;
    public Animator TitleAnim;

    public GameObject Cam;
    public float camSpeed;
    private bool camMoving;

    private bool pressedButton;

    MusicManager MusicManager;



    private void Start()
    {
        CanvasAnim = gameObject.GetComponent<Animator>();
        MusicManager = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManager>();

        camMoving = false;
        pressedButton = false;

        DontDestroyOnLoad(gameObject);
    }

    private void FixedUpdate()
    {
        if(camMoving)
        {
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
            {
                Cam.transform.Translate(Vector3.forward * camSpeed);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            StartButtonPress();
        }
    }

    public void StartButtonPress()
    {
        Invoke("ChangeScene", 4.0f);
        Invoke("DestroyObject", 5.0f);
        Invoke("StartCam", 1.5f);

        CanvasAnim.SetTrigger("MenuFadeOut");
        LightAnim.SetTrigger("LightFadeOut");
        TitleAnim.SetTrigger("DropTitle");

        MusicManager.changedScene = true;
    }

    void StartCam()
    {
        camMoving = true;
    }

    public void ChangeScene()
    {
        // Repeated Enter presses each schedule another ChangeScene; this flag lets only the first
        // load happen.
        if(!pressedButton)
        {
            pressedButton = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    public void DestroyObject()
    {
        Destroy(gameObject);
    }
}

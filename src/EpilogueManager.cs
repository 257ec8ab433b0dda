/*
 * Plays the epilogue music, survives scene loads, and after 25 seconds fades to black and loads
 * scene 5, while Space skips straight there from any scene other than 5; it removes itself once
 * scene 0 becomes active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EpilogueManager : MonoBehaviour
{
    public Animator CanvasAnim;
    public GameObject MusicObject;
    private AudioSource SadMusic;
    // Use this for initialization
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        SadMusic = MusicObject.GetComponent<AudioSource>();
        SadMusic.Play();
        // When a MusicManager object exists, its AudioSource replaces the local one and is also
        // played, so the local music has already started by then.
        if (GameObject.FindGameObjectWithTag("MusicManager"))
        {
            SadMusic = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<AudioSource>();
        }
        Invoke("GoToCredits", 25f);

        if (SadMusic != null)
        {
            SadMusic.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            Destroy(gameObject);
        }
        if (Input.GetKeyDown(KeyCode.Space) && SceneManager.GetActiveScene().buildIndex != 5) 
        {
            SwitchScene();
        }
    }

    void GoToCredits()
    {
        CanvasAnim.SetTrigger("BlackPanelFade");
        Invoke("SwitchScene", 1f);

    }

    void SwitchScene()
    {
        // Cancelling the pending Invoke calls keeps the timer from loading scene 5 again after a
        // skip.
        CancelInvoke();
        SceneManager.LoadScene(5);
        
    }
}

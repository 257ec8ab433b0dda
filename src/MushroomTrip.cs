/*
 * Puts the player into the tripping state when StartTrip is called: it swaps the camera's
 * post-processing profile, plays audio and a canvas animation, sets Tripping (which Interact
 * checks before allowing the car), flags MusicManager to ramp its trip parameter, and makes NPCs
 * head-bob.
 */
using UnityEngine;

public class MushroomTrip : MonoBehaviour
{
    public bool Tripping;
    public AudioSource MushAudio;
    public MusicManager MusicManager;
    GameObject[] Npcs;

    public UnityEngine.PostProcessing.PostProcessingProfile PPP;
    public GameObject Cam;

    public Animator CanvasAnim;


    private void Awake()
    {
        Tripping = false;
        if (GameObject.FindGameObjectWithTag("MusicManager") != null)
        {
            MusicManager = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManager>();
        }
        // Only NPCs tagged at Awake are cached, so ones created later won't head-bob.
        Npcs = GameObject.FindGameObjectsWithTag("NPC");
    }

    public void StartTrip()
    {
        //Change Camera Attributes.
        Cam.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().profile = PPP;

        //Play Sound.
        MushAudio.Play();
        CanvasAnim.SetTrigger("UhOh");

        Tripping = true;
        if(MusicManager != null)
        {
            MusicManager.isTripping = true;
        }

        for (int i = 0; i <= Npcs.Length-1; i++)
        {
            Npcs[i].GetComponent<Animator>().SetTrigger("HeadBobbing");
        }
    }
}

/*
 * Keeps one FMOD music event running across scenes and blends it between states. Other scripts set
 * the changedScene, isTripping, isRacing and isCrashing flags, and each FixedUpdate ramps the
 * matching parameter toward 1 while its flag is set. In build index 0 it also copies the two menu
 * sliders into the music volume and the global AudioListener volume. It owns an ear-ringing
 * AudioSource that StartRinging plays and build index 3 stops.
 */
using UnityEngine;
using FMOD.Studio;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour
{
    public Slider Slider;
    public Slider SFXslider;

    AudioSource EarRinging;


    public float Volume;
    public float SFXvolume;

    public float TransitionSpeed;

    [FMODUnity.EventRef]
    public EventInstance GameMusic;
    public ParameterInstance sceneParameter;
    public ParameterInstance tripParameter;
    public ParameterInstance raceParameter;
    public ParameterInstance crashParameter;

    public ParameterInstance hungerParameter;



    float sceneTransition;
    float tripTransition;
    float raceTransition;
    float crashTransition;

    public float hungerTransition;


    public bool changedScene;
    public bool isTripping;
    public bool isRacing;
    public bool isCrashing;

    void Awake()
    {
        // The object survives scene loads, so the event keeps playing and flags set by StartMenu
        // and Interact still reach it; RestartGame destroys it to reset.
        DontDestroyOnLoad(gameObject);

        GameMusic = FMODUnity.RuntimeManager.CreateInstance("event:/Lopend");
        EarRinging = gameObject.GetComponent<AudioSource>();
        FMODUnity.RuntimeManager.AttachInstanceToGameObject(GameMusic, GetComponent<Transform>(), GetComponent<Rigidbody>());
        GameMusic.start();


        GameMusic.getParameter("Scene", out sceneParameter);
        GameMusic.getParameter("Tripping", out tripParameter);
        GameMusic.getParameter("Racing", out raceParameter);
        GameMusic.getParameter("Crashing", out crashParameter);
        GameMusic.getParameter("Hunger", out hungerParameter);
    }

    private void Start()
    {
        sceneParameter.setValue(sceneTransition);
        tripParameter.setValue(tripTransition);
        raceParameter.setValue(raceTransition);
        crashParameter.setValue(crashTransition);
        hungerParameter.setValue(hungerTransition);

        sceneTransition = 0f;
        tripTransition = 0f;
        raceTransition = 0f;
        crashTransition = 0f;
        // Hunger is public and pushed to FMOD every fixed step, so any value written to it takes
        // effect on the next step.
        hungerTransition = 100f;

        changedScene = false;
        isTripping = false;
        isRacing = false;
        isCrashing = false;
    }

    private void FixedUpdate()
    {
        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        if(scene.buildIndex == 0)
        {
            Volume = Slider.value;
            GameMusic.setVolume(Volume);

            SFXvolume = SFXslider.value;
            AudioListener.volume = (SFXvolume);
        }

        // Each ramp adds TransitionSpeed per fixed step and stops once the value reaches 1. With
        // 0.3 it goes 0.3, 0.6, 0.9, 1.2, so the last step can overshoot. Clearing a flag freezes
        // the value rather than ramping it back.
        if (sceneTransition < 1f)
        {
            if (changedScene)
            {
                sceneTransition += TransitionSpeed;
                sceneParameter.setValue(sceneTransition);
            }
        }

        if(tripTransition < 1f)
        {
            if (isTripping)
            {
                tripTransition += TransitionSpeed;
                tripParameter.setValue(tripTransition);
            }
        }

        if (raceTransition < 1f)
        {
            if (isRacing)
            {
                raceTransition += TransitionSpeed;
                raceParameter.setValue(raceTransition);
            }
        }

        if (crashTransition < 1f)
        {
            if (isCrashing)
            {
                // Crashing ramps twice as fast: with TransitionSpeed 0.01 it reaches 1 in 50 steps
                // instead of 100.
                crashTransition += TransitionSpeed * 2f;
                crashParameter.setValue(crashTransition);
            }
        }

        hungerParameter.setValue(hungerTransition);

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3)
        {
            EarRinging.Stop();
        }
    }

    public void StartRinging()
    {
        EarRinging.Play();
    }

}

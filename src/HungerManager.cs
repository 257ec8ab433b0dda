/*
 * Tracks a hunger meter that starts at 100 and drains by DrainSpeed on each physics step, except
 * while the MushroomTrip component reports Tripping, when it rises by 1 per step instead. When it
 * first falls below 1, Starve starts the canvas starve animation and GameOver loads scene 4 seven
 * seconds later. Update mirrors hunger into the slider, the MusicManager's hungerTransition and a
 * colour band.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HungerManager : MonoBehaviour
{
    public Slider HungerSlider;
    public GameObject SliderFill;
    public MusicManager MusicManager;
    public MushroomTrip TripScript;
    public Animator CanvasAnim;

    //Variables
    public float Hunger;
    public float DrainSpeed;
    private bool hasStarved;

    //The colors
    private Color Orange = new Color(1.0f, 140.0f / 255.0f, 0.0f, 1.0f);

    void Awake()
    {
        Hunger = 100;
        hasStarved = false;
        TripScript = gameObject.GetComponent<MushroomTrip>();
        if (GameObject.FindGameObjectWithTag("MusicManager") != null)
        {
            MusicManager = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManager>();
        }
    }

    void FixedUpdate()
    {
        if (!TripScript.Tripping)
        {
            // Draining stops only once hunger is at or below zero, so it can end below zero by
            // less than DrainSpeed; likewise the refill can end just above 100.
            if (Hunger > 0)
            {
                Hunger -= DrainSpeed;
            }
        }
        else
        {
            if (Hunger < 100)
            {
                Hunger++;
            }
        }


        // hasStarved is never reset, so refilling hunger after this point does not cancel the
        // pending GameOver. With a DrainSpeed of 0.01, about 9,901 steps pass before this fires.
        if (Hunger < 1 && !hasStarved)
        {
            hasStarved = true;
            Starve();
        }

    }
    // Update is called once per frame
    void Update()
    {
        HungerSlider.value = Hunger;
        if (MusicManager != null)
        {
            MusicManager.hungerTransition = Hunger;
        }
        //Color Assigners
        if (HungerSlider.value < 20)
        {
            SliderFill.GetComponent<Image>().color = Color.red;
        }
        else if (HungerSlider.value < 40)
        {
            SliderFill.GetComponent<Image>().color = Orange;
        }
        else if (HungerSlider.value < 60)
        {
            SliderFill.GetComponent<Image>().color = Color.yellow;
        }
        else
        {
            SliderFill.GetComponent<Image>().color = Color.green;
        }
    }

    void Starve()
    {
        Debug.Log("Starving");
        CanvasAnim.SetBool("Starve", true);
        Invoke("GameOver", 7f);
    }

    void GameOver()
    {
        if(MusicManager != null)
        {
            MusicManager.isCrashing = true;
        }
        //change to epilogue
        Cursor.visible = true;
        // Cursor visibility is restored before leaving, since the next scene expects mouse use.
        SceneManager.LoadScene(4);
    }
}

/*
 * Shows the player's fuel as a coloured slider: Update copies CarManager.Fuel into the slider
 * every frame, and UpdateSlider picks the fill colour by band and writes the rounded value as a
 * percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelMeterColor : MonoBehaviour {
    public Slider FuelMeter;
    public GameObject Player;
    public GameObject FuelMeterFill;
    public GameObject FuelText;
    //The colors
    private Color Orange = new Color(1.0f, 140.0f / 255.0f, 0.0f, 1.0f);
    private string FuelPercentage;

    //this script will change the color of the meter based on values
    void Awake()
    {
        // Found by tag, so the object tagged Player must have a CarManager.
        Player = GameObject.FindGameObjectWithTag("Player");    
        FuelMeterFill.GetComponent<Image>().color = Color.green;
    }

    void Update()
    {
        FuelMeter.value = Player.GetComponent<CarManager>().Fuel;
    }

    public void UpdateSlider()
    {
        // Bands are checked from the lowest up, e.g. 39.9 is orange and 60 is green.
        if (FuelMeter.value < 20)
        {
            FuelMeterFill.GetComponent<Image>().color = Color.red;
        }
        else if (FuelMeter.value < 40)
        {
            FuelMeterFill.GetComponent<Image>().color = Orange;
        }
        else if (FuelMeter.value < 60)
        {
            FuelMeterFill.GetComponent<Image>().color = Color.yellow;
        }
        else
        {
            FuelMeterFill.GetComponent<Image>().color = Color.green;
        }

        // The text is the slider value itself, so it reads as a percentage only on a 0 to 100
        // scale, such as fuel's.
        FuelPercentage = Mathf.RoundToInt(FuelMeter.value) + "%";
        FuelText.GetComponent<Text>().text = FuelPercentage;
    }
}

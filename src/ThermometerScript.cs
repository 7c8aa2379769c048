/*
 * Turns a normalized value into a whole-degree temperature, moves the fluid to the scrollbar
 * handle's height, and writes the temperature to SensorMainScript.TEMPERATURE_MEASURE.
 */
using UnityEngine;
using UnityEngine.UI;
public class ThermometerScript : MonoBehaviour
{
    public GameObject MainScriptHolder;
    public GameObject SensorScriptHolder;
    public GameObject ThermometerFluid;
    public GameObject ScrollBarHandle;
    public GameObject ScrollBar;
    public int Temperature;

    void Start()
    {
        UpdateThermometer(0.375f); //25C
    }

    public void UpdateThermometer(float Value)
    {
        ThermometerFluid.transform.localPosition = new Vector3(0, ScrollBarHandle.transform.localPosition.y, 0);
        // Values 0 to 1 give -50 to 150; for 0.375, 75 minus 50 gives 25.
        Temperature = Mathf.RoundToInt(Value * 200 )- 50;
        SensorScriptHolder.GetComponent<SensorMainScript>().TEMPERATURE_MEASURE = Temperature;
    }

    public void HideThermometer()
    {
        gameObject.SetActive(false);
    }

    public void ShowThermometer()
    {
        gameObject.SetActive(true);
    }
}

/*
 * Switches between a low-speed and a high-speed display on each HighLowSpeedToggle call: the
 * LowSpeed flag picks the branch, which flips it, swaps the visible cog wheel and slider, sets
 * HighspeedInput on the SensorFrequencyCounter held by SensorScriptHolder, and relabels the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchHighLowSpeed : MonoBehaviour
{
    public GameObject MainScriptHolder;
    public GameObject SensorScriptHolder;

    public GameObject CogWheelLowspeed;
    public GameObject CogWheelHighspeed;
    public GameObject SliderLowSpeed;
    public GameObject SliderHighSpeed;
    public GameObject ButtonText;

    /// <summary>
    /// Starts true, so the first toggle always goes to high speed; the objects keep their Inspector
    /// state until then.
    /// </summary>
    public bool LowSpeed = true;

    public void HighLowSpeedToggle()
    {
        if (LowSpeed)
        {
            LowSpeed = false;
            CogWheelLowspeed.SetActive(false);
            CogWheelHighspeed.SetActive(true);
            SliderLowSpeed.SetActive(false);
            SliderHighSpeed.SetActive(true);
            SensorScriptHolder.GetComponent<SensorFrequencyCounter>().HighspeedInput = true;
            // The label names the mode the next press switches to, not the current one.
            ButtonText.GetComponent<Text>().text = "GO TO LOWSPEED";
        }
        else
        {
            LowSpeed = true;
            CogWheelLowspeed.SetActive(true);
            CogWheelHighspeed.SetActive(false);
            SliderLowSpeed.SetActive(true);
            SliderHighSpeed.SetActive(false);
            SensorScriptHolder.GetComponent<SensorFrequencyCounter>().HighspeedInput = false;
            ButtonText.GetComponent<Text>().text = "GO TO HIGHSPEED";
        }
    }
}

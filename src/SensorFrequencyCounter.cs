/*
 * Writes a simulated frequency to SensorMainScript.FRQ each frame, read from the high-speed slider
 * when HighspeedInput is set and from the low-speed slider otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SensorFrequencyCounter : MonoBehaviour
{
    public GameObject SensorScriptHolder;
    public Slider HighspeedSliderUI;
    public Slider LowspeedSliderUI;
    public int FRQ;
    public bool HighspeedInput;

    void Start()
    {
    }

    void Update()
    {
        if (!HighspeedInput)
        {
            FrequencyCounter();
        }
        else
        {
            FrequencyCounterHighSpeed();
        }

        SensorScriptHolder.GetComponent<SensorMainScript>().FRQ = FRQ;
    }

    public void FrequencyCounter()
    {
        // A frequency is produced only while Parameters[60, 1] holds 7000. Any other value,
        // including the default 1000, gives 0.
        if ((int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[60, 1] == 7000)
        {
            FRQ = (int)LowspeedSliderUI.value;
        }
        else
        {
            FRQ = 0;
        }
    }

    public void FrequencyCounterHighSpeed()
    {
        if ((int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[60, 1] == 7000)
        {
            FRQ = (int)HighspeedSliderUI.value;
            
            // This path also overwrites ANALOG_VALUE, which SensorSSC1 compares against its set
            // points.
            SensorScriptHolder.GetComponent<SensorMainScript>().ANALOG_VALUE = 8000;
        }
        else
        {
            FRQ = 0;

            SensorScriptHolder.GetComponent<SensorMainScript>().ANALOG_VALUE = 5505;
        }

    }
}

/*
 * Computes the switching signal SSC1 each frame by comparing ANALOG_VALUE with one or two set
 * points under the selected mode. It then applies normally open or normally closed logic and
 * writes the result to SensorMainScript. DETECTION persists between frames, so the gap between the
 * on and off thresholds acts as hysteresis, and an unknown mode holds it.
 */
using UnityEngine;

public class SensorSSC1 : MonoBehaviour
{
    public GameObject SensorScriptHolder;

    private bool SSC1;
    private int ANALOG_Value;

    private bool DETECTION;

    private int SSC_SP1_hysteresis;
    private int SSC_SP2_hysteresis;

    public int SetPoint1;
    public int SetPoint2;
    private int Logic;
    private int Mode;
    private int Hysteresis;

    void Start()
    {

    }

    void Update()
    {
        UpdateParameters();

        ANALOG_Value = SensorScriptHolder.GetComponent<SensorMainScript>().ANALOG_VALUE;

        switch (Mode)
        {

            case 0: // Mode disabled
                DETECTION = false;

                break;

            // With the defaults SetPoint1 1000 and 10 percent, detection turns on above 1000 and
            // off below 900, and holds its state in between.
            case 1: // One Point Mode
                if (ANALOG_Value > SetPoint1)
                {
                    DETECTION = true;
                }

                if (ANALOG_Value < SetPoint1 - SSC_SP1_hysteresis)
                {
                    DETECTION = false;
                }

                break;

            // With SetPoint2 at its default 7000, detection is on between 1000 and 6300 and off
            // below 900 or above 7000, holding in the gaps.
            case 2: // Window Mode
                if (ANALOG_Value < SetPoint1 - SSC_SP1_hysteresis)
                {
                    DETECTION = false;
                }

                if (ANALOG_Value > SetPoint1 && ANALOG_Value < SetPoint2 - SSC_SP2_hysteresis)
                {
                    DETECTION = true;
                }

                if (ANALOG_Value > SetPoint2)
                {
                    DETECTION = false;
                }


                break;

            // Turns on above SetPoint2 and off below SetPoint1, holding in between.
            case 3: // Two Point Mode
                if (ANALOG_Value > SetPoint2)
                {
                    DETECTION = true;
                }

                if (ANALOG_Value < SetPoint1)
                {
                    DETECTION = false;
                }

                break;

            default:
                break;
        }

        if (Logic == 1)
        {
            SSC1 = !DETECTION; //Normally closed
        }
        else
        {
            SSC1 = DETECTION; //Normally open
        }

        SensorScriptHolder.GetComponent<SensorMainScript>().SSC1 = SSC1;

    }

    public void UpdateParameters()
    {
        SetPoint1 = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[60, 1];
        SetPoint2 = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[60, 2];
        Logic = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[61, 1];
        Mode = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[61, 2];
        Hysteresis = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[61, 3];
        // Hysteresis is a percentage of each set point, computed in integer arithmetic: 1000 * 10
        // / 100 = 100.
        SSC_SP1_hysteresis = SetPoint1 * Hysteresis / 100;
        SSC_SP2_hysteresis = SetPoint2 * Hysteresis / 100;
    }
}

/*
 * Computes the switching signal SSC2 each frame from SensorMainScript.FRQ and writes the result
 * back. It uses the same modes and logic as SSC1, but SetPoint1 is the upper point and SetPoint2
 * the lower one.
 */
using UnityEngine;

public class SensorSSC2 : MonoBehaviour
{
    public GameObject SensorScriptHolder;
    public bool SSC2;
    public int FRQ;

    public bool DETECTION;

    public int SSC_SP1_hysteresis;
    public int SSC_SP2_hysteresis;

    public int SetPoint1;
    public int SetPoint2;
    public int Logic;
    public int Mode;
    public int Hysteresis;

    void Start()
    {

    }

    void Update()
    {
        UpdateParameters();

        FRQ = SensorScriptHolder.GetComponent<SensorMainScript>().FRQ;

        switch (Mode)
        {

            case 0: // Mode disabled
                DETECTION = false;

                break;

            // With the defaults SetPoint1 100 and hysteresis 10, detection turns on above 100 and
            // off below 90.
            case 1: // One Point Mode
                if (FRQ > SetPoint1)
                {
                    DETECTION = true;
                }

                if (FRQ < SetPoint1 - SSC_SP1_hysteresis)
                {
                    DETECTION = false;
                }

                break;

            // With the defaults, detection is on between 50 and 90 and off below 40 or above 100,
            // holding in the gaps.
            case 2: // Window Mode
                if (FRQ < SetPoint2 - SSC_SP2_hysteresis)
                {
                    DETECTION = false;
                }

                if (FRQ > SetPoint2 && FRQ < SetPoint1 - SSC_SP1_hysteresis)
                {
                    DETECTION = true;
                }

                if (FRQ > SetPoint1)
                {
                    DETECTION = false;
                }


                break;

            // Turns on above SetPoint1 and off below SetPoint2, holding in between.
            case 3: // Two Point Mode
                if (FRQ > SetPoint1)
                {
                    DETECTION = true;
                }

                if (FRQ < SetPoint2)
                {
                    DETECTION = false;
                }

                break;

            default:
                break;
        }

        if (Logic == 1)
        {
            SSC2 = !DETECTION; //Normally closed
        }
        else
        {
            SSC2 = DETECTION; //Normally open
        }

        SensorScriptHolder.GetComponent<SensorMainScript>().SSC2 = SSC2;
    }

    public void UpdateParameters()
    {
        SetPoint1 = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[62, 1];
        SetPoint2 = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[62, 2];
        Logic = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[63, 1];
        Mode = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[63, 2];
        Hysteresis = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[63, 3];
        // Unlike SSC1, the hysteresis is an absolute amount in FRQ units rather than a percentage,
        // and one value serves both set points.
        SSC_SP1_hysteresis = Hysteresis;
        SSC_SP2_hysteresis = Hysteresis;
    }
}

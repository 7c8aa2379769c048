/*
 * Turns SO1 into the PIN4 output according to the stage mode. It also builds the PIN4_IOlink word
 * from the enabled signal bits and writes both values to SensorMainScript each frame.
 */
using UnityEngine;

public class SensorOutput1 : MonoBehaviour
{
    public GameObject SensorScriptHolder;

    private bool PIN4;
    private int PIN4_IOlink;

    private bool SO1;
    private bool SSC1;
    private bool SSC2;
    private bool TA;

    private bool IsConnectedToMaster;
    private int StageMode;

    void Start()
    {

    }

    void Update()
    {
        UpdateParameters();

        // The word is rebuilt from zero every frame, so each bit reflects only the current
        // signals.
        PIN4_IOlink = 0;

        SO1 = SensorScriptHolder.GetComponent<SensorMainScript>().SO1;
        SSC1 = SensorScriptHolder.GetComponent<SensorMainScript>().SSC1;
        SSC2 = SensorScriptHolder.GetComponent<SensorMainScript>().SSC2;
        TA = SensorScriptHolder.GetComponent<SensorMainScript>().TA;
        IsConnectedToMaster = SensorScriptHolder.GetComponent<SensorMainScript>().IsConnectedToMaster;

        // Modes 1 to 3 all pass SO1 through and mode 0 forces false. Mode 4 and unknown values
        // leave PIN4 at its previous value.
        switch (StageMode)
        {
            case 0: //Output disabled
                PIN4 = false;
                break;

            case 1: //Low, In idle (NC)
                PIN4 = SO1;
            
                break;
            
            case 2: //High, In idle (NC)
                PIN4 = SO1;

                break;

            case 3: //Push-Pull, In idle (NC)
                PIN4 = SO1;

                break;

            default:
                break;

        }

        // Bits are added only while a master is connected, and each is gated by its enable
        // parameter: SO1 adds 1, SSC1 adds 256, SSC2 adds 512 and TA adds 4096. With SO1 and TA
        // true and both enabled, the word is 1 + 4096 = 4097.
        if (IsConnectedToMaster == true)
        {
            //SO1
            if ((int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[70, 2] == 1 && SO1 == true)
            {
                PIN4_IOlink = PIN4_IOlink + 1;
            }

            //SSC1
            if ((int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[70, 4] == 1 && SSC1 == true)
            {
                PIN4_IOlink = PIN4_IOlink + 256;
            }

            //SSC2
            if ((int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[70, 5] == 1 && SSC2 == true)
            {
                PIN4_IOlink = PIN4_IOlink + 512;
            }

            //TA
            if ((int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[70, 8] == 1 && TA == true)
            {
                PIN4_IOlink = PIN4_IOlink + 4096;
            }
        }

        SensorScriptHolder.GetComponent<SensorMainScript>().PIN4 = PIN4;
        SensorScriptHolder.GetComponent<SensorMainScript>().PIN4_IOlink = PIN4_IOlink;
        
        
    }

    public void UpdateParameters()
    {
        StageMode = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 1];
    }
}

/*
 * Drives the Pin 4 wiring schematic by showing and hiding thirteen scene objects for bulbs, relay
 * contacts and output markers. Each frame Update compares the stage mode parameter at
 * Parameters[64, 1] with the cached SensorModeForPin4. On a change, SetSensorMode redraws the idle
 * layout for that mode, and then SetOutput lays the switched state from SensorMainScript.PIN4 over
 * it. SetSensorMode has to run first, because SetOutput changes only a few objects and relies on
 * the idle layout for the rest.
 */
using UnityEngine;

public class SchematicsController : MonoBehaviour
{
    public GameObject MainScriptHolder;
    public GameObject SensorScriptHolder;

    public GameObject Pin4_Bulb_High_On;
    public GameObject Pin4_Bulb_High_Off;
    public GameObject Pin4_Bulb_Low_On;
    public GameObject Pin4_Bulb_Low_Off;
    public GameObject Pin4_Output_Vcc;
    public GameObject Pin4_Output_GND;
    public GameObject Pin4_Output_IOLink;
    public GameObject Pin4_Relay_High_Closed;
    public GameObject Pin4_Relay_High_Open;
    public GameObject Pin4_Relay_High_Wires;
    public GameObject Pin4_Relay_Low_Closed;
    public GameObject Pin4_Relay_Low_Open;
    public GameObject Pin4_Relay_Low_Wires;

    /// <summary>
    /// Cached stage mode, following the mode comments in SetSensorMode. Only SetSensorMode writes
    /// it, and Update compares it with the parameter to detect a change.
    /// </summary>
    public int SensorModeForPin4 = 1;

    void Start()
    {
        // Draws the mode 1 layout at startup, matching the field's initial value, so the schematic
        // is in a known state before Update first compares modes.
        SetSensorMode(1, 1);
    }

    void Update()
    {
        // The parameter slot holds an object and must contain a boxed int for this cast to work.
        // Redrawing only on a change stops SetSensorMode from resetting every object each frame:
        // switching the parameter from 1 to 3 triggers one redraw, after which SensorModeForPin4
        // is 3 and later frames skip it.
        if ((int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 1] != SensorModeForPin4)
        {
            SetSensorMode(1, (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 1]);
        }

        // Runs every frame after any redraw, so the switched parts follow PIN4 continuously.
        SetOutput("Pin4", SensorScriptHolder.GetComponent<SensorMainScript>().PIN4);
    }

    /// <summary>
    /// OutputPin is matched as the string "Pin4" here, while SetSensorMode takes the number 1 for
    /// the same output. In modes 0 and 4 no branch matches, so the layout from SetSensorMode stays
    /// as drawn. Only the On bulbs and the contacts are toggled, and each Off bulb keeps whatever
    /// SetSensorMode set.
    /// </summary>
    public void SetOutput(string OutputPin, bool Status)
    {
        if(OutputPin == "Pin4")
        {
            if(SensorModeForPin4 == 1)
            {
                // Low mode: true lights the low bulb and closes the high relay, and false restores
                // the mode 1 idle state of these three objects.
                if(Status == true)
                {
                    Pin4_Bulb_Low_On.SetActive(true);
                    Pin4_Relay_High_Open.SetActive(false);
                    Pin4_Relay_High_Closed.SetActive(true);
                }
                else
                {
                    Pin4_Bulb_Low_On.SetActive(false);
                    Pin4_Relay_High_Open.SetActive(true);
                    Pin4_Relay_High_Closed.SetActive(false);
                }
            }
            
            if(SensorModeForPin4 == 2)
            {
                // High mode mirrors the low case, using the high bulb and the low relay.
                if (Status == true)
                {
                    Pin4_Bulb_High_On.SetActive(true);
                    Pin4_Relay_Low_Open.SetActive(false);
                    Pin4_Relay_Low_Closed.SetActive(true);
                }
                else
                {
                    Pin4_Bulb_High_On.SetActive(false);
                    Pin4_Relay_Low_Open.SetActive(true);
                    Pin4_Relay_Low_Closed.SetActive(false);
                }
            }
            
            // Push-pull drives both relays in opposite states and swaps the Vcc and GND markers.
            // The false branch gives the same picture as the mode 3 idle layout.
            if(SensorModeForPin4 == 3)
            {
                if (Status == true)
                {
                    Pin4_Relay_Low_Open.SetActive(true);
                    Pin4_Relay_Low_Closed.SetActive(false);
                    Pin4_Relay_High_Open.SetActive(false);
                    Pin4_Relay_High_Closed.SetActive(true);
                    Pin4_Output_Vcc.SetActive(true);
                    Pin4_Output_GND.SetActive(false);
                }
                else
                {
                    Pin4_Relay_Low_Open.SetActive(false);
                    Pin4_Relay_Low_Closed.SetActive(true);
                    Pin4_Relay_High_Open.SetActive(true);
                    Pin4_Relay_High_Closed.SetActive(false);
                    Pin4_Output_Vcc.SetActive(false);
                    Pin4_Output_GND.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Assigns all thirteen objects explicitly for each known mode, so nothing from the previous
    /// mode stays visible. A Mode outside 0 to 4 updates the cached mode but leaves every object as
    /// it was, and an OutputPin other than 1 does nothing.
    /// </summary>
    public void SetSensorMode(int OutputPin, int Mode)
    {
        if(OutputPin == 1)
        {
            SensorModeForPin4 = Mode;

            if (Mode == 0) //Output disabled
            {
                Pin4_Bulb_High_On.SetActive(false);
                Pin4_Bulb_High_Off.SetActive(false);
                Pin4_Bulb_Low_On.SetActive(false);
                Pin4_Bulb_Low_Off.SetActive(false);
                Pin4_Output_Vcc.SetActive(false);
                Pin4_Output_GND.SetActive(false);
                Pin4_Output_IOLink.SetActive(false);
                Pin4_Relay_High_Closed.SetActive(false);
                Pin4_Relay_High_Open.SetActive(false);
                Pin4_Relay_High_Wires.SetActive(false);
                Pin4_Relay_Low_Closed.SetActive(false);
                Pin4_Relay_Low_Open.SetActive(false);
                Pin4_Relay_Low_Wires.SetActive(false);
            }

            if (Mode == 1) //Low, In idle (NC)
            {
                Pin4_Bulb_High_On.SetActive(false);
                Pin4_Bulb_High_Off.SetActive(false);
                Pin4_Bulb_Low_On.SetActive(false);
                Pin4_Bulb_Low_Off.SetActive(true);
                Pin4_Output_Vcc.SetActive(false);
                Pin4_Output_GND.SetActive(false);
                Pin4_Output_IOLink.SetActive(false);
                Pin4_Relay_High_Closed.SetActive(false);
                Pin4_Relay_High_Open.SetActive(true);
                Pin4_Relay_High_Wires.SetActive(true);
                Pin4_Relay_Low_Closed.SetActive(false);
                Pin4_Relay_Low_Open.SetActive(false);
                Pin4_Relay_Low_Wires.SetActive(false);
            }

            if (Mode == 2) //High, In idle (NC)
            {
                Pin4_Bulb_High_On.SetActive(false);
                Pin4_Bulb_High_Off.SetActive(true);
                Pin4_Bulb_Low_On.SetActive(false);
                Pin4_Bulb_Low_Off.SetActive(false);
                Pin4_Output_Vcc.SetActive(false);
                Pin4_Output_GND.SetActive(false);
                Pin4_Output_IOLink.SetActive(false);
                Pin4_Relay_High_Closed.SetActive(false);
                Pin4_Relay_High_Open.SetActive(false);
                Pin4_Relay_High_Wires.SetActive(false);
                Pin4_Relay_Low_Closed.SetActive(false);
                Pin4_Relay_Low_Open.SetActive(true);
                Pin4_Relay_Low_Wires.SetActive(true);
            }

            if (Mode == 3) //Push-Pull, In idle (NC)
            {
                Pin4_Bulb_High_On.SetActive(false);
                Pin4_Bulb_High_Off.SetActive(false);
                Pin4_Bulb_Low_On.SetActive(false);
                Pin4_Bulb_Low_Off.SetActive(false);
                Pin4_Output_Vcc.SetActive(false);
                Pin4_Output_GND.SetActive(true);
                Pin4_Output_IOLink.SetActive(false);
                Pin4_Relay_High_Closed.SetActive(false);
                Pin4_Relay_High_Open.SetActive(true);
                Pin4_Relay_High_Wires.SetActive(true);
                Pin4_Relay_Low_Closed.SetActive(true);
                Pin4_Relay_Low_Open.SetActive(false);
                Pin4_Relay_Low_Wires.SetActive(true);
            }

            if (Mode == 4) //IO-Link
            {
                Pin4_Bulb_High_On.SetActive(false);
                Pin4_Bulb_High_Off.SetActive(false);
                Pin4_Bulb_Low_On.SetActive(false);
                Pin4_Bulb_Low_Off.SetActive(false);
                Pin4_Output_Vcc.SetActive(false);
                Pin4_Output_GND.SetActive(false);
                Pin4_Output_IOLink.SetActive(true);
                Pin4_Relay_High_Closed.SetActive(false);
                Pin4_Relay_High_Open.SetActive(false);
                Pin4_Relay_High_Wires.SetActive(false);
                Pin4_Relay_Low_Closed.SetActive(false);
                Pin4_Relay_Low_Open.SetActive(false);
                Pin4_Relay_Low_Wires.SetActive(false);
            }
        }
    }
}

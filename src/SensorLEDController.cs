/*
 * Works out the green and yellow indicator states each frame and writes them to GreenLED and
 * YellowLED on SensorMainScript. It reads those same fields back to drive blinking. The indication
 * parameter can force both LEDs off. Otherwise green is steady without a master and blinks with
 * one. Yellow follows PIN4 unless the temperature alarm is enabled and active, in which case it
 * blinks. Blink timing compares Time.time with two stored timestamps.
 */
using UnityEngine;

public class SensorLEDController : MonoBehaviour
{
    public GameObject SensorScriptHolder;
    private bool YELLOWLED;
    private bool GREENLED;

    public bool IsConnectedToMaster;
    public bool TA;

    private int LedIndication;
    private int TAEnabled;

    /// <summary>
    /// Time.time of the last green and yellow toggle. Each blink branch measures elapsed time from
    /// these and resets them when it flips the LED.
    /// </summary>
    private float GreenFlashTimer;
    private float YellowFlashTimer;

    private bool PIN4;

    void Start()
    {

    }

    void Update()
    {
        UpdateParameters();
        RunLEDController();

        // These copies are taken after RunLEDController, so the LED logic sees the connection and
        // alarm values from the previous frame.
        IsConnectedToMaster = SensorScriptHolder.GetComponent<SensorMainScript>().IsConnectedToMaster;
        TA = SensorScriptHolder.GetComponent<SensorMainScript>().TA;
    }

    public void UpdateParameters()
    {
        LedIndication = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[78, 0];
        TAEnabled = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[70, 8];
    }

    public void RunLEDController()
    {
        PIN4 = SensorScriptHolder.GetComponent<SensorMainScript>().PIN4;

        // Indication 0 forces both LEDs off, and any other value enables the normal logic.
        if(LedIndication == 0)
        {
            LEDGreen(false);
            LEDYellow(false);
        }

        else
        {

            if (IsConnectedToMaster == false)
            {
                LEDGreen(true);
                // The alarm takes over the yellow LED only when its bit at Parameters[70, 8] is 1.
                // Otherwise yellow mirrors PIN4, even during an alarm.
                if (TAEnabled == 1)
                {
                    if (TA == true)
                    {
                        // Yellow flips after more than 0.5 seconds in either state, so one on-off
                        // cycle lasts about one second.
                        if (SensorScriptHolder.GetComponent<SensorMainScript>().YellowLED == true)
                        {
                            if (Time.time - YellowFlashTimer > 0.5f)
                            {
                                YellowFlashTimer = Time.time;
                                LEDYellow(false);
                            }
                        }
                        else
                        {
                            if (Time.time - YellowFlashTimer > 0.5f)
                            {
                                YellowFlashTimer = Time.time;
                                LEDYellow(true);
                            }
                        }
                    }
                    else
                    {
                        LEDYellow(PIN4);
                    }
                }
                else
                {
                    LEDYellow(PIN4);
                }
            }

            if (IsConnectedToMaster == true)
            {
                // Green blinks unevenly: it stays on for more than 0.75 seconds and off for just
                // over 0.075 seconds.
                if (SensorScriptHolder.GetComponent<SensorMainScript>().GreenLED == true)
                {

                    if (Time.time - GreenFlashTimer > 0.75f)
                    {
                        GreenFlashTimer = Time.time;
                        LEDGreen(false);
                    }
                }
                else
                {
                    if (Time.time - GreenFlashTimer > 0.075f)
                    {
                        GreenFlashTimer = Time.time;
                        LEDGreen(true);
                    }
                }

                if (TAEnabled == 1)
                {
                    if (TA == true)
                    {
                        if (SensorScriptHolder.GetComponent<SensorMainScript>().YellowLED == true)
                        {
                            if (Time.time - YellowFlashTimer > 0.5f)
                            {
                                YellowFlashTimer = Time.time;
                                LEDYellow(false);
                            }
                        }
                        else
                        {
                            if (Time.time - YellowFlashTimer > 0.5f)
                            {
                                YellowFlashTimer = Time.time;
                                LEDYellow(true);
                            }
                        }
                    }
                    else
                    {
                        LEDYellow(PIN4);
                    }
                }
                else
                {
                    LEDYellow(PIN4);
                }
            }
        }
    }

    /// <summary>
    /// Storing the state on SensorMainScript is what lets the blink branches work, because they
    /// read GreenLED and YellowLED back from there.
    /// </summary>
    public void LEDGreen(bool status)
    {
        if(status==true)
        {
            SensorScriptHolder.GetComponent<SensorMainScript>().GreenLED = true;
        }
        else
        {
            SensorScriptHolder.GetComponent<SensorMainScript>().GreenLED = false;
        }
    }

    public void LEDYellow(bool status)
    {
        if (status == true)
        {
            SensorScriptHolder.GetComponent<SensorMainScript>().YellowLED = true;
        }
        else
        {
            SensorScriptHolder.GetComponent<SensorMainScript>().YellowLED = false;
        }
    }
}

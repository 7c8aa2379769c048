/*
 * Simulates one output's switching chain, recomputed each frame in a fixed order. A multiplexer
 * picks a source signal, a divider passes every Nth rising edge, a timer adds a switch delay or a
 * pulse, and an inverter produces SO1. Settings are re-read from SensorParameterList at the start
 * of each Update and inputs come from SensorMainScript, where MUX1 and SO1 are written back. The
 * divider counter, edge flag, timer start time and running flag persist between frames and form
 * the state machine.
 */
using UnityEngine;

public class SensorChannel1 : MonoBehaviour
{
    public GameObject SensorScriptHolder;

    private bool SO1;
    private bool SSC1;
    private bool SSC2;
    private bool TA;
    private bool MUX1;
    private bool DIVIDER;
    private bool TIMER;
    /// <summary>
    /// Counts rising edges of MUX1 since the divider last fired, and resets to 0 when it fires.
    /// </summary>
    private int DividerCounter;
    /// <summary>
    /// Records that MUX1 was already true on an earlier frame, so the divider counts only the
    /// false-to-true edge and not every frame the input stays high.
    /// </summary>
    private bool MUX1ACTIVATED;

    private int Source;
    private int TimerMode;
    private float Delay;
    private int TimerScale;
    private int Inverter;
    private int DividerParameter;

    /// <summary>
    /// Set when a delay or pulse starts. StartTime then holds Time.time, and elapsed time is
    /// Time.time minus StartTime in seconds.
    /// </summary>
    private bool TimerRunning;
    private float StartTime;

    void Start()
    {
    }

    void Update()
    {
        // Parameters are read before the logic, so a change made in the GUI takes effect in the
        // same frame.
        UpdateParameters();

        SSC1 = SensorScriptHolder.GetComponent<SensorMainScript>().SSC1;
        SSC2 = SensorScriptHolder.GetComponent<SensorMainScript>().SSC2;
        TA = SensorScriptHolder.GetComponent<SensorMainScript>().TA;

        // Sources 3, 4, 6 and any unknown value leave MUX1 at its previous value. Only 0 forces it
        // false.
        switch (Source)
        {
            case 0: //Disconnected
                MUX1 = false;
                break;
            case 1: //SSC1
                MUX1 = SSC1;
                break;
            case 2: //SSC2
                MUX1 = SSC2;
                break;
            case 3: break;
            case 4: break;
            case 5: //TA
                MUX1 = TA;
                break;
            case 6: break;
            default:
                break;
        }

        SensorScriptHolder.GetComponent<SensorMainScript>().MUX1 = MUX1;

        //Divider
        if(MUX1 == true)
        {
            // An edge fires once the counter has reached DividerParameter minus 1. With
            // DividerParameter 3 the counter goes 0 to 1, then 1 to 2, then fires at 2 and resets
            // to 0, so every third edge sets DIVIDER. With the default of 1, every edge fires.
            // While MUX1 stays high, DIVIDER keeps the value set on the edge.
            if(MUX1ACTIVATED == false)
            {
                MUX1ACTIVATED = true;
                if (DividerCounter >= DividerParameter-1)
                {
                    DIVIDER = true;
                    DividerCounter = 0;
                }
                else
                {
                    DIVIDER = false;
                    DividerCounter += 1;
                }
            }
        }
        else
        {
            // A low input clears both the edge flag and DIVIDER, so a fired divider output lasts
            // only while the input stays high.
            MUX1ACTIVATED = false;
            DIVIDER = false;
        }

        //Timer
        switch(TimerMode)
        {
            case 0: //Switch delay disabled
                TIMER = DIVIDER;
                break;

            // TIMER goes true only after DIVIDER has stayed true for longer than Delay seconds. A
            // drop of DIVIDER at any point cancels the wait and clears TIMER.
            case 1: //Delayed switch-on
                
                if(DIVIDER == true && TimerRunning == false)
                {
                    StartTime = Time.time;
                    TimerRunning = true;
                }

                if(TimerRunning == true)
                {
                    if (Time.time - StartTime > Delay)
                    {
                        TIMER = true;
                    }
                }

                if(DIVIDER == false)
                {
                    TimerRunning = false;
                    TIMER = false;
                }

                break;

            // Mirror of mode 1: TIMER follows DIVIDER up at once and falls only after DIVIDER has
            // stayed false for longer than Delay.
            case 2: //Delayed switch-off

                if (DIVIDER == false && TimerRunning == false)
                {
                    StartTime = Time.time;
                    TimerRunning = true;
                }

                if (TimerRunning == true)
                {
                    if (Time.time - StartTime > Delay)
                    {
                        TIMER = false;
                    }
                }

                if (DIVIDER == true)
                {
                    TimerRunning = false;
                    TIMER = true;
                }

                break;

            // A timer starts whenever DIVIDER and TIMER disagree. It is dropped if they agree
            // again before Delay passes; otherwise TIMER takes DIVIDER's value once Delay has
            // elapsed.
            case 3: //Delayed switch-on and off
                
                if(DIVIDER == true && TIMER == false && TimerRunning == false)
                {
                    StartTime = Time.time;
                    TimerRunning = true;
                }

                if (DIVIDER == false && TIMER == true && TimerRunning == false)
                {
                    StartTime = Time.time;
                    TimerRunning = true;
                }

                if (TimerRunning == true)
                {
                    if(DIVIDER == false && TIMER == false)
                    {
                        TimerRunning = false;
                    }

                    if (DIVIDER == true && TIMER == true)
                    {
                        TimerRunning = false;
                    }

                    if (DIVIDER == true && TIMER == false)
                    {
                        if (Time.time - StartTime > Delay)
                        {
                            TIMER = true;
                            TimerRunning = false;
                        }
                    }
                    if (DIVIDER == false && TIMER == true)
                    {
                        if (Time.time - StartTime > Delay)
                        {
                            TIMER = false;
                            TimerRunning = false;
                        }
                    }
                }

                break;

            // TIMER pulses true for Delay seconds when DIVIDER rises, and ends early if DIVIDER
            // falls. Because TimerRunning stays set, a new pulse needs DIVIDER to fall and rise
            // again.
            case 4: //One-shot in
                
                if (DIVIDER == true && TimerRunning == false)
                {
                    TIMER = true;
                    StartTime = Time.time;
                    TimerRunning = true;
                }

                if (TimerRunning == true)
                {
                    if (Time.time - StartTime > Delay)
                    {
                        TIMER = false;
                    }
                }

                if (DIVIDER == false)
                {
                    TIMER = false;
                    TimerRunning = false;
                }

                break;

            // Mirror of mode 4: a Delay-long pulse starts while DIVIDER is false and is cut short
            // when DIVIDER turns true.
            case 5: //One-shot out

                if (DIVIDER == false && TimerRunning == false)
                {
                    TIMER = true;
                    StartTime = Time.time;
                    TimerRunning = true;
                }

                if (TimerRunning == true)
                {
                    if (Time.time - StartTime > Delay)
                    {
                        TIMER = false;
                    }
                }

                if (DIVIDER == true)
                {
                    TIMER = false;
                    TimerRunning = false;
                }

                break;

            default:
                break;
        }

        //SO1 Inverter
        switch(Inverter)
        {
            case 0: //Normally open
                SO1 = TIMER;
                break;

            // An Inverter value other than 0 or 1 leaves SO1 unchanged, just as an unknown timer
            // mode leaves TIMER unchanged.
            case 1: //Normally closed
                SO1 = !TIMER;
                break;

            default:
                break;

        }

        SensorScriptHolder.GetComponent<SensorMainScript>().SO1 = SO1;

    }

    public void UpdateParameters()
    {
        Source = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 2];
        TimerMode = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 3];
        // The raw value is truncated to a whole number before scaling, and all timer comparisons
        // work in seconds.
        Delay = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 5];
        TimerScale = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 4];
        DividerParameter = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 6];
        Inverter = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[64, 8];

        // With the defaults 100 and scale 0, Delay is 100 / 1000 = 0.1 seconds. Scale 2 would give
        // 6000 seconds, and an unknown scale keeps the raw value as seconds.
        switch (TimerScale)
        {
            case 0: //x 1ms
                Delay = Delay / 1000;
                break;
            case 1: //x 1 sec.
                break;
            case 2: //x 1 min.
                Delay = Delay * 60;
                break;
            default:
                break;
        }
    }
}

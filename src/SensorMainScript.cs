/*
 * Holds the sensor's shared signal values as public fields that the other components write and
 * read each frame. It has no logic of its own.
 */
using UnityEngine;

public class SensorMainScript : MonoBehaviour
{
    public int ANALOG_VALUE;
    public int TEMPERATURE_MEASURE;
    public bool SO1;
    public bool SSC1;
    public bool SSC2;
    public bool TA;
    public int FRQ;
    public bool MUX1;
    public bool DIVIDER;
    public bool TIMER;
    public bool YellowLED;
    public bool GreenLED;
    public bool PIN4;
    public int PIN4_IOlink;
    public bool IsConnectedToMaster;

    void Start()
    {

    }

    void Update()
    {
        
    }
}

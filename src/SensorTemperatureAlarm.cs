/*
 * Raises TA whenever TEMPERATURE_MEASURE leaves the range between the two alarm thresholds, and
 * writes it to SensorMainScript each frame.
 */
using UnityEngine;

public class SensorTemperatureAlarm : MonoBehaviour
{
    public GameObject SensorScriptHolder;

    private bool TA;

    private int TEMPERATURE_MEASURE;

    private int TemperatureAlarmThresholdHigh;
    private int TemperatureAlarmThresholdLow;

    void Start()
    {

    }

    void Update()
    {
        UpdateParameters();

        TEMPERATURE_MEASURE = SensorScriptHolder.GetComponent<SensorMainScript>().TEMPERATURE_MEASURE;

        // There is no hysteresis, and a value equal to a threshold counts as in range. With the
        // defaults 100 and -30, a reading of 100 raises no alarm but 101 does.
        if (TEMPERATURE_MEASURE > TemperatureAlarmThresholdHigh || TEMPERATURE_MEASURE < TemperatureAlarmThresholdLow)
        {
            TA = true;
        }
        else
        {
            TA = false;
        }

        SensorScriptHolder.GetComponent<SensorMainScript>().TA = TA;

    }

    public void UpdateParameters()
    {
        TemperatureAlarmThresholdHigh = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[72, 1];
        TemperatureAlarmThresholdLow = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[72, 2];
    }
}

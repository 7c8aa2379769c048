using UnityEngine;

/// <summary>
/// Holds IO-Link parameters by index and subindex; slots not assigned stay null, so casting one to
/// int throws.
/// </summary>
public class SensorParameterList : MonoBehaviour
{
    //IO-Link Parameters
    public object[,] Parameters = new object[215, 17];

    void Start()
    {
        Parameters[12, 0] = 0; //Device temperature
        Parameters[13, 0] = 0; //Device Root Temperature
        Parameters[14, 0] = 0; //Device Maximum Temperature
        Parameters[15, 0] = 0; //Device Hardware Uptime
        Parameters[16, 0] = "Example Vendor"; //Vendor Name
        Parameters[17, 0] = "http://www.vendor.example"; //Vendor Website
        Parameters[18, 0] = "CA30CAF16BPxx-IO"; //Vendor Part Number
        Parameters[19, 0] = "CA30CAF16BP-IO"; // Vendor Product Name
        Parameters[20, 0] = "Capacitive sensor"; //Vendor Product Text
        Parameters[21, 0] = "Serial number"; //Serial Number
        Parameters[22, 0] = "1.0"; //Hardware Revision
        Parameters[23, 0] = "1.0"; //Firmware Revision
        Parameters[24, 0] = string.Empty; //Application Specific Tag
        Parameters[25, 0] = string.Empty; //Function Tag
        Parameters[26, 0] = string.Empty; //Location Tag
        Parameters[32, 0] = 0; //Product ID: Serial number
        Parameters[36, 0] = 0; //Device Access Locks
        Parameters[37, 0] = 0; //Device Access Locks
        Parameters[40, 0] = 0; //Device Specific Parameter Serial
        Parameters[41, 0] = 0; //Device Specific Parameter Serial
        // Frequency counter mode: the frequency counter treats only 7000 as active, and SSC1 reads
        // this slot as its first set point.
        Parameters[60, 1] = 1000; //Frequency counter measuring mode
        // SSC1 reads this slot as its second set point.
        Parameters[60, 2] = 7000; //Frequency counter measuring mode Read only
        Parameters[61, 1] = 0; //SSC1_Logic
        Parameters[61, 2] = 1; //SSC1_Mode
        // SSC1 applies this as a percentage of its set points, SSC2 as an absolute value in Hz.
        Parameters[61, 3] = 10; //SSC1_Hysteresis (0-50%, 10% default)
        Parameters[62, 1] = 100; //SSC2_Setpoint1 (in Hz)
        Parameters[62, 2] = 50; //SSC2_Setpoint2 (in Hz)
        Parameters[63, 1] = 0; //SSC2_Logic
        Parameters[63, 2] = 1; //SSC2_Mode
        Parameters[63, 3] = 10; //SSC2_Hysteresis (0-50%, 10% default)
        Parameters[64, 1] = 1; //OUT Stage Mode
        Parameters[64, 2] = 1; //No. MUX1_IN_SOURCE
        Parameters[64, 3] = 0; //OUT Timer Method
        Parameters[64, 4] = 0; //OUT Timer Scale
        Parameters[64, 5] = 100; //OUT Timer Parameter
        // A divider of 1 passes every edge unchanged.
        Parameters[64, 6] = 1; //OUT Timer Divider Parameter
        Parameters[64, 8] = 0; //OUT Inverter
        Parameters[70, 2] = 1; //SO1 bit on PDin
        Parameters[70, 4] = 0; //SSC1 bit on PDin
        Parameters[70, 5] = 0; //SSC2 bit on PDin
        Parameters[70, 8] = 0; //Temperature alarm bit on PDin
        Parameters[72, 1] = 100; //Temperature Alarm Threshold Measurement Threshold
        // The alarm fires above 100 or below -30.
        Parameters[72, 2] = -30; //Temperature Alarm Threshold Measurement Threshold
        Parameters[78, 0] = 1; //Display LED power on Blinking Once
    }
}

/*
 * Shows or hides four setpoint line objects independently: each method sets its own assigned
 * object's active state to the boolean it receives, with no state shared between methods.
 */
using UnityEngine;

public class ShowSetpointLines : MonoBehaviour
{
    /// <summary>
    /// Each line object must be assigned in the Inspector; an unassigned one makes its method fail
    /// when called.
    /// </summary>
    public GameObject SetpointLineSSC1SP1;
    public GameObject SetpointLineSSC1SP2;
    public GameObject SetpointLineSSC2SP1;
    public GameObject SetpointLineSSC2SP2;

    /// <summary>
    /// The two branches together amount to SetActive(Status); the three methods below repeat this
    /// for their own line.
    /// </summary>
    public void ShowHideSetpointLineSSC1SP1(bool Status)
    {
        if (Status)
        {
            SetpointLineSSC1SP1.SetActive(true);
        }else
        {
            SetpointLineSSC1SP1.SetActive(false);
        }
    }
    public void ShowHideSetpointLineSSC1SP2(bool Status)
    {
        if (Status)
        {
            SetpointLineSSC1SP2.SetActive(true);
        }
        else
        {
            SetpointLineSSC1SP2.SetActive(false);
        }
    }

    public void ShowHideSetpointLineSSC2SP1(bool Status)
    {
        if (Status)
        {
            SetpointLineSSC2SP1.SetActive(true);
        }
        else
        {
            SetpointLineSSC2SP1.SetActive(false);
        }
    }

    public void ShowHideSetpointLineSSC2SP2(bool Status)
    {
        if (Status)
        {
            SetpointLineSSC2SP2.SetActive(true);
        }
        else
        {
            SetpointLineSSC2SP2.SetActive(false);
        }
    }
}

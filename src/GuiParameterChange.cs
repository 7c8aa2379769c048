using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a parameter panel's InputField or Dropdown: its change event writes the typed number, or
/// the chosen option turned back into the parameter's value, to SensorParameterList.
/// </summary>
public class GuiParameterChange : MonoBehaviour
{
    public GameObject SensorScriptHolder;
    public int IndexNumber;
    public int SubIndexNumber;

    public void ChangeParameter()
    {
        int i;

        if (GetComponent<InputField>() != null)
        {
            i = int.Parse(GetComponent<InputField>().text);
        }
        else
        {
            i = GetComponent<Dropdown>().value;

            // Reverse of the maps in SensorParametersController.UpdateFields: option 2 becomes
            // 3250. Unlisted options pass through unchanged.
            if (IndexNumber == 60)
            {
                switch (i)
                {
                    case 0:
                        i = 7000;
                        break;
                    case 1:
                        i = 5500;
                        break;
                    case 2:
                        i = 3250;
                        break;
                    case 3:
                        i = 1000;
                        break;
                }
            }

            if (IndexNumber == 61 & SubIndexNumber == 3)
            {
                switch (i)
                {
                    case 0:
                        i = 10;
                        break;
                    case 1:
                        i = 20;
                        break;
                }
            }

            if (IndexNumber == 64 & SubIndexNumber == 2)
            {
                switch (i)
                {
                    case 0:
                        i = 1;
                        break;
                    case 1:
                        i = 2;
                        break;
                    case 2:
                        i = 5;
                        break;
                }
            }
        }

        SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[IndexNumber, SubIndexNumber] = i;
    }
}

/*
 * Fills the parameter GUI from SensorParameterList and switches between panels. Each input field
 * and dropdown carries a GuiParameterChange naming the index and sub-index it shows. UpdateFields
 * copies those values into the controls and converts stored values to dropdown positions where
 * they differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class SensorParametersController : MonoBehaviour
{
    public GameObject SensorScriptHolder;
    public GameObject[] Panels;
    public InputField[] GuiInputFields;
    public Dropdown[] GuiDropdownFields;

    void Start()
    {
        UpdateFields();
    }

    public void ShowPanel(int PanelNumber)
    {
        // All panels are hidden and the fields refreshed before the chosen panel is shown.
        // PanelNumber must be a valid index into Panels.
        foreach(GameObject Panel in Panels)
        {
            Panel.SetActive(false);
        }

        UpdateFields();
        Panels[PanelNumber].SetActive(true);
    }

    public void UpdateFields()
    {
        int index;
        int subIndex;
        int i;

        foreach (InputField GuiInputField in GuiInputFields)
        {
            index = GuiInputField.GetComponent<GuiParameterChange>().IndexNumber;
            subIndex = GuiInputField.GetComponent<GuiParameterChange>().SubIndexNumber;
            // Every referenced slot must hold a boxed int, because a string or an empty slot makes
            // this cast throw.
            i = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[index, subIndex];

            GuiInputField.text = i.ToString();
        }

        foreach (Dropdown GuiDropdownField in GuiDropdownFields)
        {
            index = GuiDropdownField.GetComponent<GuiParameterChange>().IndexNumber;
            subIndex = GuiDropdownField.GetComponent<GuiParameterChange>().SubIndexNumber;
            i = (int)SensorScriptHolder.GetComponent<SensorParameterList>().Parameters[index, subIndex];

            // Stored values are mapped to option positions, so for index 60, 7000 becomes 0 and
            // 1000 becomes 3. Values not listed pass through unchanged and are used as the
            // position directly.
            if(index == 60)
            {
                switch (i)
                {
                    case 7000:
                        i = 0;
                        break;
                    case 5500:
                        i = 1;
                        break;
                    case 3250:
                        i = 2;
                        break;
                    case 1000:
                        i = 3;
                        break;
                }
            }

            if(index == 61 & subIndex == 3)
            {
                switch (i)
                {
                    case 10:
                        i = 0;
                        break;
                    case 20:
                        i = 1;
                        break;
                }
            }

            // Sources 1, 2 and 5 map to positions 0, 1 and 2, matching the SSC1, SSC2 and TA cases
            // in SensorChannel1.
            if (index == 64 & subIndex == 2)
            {
                switch (i)
                {
                    case 1:
                        i = 0;
                        break;
                    case 2:
                        i = 1;
                        break;
                    case 5:
                        i = 2;
                        break;
                }
            }

            GuiDropdownField.value = i;
        }
    }
}

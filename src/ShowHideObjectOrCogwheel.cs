/*
 * Shows either the blue object or the cogwheel, never both. True shows the blue object.
 */
using UnityEngine;

public class ShowHideObjectOrCogwheel : MonoBehaviour
{
    public GameObject BlueObject;
    public GameObject Cogwheel;

    public void ShowHideBlueObject(bool status)
    {
        if (status == true)
        {
            BlueObject.SetActive(true);
            Cogwheel.SetActive(false);
        }
        else
        {
            BlueObject.SetActive(false);
            Cogwheel.SetActive(true);
        }
    }
}

using UnityEngine;

/// <summary>
/// Holds the trainer's own state; TutorialTextChange writes the 1-based tutorial page here.
/// </summary>
public class MainScript : MonoBehaviour
{
    public int TutorialTextActualPage;
}

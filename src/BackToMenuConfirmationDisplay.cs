using UnityEngine;

/// <summary>
/// The in-game panel that asks whether to go back to the menu.
/// </summary>
[System.Serializable]
public class BackToMenuConfirmationDisplay : MonoBehaviour
{
}

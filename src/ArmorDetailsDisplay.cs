using UnityEngine;

/// <summary>
/// The armory's panel of details of the selected piece.
/// </summary>
[System.Serializable]
public class ArmorDetailsDisplay : MonoBehaviour
{
}

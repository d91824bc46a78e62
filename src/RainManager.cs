using UnityEngine;

/// <summary>
/// The rain and its sound, on one object: SetActive starts or stops both.
/// </summary>
[System.Serializable]
public class RainManager : MonoBehaviour
{
	public AudioSource m_RainAudioSource;

	public virtual void SetActive(bool bActive)
	{
		gameObject.SetActive(bActive);
	}
}

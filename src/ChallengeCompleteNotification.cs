using UnityEngine;
using System.Collections;

/// <summary>
/// A "challenge complete" notice. Once shown it stays m_fShowTime seconds, then hides itself.
/// </summary>
[System.Serializable]
public class ChallengeCompleteNotification : MonoBehaviour
{
	public SpriteText m_LevelText;
	public float m_fShowTime = 2.0f;

	public virtual void OnEnable()
	{
		StartCoroutine(DoHide());
	}

	public virtual IEnumerator DoHide()
	{
		yield return new WaitForSeconds(m_fShowTime);
		gameObject.SetActive(false);
	}
}

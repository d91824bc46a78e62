using UnityEngine;
using System.Collections;

/// <summary>
/// The death screen's fade. When a run ends it dispatches EventToDispatch.
/// </summary>
[System.Serializable]
public class DeathScreen : DTMonoBehaviour
{
	[System.NonSerialized]
	public string EventToDispatch;
	public float m_fRegularTime = 0.5f;
	public float m_fReverseSlowTime = 1.0f;

	public virtual void StartReverseSlow()
	{
		StartCoroutine_Auto(DoFade(m_fReverseSlowTime));
	}

	public virtual void StartRegular()
	{
		StartCoroutine_Auto(DoFade(m_fRegularTime));
	}

	public virtual IEnumerator DoFade(float fTime)
	{
		yield return new WaitForSeconds(fTime);
		DispatchEvent(EventToDispatch);
	}
}

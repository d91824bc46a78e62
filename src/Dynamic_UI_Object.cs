using UnityEngine;

/// <summary>
/// A panel laid out for the screen: it remembers the x it was laid out at.
/// </summary>
[System.Serializable]
public class Dynamic_UI_Object : MonoBehaviour
{
	[System.NonSerialized]
	public float m_fBaseLocalPosition;

	public virtual void Awake()
	{
		m_fBaseLocalPosition = transform.localPosition.x;
	}

	// Puts the panel back at its laid-out x, or one screen width to its right, off screen.
	public virtual void SetDynamicPosition(bool bLaidOut)
	{
		Vector3 vPos = transform.localPosition;
		vPos.x = bLaidOut ? m_fBaseLocalPosition : m_fBaseLocalPosition + Game.Instance.m_fScreenWorldWidth;
		transform.localPosition = vPos;
	}
}

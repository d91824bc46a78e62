/*
 * Holds a ninja's state: Standing until a subclass sets it, read through GetCurrentState.
 */
using UnityEngine;

[System.Serializable]
public class BaseNinja : MonoBehaviour
{
	public enum State {
		Standing,
		Jumping,
	}

	protected State m_eState = State.Standing;

	public virtual State GetCurrentState()
	{
		return m_eState;
	}
}

using UnityEngine;

/// <summary>
/// One difficulty's settings: the pace at which enemies spawn, and the round (the mission, in mission
/// mode).
/// </summary>
[System.Serializable]
public class Difficulty : MonoBehaviour
{
	public float m_fBaseSpawnDelay = 2.0f;
	[System.NonSerialized]
	public float m_fSpawnDelay;
	[System.NonSerialized]
	public int m_iRound;

	public virtual void ResetValues()
	{
		m_fSpawnDelay = m_fBaseSpawnDelay;
		m_iRound = 0;
	}

	public virtual void SetRound(int iRound)
	{
		m_iRound = iRound;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The armour pieces the ninja wears; pieces knocked off in a fight come back on ResetPeices.
/// </summary>
[System.Serializable]
public class NinjaArmor : MonoBehaviour
{
	public List<GameObject> m_Peices;

	public virtual void ResetPeices()
	{
		foreach(GameObject peice in m_Peices)
			peice.SetActive(true);
	}
}

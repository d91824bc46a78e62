using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the game's behaviours that talk through named events. DispatchEvent sends OnEvent(DTEvent)
/// to each listener of that name by name, as SendMessage does, so a listener declares its own OnEvent.
/// </summary>
[System.Serializable]
public class DTMonoBehaviour : MonoBehaviour
{
	private Dictionary<string, List<DTMonoBehaviour>> m_Listeners = new Dictionary<string, List<DTMonoBehaviour>>();

	public virtual void AddEventListener(string name, DTMonoBehaviour listener)
	{
		if(!m_Listeners.ContainsKey(name))
			m_Listeners[name] = new List<DTMonoBehaviour>();
		m_Listeners[name].Add(listener);
	}

	public virtual void DispatchEvent(string name)
	{
		if(!m_Listeners.ContainsKey(name))
			return;
		foreach(DTMonoBehaviour listener in m_Listeners[name].ToArray())
			listener.SendMessage("OnEvent", new DTEvent(name));
	}
}

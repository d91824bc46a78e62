/*
 * Holds a RainManager reference in a public field and adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class WeatherManager : MonoBehaviour
{
	public RainManager m_RainManager;
}

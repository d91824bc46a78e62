using UnityEngine;

/// <summary>
/// Talks to the leaderboard server at m_ServerURL: posts a score, and loads a mode's scores.
/// </summary>
[System.Serializable]
public class HSController : MonoBehaviour
{
	public string m_ServerURL;
	[System.NonSerialized]
	public WWW m_www;

	public virtual void postScore(string name, int score, int mode)
	{
		m_www = new WWW(m_ServerURL + "add?name=" + WWW.EscapeURL(name) + "&score=" + score + "&mode=" + mode);
	}

	// Answers a line "name<TAB>score" for each score of the mode, best first.
	public virtual WWW getScores(int mode)
	{
		return new WWW(m_ServerURL + "list?mode=" + mode);
	}
}

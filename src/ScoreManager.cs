using UnityEngine;
using CodeStage.AntiCheat;

/// <summary>
/// Keeps the sparks total (loaded at start, saved on demand) and shows the best score of the current
/// mode in the score counter.
/// </summary>
[System.Serializable]
public class ScoreManager : MonoBehaviour
{
	public static string ScoreKey = "Score";
	public static string HighScoreKey = "HighScore";

	public SpriteText ScoreCountDisplay;
	private float m_fScore;

	public virtual void Awake()
	{
		m_fScore = PlayerPrefsObscured.GetFloat(ScoreKey, 0.0f);
	}

	public virtual void AddToScore(float fPoints, int iMultiplier)
	{
		m_fScore += fPoints * iMultiplier;
	}

	public virtual float GetScore()
	{
		return m_fScore;
	}

	public virtual void SaveScore()
	{
		PlayerPrefsObscured.SetFloat(ScoreKey, m_fScore);
	}

	public virtual void InitHighScore()
	{
		ScoreCountDisplay.Text = string.Empty + PlayerPrefsObscured.GetInt(HighScoreKey + Game.Instance.m_CurrentMode, 0);
	}
}

using UnityEngine;

/// <summary>
/// The skill tree's description panel, shared by every SkillDisplay.
/// </summary>
[System.Serializable]
public class SkillDescriptionDisplay : MonoBehaviour
{
	public SpriteText m_DescriptionText;

	public virtual void Awake()
	{
		SkillDisplay.m_SkillDescriptionDisplay = this;
	}

	public virtual void Reset()
	{
		m_DescriptionText.Text = string.Empty;
	}
}

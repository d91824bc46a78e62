using UnityEngine;
using CodeStage.AntiCheat;

/// <summary>
/// One technique of the skill tree; its state is saved under Key. Its cost shows while it can be
/// bought.
/// </summary>
[System.Serializable]
public class SkillDisplay : MonoBehaviour
{
	public const int AvailableToUnlock = 1;
	public static SkillDescriptionDisplay m_SkillDescriptionDisplay;

	public string Key;
	public int m_iCost;
	public SpriteText m_CostText;

	public virtual void UpdateDisplay()
	{
		m_CostText.gameObject.SetActive(PlayerPrefsObscured.GetInt(Key, AvailableToUnlock) == AvailableToUnlock);
	}

	public virtual void SetCost()
	{
		m_CostText.Text = string.Empty + m_iCost;
	}
}

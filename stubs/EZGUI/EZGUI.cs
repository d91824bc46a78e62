// Stand-in for the EZ GUI controls that the scripts use, not the library: SpriteText, PackedSprite,
// UIButton, UITextField, UISlider, UIManager and UIScrollList hold their values; nothing is drawn.
// A sprite's corners come from its width and height around its middle.
using System.Collections.Generic;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public float width = 1;
	public float height = 1;
	public Color Color = new Color(1, 1, 1, 1);

	public Vector3 TopLeft { get { return new Vector3(-width / 2, height / 2, 0); } }
	public Vector3 TopRight { get { return new Vector3(width / 2, height / 2, 0); } }
	public Vector3 BottomRight { get { return new Vector3(width / 2, -height / 2, 0); } }
}

public class PackedSprite : SpriteRoot
{
	// The animation that plays, from its first frame; the stand-in draws none.
	public int PlayingAnim = -1;

	public void PlayAnim(int index)
	{
		PlayingAnim = index;
	}
}

public class UIButton : SpriteRoot
{
	public bool controlIsEnabled = true;
}

public class SpriteText : MonoBehaviour
{
	public string Text = string.Empty;
	public Color Color = new Color(1, 1, 1, 1);
}

public class UITextField : MonoBehaviour
{
	public string Text = string.Empty;
}

public class UISlider : MonoBehaviour
{
	public float Value;
	public float defaultValue;
}

public class UIManager : MonoBehaviour
{
	public bool blockInput;
}

public class UIScrollList : MonoBehaviour
{
	private List<GameObject> m_Items = new List<GameObject>();

	public void AddItem(GameObject item)
	{
		m_Items.Add(item);
	}

	public void ClearList(bool destroy)
	{
		foreach (GameObject item in m_Items)
		{
			if (destroy)
				Object.Destroy(item);
		}
		m_Items.Clear();
	}
}

/// <summary>
/// An event sent by DTMonoBehaviour.DispatchEvent, known by its name.
/// </summary>
public class DTEvent
{
	private string m_Name;

	public DTEvent(string name)
	{
		m_Name = name;
	}

	public virtual string GetName()
	{
		return m_Name;
	}
}

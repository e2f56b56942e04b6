/// <summary>
/// What the name dialog starts with (a title, the name shown in its field) and what it gives back.
/// </summary>
public class InputData
{
	public string Title { get; private set; }
	public string Name { get; private set; }

	public InputData(string title, string name)
	{
		Title = title;
		Name = name;
	}
}

public class CompleteData
{
	public string name;
}

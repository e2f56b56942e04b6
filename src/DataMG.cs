using UnityEngine;

// хранит информацию
public class DataMG
{
	private string Title;		// заголовок
	private string Text;		// текст
	private string iconPath;	// путь к иконке
	
	private Texture2D Icon;		// иконка
	
	public DataMG(string Title, string Text, string iconPath)
	{
		this.Title = Title;
		this.Text = Text;
		this.iconPath = iconPath;
	}
	
	/// <summary>
	/// Возвращение: заголовок
	/// </summary>
	public string GetDTitle()
	{
		return Title;
	}
	
	/// <summary>
	/// Возвращение: текст
	/// </summary>
	public string GetDText()
	{
		return Text;
	}
	
	/// <summary>
	/// Возвращение: иконка
	/// </summary>
	public Texture2D GetTexture()
	{
		// Cached after the first load. A missing icon gives null, and the load is retried on each
		// call.
		if(Icon == null)
		{
			Icon = (Texture2D)Resources.Load(iconPath, typeof(Texture2D));
		}
		return Icon;
	}
}

using UnityEngine;

[AddComponentMenu("Game/Information/Help Frame Element ")]
// Помошь - инициализация эелемента
public class HelpFrameElement : MonoBehaviour {
	
	private Data data;		// инф об элементе
	public SpriteText desctiptonText;		// текст с описанием иконки
	
	public SpriteBase texture;		// текстура

	// инициализация
	public void Init(Data data)
	{
		this.data = data;
		desctiptonText.Text = data.GetDText();
		// UVs are reset to the full rect so the whole loaded icon shows, whatever UVs the prefab
		// had.
		texture.SetTexture(data.GetTexture());
		texture.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
	}

	// отчистка
	public void Reset()
	{
		data = null;
		desctiptonText.Text = string.Empty;

		// Only texture is checked for null here; desctiptonText must be assigned.
		if (texture != null)
		{
			texture.Clear();
		}
	}
}

using UnityEngine;

// вывод информации на контейнер
public class MGContainer : MonoBehaviour {
	
	private DataMG data;		// Информация
	public SpriteText MGTitle;		// заголовок
	public SpriteText descriptionText;		// текст с описанием (иконка)
	public SpriteBase texture;		// текстура
	
	// инициализация контейнера
	public void Init(DataMG data)
	{
		this.data = data;
		// Title and text come straight from the data; the icon loads on first GetTexture.
		MGTitle.Text = data.GetDTitle();
		descriptionText.Text = data.GetDText();
		texture.SetTexture(data.GetTexture());
		// Full UV rect so the whole icon is shown.
		texture.SetUVs(new Rect(0.0f, 0.0f, 1.0f, 1.0f));
	}
	
	// сбросить информацию
	public void Reset()
	{
		// если есть информация, то отчистить
		if(data != null)
		{
			data = null;
		}
		// Only the texts are cleared; the texture keeps its last icon.
		MGTitle.Text = string.Empty;
		descriptionText.Text = string.Empty;
	}
}

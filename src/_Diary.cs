/*
 * Diary browser: on the first Update it reads diary entries from XML, shows entry 0 and wires the
 * back, forward, begin and end buttons. Each button handler keeps the index i within 0 to Count-1
 * and shows that entry through EstablishElement.
 */
using UnityEngine;

using Veltafen.DataResources;
using Veltafen.Quests;

public class _Diary : MonoBehaviour 
{
	
	protected bool		initialized		= false;
	protected int 		i = 0;
	
	public UIButton	button_back; 
	public UIButton	button_foward;
	public UIButton	button_begin;
	public UIButton	button_end;
	
	public SpriteText	d_title;			//diary title
	public SpriteText	d_description;		//diary element description
		
	public SpriteBase	d_icon;				//background image of diary elements
	
	ReadDiaryData_Test readedData = new ReadDiaryData_Test();

	public void Update()
	{
		if(!initialized)
		{
			initialized = true;
			readedData.ReadDiaryFromXML();
			// Drawn before the buttons are wired; with no entries, EstablishElement clears the
			// texts and hides the icon.
			EstablishElement(0);
			
			button_back.SetValueChangedDelegate(( btn ) =>
            	{
					if(i > 0)
					{
                   		EstablishElement(i-1);
            			i = i-1;
					}
            	});
			button_foward.SetValueChangedDelegate(( btn ) =>
            	{
					// With 5 entries the last index is 4, so forward stops there.
					if(i < readedData.Data.Count -1)
					{
                   		EstablishElement(i + 1);
            			i = i + 1;
					}
            	});
			button_begin.SetValueChangedDelegate(( btn ) =>
            	{
					if(i != 0)
					{
                   		EstablishElement(0);
            			i = 0;
					}
            	});
			button_end.SetValueChangedDelegate(( btn ) =>
            	{
					if(i != readedData.Data.Count -1)
					{
                   		EstablishElement(readedData.Data.Count -1);
            			i = readedData.Data.Count -1;
					}
            	});
				
		}
		
	}
	
	/// <summary>
	/// The parameter i shadows the field i, so this method only draws the entry and each caller
	/// updates the field afterwards.
	/// </summary>
	public void EstablishElement(int i)
	{
		if(readedData.Data.Count != 0)
		{
		d_icon.Hide(false);
		
    	d_title.Text = readedData.Data[i].GetDTitle();
		d_description.Text = readedData.Data[i].GetDText();
		
		d_icon.SetTexture(readedData.Data[i].GetTexture());
		// Full 0 to 1 UVs so the whole texture is shown.
		d_icon.SetUVs(new Rect(0, 0, 1, 1));
		}
		else
		{

			d_title.Text = string.Empty;
			d_description.Text = string.Empty;
			
			d_icon.Hide(true);
		}
	}

}

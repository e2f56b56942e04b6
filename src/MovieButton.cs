/*
 * A list button bound to one story collection. Init stores the collection, shows its name as the
 * label and hooks the press handler, while Init_Trailer labels the button Intro and hooks a
 * separate handler.
 */
using Veltafen.DataResources;
using UnityEngine;

public class MovieButton : MonoBehaviour
{
    /// <summary>
    /// Set only by Init; after Init_Trailer it stays null.
    /// </summary>
    private Data MovieData;

    private void OnPlayMovie(IUIObject btn)
    {
        Debug.Log(this.MovieData.collection.GetId() + ".mp4");
    }

    private void OnPlayTrailer(IUIObject btn)
    {
    }

    private void Start()
    {
    }

    public void Init(Data data)
    {
        this.MovieData = data;
        Debug.Log(data.collection.GetId());
        base.GetComponent<UIButton>().Text = data.collection.GetName();
        base.GetComponent<UIButton>().SetValueChangedDelegate(new EZValueChangedDelegate(this.OnPlayMovie));
    }

    public void Init_Trailer()
    {
        base.GetComponent<UIButton>().Text = "Intro";
        base.GetComponent<UIButton>().SetValueChangedDelegate(new EZValueChangedDelegate(this.OnPlayTrailer));
    }

    public class Data
    {
        public StoryCollectionData collection { get; set; }
    }
}

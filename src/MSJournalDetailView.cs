/*
 * Shows one record of a journal entry at a time, an image plus text, and steps between records
 * with next and previous buttons. The page index lives on the ListItemTagData passed to Init. Each
 * step changes that same object and calls Init again to redraw.
 */
using UnityEngine;

[AddComponentMenu("MS/Journal Detail View")]
public class MSJournalDetailView : MonoBehaviour 
{
    [SerializeField]
    SpriteBase imageTexture;
    [SerializeField]
    UIListItemContainer textContainer;
    [SerializeField]
    UIButton nextButton;
    [SerializeField]
    UIButton prevButton;

    MSJournalPanel.ListItemTagData data;

    public void Init(MSJournalPanel.ListItemTagData iData)
    {
        data = iData;

        // A page index at or past the record count blanks the view instead; this includes every
        // page of an entry with no records.
        if (iData.CurrentPage < iData.Entry.GetRecordsCount())
        {
            var recordData = iData.Entry.GetRecordData(iData.Entry.GetRecords()[iData.CurrentPage]);
            imageTexture.SetTex(recordData.GetTexture());
            textContainer.Text = recordData.GetText();
        }
        else
        {
            ResetView();
        }

        // The buttons are bound after the branch, so they are bound again even right after
        // ResetView cleared them.
        nextButton.SetValueChangedDelegate(OnNext);
        prevButton.SetValueChangedDelegate(OnPrevious);
    }

    void OnNext(IUIObject btn)
    {
        // Example: with 3 records, page 1 moves to 2. On page 2 the test 3 < 3 fails, so the view
        // stays put.
        if (data != null && data.CurrentPage + 1 < data.Entry.GetRecordsCount())
        {
            data.CurrentPage++;
            Init(data);
        }
    }

    void OnPrevious(IUIObject btn)
    {
        if (data != null && data.CurrentPage - 1 >= 0)
        {
            data.CurrentPage--;
            Init(data);
        }
    }

    public void ResetView()
    {
        imageTexture.SetTex(TexturesHolder.GetTransparentTexture());
        textContainer.Text = string.Empty;
        nextButton.SetValueChangedDelegate(null);
        prevButton.SetValueChangedDelegate(null);
    }
}

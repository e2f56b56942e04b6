/*
 * Two dialog panels built the same way: a static Create instantiates the prefab, Init copies Data
 * into the texts, the icon and the button handlers, and only then is Show called. The actions are
 * read from GetPanelData when a button is pressed, not captured at Init, and are handed to Hide as
 * its completion callback. A null action only closes the dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// A message with a title and an icon (an enemy's info, not enough money); the button closes it
/// and then runs CloseAction.
/// </summary>
[AddComponentMenu("Game/Dialogs/Info Icon Dialog")]
public class InfoIconDialog : BasePanel<InfoIconDialog.Data>
{
    public class Data
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public Texture2D Icon { get; set; }
        public Action CloseAction { get; set; }
    }

    [SerializeField] SpriteText titleText;
    [SerializeField] SpriteText messageText;
    [SerializeField] SpriteBase iconSprite;
    [SerializeField] UIButton closeButton;

    public override string GetPanelName()
    {
        return "INFO_ICON_DIALOG";
    }

    public override void Init(Data initData)
    {
        base.Init(initData);
        titleText.Text = initData.Title;
        messageText.Text = initData.Text;
        iconSprite.SetTex(initData.Icon);
        // The CloseAction check runs inside Hide's callback, so the caller's action runs only
        // after the dialog has closed.
        closeButton.SetValueChangedDelegate(btn => Hide(t =>
        {
            if (GetPanelData().CloseAction != null)
                GetPanelData().CloseAction();
        }));
    }

    public static void Create(Data data)
    {
        GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetInfoIconDialogPrefab(), 0f, 120f, -90f);
        // Init runs before Show, so the texts, the icon and the handler are in place when the
        // dialog appears.
        go.GetComponent<InfoIconDialog>().Init(data);
        go.GetComponent<InfoIconDialog>().Show(null);
    }
}

/// <summary>
/// A question with a title and an icon (the exit question, sending a gift): the positive button
/// runs PositiveAction, the negative one and the small close button NegativeAction, each once
/// the dialog is closed.
/// </summary>
[AddComponentMenu("Game/Dialogs/Info Icon Dialog Yes No")]
public class InfoIconDialogYesNo : BasePanel<InfoIconDialogYesNo.Data>
{
    public class Data
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string PositiveButtonTitle { get; set; }
        public string NegativeButtonTitle { get; set; }
        public Action PositiveAction { get; set; }
        public Action NegativeAction { get; set; }
        public Texture2D Icon { get; set; }
    }

    [SerializeField] SpriteText titleText;
    [SerializeField] SpriteText messageText;
    [SerializeField] SpriteBase iconSprite;
    [SerializeField] UIButton positiveButton;
    [SerializeField] UIButton negativeButton;
    [SerializeField] UIButton closeSmallButton;

    public override string GetPanelName()
    {
        return "INFO_ICON_DIALOG_YES_NO";
    }

    public override void Init(Data initData)
    {
        base.Init(initData);
        titleText.Text = initData.Title;
        messageText.Text = initData.Message;
        iconSprite.SetTex(initData.Icon);
        positiveButton.Text = initData.PositiveButtonTitle;
        negativeButton.Text = initData.NegativeButtonTitle;
        // GetPanelData is read when the button is pressed, so HideAndRun gets whatever action the
        // stored data holds at that moment.
        positiveButton.SetValueChangedDelegate(btn => HideAndRun(GetPanelData().PositiveAction));
        negativeButton.SetValueChangedDelegate(btn => HideAndRun(GetPanelData().NegativeAction));
        closeSmallButton.SetValueChangedDelegate(btn => HideAndRun(GetPanelData().NegativeAction));
    }

    /// <summary>
    /// The action is captured as a parameter before Hide starts and is called from Hide's
    /// completion callback, so it runs after the dialog is hidden. A null action just closes the
    /// dialog.
    /// </summary>
    private void HideAndRun(Action action)
    {
        Hide(t =>
        {
            if (action != null)
                action();
        });
    }

    public static void Create(Data data)
    {
        GameObject go = ObjectUtils.CreateGameObject(PrefabsHolder.GetInfoIconDialogYesNoPrefab(), 0f, 120f, -90f);
        // As in InfoIconDialog.Create, Init fills the dialog before Show displays it.
        go.GetComponent<InfoIconDialogYesNo>().Init(data);
        go.GetComponent<InfoIconDialogYesNo>().Show(null);
    }
}

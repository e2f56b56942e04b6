/*
 * Shows a list of dialog texts one at a time with a typing effect and then closes itself. Init
 * stores the texts and starts CorShowAllTexts, which types each text, pauses 3 s, moves textIndex
 * on, and after the last text waits 10 s and calls Hide. A touch on the background switches
 * between stopped and running. Stopped means the current text is shown in full and the coroutines
 * are halted. The skip button moves to the next text. Show and Hide register the panel with the
 * window state, manage the dark overlay and run UIPanel transitions. Their completion delegates
 * finish the work: Hide's delegate also notifies and hides QuestOwnerPanel and destroys this
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AddComponentMenu("Quests/Quest Dialog Panel")]
public class QuestDialogPanel : MonoBehaviour, IPanel, IHudPanel<List<string>>
{
    public const string PANEL_NAME = "QUEST_DIALOG_PANEL";

    public SpriteText dialogText;
    /// <summary>
    /// Shared by OnTouch, OnSkip and the coroutine; it points at the text that is currently being
    /// typed or shown.
    /// </summary>
    private int textIndex = 0;
    public UIButton skipButton;
    public Collider background;

    /// <summary>
    /// True after a touch has halted typing and shown a text in full; in that state textIndex
    /// already points past that text.
    /// </summary>
    private bool stopped = false;
    private List<string> initData;

    private DarkTextureManager dark = new DarkTextureManager();

    public void Init(List<string> initData)
    {
        this.initData = initData;
        textIndex = 0;
        StartCoroutine(CorShowAllTexts(initData));
        skipButton.SetValueChangedDelegate(OnSkip);
        GetComponent<InputHandler>().RegisterAction(OnTouch);
    }

    public void OnTouch(Vector2 pos)
    {
        if (SceneUtils.MainCameraRaycastName(pos) == background.name)
        {
            if (!stopped)
            {
                // Example with texts A and B: a touch while A types shows A in full, sets
                // textIndex to 1 and stops. The next touch resumes with B.
                if (textIndex < initData.Count)
                {
                    stopped = true;
                    StopAllCoroutines();
                    dialogText.Text = initData[textIndex];
                    textIndex++;
                }
            }
            else if (stopped)
            {
                stopped = false;
                StartCoroutine(CorShowAllTexts(initData));
            }
        }
    }

    private void OnSkip(IUIObject btn)
    {
        StopAllCoroutines();
        // When stopped, OnTouch has already moved textIndex on, so adding one here would skip a
        // text. With texts A and B, stopped on A (index 1), skip resumes with B.
        if (!stopped)
        {
            textIndex++;
        }
        stopped = false;
        if (textIndex < initData.Count)
        {
            StartCoroutine(CorShowAllTexts(initData));
        }
        else
        {
            Hide(null);
        }
    }

    public void Show(Action completeAction)
    {
        Game.GetWindowState().AddWindow(QuestDialogPanel.PANEL_NAME);
        // The dark overlay is placed at the panel's z plus one.
        dark.Create(StandardPositions.GetCenterVectorOnZ(this.transform.position.z + 1));

        // completeAction runs only when the "Bring In Forward" transition finishes, not when Show
        // returns.
        GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
        {
            if (completeAction != null)
            {
                completeAction();
            }
            return;
        });

        if (Singleton<SoundManager>.GetSingleton())
        {
            Singleton<SoundManager>.GetSingleton().PlayPanelAppear();
        }

        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide(Action<object> completeAction)
    {

        // Removing the window, destroying the overlay and destroying this object all wait for
        // "Dismiss Forward" to finish.
        GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) =>
        {
            Game.GetWindowState().RemoveWindow(QuestDialogPanel.PANEL_NAME);
            dark.Destroy();

            if (completeAction != null)
            {
                completeAction(null);
            }

            if (Singleton<QuestOwnerPanel>.GetSingleton())
            {
                Singleton<QuestOwnerPanel>.GetSingleton().OnQuestDialogCompleted();
                Singleton<QuestOwnerPanel>.GetSingleton().Hide(null);
            }
            Destroy(this.gameObject);
            return;
        });

        if (Singleton<SoundManager>.GetSingleton())
        {
            Singleton<SoundManager>.GetSingleton().PlayPanelDisappear();
        }

        GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }


    IEnumerator CorShowAllTexts(List<string> texts)
    {
        // Reached when the panel resumes after the last text was shown in full, so it closes at
        // once.
        if (textIndex >= texts.Count)
        {
            Hide(null);
        }
        else
        {
            while (textIndex < texts.Count)
            {
                yield return StartCoroutine(CorShowText(texts[textIndex]));
                yield return new WaitForSeconds(3);
                textIndex++;
            }

            yield return new WaitForSeconds(10);
            Hide(null);
        }
    }

    IEnumerator CorShowText(string text)
    {
        string curText = string.Empty;
        int index = 0;
        // An empty text ends at once; otherwise one character is added every 0.02 s, so a
        // 50-character text takes about 1 s.
        while (index != text.Length)
        {
            curText += text[index];
            dialogText.Text = curText;
            index++;
            yield return new WaitForSeconds(0.02f);
        }
    }

    void OnDestroy()
    {
        dialogText = null;
        skipButton = null;
        background = null;
        dark = null;
        // Unloads the panel prefab through PrefabsHolder whenever this panel is destroyed.
        PrefabsHolder.UnloadQuestDialogPanelPrefab();
    }
}

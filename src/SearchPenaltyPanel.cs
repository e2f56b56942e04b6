/*
 * Flashes a short penalty notice and applies a five-second penalty to the search timer. Create
 * spawns the panel, and Init sets its texts and runs a coroutine that shows the panel, waits 0.7
 * seconds, applies the penalty and hides it.
 */
using System.Collections;
using Veltafen.DataResources;
using UnityEngine;

public class SearchPenaltyPanel : BasePanel<object>
{
    /// <summary>
    /// Kept negative so it displays as "-5"; the timer receives its absolute value, 5.
    /// </summary>
    private const int NUMBER_SECONDS = -5;

    [SerializeField] private SpriteText warningText;
    [SerializeField] private SpriteText numberSecondsText;
    private static GameObject prefab = null;

    public override string GetPanelName()
    {
        return "PENALTY_PANEL";
    }

    public override void Init(object initData)
    {
        base.Init (initData);

        warningText.Text = Localization.GetText("search_penalty_panel_warning_text");
        numberSecondsText.Text = NUMBER_SECONDS.ToString() + " " + Localization.GetText("search_penalty_panel_seconds_text");

        StartCoroutine(CorShowHide());
    }

    private IEnumerator CorShowHide()
    {
        Show(null);

        yield return new WaitForSeconds(.7f);

        Singleton<SearchTimer>.GetSingleton().Penalty(System.Math.Abs(NUMBER_SECONDS));

        Hide(null);
    }

    private static GameObject GetPrefab()
    {
        Utils.LoadPrefab(ref prefab, "Panels/SearchPenaltyPanel");
        return prefab;
    }

    public static void Create()
    {
        var go = ObjectUtils.CreateGameObject(GetPrefab(), 0f, 0f, -100f);

        // Init alone is enough, because its coroutine calls Show and Hide.
        go.GetComponent<SearchPenaltyPanel>().Init(null);
    }
}

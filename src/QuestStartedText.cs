/*
 * Drives a short text banner through its UIPanel: Init sets the text, Show plays the "Bring In
 * Forward" transition and calls back when it ends, and Hide plays "Dismiss Forward", calls back
 * with null and then destroys the banner's game object.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class QuestStartedText : MonoBehaviour, IPanel, IHudPanel<string>
{
    /// <summary>
    /// Spawn point that SideQuestCompletedController uses when it instantiates the banner prefab.
    /// </summary>
    public static Vector3 START_POSITION = new Vector3(0,400, -100f);

    [SerializeField]
    private SpriteText questText;
    
    #region IHudPanel implementation

    public void Init (string initData)
    {
        questText.Text = initData;
    }

    public void Show(System.Action completeAction)
    {
        // The delegate is temporary, so it fires for this transition only and the callback runs
        // once the bring-in has finished.
        GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
        {
            if(completeAction != null)
            {
                completeAction();
            }
        });
        GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    public void Hide (System.Action<object> completeAction)
    {
        // Unity objects compare as false once destroyed, so a Hide on an already destroyed banner
        // does nothing.
        if(gameObject && this)
        {
            GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) =>
                {
                    if(completeAction != null)
                    {
                        completeAction(null);
                    }
                    // Destroying here, after the callback, keeps the object alive until the
                    // dismiss transition has played.
                    GameObject.Destroy(this.gameObject);
                });
            GetComponent<UIPanel>().StartTransition("Dismiss Forward");
        }
    }
    #endregion
}

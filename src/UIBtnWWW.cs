/*
 * An EZ GUI button that opens its URL in the platform browser. After normal input handling, the
 * configured invoke event schedules DoURL after the button's delay.
 */
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/Weblink Button")]
public class UIBtnWWW : UIButton
{
    public string URL;

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (this.deleted)
        {
            return;
        }
        // Base input runs even for disabled or hidden buttons; only the URL launch is skipped for
        // them.
        base.OnInput(ref ptr);
        if (!this.m_controlIsEnabled || this.IsHidden())
        {
            return;
        }
        if (ptr.evt == this.whenToInvoke)
        {
            // MonoBehaviour.Invoke finds DoURL by its name string, so renaming the method stops
            // the link from opening.
            base.Invoke("DoURL", this.delay);
        }
    }

    protected void DoURL()
    {
        Application.OpenURL(this.URL);
    }

    public override void Copy(SpriteRoot s)
    {
        this.Copy(s, ControlCopyFlags.All);
    }

    public override void Copy(SpriteRoot s, ControlCopyFlags flags)
    {
        base.Copy(s, flags);
        if (!(s is UIBtnWWW))
        {
            return;
        }
        UIBtnWWW www = (UIBtnWWW) s;
        // The URL is copied only from another UIBtnWWW and only when the Settings flag is
        // included; Copy(s) passes All.
        if ((flags & ControlCopyFlags.Settings) == ControlCopyFlags.Settings)
        {
            this.URL = www.URL;
        }
    }

    public static UIBtnWWW Create(string name, Vector3 pos)
    {
        return (UIBtnWWW) new GameObject(name) { transform = { position = pos } }.AddComponent(typeof(UIBtnWWW));
    }

    public static UIBtnWWW Create(string name, Vector3 pos, Quaternion rotation)
    {
        return (UIBtnWWW) new GameObject(name) { transform = { position = pos, rotation = rotation } }.AddComponent(typeof(UIBtnWWW));
    }
}

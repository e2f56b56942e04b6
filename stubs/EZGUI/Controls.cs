// Stand-in of the EZ GUI library (not EZ GUI): only the members the game calls. Nothing is drawn: the controls
// keep their text, value, state, list items and selected tab, and a host tap on a control calls the delegates
// the game set, as EZ GUI's input handling does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface IUIObject
{
    GameObject gameObject { get; }
    Transform transform { get; }
    bool controlIsEnabled { get; set; }
    object Data { get; set; }
}

public interface IUIListObject : IUIObject
{
    string Text { get; set; }
    int Index { get; set; }
}

public delegate void EZValueChangedDelegate(IUIObject obj);
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate string EZValidationDelegate(UITextField field, string text, ref int insertion);
public delegate void ItemSnappedDelegate(IUIListObject item);

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
    public INPUT_EVENT evt;
    public Vector3 devicePos;
}

[Flags]
public enum ControlCopyFlags { None = 0, Settings = 1, Appearance = 2, State = 4, Transitions = 8, Sound = 16, Invocation = 32, DragDrop = 64, All = 127 }

/// <summary>A panel or control transition; its animation parameters are kept, nothing moves.</summary>
public class EZTransition
{
    public class AnimParams
    {
        public Vector3 vec;
        public Vector3 vec2;
    }

    public string name;
    public AnimParams[] animParams = new AnimParams[0];
}

public class UVAnimation
{
    public string name;
}

/// <summary>The base of every sprite: its size, colour, texture and shown state.</summary>
[RequireComponent(typeof(MeshRenderer))]
public class SpriteRoot : MonoBehaviour
{
    [SerializeField] protected float spriteWidth = 1f;
    [SerializeField] protected float spriteHeight = 1f;
    [SerializeField] protected Color spriteColor = Color.white;
    [SerializeField] protected bool hidden;
    [SerializeField] protected Texture2D spriteTexture;
    [SerializeField] protected Material spriteMaterial;
    [SerializeField] protected Rect uvs = new Rect(0, 0, 1, 1);

    public float width { get { return spriteWidth; } set { spriteWidth = value; } }
    public float height { get { return spriteHeight; } set { spriteHeight = value; } }
    public Color color { get { return spriteColor; } set { spriteColor = value; } }
    public Texture2D Texture { get { return spriteTexture; } }
    public Material Material { get { return spriteMaterial; } }

    public virtual void SetSize(float w, float h) { spriteWidth = w; spriteHeight = h; }
    public virtual void SetColor(Color c) { spriteColor = c; }
    public virtual void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }
    public void SetUVs(Rect r) { uvs = r; }
    public void SetTexture(Texture2D tex) { spriteTexture = tex; }
    public void SetMaterial(Material m) { spriteMaterial = m; }
    public void Clear() { spriteTexture = null; }
    public virtual void Copy(SpriteRoot s)
    {
        spriteWidth = s.spriteWidth; spriteHeight = s.spriteHeight; spriteColor = s.spriteColor;
        spriteTexture = s.spriteTexture; spriteMaterial = s.spriteMaterial; uvs = s.uvs;
    }
}

public class SpriteBase : SpriteRoot
{
    [SerializeField] public UVAnimation[] animations = new UVAnimation[0];
    public bool IsAnimating() { return false; }
    public void PlayAnim(int index) { }
    public void PlayAnim(string animName) { }
}

public class AutoSpriteBase : SpriteBase { }
public class PackedSprite : AutoSpriteBase { }
public class Sprite : SpriteBase { }

/// <summary>A text: what it says, its colour and size.</summary>
public class SpriteText : MonoBehaviour
{
    [SerializeField] protected string text = "";
    [SerializeField] protected Color textColor = Color.white;
    [SerializeField] protected float characterSize = 1f;
    [SerializeField] protected bool hidden;

    public string Text { get { return text; } set { text = value ?? ""; } }
    public Color Color { get { return textColor; } set { textColor = value; } }
    public void SetColor(Color c) { textColor = c; }
    public void SetCharacterSize(float size) { characterSize = size; }
    /// <summary>The width of a line of text: half the character size a character.</summary>
    public float GetWidth(string s) { return (s ?? "").Length * characterSize * 0.5f; }
    public void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }
}

/// <summary>A control that takes taps: it keeps its text, data and enabled state and calls the game's delegates.</summary>
public class AutoSpriteControlBase : AutoSpriteBase, IUIObject, ITapReceiver
{
    [SerializeField] protected bool m_controlIsEnabled = true;
    [SerializeField] protected string controlText = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float delay;
    public bool repeat;
    protected bool deleted;
    protected EZValueChangedDelegate changeDelegate;
    protected EZInputDelegate inputDelegate;

    public virtual bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
    public object Data { get; set; }

    /// <summary>The control's label: kept by the control and shown by its text child, if it has one.</summary>
    public virtual string Text
    {
        get { return controlText; }
        set
        {
            controlText = value ?? "";
            SpriteText label = GetComponentInChildren<SpriteText>();
            if (label != null) label.Text = controlText;
        }
    }

    public void SetValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate = del; }
    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (deleted || !m_controlIsEnabled || IsHidden()) return;
        if (inputDelegate != null) inputDelegate(ref ptr);
        if (ptr.evt == whenToInvoke) OnInvoke();
    }

    /// <summary>What a tap does: the value-changed delegate is called.</summary>
    protected virtual void OnInvoke()
    {
        if (changeDelegate != null) changeDelegate(this);
    }

    public void OnHostTap()
    {
        var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP, devicePos = Input.mousePosition };
        OnInput(ref ptr);
    }

    public virtual void Copy(SpriteRoot s, ControlCopyFlags flags)
    {
        if ((flags & ControlCopyFlags.Appearance) != 0) base.Copy(s);
        var c = s as AutoSpriteControlBase;
        if (c == null) return;
        if ((flags & ControlCopyFlags.State) != 0) { m_controlIsEnabled = c.m_controlIsEnabled; controlText = c.controlText; }
        if ((flags & ControlCopyFlags.Invocation) != 0) { whenToInvoke = c.whenToInvoke; delay = c.delay; repeat = c.repeat; }
    }

    public override void Copy(SpriteRoot s) { Copy(s, ControlCopyFlags.All); }

    protected virtual void OnDestroy() { deleted = true; }
}

public class ControlBase : AutoSpriteControlBase { }

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    public CONTROL_STATE controlState { get { return m_controlIsEnabled ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED; } }
    public override bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
}

/// <summary>A radio button: setting it on sets the others of its group (the buttons beside it) off.</summary>
public class UIRadioBtn : AutoSpriteControlBase
{
    [SerializeField] protected bool radioValue;
    public int radioGroup;

    public virtual bool Value
    {
        get { return radioValue; }
        set
        {
            bool changed = radioValue != value;
            radioValue = value;
            if (value && transform.parent != null)
                foreach (UIRadioBtn other in transform.parent.GetComponentsInChildren<UIRadioBtn>(true))
                    if (other != this && other.radioGroup == radioGroup && other.GetType() == GetType() && other.radioValue) other.Value = false;
            if (changed) OnValueSet();
        }
    }

    protected virtual void OnValueSet()
    {
        if (changeDelegate != null) changeDelegate(this);
    }

    protected override void OnInvoke() { Value = true; }
}

/// <summary>A tab: on shows its panel (brought in), off hides it.</summary>
public class UIPanelTab : UIRadioBtn
{
    public UIPanel panel;

    protected override void OnValueSet()
    {
        if (panel != null)
        {
            if (radioValue) panel.BringIn(); else panel.Dismiss();
        }
        base.OnValueSet();
    }
}

public class UIListItem : UIButton, IUIListObject
{
    internal UIScrollList list;
    public int Index { get; set; }

    protected override void OnInvoke()
    {
        if (list != null) list.DidSelect(this);
        base.OnInvoke();
    }
}

public class UIProgressBar : AutoSpriteControlBase
{
    [SerializeField] protected float progress;
    public float Value { get { return progress; } set { progress = Mathf.Clamp01(value); } }
}

public class UISlider : AutoSpriteControlBase
{
    [SerializeField] protected float sliderValue;
    public float Value
    {
        get { return sliderValue; }
        set { sliderValue = Mathf.Clamp01(value); if (changeDelegate != null) changeDelegate(this); }
    }

    protected override void OnInvoke() { }
}

/// <summary>A text field: its text goes through the game's validation delegate as EZ GUI's typing does.</summary>
public class UITextField : AutoSpriteControlBase
{
    public int maxLength;
    protected EZValidationDelegate validationDelegate;

    public void SetValidationDelegate(EZValidationDelegate del) { validationDelegate = del; }

    public override string Text
    {
        get { return controlText; }
        set
        {
            string s = value ?? "";
            if (maxLength > 0 && s.Length > maxLength) s = s.Substring(0, maxLength);
            int insertion = s.Length;
            if (validationDelegate != null) s = validationDelegate(this, s, ref insertion) ?? "";
            base.Text = s;
        }
    }

    /// <summary>What typing does: the text is set and the value-changed delegate is called.</summary>
    public void Type(string s)
    {
        Text = s;
        if (changeDelegate != null) changeDelegate(this);
    }

    protected override void OnInvoke() { UIManager.instance.FocusObject = this; }
}

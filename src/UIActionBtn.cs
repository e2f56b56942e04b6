/*
 * Adds UIManager ray-state handling to an EZ GUI button before its normal input processing.
 */
using System;
using UnityEngine;

[AddComponentMenu("EZ GUI/Controls/Action Button")]
public class UIActionBtn : UIButton
{
    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (this.deleted)
        {
            return;
        }
        if (!this.m_controlIsEnabled || this.IsHidden())
        {
            base.OnInput(ref ptr);
            return;
        }
        // Repeating buttons keep the ray constant while ACTIVE and inactive otherwise;
        // non-repeating buttons request a momentary ray only on the configured invoke event.
        if (this.repeat)
        {
            UIManager.instance.RayActive = (this.controlState == UIButton.CONTROL_STATE.ACTIVE) ? UIManager.RAY_ACTIVE_STATE.Constant : UIManager.RAY_ACTIVE_STATE.Inactive;
        }
        else if (ptr.evt == this.whenToInvoke)
        {
            UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;
        }
        base.OnInput(ref ptr);
    }

    public static UIActionBtn Create(string name, Vector3 pos)
    {
        // Builds a new GameObject at the given position and attaches this component.
        return (UIActionBtn) new GameObject(name) { transform = { position = pos } }.AddComponent(typeof(UIActionBtn));
    }

    public static UIActionBtn Create(string name, Vector3 pos, Quaternion rotation)
    {
        return (UIActionBtn) new GameObject(name) { transform = { position = pos, rotation = rotation } }.AddComponent(typeof(UIActionBtn));
    }
}

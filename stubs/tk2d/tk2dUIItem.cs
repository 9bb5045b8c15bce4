// Stand-in for 2D Toolkit's UI button (tk2dUIItem): the object has a collider; the item carries the
// target object and the message names sent on down, up and click (the handler gets the item when it
// takes one), and the OnClick event. The host presses it by path; a press is refused when
// the object is inactive, the item is disabled or its collider is off.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnUpMethodName = "";
    public string SendMessageOnClickMethodName = "";
    private bool pressed;

    public event Action OnClick;

    /// <summary>Why a press is refused, or null when it can be pressed.</summary>
    public string WhyNotPressable()
    {
        if (!gameObject.activeInHierarchy) return "inactive";
        if (!enabled) return "disabled";
        Collider c = GetComponent<Collider>();
        if (c == null) return "no collider";
        if (!c.enabled) return "collider off";
        return null;
    }

    /// <summary>Presses the button; false when refused.</summary>
    public bool Press()
    {
        if (WhyNotPressable() != null) return false;
        pressed = true;
        Send(SendMessageOnDownMethodName);
        return true;
    }

    /// <summary>Releases a pressed button: up, then click.</summary>
    public void Release()
    {
        if (!pressed) return;
        pressed = false;
        Send(SendMessageOnUpMethodName);
        if (WhyNotPressable() != null) return;
        if (OnClick != null) OnClick();
        Send(SendMessageOnClickMethodName);
    }

    private void Send(string method)
    {
        if (string.IsNullOrEmpty(method) || sendMessageTarget == null) return;
        sendMessageTarget.SendMessage(method, this);
    }
}

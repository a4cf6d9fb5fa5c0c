/*
 * Confirmation dialog at sort order 99, the highest of these screens. Callers show it and then
 * call Init with the message and callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MessageUI : SingletonUI<MessageUI>
{
    public override string uiName
    {
        get { return UIType.MessageUI.ToString(); }
    }

    public MessageUI()
    {
        m_sort_order = 99;
    }

    private System.Action okAction;
    private System.Action noAction;

    public void Init(string msg, System.Action cb1, System.Action cb2 = null)
    {
        Find<Text>("bg/Text").text = msg;
        // Each Init replaces both callbacks. If cb2 is omitted, the previous cancel action is
        // cleared.
        okAction = cb1;
        noAction = cb2;
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        Find<Button>("bg/okBtn").onClick.AddListener(() =>
        {
            // okAction must have been set through Init before OK is pressed.
            okAction();
        });

        Find<Button>("bg/noBtn").onClick.AddListener(() =>
        {
            // Cancel runs its optional callback and then closes the dialog.
            noAction?.Invoke();
            Close();
        });
    }
}

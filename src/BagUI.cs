/*
 * Freezes game time while shown and restores it on close, using sort order 3 and a close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagUI : SingletonUI<BagUI>
{
    public BagUI()
    {
        // Set in the constructor so it is in place before OnLoad copies it to the canvas
        // sortingOrder.
        m_sort_order = 3;
    }
    public override string uiName
    {
        get { return UIType.BagUI.ToString(); }
    }
    protected override void Init()
    {
        base.Init();
    }
    public override void Show()
    {
        base.Show();
        // OnLoad calls Show, so creating this window also pauses time immediately.
        Time.timeScale = 0;
    }
    public override void Close()
    {
        base.Close();
        Time.timeScale = 1;
    }
    protected override void AddEvents()
    {
        base.AddEvents();
        this.Find<Button>("close").onClick.AddListener(Close);
    }
}

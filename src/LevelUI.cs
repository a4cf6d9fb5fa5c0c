/*
 * Level screen with no behaviour beyond the base UI setup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : SingletonUI<LevelUI>
{
    public override string uiName
    {
        get { return UIType.LevelUI.ToString(); }
    }

    protected override void Init()
    {
        base.Init();
    }
}

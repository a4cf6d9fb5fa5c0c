/*
 * Drives the boss HP bar and its intro banner. Init slides the left and right parts to center,
 * then back out, while the up and down bars collapse; UpdateBossHp and UpdateBossName are then
 * called to update the bar and title.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BossHpUI : SingletonUI<BossHpUI>
{
    public override string uiName
    {
        get { return UIType.BossHpUI.ToString(); }
    }

    protected override void Init()
    {
        base.Init();

        Find("down").transform.DOScaleY(0, 2).SetDelay(2.5f);
        Find("up").transform.DOScaleY(0, 2).SetDelay(2.5f);
        Find("left").transform.DOLocalMoveX(0, 1.2f).SetEase(Ease.OutBack);
        Find("right").transform.DOLocalMoveX(0, 1.2f).SetEase(Ease.OutBack);
        // This second move starts at 2.2s, after the 1.2s slide-in has ended, so the two halves
        // never tween at the same time.
        Find("left").transform.DOLocalMoveX(-3000, 2.2f).SetEase(Ease.OutBack).SetDelay(2.2f);
        Find("right").transform.DOLocalMoveX(3000, 2.2f).SetEase(Ease.OutBack).SetDelay(2.2f);
    }

    public override void Show()
    {
        base.Show();
    }

    public void UpdateBossHp(float curHp,float maxHp)
    {
        float per = curHp / maxHp;
        // The background fill eases over 0.5s and the front fill over 0.2s, so the background
        // trails the damage; e.g. 30/120 takes both to 0.25. maxHp must not be zero.
        Find<Image>("hp/fillbg").DOFillAmount(per, .5f);
        Find<Image>("hp/fill").DOFillAmount(per, .2f);
    }

    public void UpdateBossName(string name)
    {
        Find<Text>("bossTxt").text = name;
    }
}

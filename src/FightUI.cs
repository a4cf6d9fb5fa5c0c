/*
 * Player combat HUD: HP and power bars, a settings button and a row of buff icons. AddEvents
 * subscribes to the value-change delegates of the player's Hp, Power, MaxHp and MaxPower, and
 * RemoveEvent unsubscribes the same four. Buff icons are clones of the inactive-template
 * "buff/item": Init builds one per existing buff, AddBuffItem adds one, and ClearBuffItems removes
 * them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightUI : SingletonUI<FightUI>
{
    public override string uiName
    {
        get { return UIType.FightUI.ToString(); }
    }

    protected override void Init()
    {
        base.Init();
        // Each dictionary value is a list, and each element gets its own icon, so one key can show
        // several icons.
        foreach (var buff in PlayerProperty.Instance.buffDic)
        {
            for (int i = 0; i < buff.Value.Count; i++)
            {
                GameObject go = GameObject.Instantiate(Find("buff/item"), Find("buff").transform);
                go.SetActive(true);
                go.GetComponent<Image>().sprite = Resources.Load<Sprite>(buff.Value[i].buff.Icon);
            }
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        Find<Button>("setBtn").onClick.AddListener(() => { Singleton<GameFacade>.Instance.UIManager.ShowUI(UIType.SetUI); });
        PlayerProperty.Instance.Hp.delegateMethod += UpdateHp;
        PlayerProperty.Instance.Power.delegateMethod += UpdatePower;
        PlayerProperty.Instance.MaxHp.delegateMethod += UpdateMaxHp;
        PlayerProperty.Instance.MaxPower.delegateMethod += UpdateMaxPower;
    }

    protected override void RemoveEvent()
    {
        base.RemoveEvent();
        PlayerProperty.Instance.Hp.delegateMethod -= UpdateHp;
        PlayerProperty.Instance.Power.delegateMethod -= UpdatePower;
        PlayerProperty.Instance.MaxHp.delegateMethod -= UpdateMaxHp;
        PlayerProperty.Instance.MaxPower.delegateMethod -= UpdateMaxPower;
    }

    private void UpdateHp(float val)
    {
        // Fill uses the MaxHp value at the time of the call, e.g. 45 of 60 gives 0.75.
        Find<Image>("hp/fill").fillAmount = val / PlayerProperty.Instance.MaxHp.Value;
        Find<Text>("hp/cur").text = val.ToString("0.0");
    }

    private void UpdatePower(float val)
    {
        Find<Image>("power/fill").fillAmount = val / PlayerProperty.Instance.MaxPower.Value;
        Find<Text>("power/cur").text = val.ToString("0.0");
    }

    private void UpdateMaxHp(float val)
    {
        Find<Text>("hp/max").text = val.ToString("0.0");
        // A new maximum also refills current HP to that maximum.
        PlayerProperty.Instance.Hp.Value = val;
    }

    private void UpdateMaxPower(float val)
    {
        Find<Text>("power/max").text = val.ToString("0.0");
        // A new maximum also refills current power to that maximum.
        PlayerProperty.Instance.Power.Value = val;
    }

    public void AddBuffItem(BuffProperty buffPro)
    {
        GameObject go = GameObject.Instantiate(Find("buff/item"), Find("buff").transform);
        go.SetActive(true);
        go.GetComponent<Image>().sprite = Resources.Load<Sprite>(buffPro.buff.Icon);
    }

    public void ClearBuffItems()
    {
        Transform buffTf = Find("buff").transform;
        for (int i = 0; i < buffTf.childCount; i++)
        {
            // The template child is skipped so later AddBuffItem calls still have something to
            // clone.
            if (buffTf.GetChild(i).gameObject != Find("buff/item"))
            {
                GameObject.Destroy(buffTf.GetChild(i).gameObject);
            }
        }
    }

}

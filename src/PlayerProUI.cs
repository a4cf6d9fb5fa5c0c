/*
 * Lets the player spend potential points on max HP, max power and attack, staging every change in
 * local copies before anything is written back. Init copies the four values from PlayerProperty
 * and shows them. Each add button moves one point from potential into a stat. Each remove button
 * moves one back, but never below the stored value, so only points staged since the last read can
 * be refunded. SaveBtn writes all four back and closes; ResetBtn resets PlayerProperty only after
 * confirmation. The close button writes nothing back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProUI : SingletonUI<PlayerProUI>
{
    public override string uiName => UIType.PlayerProUI.ToString();

    /// <summary>
    /// Working copies of the stored stats. The buttons edit only these, and PlayerProperty changes
    /// only in SaveBtn or a confirmed reset.
    /// </summary>
    private float maxHp;
    private float maxPower;
    private float attack;
    private int potential;

    public PlayerProUI()
    {
        m_sort_order = 2;
    }

    protected override void Init()
    {
        base.Init();
       
        // Snapshot the stored values. The remove buttons use the untouched PlayerProperty values
        // as their lower limit, which works because nothing is written back until save.
        maxHp = PlayerProperty.Instance.MaxHp.Value;
        maxPower = PlayerProperty.Instance.MaxPower.Value;
        attack = PlayerProperty.Instance.Attack.Value;
        potential = PlayerProperty.Instance.Potential.Value;
        Find<Text>("bg/hp/Text").text = maxHp.ToString();
        Find<Text>("bg/power/Text").text = maxPower.ToString();
        Find<Text>("bg/attack/Text").text = attack.ToString();
        Find<Text>("bg/qianli/Text").text = potential.ToString();
    }

    protected override void AddEvents()
    {
        Find<Button>("bg/close").onClick.AddListener(() => { Close(); });
        Find<Button>("bg/hp/add").onClick.AddListener(AddMaxHpBtn);
        Find<Button>("bg/hp/del").onClick.AddListener(RemoveMaxHpBtn);
        Find<Button>("bg/power/add").onClick.AddListener(AddPowerBtn);
        Find<Button>("bg/power/del").onClick.AddListener(RemovePowerBtn);
        Find<Button>("bg/attack/add").onClick.AddListener(AddAttackBtn);
        Find<Button>("bg/attack/del").onClick.AddListener(RemoveAttackBtn);
        Find<Button>("bg/saveBtn").onClick.AddListener(SaveBtn);
        Find<Button>("bg/resetBtn").onClick.AddListener(ResetBtn);
    }

    /// <summary>
    /// 最大血量 + 1
    /// </summary>
    private void AddMaxHpBtn()
    {
        // With no points left the click is ignored: at potential 1, one click leaves 0 and the
        // next does nothing.
        if (potential == 0)
        {
            return;
        }
        potential--;
        maxHp++;
        Find<Text>("bg/hp/Text").text = maxHp.ToString();
        Find<Text>("bg/qianli/Text").text = potential.ToString();
    }

    /// <summary>
    /// 最大血量 - 1
    /// </summary>
    private void RemoveMaxHpBtn()
    {
        // The stored MaxHp is the floor. With 100 stored and 102 staged, two clicks refund two
        // points and the third is ignored.
        if (maxHp == PlayerProperty.Instance.MaxHp.Value)
        {
            return;
        }
        potential++;
        maxHp--;
        Find<Text>("bg/hp/Text").text = maxHp.ToString();
        Find<Text>("bg/qianli/Text").text = potential.ToString();
    }

    /// <summary>
    /// 蓝量 + 1
    /// </summary>
    private void AddPowerBtn()
    {
        if (potential == 0)
        {
            return;
        }
        potential--;
        maxPower++;
        Find<Text>("bg/power/Text").text = maxPower.ToString();
        Find<Text>("bg/qianli/Text").text = potential.ToString();
    }

    /// <summary>
    /// 蓝量 - 1
    /// </summary>
    private void RemovePowerBtn()
    {
        // Same floor rule as max HP, against the stored MaxPower.
        if (maxPower == PlayerProperty.Instance.MaxPower.Value)
        {
            return;
        }
        potential++;
        maxPower--;
        Find<Text>("bg/power/Text").text = maxPower.ToString();
        Find<Text>("bg/qianli/Text").text = potential.ToString();
    }

    /// <summary>
    /// 攻击 + 1
    /// </summary>
    private void AddAttackBtn()
    {
        if (potential == 0)
        {
            return;
        }
        potential--;
        attack++;
        Find<Text>("bg/attack/Text").text = attack.ToString();
        Find<Text>("bg/qianli/Text").text = potential.ToString();
    }

    /// <summary>
    /// 攻击-1
    /// </summary>
    private void RemoveAttackBtn()
    {
        // Same floor rule, against the stored Attack.
        if (attack == PlayerProperty.Instance.Attack.Value)
        {
            return;
        }
        potential++;
        attack--;
        Find<Text>("bg/attack/Text").text = attack.ToString();
        Find<Text>("bg/qianli/Text").text = potential.ToString();
    }

    private void SaveBtn()
    {
        // Commits all four at once. From then on the saved values are the floors the remove
        // buttons compare against.
        PlayerProperty.Instance.MaxHp.Value = maxHp;
        PlayerProperty.Instance.MaxPower.Value = maxPower;
        PlayerProperty.Instance.Attack.Value = attack;
        PlayerProperty.Instance.Potential.Value = potential;
        Close();
    }

    void ResetBtn()
    {
        // The dialog is shown before its Init is called. If no MessageUI instance exists, the ?.
        // skips setup and nothing is reset.
        GameFacade.Instance.UIManager.ShowUI(UIType.MessageUI);
        string msg = "确定重置吗?\n<color='red'>(所有属性回归初始值)</color>";
        SingletonUI<MessageUI>.Instance?.Init(msg, () => {
            // Runs only on confirm. The copies are re-read after the reset so the labels and
            // remove floors match the new stored values.
            PlayerProperty.Instance.InitReset();
            maxHp = PlayerProperty.Instance.MaxHp.Value;
            maxPower = PlayerProperty.Instance.MaxPower.Value;
            attack = PlayerProperty.Instance.Attack.Value;
            potential = PlayerProperty.Instance.Potential.Value;
            Find<Text>("bg/hp/Text").text = maxHp.ToString();
            Find<Text>("bg/power/Text").text = maxPower.ToString();
            Find<Text>("bg/attack/Text").text = attack.ToString();
            Find<Text>("bg/qianli/Text").text = potential.ToString();
            SingletonUI<MessageUI>.Instance?.Close();
        }, null);
    }
}

/*
 * Drives the hub scene through Play commands and checks the NPC screens, the shop, the stats
 * screen, the settings tabs, the bag and the hub's hostile characters. Commands name UI objects by
 * path, with #n picking the nth of several objects with the same name, and they press, drag, tap
 * or slide those objects, or let game time pass. Results are read from Text components and from
 * shared singletons such as PlayerProperty, RoleProperty, Defines and AudioManager. Every test
 * starts with Play.ToHub, and tests that change static settings put them back in a finally block.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The hub's NPCs and their screens.</summary>
public class HubTests
{
    private static PlayerController Ctl { get { return GameFacade.Instance.PlayerManager.pCtl; } }

    private static string Text(string path)
    {
        return Play.Find(path).GetComponent<Text>().text;
    }

    /// <summary>Holds the stick to one side for the given seconds, then lets go.</summary>
    private static void Walk(int dx, float seconds)
    {
        // dx is the stick's drag offset, so a negative value walks left and a positive one walks
        // right; 0.1 s more passes after release before the next command.
        Play.Do("down left/stick", "drag left/stick " + dx + " 0", "wait " + seconds, "up left/stick", "wait 0.1");
    }

    private static void Show(UIType type)
    {
        // Opens a screen directly through UIManager, without walking to its NPC.
        GameFacade.Instance.UIManager.ShowUI(type);
    }

    [Fact]
    public void WalkingIntoAnNpcOffersTalkWhichOpensItsScreenAndWalkingAwayHidesIt()
    {
        Play.ToHub();
        // One second of walking left brings the player next to this NPC, whose icon and talk
        // button then appear.
        Walk(-100, 1);
        Assert.NotNull(Play.Find("npc(Clone)/icon"));
        Assert.NotNull(Play.Find("right/talkBtn"));
        Play.Do("down right/talkBtn");
        Assert.NotNull(PlayerProUI.Instance);
        Play.Do("tap bg/close");
        // 0.6 s to the right is enough to leave its range, after which the talk button opens
        // nothing.
        Walk(100, 0.6f);
        Assert.Null(Play.Find("npc(Clone)/icon"));
        Assert.Null(Play.Find("right/talkBtn"));
        Play.Do("down right/talkBtn");
        Assert.Null(PlayerProUI.Instance);
    }

    [Fact]
    public void TheShopShowsItsTwoOffersAndBuyingAppliesThemAndTakesTheMoney()
    {
        Play.ToHub();
        // The two offers are fixed and unsold, so the prices checked below are known.
        RoleProperty.Instance.shopDic = new Dictionary<string, bool> { { "40001", false }, { "40002", false } };
        RoleProperty.Instance.Money.Value = 200;
        Show(UIType.ShopUI);
        Assert.Equal("200", Text("bg/money/Text"));
        Assert.Equal("生命药剂", Text("item(Clone)/nameTxt#1"));
        Assert.Equal("50", Text("item(Clone)/buyBtn/moneyTxt#1"));
        // The countdown starts at 30 minutes; the pattern allows up to ten seconds to have passed,
        // from 00:30:00 down to 00:29:50.
        Assert.Matches("^00:(30:00|29:5[0-9])$", Text("timeTxt/txt"));
        Play.Do("tap item(Clone)/buyBtn#1");
        // The first offer costs 50 and raises both MaxHp and Hp from 100 to 120, so the money
        // falls from 200 to 150.
        Assert.Equal(120, PlayerProperty.Instance.MaxHp.Value);
        Assert.Equal(120, PlayerProperty.Instance.Hp.Value);
        Assert.Equal("150", Text("bg/money/Text"));
        Assert.Equal("售空", Text("item(Clone)/buyBtn/Text#1"));
        Assert.Equal("购买成功", Text("TipUI(Clone)/Text"));
        Play.Do("tap item(Clone)/buyBtn#2");
        Assert.Contains("30005", RoleProperty.Instance.skillArr);
        // The second offer adds skill 30005 to the bag and costs 80: 150 - 80 = 70.
        Assert.Equal(70, RoleProperty.Instance.Money.Value);
        // A sold offer's button no longer buys.
        Play.Do("tap item(Clone)/buyBtn#1");
        Assert.Equal(70, RoleProperty.Instance.Money.Value);
        Play.Do("tap close");
        Assert.Null(ShopUI.Instance);
    }

    [Fact]
    public void WithTooLittleMoneyTheShopTipsAndSellsNothing()
    {
        Play.ToHub();
        RoleProperty.Instance.shopDic = new Dictionary<string, bool> { { "40001", false }, { "40003", false } };
        // 40 is below the first offer's price of 50.
        RoleProperty.Instance.Money.Value = 40;
        Show(UIType.ShopUI);
        Play.Do("tap item(Clone)/buyBtn#1");
        Assert.Equal("金币不足", Text("TipUI(Clone)/Text"));
        Assert.Equal(40, RoleProperty.Instance.Money.Value);
        Assert.False(RoleProperty.Instance.shopDic["40001"]);
        // The button keeps its buy label because nothing was sold.
        Assert.Equal("购买", Text("item(Clone)/buyBtn/Text#1"));
    }

    [Fact]
    public void StatsSpendPotentialSaveToThePlayerAndResetAfterAsking()
    {
        Play.ToHub();
        PlayerProperty.Instance.Potential.Value = 3;
        Show(UIType.PlayerProUI);
        Play.Do("tap hp/add", "tap hp/add", "tap power/add", "tap hp/del");
        // Hp goes 100, 101, 102 and back to 101, power goes from 10 to 11, and potential goes 3 -
        // 3 + 1 = 1.
        Assert.Equal("101", Text("bg/hp/Text"));
        Assert.Equal("11", Text("bg/power/Text"));
        Assert.Equal("1", Text("bg/qianli/Text"));
        // Spending the last point on attack and saving closes the screen and writes the values to
        // PlayerProperty.
        Play.Do("tap attack/add", "tap bg/saveBtn");
        Assert.Null(PlayerProUI.Instance);
        Assert.Equal(101, PlayerProperty.Instance.MaxHp.Value);
        Assert.Equal(11, PlayerProperty.Instance.MaxPower.Value);
        Assert.Equal(0, PlayerProperty.Instance.Potential.Value);
        // The fight UI shows the new maxima with one decimal.
        Assert.Equal("101.0", Text("hp/max"));
        Assert.Equal("11.0", Text("power/cur"));

        // Reset gives back one point per boss that gave Potential.
        RoleProperty.Instance.AddReWard("20007", "Potential");
        // One recorded Potential reward from boss 20007 means the reset gives back exactly one
        // point, not the three spent above; setting Hp to 50 shows that the reset also fills Hp to
        // the restored maximum of 100.
        PlayerProperty.Instance.Hp.Value = 50;
        Show(UIType.PlayerProUI);
        Play.Do("tap bg/resetBtn");
        // Reset asks for confirmation first; nothing changes until okBtn is tapped.
        Assert.StartsWith("确定重置吗?", Text("MessageUI(Clone)/bg/Text"));
        Play.Do("tap bg/okBtn");
        Assert.Null(MessageUI.Instance);
        Assert.Equal(10, PlayerProperty.Instance.MaxPower.Value);
        Assert.Equal(100, PlayerProperty.Instance.MaxHp.Value);
        Assert.Equal(100, PlayerProperty.Instance.Hp.Value);
        Assert.Equal(1, PlayerProperty.Instance.Potential.Value);
    }

    [Fact]
    public void PotentialIsNeverSpentBelowZeroNorGivenBackBelowTheSavedValue()
    {
        Play.ToHub();
        PlayerProperty.Instance.Potential.Value = 1;
        Show(UIType.PlayerProUI);
        Play.Do("tap attack/del", "tap power/del");
        // At the saved values, del does nothing: attack stays 5 and potential stays 1.
        Assert.Equal("5", Text("bg/attack/Text"));
        Assert.Equal("1", Text("bg/qianli/Text"));
        Play.Do("tap attack/add", "tap attack/add", "tap hp/add");
        // With one point available, the first attack add takes it; the second add and the hp add
        // find none left.
        Assert.Equal("6", Text("bg/attack/Text"));
        Assert.Equal("100", Text("bg/hp/Text"));
        Assert.Equal("0", Text("bg/qianli/Text"));
        Play.Do("tap attack/del", "tap attack/del");
        // The two dels give back only the point spent on this screen: attack goes from 6 to 5 and
        // no lower.
        Assert.Equal("5", Text("bg/attack/Text"));
        Assert.Equal("1", Text("bg/qianli/Text"));
    }

    [Fact]
    public void TheBagStopsTimeUntilClosed()
    {
        Play.ToHub();
        Show(UIType.BagUI);
        Assert.Equal(0, Time.timeScale);
        // The bag sets timeScale to 0, so half a second of pushing the stick leaves the player at
        // x -5, checked to two decimals.
        Walk(100, 0.5f);
        Assert.Equal(-5, Ctl.transform.position.x, 2);
        Play.Do("tap close");
        Assert.Null(BagUI.Instance);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SettingsBagTabEquipsIntoThreeSlotsAndUnequipsAndThePlayerFollows()
    {
        Play.ToHub();
        RoleProperty.Instance.skillArr.AddRange(new[] { "30005", "30007", "30008", "30006" });
        Play.Do("tap setBtn", "tap bottom/grid/30005");
        // Tapping a skill in the bag shows its description in the right panel.
        Assert.Equal("空中冲刺", Text("right/bg/msgTxt"));
        Play.Do("tap addBtn");
        // Equipping 30005 fills the Dash slot of skillDic.
        Assert.Equal("30005", PlayerProperty.Instance.skillDic[CommandType.Dash]);
        Assert.NotNull(Play.Find("zhuangbei/grid/30005/icon"));
        Play.Do("tap bottom/grid/30007", "tap addBtn", "tap bottom/grid/30008", "tap addBtn");
        Play.Do("tap bottom/grid/30006", "tap addBtn");
        // All three slots are full, so 30006 stays in the bag grid with its icon.
        Assert.Equal(3, PlayerProperty.Instance.skillDic.Count);
        Assert.NotNull(Play.Find("bottom/grid/30006/icon"));
        // Rolling in the air after a jump starts a dash only because Dash is equipped.
        Play.Do("tap content/close", "down right/jumpBtn", "wait 0.2", "down right/rollBtn");
        Assert.Equal("dash", Ctl.ani.CurrentState);

        Play.Do("wait 1", "tap setBtn", "tap zhuangbei/grid/30005");
        // Tapping the equipped skill moves it back to the bag, and the same inputs then leave the
        // player in jump.
        Assert.False(PlayerProperty.Instance.HasSkill(CommandType.Dash));
        Assert.Contains("30005", RoleProperty.Instance.skillArr);
        Assert.NotNull(Play.Find("bottom/grid/30005/icon"));
        Play.Do("tap content/close", "down right/jumpBtn", "wait 0.2", "down right/rollBtn");
        Assert.Equal("jump", Ctl.ani.CurrentState);
    }

    [Fact]
    public void ASkillTypeTakesOneSlot()
    {
        Play.ToHub();
        RoleProperty.Instance.skillArr.Add("30005");
        Assert.True(PlayerProperty.Instance.AddSkill("30005"));
        // Buying the dash book again puts a second copy in the bag; its slot is taken.
        RoleProperty.Instance.skillArr.Add("30005");
        // AddSkill refuses the copy, and skillDic stays at one entry.
        Assert.False(PlayerProperty.Instance.AddSkill("30005"));
        Assert.Single(PlayerProperty.Instance.skillDic);
        Assert.Contains("30005", RoleProperty.Instance.skillArr);
    }

    [Fact]
    public void SettingsSoundTabReachesTheAudioManagerAndCloseRunsTimeAgain()
    {
        Play.ToHub();
        try
        {
            Play.Do("tap setBtn");
            Assert.Equal(0, Time.timeScale);
            // btn1 is the sound tab: the toggle turns sound off and the slider sets the volume to
            // 0.3.
            Play.Do("tap content/btn1", "tap soundSet/toggle", "slide soundSet/sound 0.3");
            Assert.False(GameFacade.Instance.AudioManager.IsOpen);
            // Turning sound off disables the music AudioSource itself.
            Assert.False(Play.Find("music").GetComponent<AudioSource>().enabled);
            Assert.Equal(0.3f, Play.Find("music").GetComponent<AudioSource>().volume);
            Play.Do("tap content/close");
            Assert.Null(SetUI.Instance);
            Assert.Equal(1, Time.timeScale);
        }
        finally
        {
            // The volume multiplier is static and outlives the test, so it is set back to 1
            // whatever happened.
            AudioManager.audioMultiple = 1;
        }
    }

    [Fact]
    public void SettingsControlsTabMovesAndScalesTheControlsAndResets()
    {
        Play.ToHub();
        Vector2 jump = Defines.JumpBtnPos;
        Vector3 attack = Defines.AttackBtnScale;
        try
        {
            Play.Do("tap setBtn", "tap content/btn3");
            // The jump button's default scale is 1.2, and its slider shows the same value.
            Assert.Equal(new Vector3(1.2f, 1.2f, 1), Defines.JumpBtnScale);
            Assert.Equal(1.2f, Play.Find("CtlSet/jump/slider").GetComponent<Slider>().value);
            Play.Do("down CtlSet/right/jumpBtn", "drag CtlSet/right/jumpBtn -50 20", "up CtlSet/right/jumpBtn");
            // Dragging by (-50, 20) moves the button from (347, -191) to (297, -171), and the live
            // ControllerUI button follows at once.
            Assert.Equal(new Vector2(297, -171), Defines.JumpBtnPos);
            RectTransform live = (RectTransform)Play.Find("ControllerUI(Clone)/right/jumpBtn").transform;
            Assert.Equal(new Vector2(297, -171), live.anchoredPosition);
            Play.Do("slide CtlSet/attack/slider 0.6");
            Assert.Equal(0.6f, Defines.AttackBtnScale.x);
            Assert.Equal(0.6f, Play.Find("ControllerUI(Clone)/right/attackBtn").transform.localScale.x);
            Play.Do("tap CtlSet/resetBtn");
            // resetBtn puts the position and scale back to their defaults: (347, -191) and 1.
            Assert.Equal(new Vector2(347, -191), live.anchoredPosition);
            Assert.Equal(1f, Play.Find("ControllerUI(Clone)/right/attackBtn").transform.localScale.x);
            Assert.Equal(1f, Play.Find("CtlSet/attack/slider").GetComponent<Slider>().value);
        }
        finally
        {
            // Only these two are moved; resetBtn's slider event leaves the attack scale's z at 0.
            Defines.JumpBtnPos = jump;
            Defines.AttackBtnScale = attack;
            // The settings screen was left open, and it stops time, so time is started again here.
            Time.timeScale = 1;
        }
    }

    [Fact]
    public void SettingsOtherTabSavesAndReturnsToTheTitleWhereItIsHiddenANewGameHasNoBuffAndQuitQuits()
    {
        Play.ToHub();
        PlayerProperty.Instance.Potential.Value = 2;
        // 40003 is a buff offer, so the first purchase leaves one buff in place when the game is
        // saved.
        RoleProperty.Instance.shopDic = new Dictionary<string, bool> { { "40003", false }, { "40004", false } };
        RoleProperty.Instance.Money.Value = 100;
        Show(UIType.ShopUI);
        // returnLoginBtn saves and loads the login scene; the 3 s wait covers the load.
        Play.Do("tap item(Clone)/buyBtn#1", "tap close", "tap setBtn", "tap content/btn4", "tap returnLoginBtn", "wait 3");
        Assert.Equal("login", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The save is JSON text stored under Defines.SaveDataKey and keeps the 2 unspent
        // potential.
        Assert.Contains("\"Potential\":2", PlayerPrefs.GetString(Defines.SaveDataKey));
        Play.Do("tap btns/setBtn");
        Assert.NotNull(SetUI.Instance);
        // On the title screen the settings have no btn4 tab.
        Assert.Null(Play.Find("content/btn4"));
        Play.Do("tap content/close");
        Assert.Null(SetUI.Instance);

        Play.Do("tap btns/startBtn", "tap bg/okBtn", "wait 3");
        // A new game starts without the buff bought before, and the buff bar holds only its one
        // base child.
        Assert.Empty(PlayerProperty.Instance.buffDic);
        Assert.Equal(1, Play.Find("FightUI(Clone)/buff").transform.childCount);
        Play.Do("tap setBtn", "tap content/btn4", "tap quitBtn");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void ChallengesListEveryRowAndOnlyAnOpenOneTips()
    {
        Play.ToHub();
        Show(UIType.SelectChallengeUI);
        Assert.Equal("无尽模式", Text("grid/item(Clone)/Text#1"));
        Assert.Equal("连战模式", Text("grid/item(Clone)/Text#2"));
        // Tapping the second row gives no tip; tapping the first row shows one.
        Play.Do("tap item(Clone)/btn#2");
        Assert.Null(Play.Find("TipUI(Clone)"));
        Play.Do("tap item(Clone)/btn#1");
        Assert.Equal("作者很懒！正在开发中...", Text("TipUI(Clone)/Text"));
        Play.Do("tap bg/close");
        Assert.Null(SelectChallengeUI.Instance);
    }

    [Fact]
    public void TheDeathMerchantStopsOfferingTalkOnceHitAndIsGone1Point5SecondsAfterDying()
    {
        Play.ToHub();
        DeathMerchant merchant = Play.Find("DeathMerchant(Clone)").GetComponent<DeathMerchant>();
        // Walking right for 2.6 s reaches the merchant, whose icon appears.
        Walk(100, 2.6f);
        Assert.NotNull(Play.Find("DeathMerchant(Clone)/icon"));
        Play.Do("down right/attackBtn", "wait 0.4");
        // One attack takes it down to 20 Hp and stops talk for good, even after walking away and
        // back.
        Assert.Equal(20, merchant.CurHp);
        Assert.Null(Play.Find("DeathMerchant(Clone)/icon"));
        Assert.Null(Play.Find("right/talkBtn"));
        Walk(-100, 0.5f);
        Walk(100, 0.5f);
        Assert.Null(Play.Find("right/talkBtn"));
        Play.Do("down right/attackBtn", "wait 0.4", "down right/attackBtn", "wait 0.2");
        Assert.Equal("die", merchant.ani.CurrentState);
        Play.Do("wait 1.2");
        // Destroyed components compare equal to null, as in Unity, so the merchant is still
        // present 1.2 s after dying and gone by 1.5 s.
        Assert.True(merchant != null);
        Play.Do("wait 0.3");
        Assert.True(merchant == null);
    }

    [Fact]
    public void TheWuYaWakesAttacksCastsTheMaskAndDropsAChestThatGivesOneReward()
    {
        Play.ToHub();
        WuYa wuya = Play.Find("WuYa(Clone)").GetComponent<WuYa>();
        Walk(100, 3.22f);
        // After 3.22 s of walking the WuYa is still in WuYa_Null; the first hit wakes it into
        // Attack1 and leaves it with 50 Hp.
        Assert.IsType<WuYa_Null>(wuya.machine.Current);
        Play.Do("down right/attackBtn", "wait 0.2");
        Assert.IsType<WuYa_Attack1>(wuya.machine.Current);
        Assert.Equal(50, wuya.CurHp);
        Play.Do("wait 1.6");
        Assert.NotNull(Play.Find("circleBullet(Clone)").GetComponent<JiJiaJianShiBullet>());
        // Polls for up to 200 × 0.05 = 10 s for the Magic state.
        for (int i = 0; i < 200 && !(wuya.machine.Current is WuYa_Magic); i++) Play.Do("wait 0.05");
        Play.Do("wait 0.85");
        // 0.85 s into Magic, a Mask on the main camera follows the player's body; 2 s later it is
        // gone.
        Mask mask = Camera.main.GetComponent<Mask>();
        Assert.Same(Ctl.bodyTf, mask.target);
        Play.Do("wait 2");
        Assert.Null(Camera.main.GetComponent<Mask>());

        // The rest of its Hp as the player's strikes post it.
        EventManager.Instance.PostEvent(wuya.gameObject, Defines.OnHitEvent, 50f);
        Assert.IsType<WuYa_Die>(wuya.machine.Current);
        Play.Do("wait 1.5");
        GameObject chest = Play.Find("baoxiang2(Clone)");
        // The chest drops 1.5 s after the death, at the WuYa's x to two decimals.
        Assert.Equal(wuya.transform.position.x, chest.transform.position.x, 2);
        int money = RoleProperty.Instance.Money.Value;
        Play.Do("down left/stick", "drag left/stick 100 0");
        // The stick is held right until the chest's icon appears, for at most 100 × 0.05 = 5 s.
        for (int i = 0; i < 100 && Play.Find("baoxiang2(Clone)/icon") == null; i++) Play.Do("wait 0.05");
        Play.Do("up left/stick", "down right/talkBtn");
        // Opening the chest removes it and gives exactly one reward: gold, one potential point or
        // skill 30007.
        Assert.True(chest == null);
        bool gold = RoleProperty.Instance.Money.Value > money;
        bool potential = PlayerProperty.Instance.Potential.Value == 1;
        bool skill = RoleProperty.Instance.skillArr.Contains("30007");
        Assert.Equal(1, (gold ? 1 : 0) + (potential ? 1 : 0) + (skill ? 1 : 0));
        // The tip names the reward, and for gold it shows the amount gained.
        string tip = gold ? "获得金币:" + (RoleProperty.Instance.Money.Value - money) : potential ? "获得潜力:1" : "获得技能:二段跳";
        Assert.Equal(tip, Text("TipUI(Clone)/Text"));
    }

    [Fact]
    public void TheWuYasChestGivesPotentialAndSkillOncePerBossThenOnlyMoney()
    {
        Play.ToHub();
        // Both one-time rewards of boss 20007 are already marked as given, so each of the five
        // chests can only pay money.
        RoleProperty.Instance.AddReWard("20007", "Potential");
        RoleProperty.Instance.AddReWard("20007", "Skill");
        for (int i = 0; i < 5; i++)
        {
            int money = RoleProperty.Instance.Money.Value;
            NpcTreasureBox box = SimpleFactory.CreateModel<NpcTreasureBox>("baoxiang2");
            // The chest is placed on the player so that talk is offered after 0.1 s.
            box.transform.position = Ctl.transform.position;
            box.InitReWard("20007", SingleBase<GameConfig>.Instance.getNpcById("20007")["ReWard"]);
            Play.Do("wait 0.1", "down right/talkBtn");
            int gain = RoleProperty.Instance.Money.Value - money;
            // Each opening pays either 80 or 1 to 3 coins, and the tip reports that amount.
            Assert.True(gain == 80 || (gain >= 1 && gain <= 3));
            Assert.Equal("获得金币:" + gain, Text("TipUI(Clone)/Text"));
        }
        // After five chests, neither potential nor a skill has been given.
        Assert.Equal(0, PlayerProperty.Instance.Potential.Value);
        Assert.Empty(RoleProperty.Instance.skillArr);
    }

    [Fact]
    public void BoughtBuffsShowIconsThatTheirRemovalOnDeathClears()
    {
        Play.ToHub();
        RoleProperty.Instance.shopDic = new Dictionary<string, bool> { { "40003", false }, { "40004", false } };
        RoleProperty.Instance.Money.Value = 100;
        Show(UIType.ShopUI);
        Play.Do("tap item(Clone)/buyBtn#1", "tap item(Clone)/buyBtn#2", "tap close");
        Assert.Equal(2, PlayerProperty.Instance.buffDic.Count);
        Transform buff = Play.Find("FightUI(Clone)/buff").transform;
        // Two bought buffs give three children: one icon per buff plus one more; the child at
        // index 1 shows the move buff's icon.
        Assert.Equal(3, buff.childCount);
        Assert.Equal("Icon/buff_move", buff.GetChild(1).GetComponent<Image>().sprite.name);
        BaseActor foe = new GameObject("foe").AddComponent<BaseActor>();
        foe.Attack = 1000;
        // A hit from a 1000-attack actor kills the player within 0.1 s.
        EventManager.Instance.PostEvent(Ctl.gameObject, Defines.OnHitEvent, foe);
        Play.Do("wait 0.1");
        Assert.Equal("death", Ctl.ani.CurrentState);
        // Death clears the buffs, and the bar keeps only its one child, inactive.
        Assert.Empty(PlayerProperty.Instance.buffDic);
        Assert.Equal(1, buff.childCount);
        Assert.False(buff.GetChild(0).gameObject.activeSelf);
    }
}

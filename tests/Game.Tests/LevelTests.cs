/*
 * Drives the game through Play's host commands to check level selection, entering a level, six
 * boss fights, bullets, the chest reward, unlocking and losing. Each test begins from a new game
 * through Play.ToHub, directly or via Enter, so save data and scene state start fresh. Enter loads
 * a level from its config line, while Fight, Strike and WaitFor poll the running game in short
 * waits and read boss Hp from EnemyBase.CurHp and player Hp from PlayerProperty. UI objects are
 * found by the hierarchy paths that Play.Find passes to the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Scenes = UnityEngine.SceneManagement.SceneManager;

/// <summary>Level select, entering a level, the first six boss fights, winning and losing.</summary>
public class LevelTests
{
    /// <summary>
    /// Read anew on each use rather than cached, so it follows whichever controller PlayerManager
    /// holds after a restart or scene load.
    /// </summary>
    private static Transform Player { get { return GameFacade.Instance.PlayerManager.pCtl.transform; } }

    private static string Text(string path)
    {
        // A missing object or a missing Text component throws here, so an absent label fails the
        // test at this line.
        return Play.Find(path).GetComponent<Text>().text;
    }

    /// <summary>In the hub, walks to the level-select NPC (x=2) and talks to it.</summary>
    private static void OpenLevelSelect()
    {
        // The stick is held to the right for 1.4 seconds to walk from the hub start toward the
        // NPC, then released with a 0.2 s wait so the player has stopped before talkBtn is
        // pressed.
        Play.Do("down left/stick", "drag left/stick 100 0", "wait 1.4", "up left/stick", "wait 0.2");
        Play.Do("down right/talkBtn");
    }

    /// <summary>Loads level n as its card's Button does and returns the boss that EnemyManager made.</summary>
    private static T Enter<T>(int n) where T : EnemyBase
    {
        // A fresh hub first, so the save, the player and any earlier level are reset before the
        // level loads.
        Play.ToHub();
        // getLevelLines is zero-based, so level 1 is index 0 and n must be at least 1.
        GameFacade.Instance.SceneManager.LoadScene(SingleBase<GameConfig>.Instance.getLevelLines()[n - 1]);
        Play.Do("wait 3");
        // The boss is looked up by instance name, the type name plus Unity's "(Clone)", so T must
        // match the spawned prefab's name; the 3 s wait covers the loading scene.
        return Play.Find(typeof(T).Name + "(Clone)").GetComponent<T>();
    }

    /// <summary>Presses attack from just behind the boss, facing it, until a strike lands.</summary>
    private static void Strike(EnemyBase boss)
    {
        // Hp is sampled first so the loop can stop as soon as CurHp changes, after at most 30
        // presses, about 4.5 s of waits.
        float hp = boss.CurHp;
        for (int i = 0; i < 30 && boss.CurHp == hp; i++)
        {
            // Each try puts the player 0.6 units behind the boss relative to his facing: with
            // localScale.x positive he stands at boss.x - 0.6, with it negative at boss.x + 0.6,
            // so the swing points at the boss wherever either has moved.
            Player.position = boss.transform.position - Vector3.right * 0.6f * Mathf.Sign(Player.localScale.x);
            Play.Do("down right/attackBtn", "up right/attackBtn", "wait 0.15");
        }
        Assert.True(boss.CurHp < hp);
    }

    private static void WaitFor(Func<bool> done, float seconds)
    {
        // Polls in 0.1 s steps up to the given time, then asserts once more, so a condition that
        // turns true on the last step still passes.
        for (float t = 0; t < seconds && !done(); t += 0.1f) Play.Do("wait 0.1");
        Assert.True(done());
    }

    /// <summary>Level n: from hpShare of its Hp the boss goes through the named states and bullets and hurts the idle
    /// player; a strike lowers its Hp and HP bar; at 0 it dies into the chest.</summary>
    private static void Fight<T>(int n, float hpShare, Func<T, object> state, params string[] seen) where T : EnemyBase
    {
        T boss = Enter<T>(n);
        // Scaling Hp before the watch lets a boss start in an Hp phase; level 5 passes 0.4 to get
        // its below-half moves.
        boss.CurHp = boss.MaxHp * hpShare;
        HashSet<string> met = new HashSet<string>();
        bool hurt = false;
        // Up to 40 seconds of game time, ending early once every expected name has been met.
        for (float t = 0; t < 40 && !seen.All(met.Contains); t += 0.1f)
        {
            Play.Do("wait 0.1");
            // States are recorded by the runtime type name of whatever state(boss) returns.
            met.Add(state(boss).GetType().Name);
            // A bullet name counts only if a clone with that name exists at one of the 0.1 s
            // samples.
            met.UnionWith(seen.Where(s => Play.Find(s + "(Clone)") != null));
            // The player is healed to 100 after every check so damage can't kill him, and hurt
            // remembers whether any step dealt damage.
            hurt |= PlayerProperty.Instance.Hp.Value < 100;
            PlayerProperty.Instance.Hp.Value = 100;
        }
        // Passes when met holds every expected name; extra states such as idle are allowed.
        Assert.Superset(new HashSet<string>(seen), met);
        Assert.True(hurt);
        Play.Do("wait 0.5");
        Strike(boss);
        Play.Do("wait 0.5");
        // Half a second after the strike the bar's fill must equal CurHp / MaxHp to three
        // decimals.
        Assert.Equal(boss.CurHp / boss.MaxHp, Play.Find("BossHpUI(Clone)/hp/fill").GetComponent<Image>().fillAmount, 3);
        // With 1 Hp left, the next landed strike is lethal, so the death state can be checked
        // right after it.
        boss.CurHp = 1;
        Strike(boss);
        // Any state type ending in Die passes, since each boss has its own die state class.
        Assert.EndsWith("Die", state(boss).GetType().Name);
        WaitFor(() => Play.Find("baoxiang(Clone)") != null, 3);
        // The chest is checked at world x 0, not at the boss's position.
        Assert.Equal(0, Play.Find("baoxiang(Clone)").GetComponent<TreasureBox>().transform.position.x);
    }

    /// <summary>Leaves the player 1 Hp for the next hit (the boss's, or the given one) to kill; LossUI opens.</summary>
    private static void Lose(Action hit = null)
    {
        // With 1 Hp the next hit is fatal; with no hit given, the test waits for the boss to
        // attack, hence the 15 s limit.
        PlayerProperty.Instance.Hp.Value = 1;
        hit?.Invoke();
        WaitFor(() => LossUI.Instance != null, 15);
    }

    [Fact]
    public void TheLevelSelectNpcShowsACardPerLevelWithLockBossCardClearedMarkAndScroll()
    {
        Play.ToHub();
        // 10001 is cleared and 10002 is present but not cleared, so in the checks below card 1
        // shows the killed mark, card 2 shows its name and card 3 stays locked.
        RoleProperty.Instance.levelDic["10001"] = true;
        RoleProperty.Instance.levelDic["10002"] = false;
        OpenLevelSelect();
        Transform grid = Play.Find("scroll/grid").transform;
        Assert.Equal(SingleBase<GameConfig>.Instance.getLevelLines().Count + 1, grid.childCount);
        Assert.NotNull(Play.Find("item(Clone)/content/killed#1"));
        Assert.Null(Play.Find("item(Clone)/content/killed#2"));
        Assert.Equal("第二关", Text("item(Clone)/Text#2"));
        Assert.Equal("???", Text("item(Clone)/Text#3"));
        Assert.Equal("未解锁", Text("item(Clone)/Button/Text#3"));
        // The locked card's icon is tinted black and has no DesBtn.
        Assert.Equal(Color.black, Play.Find("item(Clone)/content/icon#3").GetComponent<Image>().color);
        Assert.Null(Play.Find("item(Clone)/DesBtn#3"));
        // DesBtn on card 2 opens that boss's description with its name, Hp and reward items.
        Play.Do("tap item(Clone)/DesBtn#2");
        Assert.Equal("格斗王", Text("bg/nameTxt"));
        Assert.Equal("60", Text("bg/hpTxt/Text"));
        Assert.Equal("未获得", Text("grid/item(Clone)/isHasTxt#1"));
        Assert.Equal("获得概率:30%", Text("grid/item(Clone)/gailv#2"));
        Play.Do("tap bg/close", "wait 0.6");
        // Each scroll step is 750 and the 0.6 s waits let the scrolling finish: nextBtn goes from
        // -1715 to -2465, and of the three preBtn taps only two move the grid (-2465 to -1715 to
        // -965), so the third is held at that end.
        Assert.Equal(-1715, grid.localPosition.x, 1);
        Play.Do("tap nextBtn", "wait 0.6");
        Assert.Equal(-2465, grid.localPosition.x, 1);
        Play.Do("tap preBtn", "tap preBtn", "tap preBtn", "wait 0.6");
        Assert.Equal(-965, grid.localPosition.x, 1);
        Play.Do("tap content/close");
        Assert.Null(SelectLevelUI.Instance);
    }

    [Fact]
    public void EnteringALevelShowsLoadingThenTheHudBossBarMusicPlayerBossAndCamera()
    {
        Play.ToHub();
        OpenLevelSelect();
        Play.Do("tap item(Clone)/Button#1");
        // The card's Button goes through the loading scene first, checked at once, and the level
        // scene is active after 3 s.
        Assert.Equal("loading", Scenes.GetActiveScene().name);
        Play.Do("wait 3");
        Assert.Equal("level1", Scenes.GetActiveScene().name);
        Assert.NotNull(FightUI.Instance);
        Assert.NotNull(ControllerUI.Instance);
        Assert.Equal("蛋丁", Text("BossHpUI(Clone)/bossTxt"));
        Assert.Equal("Sounds/bgm1", GameFacade.Instance.AudioManager.BackgroundMusic.clip.name);
        Assert.NotNull(Play.Find("DanDing(Clone)").GetComponent<DanDing>());
        Assert.Same(Player, Camera.main.GetComponent<CameraController>().target);
        // By 5 s later the BossHpUI pieces have reached these end values: down scaled to 0 in y,
        // left and right out at -3000 and 3000.
        Play.Do("wait 5");
        Assert.Equal(0, Play.Find("BossHpUI(Clone)/down").transform.localScale.y);
        Assert.Equal(-3000, Play.Find("BossHpUI(Clone)/left").transform.localPosition.x, 1);
        Assert.Equal(3000, Play.Find("BossHpUI(Clone)/right").transform.localPosition.x, 1);
    }

    [Fact]
    public void DanDingShootsDashesSlashesAndJumpsAndDiesIntoTheChest()
    {
        // Level 1 at full Hp; the watch ends once all six machine states and both bullet kinds
        // have shown up.
        Fight<DanDing>(1, 1, b => b.machine.Current, "DanDing_GroundShoot", "DanDing_DashAttack", "DanDing_Run",
            "DanDing_GroundAttack", "DanDing_AirAttack", "DanDing_AirShoot", "littleBullet", "circleBullet");
    }

    [Fact]
    public void GeDouWangCombosShootsFliesAndDivesAndDiesIntoTheChest()
    {
        Fight<GeDouWang>(2, 1, b => b.machine.Current, "GeDouWang_Combo_Attack", "GeDouWang_Bullet_Attack_1",
            "GeDouWang_Bullet_Attack_2", "GeDouWang_Bullet_Attack_4", "GeDouWang_Bullet_Attack_3",
            "GeDouWang_AttackDown", "sunBullet", "thunderBird");
    }

    [Fact]
    public void GongFuMaoChasesRollsPullsAndThrowsFireAndDiesIntoTheChest()
    {
        Fight<GongFuMao>(3, 1, b => b.machine.Current, "GongFuMao_Move", "GongFuMao_Fly_Roll", "GongFuMao_Attack_3",
            "GongFuMao_FireBall", "sunBullet");
    }

    [Fact]
    public void JiJiaJianShiSlashesRollsAndLeapsAndDiesIntoTheChest()
    {
        Fight<JiJiaJianShi>(4, 1, b => b.machine.Current, "JijiaJianShi_Charge_Attack",
            "JijiaJianShi_SprintLightAttack", "JijiaJianShi_StrongAttack4", "JijiaJianShi_SideKick",
            "JijiaJianShi_StrongAttack3", "circleBullet");
    }

    [Fact]
    public void JiQiFuWangBelowHalfHpSwingsThrowsCallsThunderWindAndFireAndDiesIntoTheChest()
    {
        // Starts at 40% Hp so the listed moves are those the boss uses below half Hp.
        Fight<JiQiFuWang>(5, 0.4f, b => b.machine.Current, "JiQiFuWang_Attack1", "JiQiFuWang_Attack4",
            "JiQiFuWang_ComBo", "JiQiFuWang_Throw", "wind", "sunBullet", "thunder", "shitou_bullet");
    }

    [Fact]
    public void JiaChongSlamsDropsRocksThrustsAndJumpsAndDiesIntoTheChest()
    {
        Fight<JiaChong>(6, 1, b => b.machine.Current, "JiaChong_MoveBack", "JiaChong_Attack1", "JiaChong_MoveForward",
            "JiaChong_Attack2", "JiaChong_Jump", "jiachongBullet");
    }

    /// <summary>Makes a bullet of the view on the player (a rock just above him); it must hurt him.</summary>
    private static void Hurts<T>(string view) where T : Component
    {
        float hp = PlayerProperty.Instance.Hp.Value;
        // The bullet is made directly by SimpleFactory, with no boss in the scene.
        T bullet = SimpleFactory.CreateModel<T>(view);
        // Only JiaChong_Bullet is raised 1.3 units; every other bullet spawns right on the player.
        bullet.transform.position = Player.position + Vector3.up * (bullet is JiaChong_Bullet ? 1.3f : 0);
        Play.Do("wait 0.4");
        // The view name is the assertion message, so a failure shows which bullet dealt no damage.
        Assert.True(PlayerProperty.Instance.Hp.Value < hp, view);
        // The Unity bool check is false once the bullet is destroyed, so Destroy runs only on one
        // still alive; the wait lets it go before the next bullet.
        if (bullet) UnityEngine.Object.Destroy(bullet.gameObject);
        Play.Do("wait 0.3");
    }

    [Fact]
    public void TheBossesBulletsHurtThePlayerWhenTheyReachHim()
    {
        Play.ToHub();
        Hurts<LittleBullet>("littleBullet");
        Hurts<JiJiaJianShiBullet>("circleBullet");
        Hurts<TanLiFireBullet>("sunBullet");
        Hurts<BulletBase>("sunBullet");
        Hurts<ThunderBird_Bullet>("thunderBird");
        Hurts<WindBullet>("wind");
        Hurts<Thunder>("thunder");
        Hurts<ShiTouRen_Bullet>("shitou_bullet");
        Hurts<JiaChong_Bullet>("jiachongBullet");
    }

    [Fact]
    public void WinningDropsTheChestWhoseRewardUiOkClearsTheLevelUnlocksTheNextAndReturnsToTheHub()
    {
        DanDing boss = Enter<DanDing>(1);
        boss.CurHp = 1;
        Strike(boss);
        // 2.2 s after the kill the chest has dropped to y -3.5.
        Play.Do("wait 2.2");
        Assert.Equal(-3.5f, Play.Find("baoxiang(Clone)").transform.position.y, 2);
        int money = RoleProperty.Instance.Money.Value;
        // Standing at x -0.5 on the ground next to the chest lets talkBtn open it.
        Player.position = new Vector3(-0.5f, -3.2f, 0);
        Play.Do("wait 0.2", "down right/talkBtn");
        Assert.StartsWith("获得", Text("RewardUI(Clone)/bg/msgTxt"));
        // The reward is random, so coins, a Skill or a Potential recorded for 10001 each count.
        Assert.True(RoleProperty.Instance.Money.Value > money || RoleProperty.Instance.IsHasReWard("10001", "Skill")
            || RoleProperty.Instance.IsHasReWard("10001", "Potential"));
        Play.Do("tap bg/okBtn", "wait 3");
        // okBtn returns to the hub scene "wait"; 10001 is now cleared and 10002 exists but is not
        // cleared.
        Assert.Equal("wait", Scenes.GetActiveScene().name);
        Assert.True(RoleProperty.Instance.levelDic["10001"]);
        Assert.False(RoleProperty.Instance.levelDic["10002"]);
    }

    [Fact]
    public void TheChestRollsItsRatesInOrderAndGivesPotentialOrSkillOncePerBossThenCoins()
    {
        Play.ToHub();
        TreasureBox box = SimpleFactory.CreateModel<TreasureBox>("baoxiang");
        box.transform.position = Player.position;
        // The checks that follow expect the first opening to give Potential 2 and the second, with
        // the Potential already given for 10003, to give 2 to 9 coins.
        box.InitReWard("10003", "Money:50:0-Potential:2:101");
        int potential = PlayerProperty.Instance.Potential.Value;
        Play.Do("wait 0.2", "down right/talkBtn");
        Assert.Equal("获得潜力:2", Text("bg/msgTxt"));
        Assert.Equal(potential + 2, PlayerProperty.Instance.Potential.Value);
        int money = RoleProperty.Instance.Money.Value;
        Play.Do("down right/talkBtn");
        Assert.Equal(potential + 2, PlayerProperty.Instance.Potential.Value);
        Assert.InRange(RoleProperty.Instance.Money.Value - money, 2, 9);
        // The coin amount is random, so the expected message is built from the actual Money
        // change.
        Assert.Equal("获得金币:" + (RoleProperty.Instance.Money.Value - money), Text("bg/msgTxt"));
    }

    [Fact]
    public void UnLockNextLevelOfTheLastLevelMarksItClearedAndUnlocksNoLevelMinusOne()
    {
        Play.ToHub();
        Dictionary<string, string> last = SingleBase<GameConfig>.Instance.getLevelLines().Last();
        // The last config line has UnLockLevelId -1, so unlocking after it must mark it cleared
        // but add no "-1" key, leaving only 10001 and the last Id, in that order.
        Assert.Equal("-1", last["UnLockLevelId"]);
        RoleProperty.Instance.levelDic[last["Id"]] = false;
        GameFacade.Instance.SceneManager.LoadScene(last);
        GameFacade.Instance.SceneManager.UnLockNextLevel();
        Assert.True(RoleProperty.Instance.levelDic[last["Id"]]);
        Assert.Equal(new[] { "10001", last["Id"] }, RoleProperty.Instance.levelDic.Keys);
    }

    [Fact]
    public void LosingOpensLossUiWhoseAgainReloadsTheLevelAndReturnGoesToTheHubWhereAgainIsHidden()
    {
        DanDing boss = Enter<DanDing>(1);
        Lose();
        Play.Do("tap bg/againBtn", "wait 3");
        Assert.Equal("level1", Scenes.GetActiveScene().name);
        // Again reloads the scene, so the old boss object is destroyed, the player is back to 100
        // Hp and a new DanDing has 60 Hp.
        Assert.False(boss);
        Assert.Equal(100, PlayerProperty.Instance.Hp.Value);
        Assert.Equal(60, Play.Find("DanDing(Clone)").GetComponent<DanDing>().CurHp);
        Lose();
        Play.Do("tap bg/returnBtn", "wait 3");
        Assert.Equal("wait", Scenes.GetActiveScene().name);
        DeathMerchant merchant = Play.Find("DeathMerchant(Clone)").GetComponent<DeathMerchant>();
        // The hub has no boss to attack, so the fatal hit is posted as an OnHitEvent from the
        // DeathMerchant; the LossUI there offers returnBtn but not againBtn.
        Lose(() => EventManager.Instance.PostEvent(Player.gameObject, Defines.OnHitEvent, merchant));
        Assert.NotNull(Play.Find("bg/returnBtn"));
        Assert.Null(Play.Find("bg/againBtn"));
    }
}

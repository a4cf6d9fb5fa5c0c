/*
 * Plays each boss level from the hub and checks the boss's attacks, its death and the treasure
 * chest it leaves. Every test goes through Enter, which returns to the hub, opens one level row
 * and finds the boss by its class name. The test then polls with WaitFor until the boss's state
 * machine reaches a state or a projectile appears, and lands hits with Strike and Kill. Game time
 * and input pass only through Play.Do commands, and the player's Hp, the level table and the audio
 * switch are shared singletons that a test reads or changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The boss fights of levels 7 to 12, entered as the level select does.</summary>
public class BossTests
{
    /// <summary>Unlocks and loads level row i, as its level-select card does, and returns the boss EnemyManager made.</summary>
    private static T Enter<T>(int i) where T : EnemyBase
    {
        Play.ToHub();
        // Rows are indexed from zero, so Enter(6) opens the seventh row, the first boss level
        // covered here.
        Dictionary<string, string> row = SingleBase<GameConfig>.Instance.getLevelLines()[i];
        RoleProperty.Instance.levelDic[row["Id"]] = false;
        GameFacade.Instance.SceneManager.LoadScene(row);
        // Three seconds of game time are given to the load before the boss is looked up.
        Play.Do("wait 3");
        // The boss is found by its class name plus "(Clone)", so Enter<WuGui> looks for an object
        // named WuGui(Clone); the boss prefab must be named after its class.
        return Play.Find(typeof(T).Name + "(Clone)").GetComponent<T>();
    }

    private static Transform Player()
    {
        return GameFacade.Instance.PlayerManager.pCtl.transform;
    }

    /// <summary>Puts the player just behind the boss, facing it, and presses attack until a strike lands.</summary>
    private static void Strike(EnemyBase boss)
    {
        float hp = boss.CurHp;
        // Makes up to 20 tries of about 0.15 s each and stops at the first try that lowers CurHp;
        // the player is placed again on every try because the boss may have moved.
        for (int i = 0; i < 20 && boss.CurHp == hp; i++)
        {
            // Stepping back one unit against the facing direction puts the boss in front: with a
            // positive localScale.x the player stands at the boss's x minus 1, with a negative one
            // at x plus 1.
            Player().position = boss.transform.position - Vector3.right * Mathf.Sign(Player().localScale.x);
            Play.Do("down right/attackBtn", "up right/attackBtn", "wait 0.15");
        }
        Assert.True(boss.CurHp < hp);
    }

    /// <summary>Leaves the boss one point and strikes it again.</summary>
    private static void Kill(EnemyBase boss)
    {
        Play.Do("wait 0.5");
        // Strike then takes 1 as its starting Hp, so the first hit that lands ends its loop; the
        // check for exactly 0 expects that hit not to take Hp below zero.
        boss.CurHp = 1;
        Strike(boss);
        Assert.Equal(0, boss.CurHp);
    }

    private static void WaitFor(Func<bool> done, float seconds)
    {
        // Polls every 0.1 s of game time and stops as soon as done is true, so WaitFor(..., 2)
        // takes about 20 steps at most; the assert after the loop fails the test on a timeout.
        for (float t = 0; t < seconds && !done(); t += 0.1f) Play.Do("wait 0.1");
        Assert.True(done());
    }

    private static void AssertChest()
    {
        Assert.NotNull(Play.Find("baoxiang(Clone)").GetComponent<TreasureBox>());
    }

    [Fact]
    public void NiutTouDiesIntoNiuTouRenWhoseDeathMovesTheTrapsThenDropsTheChest()
    {
        NiutTou bull = Enter<NiutTou>(6);
        WaitFor(() => bull.machine.Current is NiuTou_Move, 2);
        // The boss must hurt the player before it is struck; 100 is the player's full Hp in these
        // checks.
        WaitFor(() => PlayerProperty.Instance.Hp.Value < 100, 8);
        Strike(bull);
        Kill(bull);
        Assert.IsType<NiutTou_Die>(bull.machine.Current);
        // The bull's death drops no chest; a NiuTouRen with Id 10010 takes its place.
        Play.Do("wait 3.1");
        Assert.Null(Play.Find("baoxiang(Clone)"));
        NiuTouRen man = Play.Find("NiuTouRen(Clone)").GetComponent<NiuTouRen>();
        Assert.Equal("10010", man.Id);
        WaitFor(() => man.machine.Current is NiuTouRen_Idle, 2);
        WaitFor(() => Play.Find("box(Clone)") != null, 12);
        Assert.NotNull(Play.Find("box(Clone)").GetComponent<BigBoxBullet>());
        Strike(man);
        Kill(man);
        // The trap's x is read before the wait so that its movement after the second death can be
        // measured.
        Transform trap = Play.Find("trap").transform;
        float x = trap.position.x;
        Play.Do("wait 2.2");
        Assert.True(trap.GetComponent<Platform_Move>().isMove);
        Assert.True(trap.position.x > x);
        // The chest is still absent while the trap moves and appears within the next 2 s.
        Assert.Null(Play.Find("baoxiang(Clone)"));
        Play.Do("wait 2");
        AssertChest();
    }

    [Fact]
    public void NvWuCastsFourOrbitingOrbsAndDiesIntoTheChest()
    {
        NvWu boss = Enter<NvWu>(7);
        WaitFor(() => boss.machine.Current is NvWu_Move, 3);
        // The fourth match of nvwuBullet(Clone) must exist and the fifth must not, which fixes the
        // number of orbs at four.
        Assert.NotNull(Play.Find("nvwuBullet(Clone)#4").GetComponent<NvWu_AroundBullet>());
        Assert.Null(Play.Find("nvwuBullet(Clone)#5"));
        WaitFor(() => PlayerProperty.Instance.Hp.Value < 100, 5);
        Strike(boss);
        Kill(boss);
        Play.Do("wait 2.1");
        AssertChest();
    }

    [Fact]
    public void RenMaBlowsWindJumpsOntoThePlayerAndDiesIntoTheChest()
    {
        RenMa boss = Enter<RenMa>(8);
        WaitFor(() => Play.Find("wind(Clone)") != null, 4);
        Assert.NotNull(Play.Find("wind(Clone)").GetComponent<WindBullet>());
        WaitFor(() => boss.machine.Current is RenMa_Jump, 2);
        WaitFor(() => PlayerProperty.Instance.Hp.Value < 100, 2);
        // Striking waits until an earthWall has been raised, for up to 20 s.
        WaitFor(() => Play.Find("earthWall(Clone)") != null, 20);
        Strike(boss);
        Kill(boss);
        Play.Do("wait 3.1");
        AssertChest();
    }

    [Fact]
    public void ShiTouRenThrowsRocksFiresItsLaserAndDiesIntoTheChest()
    {
        ShiTouRen boss = Enter<ShiTouRen>(9);
        WaitFor(() => Play.Find("shitou_bullet(Clone)") != null, 6);
        Assert.NotNull(Play.Find("shitou_bullet(Clone)").GetComponent<ShiTouRen_Bullet>());
        WaitFor(() => Play.Find("lineBullet(Clone)") != null, 20);
        Assert.NotNull(Play.Find("lineBullet(Clone)").GetComponent<ShiTouRen_LineBullet>());
        // There is no wait here: by the time the laser exists, the player must already have lost
        // Hp.
        Assert.True(PlayerProperty.Instance.Hp.Value < 100);
        Strike(boss);
        Kill(boss);
        Play.Do("wait 3.1");
        AssertChest();
    }

    [Fact]
    public void WuGuiLobsThreeFireBallsAndDiesIntoTheChest()
    {
        WuGui boss = Enter<WuGui>(10);
        // A match for #3 means a third ball is out; the first ball is then checked for its
        // WuGui_Bullet.
        WaitFor(() => Play.Find("wuguiBullet(Clone)#3") != null, 5);
        Assert.NotNull(Play.Find("wuguiBullet(Clone)").GetComponent<WuGui_Bullet>());
        WaitFor(() => PlayerProperty.Instance.Hp.Value < 100, 3);
        Strike(boss);
        Kill(boss);
        Play.Do("wait 3.1");
        AssertChest();
    }

    [Fact]
    public void WuGuiEndsItsFlameDashWithSoundOff()
    {
        WuGui boss = Enter<WuGui>(10);
        // Sound stays off for the whole run; the finally block turns it back on because
        // AudioManager is shared with later tests.
        GameFacade.Instance.AudioManager.IsOpen = false;
        try
        {
            WaitFor(() => boss.machine.Current is WuGui_Attack3, 15);
            WaitFor(() => boss.machine.Current is WuGui_Idle, 6);
        }
        finally
        {
            GameFacade.Instance.AudioManager.IsOpen = true;
        }
    }

    [Fact]
    public void WuYaoWangFadesOutAndInCastsThunderThatHurtsAStandingPlayerAndFireAndDiesIntoTheChest()
    {
        WuYaoWang boss = Enter<WuYaoWang>(11);
        WaitFor(() => boss.machine.Current is WuYaoWang_MoveBack, 5);
        Play.Do("wait 1");
        // One second into MoveBack the sprite is almost fully transparent, and half a second into
        // Attack its alpha is back to 1.
        Assert.True(boss.sp.color.a < 0.1f);
        WaitFor(() => boss.machine.Current is WuYaoWang_Attack, 1);
        Play.Do("wait 0.5");
        Assert.Equal(1, boss.sp.color.a);
        WaitFor(() => Play.Find("thunder(Clone)") != null, 15);
        Thunder thunder = Play.Find("thunder(Clone)").GetComponent<Thunder>();
        // The player stands on the ground under the strike.
        PlayerProperty.Instance.Hp.Value = 100;
        Player().position = new Vector3(thunder.transform.position.x, -3.2f, 0);
        // Hp was refilled just before, so the drop within 0.4 s comes from this thunder alone.
        Play.Do("wait 0.4");
        Assert.True(PlayerProperty.Instance.Hp.Value < 100);
        WaitFor(() => Play.Find("sunBullet(Clone)") != null, 8);
        Assert.True(PlayerProperty.Instance.Hp.Value < 100);
        Strike(boss);
        Kill(boss);
        Play.Do("wait 2.1");
        AssertChest();
    }
}

/*
 * Drives the hub player through Play's host commands (stick, buttons, waits) and checks his
 * position, animation state, Power, the HUD and the camera. Each test starts with Play.ToHub, so
 * figures such as the start at (-5, -3.2) are those of a new game. Equip adds a skill to the owned
 * list before slotting it. Two tests restore a global they change: the control type and the time
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The hub's player, HUD and on-screen controls, through the host's commands.</summary>
public class PlayerTests
{
    /// <summary>
    /// Each property reads through GameFacade anew, so it follows the controller of the current
    /// start.
    /// </summary>
    private static PlayerController Ctl { get { return GameFacade.Instance.PlayerManager.pCtl; } }
    private static Vector3 Pos { get { return Ctl.transform.position; } }
    private static string Anim { get { return Ctl.ani.CurrentState; } }
    private static float Power { get { return PlayerProperty.Instance.Power.Value; } }
    private static float CamX { get { return Camera.main.transform.position.x; } }

    /// <summary>Equips a skill as SetUI's addBtn does: owned first, then added to a slot.</summary>
    private static void Equip(string id)
    {
        RoleProperty.Instance.skillArr.Add(id);
        // Asserting AddSkill's result makes a skill that fails to equip fail the test here rather
        // than later.
        Assert.True(PlayerProperty.Instance.AddSkill(id));
    }

    private static string Text(string path)
    {
        return Play.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void ThePlayerStandsOnTheHubGround()
    {
        Play.ToHub();
        Play.Do("wait 1");
        Assert.Equal("Player", Ctl.tag);
        Assert.True(Ctl.col.onGround);
        Assert.Equal("idle", Anim);
        // A new game places him at (-5, -3.2) with the camera on the same x.
        Assert.Equal(new Vector3(-5, -3.2f, 0), Pos);
        Assert.Equal(-5, CamX, 2);
    }

    [Fact]
    public void TheHudFollowsThePlayerPropertyAndSetBtnOpensSetUI()
    {
        Play.ToHub();
        PlayerProperty.Instance.Hp.Value = 40;
        Assert.Equal("40.0", Text("hp/cur"));
        // Hp 40 of 100 shows 40.0 and fills 0.4.
        Assert.Equal(0.4f, Play.Find("hp/fill").GetComponent<Image>().fillAmount, 3);
        PlayerProperty.Instance.Power.Value = 4;
        Play.Do("wait 2");
        // Power regains about 1 a second: from 4 it reads 6.0 after 2 s and tops out at 10.0 after
        // 5 more, not 11.
        Assert.Equal("6.0", Text("power/cur"));
        Play.Do("wait 5");
        Assert.Equal("10.0", Text("power/cur"));
        Play.Do("tap setBtn");
        Assert.NotNull(Play.Find("SetUI(Clone)"));
        // Time.timeScale is set back to 1 after SetUI opens so later tests run at normal speed.
        Time.timeScale = 1;
    }

    [Fact]
    public void TheJoystickWalksThePlayerWhoFacesHisWayAndTheCameraFollows()
    {
        Play.ToHub();
        Play.Do("down left/stick", "drag left/stick -100 0", "wait 0.5");
        Assert.Equal("run", Anim);
        Assert.True(Ctl.transform.localScale.x < 0);
        // Half a second of running moves him from -5 to about -7.4, roughly 4.85 units a second,
        // and the camera keeps his x.
        Assert.InRange(Pos.x, -7.45f, -7.4f);
        Assert.Equal(Pos.x, CamX, 2);
        Play.Do("wait 3", "up left/stick", "wait 0.1");
        Assert.Equal("idle", Anim);
        // 3 s more would reach about -22, yet he stops at -15.6, while the camera holds at -9 with
        // him still inside the viewport.
        Assert.Equal(-15.6f, Pos.x, 2);
        Assert.Equal(-9, CamX, 2);
        Assert.InRange(Camera.main.WorldToViewportPoint(Pos).x, 0, 1);
        // A drag anywhere on the left pad, right of the stick, walks right.
        Play.Do("drag left 100 0", "wait 1");
        Assert.True(Ctl.transform.localScale.x > 0);
        // From -15.6, one second to the right ends near -10.65.
        Assert.InRange(Pos.x, -10.7f, -10.6f);
    }

    [Fact]
    public void TheButtonModeWalksLeftAndRight()
    {
        Play.ToHub();
        try
        {
            Play.Do("tap left/changeBtn", "down left/ctl/right", "wait 1");
            Assert.Null(Play.Find("left/stick"));
            // Button mode hides the stick; holding right for 1 s from -5 ends just short of 0.
            Assert.InRange(Pos.x, -0.1f, 0);
            Play.Do("up left/ctl/right", "wait 0.1");
            Assert.Equal("idle", Anim);
            Play.Do("down left/ctl/left", "wait 0.5");
            Assert.InRange(Pos.x, -2.5f, -2.4f);
            Assert.True(Ctl.transform.localScale.x < 0);
        }
        finally
        {
            // finally puts the static control type back to Stick even if an assertion fails, since
            // other tests drag the stick.
            Defines.CtlType = ControllerUI.ControllerType.Stick;
        }
    }

    [Fact]
    public void JumpBtnJumpsAndThePlayerLands()
    {
        Play.ToHub();
        Play.Do("down right/jumpBtn");
        Assert.Equal("jump", Anim);
        Play.Do("wait 0.3");
        // 0.3 s into the jump he is more than 1.6 above the -3.2 ground.
        Assert.True(Pos.y > -1.6f);
        // Without the DoubleJump skill a press in the air does nothing.
        Play.Do("wait 0.2", "down right/jumpBtn");
        Assert.Equal("fall", Anim);
        Play.Do("wait 0.3");
        Assert.Equal("idle", Anim);
        Assert.Equal(-3.2f, Pos.y, 2);
        Assert.NotNull(Play.Find("jumpDown(Clone)"));
        // A press just before landing is kept and jumps on landing, with the jump effect.
        Play.Do("down right/jumpBtn", "wait 0.5");
        while (Pos.y > -2.8f) Play.Do("wait 0.01");
        // The loop above stops him within 0.4 of the ground, so this press lands just before
        // touchdown.
        Play.Do("down right/jumpBtn", "wait 0.1");
        Assert.Equal("jump", Anim);
        Assert.NotNull(Play.Find("jump(Clone)"));
    }

    [Fact]
    public void GraceTimeLetsAJumpStartJustAfterLeavingTheGround()
    {
        Play.ToHub();
        // With the ground disabled he falls at once: a press 0.1 s later still jumps, one 0.25 s
        // later does not, so the grace time lies between.
        Play.Find("ground").SetActive(false);
        Play.Do("wait 0.1", "down right/jumpBtn");
        Assert.Equal("jump", Anim);
        Play.ToHub();
        Play.Find("ground").SetActive(false);
        Play.Do("wait 0.25", "down right/jumpBtn");
        Assert.Equal("fall", Anim);
    }

    [Fact]
    public void DoubleJumpListensOnlyWhileItsSkillIsEquipped()
    {
        Play.ToHub();
        Equip("30007");
        Play.Do("down right/jumpBtn", "wait 0.4", "down right/jumpBtn");
        // Right after the air press his vertical motion is close to JumpSpeed again, so the double
        // jump fired.
        Assert.True(Ctl.pl.motion.y > Ctl.pl.JumpSpeed - 1);
        // Once in the air.
        Play.Do("wait 0.1", "down right/jumpBtn");
        Assert.True(Ctl.pl.motion.y < Ctl.pl.JumpSpeed - 1);
        Play.Do("wait 2");
        PlayerProperty.Instance.RemoveSkill("30007");
        Play.Do("down right/jumpBtn", "wait 0.4", "down right/jumpBtn");
        // With the skill removed, the same air press leaves motion.y below JumpSpeed - 1.
        Assert.True(Ctl.pl.motion.y < Ctl.pl.JumpSpeed - 1);
    }

    [Fact]
    public void ThreeAttacksInRhythmComboAndHitTheDeathMerchant()
    {
        Play.ToHub();
        DeathMerchant merchant = Play.Find("DeathMerchant(Clone)").GetComponent<DeathMerchant>();
        float hp = merchant.CurHp;
        // Walking right for 2.45 s places him next to the DeathMerchant.
        Play.Do("down left/stick", "drag left/stick 100 0", "wait 2.45", "up left/stick", "wait 0.1");
        Play.Do("down right/attackBtn");
        Assert.Equal("attack1", Anim);
        // The first strike drops Power to 9.
        Assert.Equal(9, Power, 1);
        Play.Do("wait 0.2", "down right/attackBtn");
        Assert.Equal("attack2", Anim);
        Play.Do("wait 0.35");
        // Each strike's Attack plus the player's: 5 + 5, then 6 + 5.
        Assert.Equal(hp - 21, merchant.CurHp);
        Assert.NotNull(Play.Find("hit06(Clone)"));
        // The number shown is the second strike's 11.
        Assert.Equal("-11", Text("HitNum(Clone)"));
        Play.Do("down right/attackBtn");
        Assert.IsType<CommandAttack3>(Ctl.pl.cmd);
        // After the third press, with regain between strikes, Power reads 6.55.
        Assert.Equal(6.55f, Power, 1);
        Play.Do("wait 0.2");
        Assert.Equal("die", merchant.ani.CurrentState);
    }

    [Fact]
    public void ThePressMustFallInsideTheComboWindow()
    {
        Play.ToHub();
        // A second press 0.1 s after the first comes before the combo window, so attack2 never
        // starts and he is idle 0.25 s later.
        Play.Do("down right/attackBtn", "wait 0.1", "down right/attackBtn");
        Assert.Equal("attack1", Anim);
        Play.Do("wait 0.25");
        Assert.Equal("idle", Anim);
    }

    [Fact]
    public void WithTooLittlePowerTheTipShowsInsteadOfTheStrike()
    {
        Play.ToHub();
        PlayerProperty.Instance.Power.Value = 0.5f;
        Play.Do("down right/attackBtn");
        Assert.Equal("idle", Anim);
        // 0.5 Power is below a strike's cost, so the tip shows at the body's x and is gone within
        // 1.1 s.
        Assert.Equal("体力不足", Text("TipTxt(Clone)"));
        Assert.Equal(Ctl.bodyTf.position.x, Play.Find("TipTxt(Clone)").transform.position.x, 2);
        Play.Do("wait 1.1");
        Assert.Null(Play.Find("TipTxt(Clone)"));
    }

    [Fact]
    public void RollBtnRollsOnTheGroundAndPaysPower()
    {
        Play.ToHub();
        Play.Do("down right/rollBtn");
        Assert.Equal("roll", Anim);
        // A roll costs 2 Power and carries him from -5 to about -1 in 0.6 s.
        Assert.Equal(8, Power, 1);
        Play.Do("wait 0.6");
        Assert.Equal("idle", Anim);
        Assert.Equal(-1, Pos.x, 0);
        // Without the Dash skill rollBtn does nothing in the air.
        Play.Do("down right/jumpBtn", "wait 0.2", "down right/rollBtn");
        Assert.Equal("jump", Anim);
    }

    [Fact]
    public void WithDashEquippedRollBtnDashesInTheAir()
    {
        Play.ToHub();
        Equip("30005");
        Play.Do("down right/jumpBtn", "wait 0.2");
        float x = Pos.x, power = Power;
        Play.Do("down right/rollBtn");
        Assert.Equal("dash", Anim);
        // The air dash costs 2 Power and covers 2.4 to 2.6 units within 0.1 s, then he falls.
        Assert.Equal(power - 2, Power, 1);
        Play.Do("wait 0.1");
        Assert.Equal("fall", Anim);
        Assert.InRange(Pos.x - x, 2.4f, 2.6f);
    }

    [Fact]
    public void WithWallSlideEquippedThePlayerSlidesDownAHubWall()
    {
        Play.ToHub();
        Equip("30008");
        // Running left for 2.5 s reaches the hub wall; pushing into it while falling starts
        // wallSlide with him facing away from the wall.
        Play.Do("down left/stick", "drag left/stick -100 0", "wait 2.5", "down right/jumpBtn", "wait 0.4");
        Assert.Equal("fall", Anim);
        Play.Do("drag left/stick -100 0");
        Assert.Equal("wallSlide", Anim);
        Assert.Equal(1, Ctl.transform.localScale.x);
        float y = Pos.y;
        Play.Do("wait 0.1");
        // He slides 0.3 to 0.33 units in 0.1 s, and a jump press pushes him off the wall.
        Assert.InRange(y - Pos.y, 0.3f, 0.33f);
        Play.Do("down right/jumpBtn");
        Assert.Equal("jump", Anim);
        Play.Do("up left/stick", "wait 2");
        Assert.Equal("idle", Anim);
        Assert.Equal(-3.2f, Pos.y, 2);
    }

    [Fact]
    public void WithBulletEquippedTheFirstStrikeFiresABulletThatHitsTheDeathMerchant()
    {
        Play.ToHub();
        Equip("30006");
        DeathMerchant merchant = Play.Find("DeathMerchant(Clone)").GetComponent<DeathMerchant>();
        float hp = merchant.CurHp;
        Play.Do("down right/attackBtn", "wait 0.15");
        Assert.NotNull(Play.Find("circleBullet(Clone)").GetComponent<PlayerBullet>());
        // After firing and 0.15 s of regain, Power reads 6.15.
        Assert.Equal(6.15f, Power, 1);
        Play.Do("wait 3");
        Assert.Null(Play.Find("circleBullet(Clone)"));
        // floor(5 / 2 + 1)
        Assert.Equal(hp - 3, merchant.CurHp);
    }
}

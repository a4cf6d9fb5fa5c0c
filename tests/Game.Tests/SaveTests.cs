/*
 * Checks that game state survives a restart through the save. Each test changes game statics,
 * saves, then restarts with keepSave so only the save carries over, continues, and reads the state
 * back. The layout fields and their captured defaults are shared with Dispose. Dispose puts the
 * defaults back after each test and is also called mid-test, so values seen after loading can only
 * have come from the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Saving and continuing.</summary>
public class SaveTests : IDisposable
{
    // The on-screen control layout in Defines (ten *Pos / *Scale statics), kept to be put back after each test.
    private static readonly FieldInfo[] layout = typeof(Defines).GetFields(BindingFlags.Public | BindingFlags.Static)
        .Where(f => f.Name.EndsWith("BtnPos") || f.Name.EndsWith("BtnScale") || f.Name.StartsWith("Joystick")).ToArray();
    /// <summary>
    /// xUnit builds a new instance for each test, so this captures the layout as it stands before
    /// that test changes anything.
    /// </summary>
    private readonly object[] defaults = layout.Select(f => f.GetValue(null)).ToArray();

    public void Dispose()
    {
        for (int i = 0; i < layout.Length; i++) layout[i].SetValue(null, defaults[i]);
    }

    [Fact]
    public void ASaveThenALoadRestoresEachPart()
    {
        Play.ToHub();
        RoleProperty role = RoleProperty.Instance;
        PlayerProperty player = PlayerProperty.Instance;
        role.levelDic["10001"] = true;
        role.levelDic["10002"] = false;
        role.Money.Value = 123;
        role.skillArr.AddRange(new[] { "30005", "30007" });
        player.skillDic[CommandType.Dash] = "30005";
        role.shopDic = new Dictionary<string, bool> { { "40002", true }, { "40005", false } };
        role.RunReTime.Value = 777;
        player.MaxHp.Value = 130;
        player.Hp.Value = 90;
        player.Attack.Value = 7;
        player.Potential.Value = 2;
        player.Kill.Value = 4;
        player.Die.Value = 1;
        role.AddReWard("10001", "Potential");
        role.AddReWard("10001", "Skill");
        Defines.AttackBtnPos = new Vector2(30, -200);
        Defines.JoystickScale = new Vector3(1.5f, 1.5f, 1);
        // No explicit SaveData call is made here, so everything asserted below must have been
        // written by quitting.
        Play.Do("quit");
        // Resetting the layout statics before restarting means the layout asserts below pass only
        // if loading puts the saved values back.
        Dispose();
        Play.NewStart(keepSave: true);
        Play.Do("tap btns/jixuBtn");
        // Checked right after the tap and before the wait, so Hp must already hold the saved 90 at
        // that moment.
        Assert.Equal(90, player.Hp.Value);
        Play.Do("wait 3");

        Assert.Equal(new Dictionary<string, bool> { { "10001", true }, { "10002", false } }, role.levelDic);
        Assert.Equal(123, role.Money.Value);
        Assert.Equal(new[] { "30005", "30007" }, role.skillArr);
        Assert.Equal("30005", player.skillDic[CommandType.Dash]);
        Assert.Equal(new Dictionary<string, bool> { { "40002", true }, { "40005", false } }, role.shopDic);
        Assert.Equal(777, role.RunReTime.Value);
        Assert.Equal(new[] { 130f, 7f }, new[] { player.MaxHp.Value, player.Attack.Value });
        Assert.Equal(new[] { 2, 4, 1 }, new[] { player.Potential.Value, player.Kill.Value, player.Die.Value });
        Assert.True(role.IsHasReWard("10001", "Potential") && role.IsHasReWard("10001", "Skill"));
        Assert.Equal(new Vector2(30, -200), Defines.AttackBtnPos);
        RectTransform attack = (RectTransform)Play.Find("ControllerUI(Clone)/right/attackBtn").transform;
        Assert.Equal(new Vector2(30, -200), attack.anchoredPosition);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1), Play.Find("ControllerUI(Clone)/left/stick").transform.localScale);
    }

    [Fact]
    public void ASaveWhoseLayoutIsZeroLeavesTheDefaultLayout()
    {
        Play.NewStart();
        // Activator.CreateInstance on a struct type such as Vector2 or Vector3 gives its all-zero
        // value, so every layout field becomes zero before saving.
        foreach (FieldInfo f in layout) f.SetValue(null, Activator.CreateInstance(f.FieldType));
        GameFacade.Instance.SaveManager.SaveData();
        Dispose();
        Play.NewStart(keepSave: true);
        Play.Do("tap btns/jixuBtn", "wait 3");
        // Loading a zero layout must leave each field at the default captured before the test, and
        // the attack button must stay at its default anchored position.
        Assert.Equal(defaults, layout.Select(f => f.GetValue(null)).ToArray());
        RectTransform attack = (RectTransform)Play.Find("ControllerUI(Clone)/right/attackBtn").transform;
        Assert.Equal(new Vector2(16, -247), attack.anchoredPosition);
    }
}

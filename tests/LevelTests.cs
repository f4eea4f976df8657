/*
 * Tests systems that span the level: camera follow, clock and fades; hints; bolts and repairs that
 * open doors and start machines; the exit's score screen and the next level; and reloading through
 * fadeOut. FadeAmount reads the alpha of the iTween camera-fade object, or -1 when none exists.
 * That lets tests tell a fade that has ended and been destroyed apart from one still running.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static float FadeAmount()
    {
        GameObject fade = GameObject.Find("iTween Camera Fade");
        return fade == null ? -1 : fade.renderer.material.color.a;
    }

    [Fact]
    public void CameraFollowsWithASwingingLeadCountsTimeAndFades()
    {
        var hero = Hero();
        Engine.Run(1);
        Assert.False(Cam.isReady());
        // One second in, the opening fade is about half way and the camera is not yet ready.
        Assert.InRange(FadeAmount(), 0.45f, 0.55f);
        Hold(KeyCode.RightArrow, 1);
        Assert.True(Cam.isReady());
        Assert.Equal(-1, FadeAmount());
        // After a second of walking right, the camera sits exactly at the hero's position plus
        // (-3, 1, -10).
        Assert.Equal(At(hero) + new Vector3(-3, 1, -10), At(Cam));
        Hold(KeyCode.LeftArrow, 3);
        // After three seconds walking left, the lead has swung, so the camera is more than 2 units
        // right of the hero.
        Assert.True(At(Cam).x > At(hero).x + 2);
        Assert.Equal("00:06", Cam.getTime());
        Cam.switchCam();
        Vector3 still = At(Cam);
        Hold(KeyCode.RightArrow, 2);
        // With switchCam on, the camera stays put while the hero walks. The second call turns
        // following back on.
        Assert.Equal(still, At(Cam));
        Cam.switchCam();
        Engine.Run(55);
        Assert.Equal("01:01", Cam.getTime());
        // fadeBlack must be fully black after 2 seconds, about half at 3, and gone by 4.1.
        Cam.fadeBlack();
        Engine.Run(2);
        Assert.Equal(1, FadeAmount());
        Engine.Run(1);
        Assert.InRange(FadeAmount(), 0.45f, 0.55f);
        Engine.Run(1.1f);
        Assert.Equal(-1, FadeAmount());
    }

    [Fact]
    public void HintsShowTheirTextAndHideOnExitOrAfterAutoDestroy()
    {
        Hero();
        // The first hint hides when the hero leaves it and stays active. The second, at x 6,
        // closes and deactivates itself.
        lanzaInfo onExit = Level.Hint(2, 1);
        onExit.hideOnExit = true;
        onExit.selfDestroy = false;
        lanzaInfo timed = Level.Hint(6, 2, 1);
        Input.Press(KeyCode.RightArrow);
        Engine.Run(0.5f);
        // Walking right, the first hint shows at half a second and is gone by one second. The
        // second hint shows at 1.6 seconds and is gone by 2.7.
        Assert.True(Shows("Collect the bolts"));
        Engine.Run(0.5f);
        Assert.False(Shows("Collect the bolts"));
        Assert.True(onExit.gameObject.activeSelf);
        Engine.Run(0.6f);
        Assert.True(Shows("A broken console"));
        Engine.Run(1.1f);
        Assert.False(Shows("A broken console"));
        Assert.False(timed.gameObject.activeSelf);
    }

    [Fact]
    public void HintShowsSpanishOnASpanishSystem()
    {
        // The language is set before the level is built.
        Application.systemLanguage = SystemLanguage.Spanish;
        Hero();
        Level.Hint(0.5f, 1);
        Engine.Run(0.5f);
        Assert.True(Shows("Recoge los tornillos"));
    }

    [Fact]
    public void BoltsWalkedThroughAreCountedAndFlyToARepairThatOpensTheDoor()
    {
        // infoNuts exists before the hero is built. It is switched off at the end, so ponInfoNuts
        // can be seen turning it back on.
        var info = new GameObject("infoNuts");
        var hero = Hero();
        GameObject[] bolts = { Level.Bolt(2, 0.5f), Level.Bolt(3, 0.5f) };
        var door = Level.Box("door", 10, 1.5f, 1, 3);
        door.AddComponent<TunelDeSalida>().puerta = door;
        lanzaInfo repair = Level.Hint(6, 0);
        // extraInfo is the number of bolts the repair needs, here both bolts placed at x 2 and 3.
        repair.extraInfo = "2";
        consoleRepair console = Level.Console(7, door);
        repair.toRepair = console.gameObject;
        Input.Press(KeyCode.RightArrow);
        Engine.Run(1);
        Assert.Equal(2, Cam.getNuts());
        Assert.True(Shows("Bolts: 2"));
        Assert.False(bolts[0].activeSelf || bolts[1].activeSelf);
        while (!hero.isFixing()) Engine.Step();
        Input.Release(KeyCode.RightArrow);
        Engine.Run(0.2f);
        Assert.False(hero.getControllable());
        // Once fixing starts, the bolts become active again and the count drops to 0.
        Assert.True(bolts[0].activeSelf && bolts[1].activeSelf);
        Assert.Equal(0, Cam.getNuts());
        Engine.Run(0.3f);
        Assert.True(GameObject.Find("consoleOK").renderer.enabled);
        Assert.False(console.gameObject.activeSelf);
        Assert.True(hero.getControllable());
        Engine.Run(2);
        // The door stays closed for two seconds after the repair. Its collider is off and it has
        // turned to about 273 degrees about y after 7.5 more seconds.
        Assert.False(bolts[0].activeSelf || bolts[1].activeSelf);
        Assert.True(door.collider.enabled);
        Engine.Run(7.5f);
        Assert.False(door.collider.enabled);
        Assert.InRange(door.transform.eulerAngles.y, 273, 274);
        Assert.Contains("Bolts collected: 2", Score());
        info.SetActive(false);
        hero.ponInfoNuts();
        Assert.True(info.activeSelf);
    }

    [Theory]
    [InlineData(typeof(Elevator))]
    [InlineData(typeof(Deslizador))]
    [InlineData(typeof(giraPlataforma))]
    [InlineData(typeof(apisona))]
    public void RepairActivatesItsTarget(System.Type kind)
    {
        Hero();
        Level.Bolt(1, 0.5f);
        var target = Level.Box("target", 20, 5, 1, 1, true);
        target.AddComponent<AudioSource>();
        target.AddComponent<RotaGear>();
        var script = (MonoBehaviour)target.AddComponent(kind);
        // apisona keeps its state in activado and the others in working. It is forced false so
        // that only the repair can turn it on.
        var working = kind.GetField(kind == typeof(apisona) ? "activado" : "working");
        working.SetValue(script, false);
        // The slider's gear is the target itself, which has a RotaGear.
        if (script is Deslizador slider) slider.gear = target;
        lanzaInfo repair = Level.Hint(3, 0);
        repair.extraInfo = "1";
        repair.toRepair = Level.Console(4, target).gameObject;
        // After one frame the target must still be off, so the later true can only come from the
        // repair.
        Engine.Step();
        Assert.False((bool)working.GetValue(script));
        Input.Press(KeyCode.RightArrow);
        Engine.Run(3);
        Assert.True((bool)working.GetValue(script));
    }

    [Fact]
    public void RepairWithTooFewBoltsOrWithoutTheToolSaysWhatIsNeeded()
    {
        var hero = Hero();
        Level.Bolt(1, 0.5f);
        lanzaInfo few = Level.Hint(3, 0);
        few.extraInfo = "2";
        few.toRepair = Level.Console(4, hero.gameObject).gameObject;
        // Tool slot 0 is on and slot 1 off, so the second console, which needs tool 1, must
        // refuse.
        Interfaz.toolsActivados = new[] { true, false };
        lanzaInfo tool = Level.Hint(7, 0);
        tool.extraInfo = "1";
        tool.needTool = 1;
        tool.toRepair = Level.Console(8, hero.gameObject).gameObject;
        Hold(KeyCode.RightArrow, 0.8f);
        Assert.True(Shows("Bolts needed: 2 (you have 1)"));
        Assert.False(hero.isFixing());
        Interfaz.reset();
        Hold(KeyCode.RightArrow, 1.2f);
        Assert.True(Shows("Tool needed: 1"));
        // Both requirements are reported: the missing tool, and the bolt count, even though it is
        // met.
        Assert.True(Shows("Bolts needed: 1 (you have 1)"));
        Assert.False(hero.isFixing());
    }

    [Theory]
    [InlineData("level2")]
    [InlineData("")]
    public void ExitFadesShowsTheScoreAndGoesOn(string nextLevel)
    {
        var loads = new List<string>();
        Application.levelRequested += loads.Add;
        Hero(0, nextLevel);
        // The exit trigger is at x 2, reached after a half-second walk from x 0.
        Level.Box("exit", 2, 1, 1, 2, true).AddComponent<ExitLevel>();
        Engine.Run(2);
        Hold(KeyCode.RightArrow, 0.5f);
        Engine.Run(2);
        Assert.Equal(1, FadeAmount());
        Assert.True(Shows("Time: 00:05"));
        Assert.True(Shows("Bolts collected: 0"));
        Assert.True(Shows("Deaths by falling: 0"));
        Assert.True(Shows("Deaths by enemies: 0"));
        Engine.Run(3);
        // The time still reads 00:05 three seconds later, so the clock is stopped on the score
        // screen.
        Assert.True(Shows("Time: 00:05"));
        GUI.Click("Continue");
        Engine.Step();
        // With no next level, Continue loads nothing and shows the credits.
        if (nextLevel == "")
        {
            Assert.Empty(loads);
            Assert.True(Shows("Credits"));
        }
        else Assert.Equal(new[] { "level2" }, loads);
    }

    [Fact]
    public void FadeOutWithNoNameReloadsTheCurrentLevel()
    {
        var loads = new List<string>();
        // Each requested load rebuilds the floor and hero, so the level has a camera whose fadeOut
        // can be called.
        Application.levelRequested += name =>
        {
            loads.Add(name);
            Hero();
        };
        Application.LoadLevel("level1");
        Engine.Run(0.5f);
        Cam.fadeOut("");
        Engine.Run(1.9f);
        // The reload of level1 must come between 1.9 and 2.1 seconds after fadeOut.
        Assert.Single(loads);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "level1", "level1" }, loads);
    }
}

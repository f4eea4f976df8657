/*
 * Checks scenery behaviours by building game objects with their components, stepping the engine
 * and asserting on the state that results. The first test covers a scrolling sky, a flickering
 * flare, a rotating arm, a running animation and an info panel that follows the hero. The second
 * counts storm bolt flashes and the sun's peak light. The third covers a beam that cycles on and
 * off and an object that switches itself off after a set time.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void SkyFlareArmRunnerAndInfoPanelFollowTheirRules()
    {
        var hero = Hero();
        var sky = new GameObject("sky");
        sky.AddComponent<Renderer>();
        sky.AddComponent<SkyScroll>();
        var flare = new GameObject("flare").AddComponent<Light>();
        flare.flare = new Flare();
        flare.gameObject.AddComponent<VibraFlare>();
        var arm = new GameObject("arm").AddComponent<RotaBrazoMadBot>();
        arm.rotSpeed = 0.1f;
        var runner = new GameObject("runner").AddComponent<Animation>();
        runner.gameObject.AddComponent<SoloRunning>();
        var panel = new GameObject("panel").AddComponent<followInfo>();
        panel.player = hero.transform;
        int shown = 0;
        // Over 300 steps the flare must be present in 170 to 250 of them, which is roughly 57% to
        // 83% of steps.
        for (int i = 0; i < 300; i++)
        {
            Engine.Step();
            if (flare.flare != null) shown++;
        }
        // The sky texture offset grows with time at 0.02 per second, so at a Time.time of 6 the
        // test expects 0.12, within three decimals.
        Assert.Equal(Time.time * 0.02f, sky.renderer.material.mainTextureOffset.x, 3);
        Assert.InRange(shown, 170, 250);
        // The arm angle may trail the 12.5 degrees-per-second line by 0.1 s or lead it by 0.02 s;
        // at a time of 6 that gives a range of 73.75 to 75.25.
        Assert.InRange(arm.transform.localEulerAngles.x, (Time.time - 0.1f) * 12.5f, (Time.time + 0.02f) * 12.5f);
        runner.SendMessage("Corre");
        Assert.True(runner.IsPlaying("run"));
        Assert.Equal(WrapMode.Loop, runner.wrapMode);
        panel.transform.position = new Vector3(0, 0, 5);
        Hold(KeyCode.RightArrow, 0.5f);
        Engine.Run(1);
        // After the hero moves, the panel sits at the hero's position plus (0.8, 1.7, 0). Its
        // starting z of 5 is not kept.
        Assert.Equal(At(hero) + new Vector3(0.8f, 1.7f, 0), At(panel));
    }

    [Fact]
    public void StormFlashesABoltFourToSixTimesAndLightsTheSceneOnlyWhenSeen()
    {
        // With the camera at z -10 the storm is in view. Later the camera moves to -50, and the
        // expected peak brightness drops from 10 to 1.
        new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var storm = new GameObject("storm");
        storm.AddComponent<AudioSource>();
        var rayos = storm.AddComponent<RayosTormenta>();
        rayos.rayos = new[] { Level.Prefab("bolt1"), Level.Prefab("bolt2") };
        rayos.nubesFront = Level.Prefab("clouds");
        rayos.mainLight = new GameObject("sun");
        Light sun = rayos.mainLight.AddComponent<Light>();
        for (int strike = 0; strike < 2; strike++)
        {
            while (!rayos.rayos[0].activeSelf && !rayos.rayos[1].activeSelf) Engine.Step();
            int flashes = 0;
            float brightest = 0;
            bool was = false;
            for (int i = 0; i < 100; i++)
            {
                bool on = rayos.rayos[0].activeSelf || rayos.rayos[1].activeSelf;
                // A flash is counted only when a bolt turns on after a step where neither bolt was
                // active.
                if (on && !was) flashes++;
                was = on;
                brightest = Mathf.Max(brightest, sun.intensity);
                Engine.Step();
            }
            Assert.InRange(flashes, 4, 6);
            Assert.Equal(strike == 0 ? 10 : 1, brightest);
            Assert.Equal(1, sun.intensity);
            Assert.True(storm.audio.isPlaying);
            Camera.main.transform.position = new Vector3(0, 0, -50);
        }
    }

    [Fact]
    public void BeamCyclesUntilStoppedAndDeadTimeTurnsItsObjectOff()
    {
        var borne = new GameObject("borne").AddComponent<BorneEnergia>();
        borne.rayoPrefab = Level.Prefab("beam");
        borne.rayoDuration = 0.5f;
        var timed = new GameObject("timed").AddComponent<DeadTime>();
        timed.deadTime = 1.5f;
        timed.gameObject.SetActive(false);
        // After 1.1 s a beam clone must exist as a child of the borne object. It must then be
        // inactive 0.5 s later, which matches rayoDuration.
        Engine.Run(1.1f);
        GameObject beam = GameObject.Find("beam(Clone)");
        Assert.Same(borne.transform, beam.transform.parent);
        Engine.Run(0.5f);
        Assert.False(beam.activeSelf);
        // After iniciar the object must still be active at 1 s and inactive by 1.6 s, which lies
        // past its deadTime of 1.5 s.
        timed.iniciar();
        Engine.Run(1);
        Assert.True(beam.activeSelf);
        Assert.True(timed.gameObject.activeSelf);
        // Clearing activo stops the cycle, so the beam stays off through the following 2 s.
        borne.activo = false;
        Engine.Run(0.6f);
        Assert.False(beam.activeSelf);
        Assert.False(timed.gameObject.activeSelf);
        Engine.Run(2);
        Assert.False(beam.activeSelf);
    }
}

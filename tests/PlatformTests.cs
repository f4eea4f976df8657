/*
 * Tests the platforms that carry the hero: the elevator, the slider and its gear, the rotating
 * gear, the conveyor belt, and the tilting platform. Each test builds the platform with Level.Box
 * and puts the hero on it. It then steps frames, tracking the extremes of position or angle, and
 * checks which transform the hero is parented to. Crate places a free-floating body inside a
 * platform's trigger and checks that it does not get the hero parented.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    /// <summary>A crate inside a platform's trigger at x while the hero is elsewhere: he stays unparented.</summary>
    static void Crate(float x)
    {
        var crate = Level.Box("crate", x, 0.5f, 1, 1);
        crate.AddComponent<Rigidbody>().useGravity = false;
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("player").transform.parent);
    }

    [Fact]
    public void ElevatorCarriesTheHeroUpAndDownItsRange()
    {
        var hero = Hero(-5);
        // The lift spans y 0 to 0.5. The trigger on top is its child, so it rides with it.
        var lift = Level.Box("lift", -5, 0.25f, 2, 0.5f);
        lift.AddComponent<Elevator>().range = 2;
        var top = Level.Box("liftTop", -5, 0.75f, 2, 0.5f, true);
        top.transform.parent = lift.transform;
        top.AddComponent<ElevatorColliding>();
        Engine.Step();
        hero.transform.position = new Vector3(-5, 1, 0);
        float high = 0, low = 9;
        for (int i = 0; i < 1000; i++)
        {
            Engine.Step();
            high = Mathf.Max(high, At(hero).y);
            // The lowest point is tracked only after he has been above 2.5. That way his starting
            // height does not count as the bottom of the range.
            if (high > 2.5f) low = Mathf.Min(low, At(hero).y);
        }
        Assert.Equal(top.transform, hero.transform.parent);
        // A range of 2 takes the hero from about 1 up to about 3.
        Assert.InRange(high, 3, 3.3f);
        Assert.InRange(low, 0.75f, 1.05f);
        // At the end he sits 0.75 above the lift's centre.
        Assert.Equal(At(lift).y + 0.75f, At(hero).y, 2);
    }

    [Fact]
    public void SliderGoesBetweenOriginAndRangeAndTurnsItsGear()
    {
        var hero = Hero(-5);
        var gear = new GameObject("gear").AddComponent<RotaGear>();
        var slider = Level.Box("slider", 3, -0.25f, 2, 0.5f);
        // A second, taller box collider serves as the trigger over the slider.
        var sensor = slider.AddComponent<BoxCollider>();
        sensor.size = new Vector3(2, 1.5f, 1);
        sensor.isTrigger = true;
        var move = slider.AddComponent<Deslizador>();
        move.gear = gear.gameObject;
        move.range = 2;
        move.fromLeft = true;
        move.fromDown = true;
        Engine.Step();
        hero.transform.position = new Vector3(3, 0.5f, 0);
        float left = 9, right = 0, spin = gear.rotSpeed;
        int turns = 0;
        for (int i = 0; i < 400; i++)
        {
            Engine.Step();
            left = Mathf.Min(left, At(slider).x);
            right = Mathf.Max(right, At(slider).x);
            // Counts each frame on which the gear's rotSpeed differs from the frame before. Over
            // 400 frames there must be four such changes.
            if (gear.rotSpeed != spin) turns++;
            spin = gear.rotSpeed;
        }
        // The slider moves between its origin at x 3 and x 5, which is origin plus range.
        Assert.InRange(left, 2.95f, 3);
        Assert.InRange(right, 5, 5.05f);
        Assert.Equal(4, turns);
        Assert.Equal(slider.transform, hero.transform.parent);
        Assert.Equal(At(slider).x, At(hero).x, 2);
        // With the hero moved away from the slider, a crate in its trigger must leave him
        // unparented.
        hero.transform.position = new Vector3(-5, 0.5f, 0);
        Crate(At(slider).x);
    }

    [Fact]
    public void GearAndBeltCarryTheHero()
    {
        var hero = Hero();
        // A gear far off at x 20, with a crate inside it, must not take the hero as its child.
        Level.Box("farGear", 20, 0.25f, 2, 0.5f, true).AddComponent<RotaGear>();
        Crate(20);
        var gear = Level.Box("gear", 0, 0.25f, 2, 0.5f, true).AddComponent<RotaGear>();
        Engine.Run(0.5f);
        Assert.Equal(gear.transform, hero.transform.parent);
        // The gear at x 0 parents the hero and carries him past x -0.05.
        Assert.True(At(hero).x < -0.05f);
        Hold(KeyCode.RightArrow, 0.5f);
        var belt = Level.Box("belt", 4, 0.25f, 4, 0.5f, true);
        belt.AddComponent<CintaCollider>();
        Engine.Run(0.5f);
        Assert.Equal(belt.transform, hero.transform.parent);
        float x = At(hero).x;
        // Moving the belt one unit moves the hero by the same amount at once, because he is its
        // child.
        belt.transform.position += new Vector3(1, 0, 0);
        Assert.Equal(x + 1, At(hero).x, 3);
    }

    [Fact]
    public void TiltingPlatformShakesTiltsTo270AndComesBack()
    {
        Hero(-5);
        // The platform starts at x 3 with a changeDelay of 1.
        var platform = Level.Box("tilt", 3, -0.25f, 2, 0.5f).AddComponent<giraPlataforma>();
        platform.changeDelay = 1;
        float shake = 0, tilted = 0;
        for (int i = 0; i < 100; i++)
        {
            Engine.Step();
            shake = Mathf.Max(shake, At(platform).x - 3);
            if (platform.transform.eulerAngles.x == 270 && tilted == 0) tilted = Time.time;
        }
        // The shake moves it at most 0.05 along x.
        Assert.Equal(0.05f, shake, 3);
        // It reaches 270 degrees about x between 1.45 and 1.6 seconds. It is back at 0 after 1.4
        // seconds more.
        Assert.InRange(tilted, 1.45f, 1.6f);
        Assert.Equal(270, platform.transform.eulerAngles.x);
        Engine.Run(1.4f);
        Assert.Equal(0, platform.transform.eulerAngles.x);
    }
}

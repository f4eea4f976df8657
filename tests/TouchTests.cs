/*
 * Checks touch controls with the platform set to Android. A left-side touch pad walks the hero and
 * stops when released, and a tap on the right jumps in each control mode, including when no
 * GameIntro exists.
 */
using UnityEngine;
using Xunit;

public class TouchTests : GameTest
{
    /// <summary>
    /// A negative controlMode skips creating GameIntro. The half second of running lets the scene
    /// settle before any touches arrive.
    /// </summary>
    static ThirdPersonController Phone(int controlMode)
    {
        Application.platform = RuntimePlatform.Android;
        if (controlMode >= 0) new GameObject("GameIntro").AddComponent<GameIntro>().controlMode = controlMode;
        var hero = Hero();
        Engine.Run(0.5f);
        return hero;
    }

    /// <summary>
    /// Replaces all current touches with a single touch at height 100, so x alone picks the left or
    /// right side.
    /// </summary>
    static void Touch(float x, TouchPhase phase) { Input.SetTouches(new Touch { position = new Vector2(x, 100), phase = phase }); }

    [Fact]
    public void LeftPadShowsOnTheInterfaceAndWalksTheHero()
    {
        var hero = Phone(1);
        Touch(100, TouchPhase.Began);
        Engine.Step();
        Assert.True(Shows("Pad"));
        Touch(200, TouchPhase.Moved);
        Engine.Run(1);
        Assert.True(At(hero).x > 2);
        Assert.True(Shows("Knob"));
        // An empty touch list releases the pad. The hero's x must then hold steady to two
        // decimals.
        Input.SetTouches();
        Engine.Run(0.5f);
        Assert.False(Shows("Pad"));
        float x = At(hero).x;
        Engine.Run(0.5f);
        Assert.Equal(x, At(hero).x, 2);
    }

    [Theory]
    [InlineData(-1)]
    [InlineData(0)]
    [InlineData(1)]
    public void TapOnTheRightJumps(int controlMode)
    {
        var hero = Phone(controlMode);
        Touch(600, TouchPhase.Began);
        Engine.Step();
        Touch(600, TouchPhase.Ended);
        Engine.Step();
        Input.SetTouches();
        // The jump must lift the hero above 1.3.
        float top = Peak(hero, 30);
        Assert.True(top > 1.3f);
    }
}

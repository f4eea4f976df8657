/*
 * Tests the hero's own movement on the floor built by GameTest.Hero: walking speed, the idle
 * boredom animation, jump height, the leap made by holding and releasing A, jumps into a wall, and
 * falling off a ledge. Keys are driven through Input and time through Engine. Results are read
 * from positions, animation names and the score screen.
 */
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
    [Fact]
    public void WalksAndRunsRightThenStopsAndGetsBored()
    {
        var hero = Hero();
        Interfaz.toolsActivados[0] = true;
        Input.Press(KeyCode.RightArrow);
        Engine.Run(1);
        float x = At(hero).x;
        Engine.Run(0.5f);
        // Speed is measured over the half second after the first second, once he is up to speed.
        // It must be about 4 units a second.
        float speed = (At(hero).x - x) / 0.5f;
        Assert.InRange(speed, 3.9f, 4.01f);
        Assert.True(hero.animation.IsPlaying("run"));
        Input.Release(KeyCode.RightArrow);
        Engine.Run(0.5f);
        x = At(hero).x;
        // From half a second after release he must not move at all for one second. The boredom
        // animation is absent at that point but playing 3.5 seconds later.
        Engine.Run(1);
        Assert.Equal(x, At(hero).x, 3);
        Assert.False(hero.animation.IsPlaying("aburrido"));
        Engine.Run(3.5f);
        Assert.True(hero.animation.IsPlaying("aburrido"));
        // A height of 0.5 means he is standing on the floor, whose top is at y 0.
        Assert.Equal(0.5f, At(hero).y, 3);
    }

    [Fact]
    public void JumpsAboutJumpHeightAndLands()
    {
        var hero = Hero();
        Engine.Run(0.2f);
        Hold(KeyCode.Space, 0.02f);
        float top = Peak(hero, 40);
        // The peak above standing height must be within 10 percent of jumpHeight.
        Assert.InRange(top - 0.5f, 0.9f * hero.jumpHeight, 1.1f * hero.jumpHeight);
        Assert.Equal(0.5f, At(hero).y, 3);
        Assert.True(hero.animation.IsPlaying("jumpland"));
        Assert.False(hero.IsJumping());
    }

    [Fact]
    public void HoldingAndReleasingAWhileStillLeapsForward()
    {
        var hero = Hero();
        // A short tap of the right arrow turns him right. The following second lets him come to a
        // stop before the leap.
        Hold(KeyCode.RightArrow, 0.1f);
        Engine.Run(1);
        float x = At(hero).x;
        Hold(KeyCode.A, 0.3f);
        Assert.True(hero.animation.IsPlaying("jumpIni"));
        float top = Peak(hero, 20);
        Assert.True(top > 1.2f);
        // The leap must carry him more than one unit forward.
        Assert.True(At(hero).x - x > 1);
    }

    [Theory]
    [InlineData(false, 1.4f, 1.6f)]
    [InlineData(true, 1.8f, 2)]
    public void LeapIntoAWallJumpsAgainOffItWhenWallJumpsAreOn(bool canWallJump, float lowest, float highest)
    {
        var hero = Hero();
        hero.canWallJump = canWallJump;
        // The wall's near face is at x 0.8. The leap peaks at 1.4 to 1.6 without wall jumps, and
        // at 1.8 to 2 with them.
        Level.Box("wall", 1.3f, 2, 1, 4);
        Hold(KeyCode.RightArrow, 0.1f);
        Engine.Run(1);
        Hold(KeyCode.A, 0.3f);
        float top = Peak(hero, 40);
        Assert.InRange(top, lowest, highest);
    }

    [Fact]
    public void FallingOffTheEdgeRespawnsAtTheSpawnPointAndCountsOneFall()
    {
        // This ledge spans x -2 to 2, the only ground in this scene.
        Level.Box("ledge", 0, -0.5f, 4, 1);
        var hero = Level.Hero(new Vector3(0, 0.5f, 0)).GetComponent<ThirdPersonController>();
        Input.Press(KeyCode.RightArrow);
        float airborne = -1, camX = 0;
        for (int i = 0; i < 100 && !hero.isMatado(); i++)
        {
            Engine.Step();
            // Records the first frame he drops below standing height as the moment he leaves the
            // ledge.
            if (airborne < 0 && At(hero).y < 0.499f) airborne = Time.time;
            camX = At(Cam).x;
        }
        Input.Release(KeyCode.RightArrow);
        // He must be counted dead 0.66 to 0.76 seconds after leaving the ledge.
        Assert.InRange(Time.time - airborne, 0.66f, 0.76f);
        Engine.Run(0.5f);
        // During the death, the camera stays at the x it had when he died.
        Assert.Equal(camX, At(Cam).x, 3);
        Assert.False(hero.getControllable());
        Engine.Run(0.9f);
        Assert.True(Vector3.Distance(new Vector3(0, 0.5f, 0), At(hero)) < 0.1f);
        Assert.True(hero.getControllable());
        // Walking left past x -0.5 proves control is back after the respawn.
        Hold(KeyCode.LeftArrow, 0.3f);
        Assert.True(At(hero).x < -0.5f);
        Assert.Contains("Deaths by falling: 1", Score());
    }
}

/*
 * Checks the demo ending: its run of messages, the camera fade, and the reload of the first level.
 * Every level request is recorded through Application.levelRequested. Message reads the second
 * shown GUI line, where these tests look for the demo text. The first test logs each new message
 * frame by frame. The second moves a box through two info triggers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DemoTests : GameTest
{
    readonly List<string> loads = new List<string>();

    public DemoTests() { Application.levelRequested += loads.Add; }

    /// <summary>
    /// Returns null while fewer than two lines are shown.
    /// </summary>
    static string Message() { return GUI.Shown.Count > 1 ? GUI.Shown[1] : null; }

    [Fact]
    public void MessagesGoOnOneByOneThenTheCameraFadesAndTheFirstLevelReloads()
    {
        var demo = new GameObject("demo").AddComponent<DemoFin>();
        demo.tiempoPausa = 2;
        var seen = new List<string>();
        bool faded = false;
        // The loop stops at the first level load, or after 1400 frames.
        for (int i = 0; i < 1400 && loads.Count == 0; i++)
        {
            Engine.Step();
            // A message is logged only when it differs from the last one logged, so a message held
            // over many frames counts once.
            if (Message() != null && (seen.Count == 0 || seen[seen.Count - 1] != Message())) seen.Add(Message());
            faded |= GameObject.Find("iTween Camera Fade") != null;
            // No fade object may exist before 21 seconds.
            if (Time.time < 21) Assert.False(faded);
        }
        Assert.Equal(new[] { "Thanks for playing this demo!", "You repaired every machine on the way.", "The full game has many more levels." }, seen.GetRange(0, 3));
        Assert.Equal(13, seen.Count);
        Assert.Equal("Back to the first level.", seen[12]);
        Assert.True(faded);
        Assert.Equal(new[] { "level1" }, loads);
        Assert.InRange(Time.time, 26, 26.1f);
    }

    [Fact]
    public void InfoTriggersChangeTheMessageFadeAndReload()
    {
        var demo = new GameObject("demo").AddComponent<DemoFin>();
        var mover = Level.Box("mover", 0, 0, 1, 1);
        mover.AddComponent<Rigidbody>().useGravity = false;
        var first = Level.Box("info1", 3, 0, 1, 1, true).AddComponent<UpateInfoDemo>();
        first.target = demo.gameObject;
        first.fade = true;
        var last = Level.Box("info2", 6, 0, 1, 1, true).AddComponent<UpateInfoDemo>();
        last.target = demo.gameObject;
        last.fin = true;
        // At 2 units a second, the box's right edge (starting at x 0.5) meets info1's left edge at
        // 2.5 after about one second. It meets info2's left edge at 5.5 after about 2.5 seconds.
        mover.rigidbody.velocity = new Vector3(2, 0, 0);
        Engine.Run(1);
        Assert.Equal("Thanks for playing this demo!", Message());
        Engine.Run(1.5f);
        Assert.Equal("You repaired every machine on the way.", Message());
        Assert.NotNull(GameObject.Find("iTween Camera Fade"));
        Assert.Empty(loads);
        // The level load comes within one second after the fade appears.
        Engine.Run(1);
        Assert.Equal(new[] { "level1" }, loads);
    }
}

/*
 * Checks the utility and sandbox scripts in scene 3, and object rotation in scene 0. Each test
 * drives time, mouse and clicks through Play, then reads transforms, active states and captured
 * output.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;
using static Play;

public class SandboxTests
{
    /// <summary>
    /// Time scale goes back to 1 because the menu tests leave it at 0.04, and the mouse is placed
    /// before scene 3 loads.
    /// </summary>
    static void Sandbox()
    {
        Time.timeScale = 1;
        Do("mouse 400 300", "load 3");
    }

    [Theory]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)]
    [InlineData(false, false, true)]
    public void ObjectRotationTurnsOnEachAxis(bool x, bool y, bool z)
    {
        Time.timeScale = 1;
        Do("load 0");
        var turning = Find<ObjectRotation>();
        (turning.x, turning.y, turning.z, turning.speed) = (x, y, z, 90);
        Do("wait 0.5");
        // At 90 degrees per second, 0.5 seconds turns the chosen axis 45 degrees, with 1 degree of
        // tolerance.
        Near(new Vector3(x ? 45 : 0, y ? 45 : 0, z ? 45 : 0), turning.transform.eulerAngles, 1);
    }

    [Fact]
    public void ClickerFollowsTheMouseAfterThreeSecondsAndButtonsGrowThenDouble()
    {
        Sandbox();
        var clicker = GameObject.Find("Clicker").transform;
        // The mouse moves left at once, but the clicker must stay at x 0 until about three
        // seconds. By 4.4 seconds it has followed past x -4 and printed ended.
        string log = Output("mouse -200 300", "wait 2.9");
        Assert.Equal(0, clicker.position.x);
        Assert.True(GameObject.Find("NearButton").transform.localScale.x > 1.5f);
        Assert.Equal(1, GameObject.Find("FarButton").transform.localScale.x);
        Assert.DoesNotContain("ended", log);
        Assert.Contains("ended", Output("wait 1.5"));
        Assert.True(clicker.position.x < -4);
        Assert.InRange(GameObject.Find("FarButton").transform.localScale.x, 3, 6);
    }

    [Fact]
    public void SmoothFollowKeepsBehindAndAboveItsTarget()
    {
        Sandbox();
        // The target sits at (2, 1, 0), so the camera is expected 5 above and 10 behind it. It
        // looks along (0, -5, 10) toward the target.
        Do("move Clicker 2 1 0", "wait 2");
        var camera = GameObject.Find("Follow Camera").transform;
        Near(new Vector3(2, 6, -10), camera.position, 0.1f);
        Near(new Vector3(0, -5, 10).normalized, camera.forward, 0.01f);
    }

    [Fact]
    public void ActivatorMenuWrapsRoundWithOneObjectActive()
    {
        Sandbox();
        var menu = Find<SimpleActivatorMenu>();
        Assert.Equal("Follow Camera", menu.camSwitchButton.text);
        // With two objects, two clicks wrap back to the first, and only the current one stays
        // active.
        Do("click SimpleActivatorMenu NextCamera");
        Assert.Equal(("Top Camera", false, true), (menu.camSwitchButton.text, menu.objects[0].activeSelf, menu.objects[1].activeSelf));
        Do("click SimpleActivatorMenu NextCamera");
        Assert.Equal(("Follow Camera", true, false), (menu.camSwitchButton.text, menu.objects[0].activeSelf, menu.objects[1].activeSelf));
    }

    [Fact]
    public void TimedActivatorAndDestructorActAtTheirDelays()
    {
        Sandbox();
        // Debris is gone between 0.95 and 1.05 seconds, and Banner appears between 1.95 and 2.05.
        Do("wait 0.95");
        Assert.NotNull(GameObject.Find("Debris"));
        Do("wait 0.1");
        Assert.Null(GameObject.Find("Debris"));
        Do("wait 0.9");
        Assert.Null(GameObject.Find("Banner"));
        Do("wait 0.1");
        Assert.NotNull(GameObject.Find("Banner"));
    }

    [Fact]
    public void BobRisesToItsAmountAndEndsAtZero()
    {
        Sandbox();
        // The bob runs as a coroutine on the Clicker component. Halfway through its 0.5 seconds
        // the offset is near half of 2, at the end near 2, and back at 0 by 1.1 seconds.
        var bob = new LerpControlledBob { BobDuration = 0.5f, BobAmount = 2 };
        Find<Clicker>().StartCoroutine(bob.DoBobCycle());
        Do("wait 0.25");
        Assert.InRange(bob.Offset(), 0.8f, 1.2f);
        Do("wait 0.25");
        Assert.InRange(bob.Offset(), 1.8f, 2);
        Do("wait 0.6");
        Assert.Equal(0, bob.Offset());
    }

    [Fact]
    public void CommandThatCannotBeDoneSaysWhyAndTheHostGoesOn()
    {
        Sandbox();
        // Each refused command prints a can't line, and the host stays usable for the next
        // command.
        Assert.Contains("can't: no active GameManger", Output("click GameManger Pause"));
        Assert.Contains("can't: unknown command jump", Output("jump"));
    }
}

/*
 * Drives the whole game through the example Player and checks its Status lines, the camera aspect
 * and what the stubs print. xUnit makes a new instance per test, so each starts from a freshly
 * loaded scene with its own captured output.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Example;
using Particles;
using UnityEngine;
using Xunit;

// the scripts keep static state: one class, so the tests run one after another
public class GameTests
{
    /// <summary>
    /// Set as the console before LoadScene, so it also holds the ad calls printed during the first
    /// frame.
    /// </summary>
    private readonly StringWriter Output = new StringWriter();
    private readonly Player Player = new Player();

    public GameTests()
    {
        Console.SetOut(Output);
        Player.LoadScene();
    }

    /// <summary>
    /// Returns only the last command's Status, or an empty string for no commands.
    /// </summary>
    private string Play(params string[] Lines)
    {
        string Status = "";
        foreach (string Line in Lines)
        {
            Status = Player.Command(Line);
        }
        return Status;
    }

    [Fact]
    public void StartShowsLevelOneWithTheAdsAndTheAspect()
    {
        // (-999, -999) and (-9999, 0) are the values these tests read as no current dot and a
        // hidden cursor.
        Assert.Equal("LEVEL 1 | IQ: 65 | dots 5 | lines 5 | filled 0 | current (-999, -999) | cursor (-9999, 0) 0x0 0", Player.Status());
        Assert.Equal(0.625f, GameObject.Find("Main Camera").GetComponent<Camera>().aspect);
        // Dropping \r lets the check pass where lines end in \r\n.
        Assert.Equal("admob initAdmob(placeholder-banner-id, placeholder-interstitial-id)\nadmob loadInterstitial()\n"
            + "admob showBannerRelative(SmartBanner, BOTTOM_CENTER, 0, defaultBanner)\n", Output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void StrokeDrawsALineAndPlaysTheBurstAtTheNewDot()
    {
        // Pixels (150, 790) and (650, 790) are scene points (-250, 150) and (250, 150); the filled
        // line sits at the first with x scale 5 and angle 0, and the second becomes current.
        Assert.Contains("filled 1, newest (-250, 150) x5 0 | current (250, 150)", Play("press 150 790", "press 650 790"));
        Assert.DoesNotContain("ParticleNew", Output.ToString());
        // The burst at the new dot only shows after a further frame.
        Play("press 650 790");
        Assert.Contains("ParticleNew plays at (250, 150)", Output.ToString());
        Assert.Equal(new Vector3(250, 150, 0), GameObject.Find("ParticleCurrent").transform.localPosition);
    }

    [Fact]
    public void HarmlessMistakesChangeNothing()
    {
        Assert.Contains("filled 0 | current (-999, -999)", Play("press 400 640"));
        string Drawn = Play("press 150 790", "press 650 790");
        // A press at point (200, -250) and one back on the first dot must leave everything before
        // the cursor as it was.
        Assert.StartsWith(Drawn.Split(" | cursor")[0], Play("press 600 390", "press 150 790"));
    }

    [Fact]
    public void PairIsFoundInEitherOrder()
    {
        Assert.Contains("filled 1, newest (250, 150) x5 180 | current (-250, 150)", Play("press 650 790", "press 150 790"));
    }

    [Fact]
    public void PointerIsScaledFromTheDeviceScreen()
    {
        // 1.5 times 800 x 1280, so 225, 1185 and 975 are the earlier 150, 790 and 650.
        Screen.width = 1200;
        Screen.height = 1920;
        Assert.Contains("filled 1, newest (-250, 150) x5 0 | current (250, 150)", Play("press 225 1185", "press 975 1185"));
        // 1769 / 1.5 = 1179.33, scene point (0, 539.33): from (250, 150) that is 462.69 long at
        // 122.71 degrees; 1770 maps to row 1180, where the cursor hides.
        Assert.Contains("cursor (250, 150) 462.69x20 122.71", Play("press 600 1769"));
        Assert.Contains("cursor (-9999, 0)", Play("press 600 1770"));
    }

    [Fact]
    public void CursorStretchesFromTheCurrentDotToThePointer()
    {
        // From (-250, 150) to (0, 0): sqrt(250² + 150²) = 291.55, angle -atan(150 / 250) = -30.96.
        Assert.Contains("cursor (-250, 150) 291.55x20 -30.96", Play("press 150 790", "press 400 640"));
        Assert.Contains("cursor (-9999, 0)", Play("release"));
    }

    [Fact]
    public void CursorHidesAboveRow1180()
    {
        Assert.Contains("cursor (-250, 150) 389x20 90", Play("press 150 790", "press 150 1179"));
        Assert.Contains("cursor (-9999, 0)", Play("press 150 1180"));
    }

    [Fact]
    public void AngleIsNegativeTowardsALowerTarget()
    {
        Assert.Equal(90f, Global.GetAngleFromPositionAndTarget(new Vector2(0, 0), new Vector2(0, 10)), 3);
        Assert.Equal(-90f, Global.GetAngleFromPositionAndTarget(new Vector2(0, 0), new Vector2(0, -10)), 3);
    }

    [Fact]
    public void FinishedLevelBuildsTheNextOne()
    {
        Assert.Contains("filled 5", Play("press 150 790", "press 650 790", "press 200 390", "press 400 990", "press 600 390", "press 150 790"));
        Assert.StartsWith("LEVEL 2 | IQ: 70 | dots 4 | lines 5 | filled 0 | current (-999, -999)", Play("release"));
    }

    [Fact]
    public void LastLevelIsBuiltAgainWhenFinished()
    {
        Global.Level = 11;
        Play("restart", "press 700 540", "press 700 240", "press 100 240", "press 100 540", "press 100 790", "press 400 1040",
            "press 700 790", "press 700 540", "press 100 540", "press 700 790", "press 100 790");
        Assert.StartsWith("LEVEL 11 | IQ: 115 | dots 7 | lines 10 | filled 0 | current (-999, -999)", Play("release", "release"));
    }

    [Fact]
    public void RestartClearsTheStrokeAndBuildsTheLevelAgain()
    {
        Play("press 150 790", "press 650 790");
        Assert.StartsWith("LEVEL 1 | IQ: 65 | dots 5 | lines 5 | filled 0 | current (-999, -999)", Play("restart"));
    }

    [Fact]
    public void InterstitialShowsAfter20SecondsThenEvery60()
    {
        // Waits add up to 19, 21, 80 and 82 seconds, plus the one frame LoadScene ran.
        Play("wait 19");
        Assert.DoesNotContain("showInterstitial", Output.ToString());
        Play("wait 2");
        Assert.Single(Regex.Matches(Output.ToString(), "showInterstitial"));
        Play("wait 59");
        Assert.Single(Regex.Matches(Output.ToString(), "showInterstitial"));
        Play("wait 2");
        Assert.Equal(2, Regex.Matches(Output.ToString(), "showInterstitial").Count);
    }
}

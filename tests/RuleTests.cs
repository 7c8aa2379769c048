/*
 * Checks the branches the jobs rest on, with the same fresh-scene harness: switching modes, timer
 * modes, alarm thresholds, dropdown maps and tutorial page bounds. Many steps run as tables
 * applied in order, so each expected value depends on the steps before it as well as on its own
 * input.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, through the example's scene and typed commands.
/// </summary>
public class RuleTests : SceneTests
{
    [Fact]
    public void Ssc1TwoPointWindowAndDisabledModes()
    {
        // 61,2 has no dropdown map, so options 3, 2 and 0 are stored as typed and select the modes
        // this test walks through.
        scene.Run("set 61 2 3");
        scene.Run("speed");
        Assert.False(scene.Signals.SSC1);
        scene.Run("set 60 2 1");
        Assert.True(scene.Signals.SSC1);
        scene.Run("set 60 2 0");
        Assert.True(scene.Signals.SSC1);

        scene.Run("set 61 2 2");
        Assert.True(scene.Signals.SSC1);
        scene.Run("set 60 2 1");
        Assert.False(scene.Signals.SSC1);
        scene.Run("set 60 2 0");
        Assert.True(scene.Signals.SSC1);

        scene.Run("set 61 2 0");
        Assert.False(scene.Signals.SSC1);
    }

    [Fact]
    public void Ssc2WindowTwoPointAndDisabledModes()
    {
        scene.Run("set 60 1 0");
        scene.Run("set 63 2 2");
        // The sequence carries state: 95 is expected on after 70 but off after 101, and 60 turns
        // SSC2 back on after 45.
        foreach (var (frequency, on) in new[] { (70, true), (95, true), (101, false), (95, false), (45, false), (60, true), (39, false) })
        {
            scene.Run("low " + frequency);
            Assert.Equal(on, scene.Signals.SSC2);
        }

        scene.Run("set 63 2 3");
        foreach (var (frequency, on) in new[] { (101, true), (60, true), (49, false), (60, false) })
        {
            scene.Run("low " + frequency);
            Assert.Equal(on, scene.Signals.SSC2);
        }

        scene.Run("set 63 2 0");
        scene.Run("low 101");
        Assert.False(scene.Signals.SSC2);
    }

    [Fact]
    public void TimerModesAndScale()
    {
        scene.Run("set 64 2 2");
        // 64,3 has no dropdown map, so options 2 to 5 are stored as typed.
        scene.Run("set 64 3 2");
        scene.Run("temperature 0.9");
        Assert.True(scene.Signals.SO1);
        scene.Run("temperature 0.5");
        Assert.True(scene.Signals.SO1);
        // wait 0.12 runs several frames plus Run's own, long enough for the timer the test expects
        // to run out.
        scene.Run("wait 0.12");
        Assert.False(scene.Signals.SO1);

        scene.Run("set 64 3 3");
        scene.Run("temperature 0.9");
        Assert.False(scene.Signals.SO1);
        scene.Run("wait 0.12");
        Assert.True(scene.Signals.SO1);
        scene.Run("temperature 0.5");
        Assert.True(scene.Signals.SO1);
        scene.Run("wait 0.12");
        Assert.False(scene.Signals.SO1);

        scene.Run("set 64 3 4");
        scene.Run("temperature 0.9");
        Assert.True(scene.Signals.SO1);
        scene.Run("wait 0.12");
        Assert.False(scene.Signals.SO1);
        scene.Run("temperature 0.5");

        scene.Run("set 64 3 5");
        Assert.True(scene.Signals.SO1);
        scene.Run("wait 0.12");
        Assert.False(scene.Signals.SO1);
        scene.Run("temperature 0.9");
        scene.Run("temperature 0.5");
        Assert.True(scene.Signals.SO1);
        scene.Run("wait 0.12");
        Assert.False(scene.Signals.SO1);

        scene.Run("set 64 3 1");
        scene.Run("set 64 4 1");
        // 64,5 is an InputField, so 1 is stored as typed. SO1 is expected off about 0.5 s after
        // the rise and on by about 1.1 s.
        scene.Run("set 64 5 1");
        scene.Run("temperature 0.9");
        scene.Run("wait 0.5");
        Assert.False(scene.Signals.SO1);
        scene.Run("wait 0.6");
        Assert.True(scene.Signals.SO1);
    }

    [Fact]
    public void TemperatureAlarmOnlyStrictlyOutsideThresholds()
    {
        // Scrollbar values are passed as text. 0.75 and 0.1 are expected not to raise the alarm,
        // while 0.095 and 0.755, just past them, do.
        foreach (var (scrollbar, alarm) in new[] { ("0.75", false), ("0.755", true), ("0.1", false), ("0.095", true) })
        {
            scene.Run("temperature " + scrollbar);
            Assert.Equal(alarm, scene.Signals.TA);
        }
        // 72,2 is an InputField, and int.Parse accepts the minus sign. With -40, the last
        // scrollbar value of 0.095 is expected to clear TA.
        scene.Run("set 72 2 -40");
        Assert.False(scene.Signals.TA);
    }

    [Fact]
    public void YellowLedFlashesOnTemperatureAlarmOnlyWhenEnabled()
    {
        scene.Run("temperature 0.9");
        scene.Run("wait 1");
        Assert.False(scene.Signals.YellowLED);

        scene.Run("set 70 8 1");
        // Index 0 records a sample with the LED off and index 1 one with it on; flashing needs
        // both within the sixty samples.
        var seen = new bool[2];
        for (int frame = 0; frame < 60; frame++)
        {
            scene.Run("wait 0.02");
            seen[scene.Signals.YellowLED ? 1 : 0] = true;
        }
        Assert.True(seen[0] && seen[1]);
    }

    [Fact]
    public void DropdownOptionsMapBackToValues()
    {
        scene.Run("set 60 1 2");
        scene.Run("set 61 3 1");
        scene.Run("set 64 2 2");
        scene.Run("set 63 2 3");
        Assert.Equal(new object[] { 3250, 20, 5, 3 }, new[] { Parameter(60, 1), Parameter(61, 3), Parameter(64, 2), Parameter(63, 2) });

        // Writing the Dropdown directly skips ChangeParameter, so the stored 20 is untouched and
        // panel 0 shows it again as option 1.
        scene.Objects["Field 61,3"].GetComponent<Dropdown>().value = 0;
        scene.Run("panel 0");
        Assert.Equal(1, scene.Objects["Field 61,3"].GetComponent<Dropdown>().value);
        Assert.Equal(2, scene.Objects["Field 60,1"].GetComponent<Dropdown>().value);
    }

    [Fact]
    public void TutorialSpecialPanelsAndBounds()
    {
        Assert.DoesNotContain("on:", scene.Run("prev"));
        var shownOn = new[]
        {
            (7, "ProcessDataExplanation"), (13, "ModeSingle"), (14, "ModeTwo"), (15, "ModeWindowed"),
            (24, "TOn"), (25, "TOff"), (26, "TOnAndTOff"), (27, "LeadingEdge"), (28, "TrailingEdge"),
        };
        // After each next, the loop variable is one less than the 1-based page number, so page 7
        // here is the eighth page, and MainScript's counter reads page + 1.
        for (int page = 1; page < 30; page++)
        {
            scene.Run("next");
            Assert.Equal(page == 7, Shown("ProcessDataExplanation"));
            Assert.Equal(page >= 13 && page <= 15, Shown("SwitchingModePanel"));
            Assert.Equal(page >= 24 && page <= 28, Shown("TimerModesPanel"));
            foreach (var (shownPage, name) in shownOn)
            {
                Assert.True(page != shownPage || Shown(name), name + " on page index " + page);
            }
        }

        // On the last page, next changes no object and no label, and the counter stays at 30.
        var printed = scene.Run("next");
        Assert.DoesNotContain("on:", printed);
        Assert.DoesNotContain("PageOfPage", printed);
        Assert.Equal(30, scene.Main.TutorialTextActualPage);
        // prev returns to index 28, the last page with TimerModesPanel and TrailingEdge shown.
        scene.Run("prev");
        Assert.True(Shown("TimerModesPanel") && Shown("TrailingEdge"));
    }
}

/*
 * Checks the trainer's jobs end to end. Each test gets a fresh Scene through the SceneTests field
 * initializer, drives it with the text commands Program reads, and asserts on SensorMainScript's
 * fields, on objects' activeSelf and on the lines Run returns. Parallel runs are switched off
 * because Engine's component list and Time.time are static. Each Scene constructor resets them,
 * which would wipe a scene another test is still running.
 */
using UnityEngine;
using Xunit;

// The stand-in's Time.time is static: the scenes of two tests must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new scene for each test, as the example builds it.
/// </summary>
public abstract class SceneTests
{
    /// <summary>
    /// xUnit creates a new test-class instance per test, so this initializer builds and resets a
    /// separate scene for every test.
    /// </summary>
    protected readonly Scene scene = new Scene();

    protected bool Shown(string name) => scene.Objects[name].activeSelf;

    /// <summary>
    /// Reads the stored value straight from SensorParameterList, after any mapping
    /// GuiParameterChange applied to a dropdown option.
    /// </summary>
    protected object Parameter(int index, int subIndex) => scene.SensorHolder.GetComponent<SensorParameterList>().Parameters[index, subIndex];
}

/// <summary>
/// One test a job of shared/jobs.md, through the example's scene and typed commands.
/// </summary>
public class JobTests : SceneTests
{
    [Fact]
    public void FrequencyInputAndSpeedSwitch()
    {
        // Before 60,1 is set, FRQ is expected to stay 0. Option 0 of 60,1 stores 7000, after which
        // the same slider value of 150 gives FRQ 150.
        scene.Run("low 150");
        Assert.Equal(0, scene.Signals.FRQ);
        scene.Run("set 60 1 0");
        Assert.Equal(150, scene.Signals.FRQ);
        Assert.Equal(0, scene.Signals.ANALOG_VALUE);

        // The label change arrives through Run's shown-value diff as a "ButtonText: ..." line.
        Assert.Contains("ButtonText: GO TO LOWSPEED", scene.Run("speed"));
        Assert.True(Shown("CogWheelHighspeed") && Shown("SliderHighSpeed"));
        Assert.False(Shown("CogWheelLowspeed") || Shown("SliderLowSpeed"));
        scene.Run("high 300");
        Assert.Equal(300, scene.Signals.FRQ);
        Assert.Equal(8000, scene.Signals.ANALOG_VALUE);
        // Option 3 of 60,1 stores 1000.
        scene.Run("set 60 1 3");
        Assert.Equal(0, scene.Signals.FRQ);
        Assert.Equal(5505, scene.Signals.ANALOG_VALUE);

        scene.Run("set 60 1 0");
        Assert.Contains("ButtonText: GO TO HIGHSPEED", scene.Run("speed"));
        Assert.True(Shown("CogWheelLowspeed") && !Shown("SliderHighSpeed"));
        Assert.Equal(150, scene.Signals.FRQ);
    }

    [Fact]
    public void Ssc1SwitchesOnAnalogValueAboveSetPoint1()
    {
        Assert.False(scene.Signals.SSC1);
        scene.Run("speed");
        Assert.True(scene.Signals.SSC1);
        // 61,1 has no dropdown map, so option 1 is stored as 1.
        scene.Run("set 61 1 1");
        Assert.False(scene.Signals.SSC1);
    }

    [Fact]
    public void Ssc2SwitchesOnFrequencyWithHysteresisInHertz()
    {
        scene.Run("set 60 1 0");
        scene.Run("low 101");
        Assert.True(scene.Signals.SSC2);
        // 90 keeps SSC2 on after 101, but 89 turns it off, so switching on and switching off
        // happen at different frequencies.
        scene.Run("low 90");
        Assert.True(scene.Signals.SSC2);
        scene.Run("low 89");
        Assert.False(scene.Signals.SSC2);
        scene.Run("set 63 1 1");
        Assert.True(scene.Signals.SSC2);
    }

    [Fact]
    public void ThermometerAndTemperatureAlarm()
    {
        Assert.Equal(25, scene.Signals.TEMPERATURE_MEASURE);
        // The argument reaches UpdateThermometer as a float; 0.9 is expected to read 130 and raise
        // TA, and 0.5 to clear it.
        scene.Run("temperature 0.9");
        Assert.Equal(130, scene.Signals.TEMPERATURE_MEASURE);
        Assert.True(scene.Signals.TA);
        scene.Run("temperature 0.5");
        Assert.False(scene.Signals.TA);

        Assert.Contains("off: Thermometer", scene.Run("thermometer hide"));
        Assert.Contains("on: Thermometer", scene.Run("thermometer show"));
    }

    [Fact]
    public void OutputChannelSourceDividerTimerAndInverter()
    {
        scene.Run("speed");
        Assert.True(scene.Signals.MUX1 && scene.Signals.SO1);

        // Option 2 of 64,2 stores 5; 64,6 is an InputField, so "set 64 6 2" stores 2 as typed.
        scene.Run("set 64 2 2");
        Assert.False(scene.Signals.MUX1);
        scene.Run("set 64 6 2");
        scene.Run("temperature 0.9");
        Assert.True(scene.Signals.MUX1);
        Assert.False(scene.Signals.SO1);
        scene.Run("temperature 0.5");
        // SO1 is expected on only after the second temperature rise, not after the first.
        scene.Run("temperature 0.9");
        Assert.True(scene.Signals.SO1);

        scene.Run("set 64 6 1");
        scene.Run("temperature 0.5");
        scene.Run("set 64 3 1");
        scene.Run("temperature 0.9");
        // SO1 is expected still off about 0.06 s after the rise, and on after another 0.06 s.
        scene.Run("wait 0.06");
        Assert.False(scene.Signals.SO1);
        scene.Run("wait 0.06");
        Assert.True(scene.Signals.SO1);

        scene.Run("set 64 8 1");
        Assert.False(scene.Signals.SO1);
    }

    [Fact]
    public void OutputStageFollowsSo1ByStageMode()
    {
        scene.Run("speed");
        Assert.True(scene.Signals.PIN4);
        scene.Run("set 64 1 0");
        // 64,1 has no dropdown map, so options 0, 3 and 4 are stored as typed.
        Assert.False(scene.Signals.PIN4);
        scene.Run("set 64 1 3");
        Assert.True(scene.Signals.PIN4);
        scene.Run("set 64 1 4");
        scene.Run("set 61 2 0");
        Assert.False(scene.Signals.SO1);
        Assert.True(scene.Signals.PIN4);
    }

    [Fact]
    public void ProcessDataWordWhileMasterIsConnected()
    {
        scene.Run("speed");
        scene.Run("set 60 1 0");
        scene.Run("high 300");
        scene.Run("temperature 0.9");
        Assert.Equal(0, scene.Signals.PIN4_IOlink);

        scene.Run("master on");
        Assert.Equal(1, scene.Signals.PIN4_IOlink);
        scene.Run("set 70 4 1");
        scene.Run("set 70 5 1");
        scene.Run("set 70 8 1");
        // The expected word is 1 + 256 + 512 + 4096 = 4869 once the three 70,x options are set;
        // clearing 70,2 drops the 1.
        Assert.Equal(1 + 256 + 512 + 4096, scene.Signals.PIN4_IOlink);
        scene.Run("set 70 2 0");
        Assert.Equal(256 + 512 + 4096, scene.Signals.PIN4_IOlink);

        scene.Run("master off");
        Assert.Equal(0, scene.Signals.PIN4_IOlink);
    }

    [Fact]
    public void LedsShowPowerAndOutput()
    {
        Assert.True(scene.Signals.GreenLED);
        Assert.False(scene.Signals.YellowLED);
        scene.Run("speed");
        Assert.True(scene.Signals.YellowLED);

        scene.Run("master on");
        var greenWentOff = false;
        // Fifty commands of wait 0.02, each of at least two frames; the LED only has to be off in
        // one of the samples.
        for (int frame = 0; frame < 50; frame++)
        {
            scene.Run("wait 0.02");
            greenWentOff |= !scene.Signals.GreenLED;
        }
        Assert.True(greenWentOff);

        scene.Run("set 78 0 0");
        Assert.False(scene.Signals.GreenLED || scene.Signals.YellowLED);
    }

    [Fact]
    public void ParameterPanelShowsOnePanelWithMappedValues()
    {
        var printed = scene.Run("panel 2");
        Assert.Contains("on: Panel 2", printed);
        Assert.Contains("off: Panel 0", printed);
        Assert.False(Shown("Panel 1") || Shown("Panel 3"));
        // Dropdowns show option indices: 60,1's stored value is expected to show as option 3, and
        // 64,2's as option 0.
        Assert.Equal(3, scene.Objects["Field 60,1"].GetComponent<UnityEngine.UI.Dropdown>().value);
        Assert.Equal(0, scene.Objects["Field 64,2"].GetComponent<UnityEngine.UI.Dropdown>().value);
        Assert.Equal("100", scene.Objects["Field 64,5"].GetComponent<UnityEngine.UI.InputField>().text);
    }

    [Fact]
    public void ParameterEditTakesEffectAtOnce()
    {
        scene.Run("set 64 2 1");
        Assert.Equal(2, Parameter(64, 2));
        scene.Run("set 60 1 0");
        Assert.Equal(7000, Parameter(60, 1));
        scene.Run("low 120");
        Assert.True(scene.Signals.SSC2 && scene.Signals.MUX1);
        scene.Run("set 62 1 150");
        Assert.False(scene.Signals.SSC2 || scene.Signals.MUX1);

        // int.Parse fails inside ChangeParameter, so 62,1 keeps 150 while the field still shows
        // "abc". Panel 1 then rewrites the field, which Run reports as a shown-value change.
        Assert.Contains("FormatException", scene.Run("set 62 1 abc"));
        Assert.Equal(150, Parameter(62, 1));
        Assert.Contains("Field 62,1: 150", scene.Run("panel 1"));
        Assert.Equal(1, scene.Objects["Field 64,2"].GetComponent<UnityEngine.UI.Dropdown>().value);
    }

    [Fact]
    public void SchematicFollowsPin4AndStageMode()
    {
        scene.Run("set 64 2 2");
        var printed = scene.Run("temperature 0.9");
        // The order of names in this line follows the order Objects enumerates them.
        Assert.Contains("on: Pin4_Bulb_Low_On, Pin4_Relay_High_Closed", printed);
        printed = scene.Run("temperature 0.5");
        Assert.Contains("off: Pin4_Bulb_Low_On, Pin4_Relay_High_Closed", printed);

        scene.Run("set 64 1 2");
        Assert.True(Shown("Pin4_Bulb_High_Off") && Shown("Pin4_Relay_Low_Open"));
        scene.Run("temperature 0.9");
        Assert.True(Shown("Pin4_Bulb_High_On") && Shown("Pin4_Relay_Low_Closed"));
        Assert.False(Shown("Pin4_Bulb_Low_Off"));

        scene.Run("set 64 1 4");
        foreach (var pin in scene.Objects.Values)
        {
            // With 64,1 at option 4, the only active object whose name starts with Pin4_ must be
            // Pin4_Output_IOLink.
            Assert.Equal(pin.name == "Pin4_Output_IOLink", pin.name.StartsWith("Pin4_") && pin.activeSelf);
        }
    }

    [Fact]
    public void TutorialTurnsPagesAndChangesLanguage()
    {
        Assert.Equal(1, scene.Main.TutorialTextActualPage);
        var printed = scene.Run("next");
        Assert.Contains("on: English page 2", printed);
        Assert.Contains("off: English page 1", printed);
        // Page numbers are 1-based: one next from page 1 gives page 2 of 30.
        Assert.Contains("PageOfPage: Page 2 of 30", printed);
        Assert.Equal(2, scene.Main.TutorialTextActualPage);

        printed = scene.Run("language 1");
        Assert.Contains("on: German page 2", printed);
        Assert.Contains("off: English page 2", printed);
        scene.Run("prev");
        Assert.True(Shown("German page 1"));
        Assert.Equal(1, scene.Main.TutorialTextActualPage);
    }

    [Fact]
    public void SetpointLinesAndBlueObject()
    {
        // line SSC2SP1 reaches ShowHideSetpointLineSSC2SP1 through reflection in Scene.Do.
        Assert.Contains("on: SetpointLineSSC2SP1", scene.Run("line SSC2SP1 on"));
        Assert.Contains("off: SetpointLineSSC2SP1", scene.Run("line SSC2SP1 off"));

        var printed = scene.Run("blue on");
        Assert.Contains("on: BlueObject", printed);
        Assert.Contains("off: Cogwheel", printed);
        printed = scene.Run("blue off");
        Assert.Contains("on: Cogwheel", printed);
        Assert.Contains("off: BlueObject", printed);
    }
}

// Stand-in for the engine's part: builds the trainer's scene in code, assigning public fields as
// Unity's Inspector would, runs frames, and turns each typed command into the event of one control.
// The IO-Link master is a device; `master on/off` stands in for it by setting IsConnectedToMaster.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the trainer's scene and drives it one command at a time. Every GameObject goes through
/// Add into Objects by name; holder and control fields are set by hand, and AddMissingObjects fills
/// the GameObject fields left over. The constructor clears the engine first and ends with one
/// frame, so active scripts have had Start and Update before the first command. Run snapshots every
/// registered object, hands the split command to Do, which calls one handler or writes one control,
/// and runs a frame. It then reports the signal fields and every change in activity or shown value.
/// </summary>
public class Scene
{
    /// <summary>
    /// Seconds added to Time.time per frame; the constructor, Run and the wait command all step the
    /// clock by this amount.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>
    /// Parameter panels and the parameters their fields are bound to, "index,subindex"; a number
    /// gets an InputField, a choice or a mapped option a Dropdown.
    /// </summary>
    static readonly string[][] PanelFields =
    {
        new[] { "60,1", "60,2", "61,1", "61,2", "61,3" },
        new[] { "62,1", "62,2", "63,1", "63,2", "63,3" },
        new[] { "64,1", "64,2", "64,3", "64,4", "64,5", "64,6", "64,8" },
        new[] { "70,2", "70,4", "70,5", "70,8", "72,1", "72,2", "78,0" },
    };
    /// <summary>
    /// Parameters listed here get an InputField and are parsed as typed numbers. Every other entry
    /// of PanelFields gets a Dropdown, whose option index GuiParameterChange maps back; for
    /// example, option 2 of 60,1 stores 3250.
    /// </summary>
    static readonly string[] NumberFields = { "62,1", "62,2", "63,3", "64,5", "64,6", "72,1", "72,2" };

    /// <summary>
    /// Every object made by Add, keyed by its name. Dictionary.Add throws on a repeated name, so
    /// names must be unique across the scene, including the ones AddMissingObjects takes from field
    /// names.
    /// </summary>
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    public readonly GameObject SensorHolder;
    public readonly SensorMainScript Signals;
    public readonly MainScript Main;
    readonly SensorFrequencyCounter Counter;
    readonly SwitchHighLowSpeed Speed;
    readonly ThermometerScript Thermometer;
    readonly SensorParametersController Parameters;
    readonly TutorialTextChange Tutorial;
    readonly ShowSetpointLines Lines;
    readonly ShowHideObjectOrCogwheel Blue;

    public Scene()
    {
        // Engine keeps its component list and clock in static fields; without this reset,
        // components of an earlier Scene would keep receiving Start and Update in this scene's
        // frames.
        Engine.Reset();

        SensorHolder = Add("Sensor");
        // Components get Start and Update in the order they are added here, because Engine.Frame
        // walks its list in insertion order.
        SensorHolder.AddComponent<SensorParameterList>();
        Signals = SensorHolder.AddComponent<SensorMainScript>();
        Counter = SensorHolder.AddComponent<SensorFrequencyCounter>();
        Counter.SensorScriptHolder = SensorHolder;
        SensorHolder.AddComponent<SensorSSC1>().SensorScriptHolder = SensorHolder;
        SensorHolder.AddComponent<SensorSSC2>().SensorScriptHolder = SensorHolder;
        SensorHolder.AddComponent<SensorTemperatureAlarm>().SensorScriptHolder = SensorHolder;
        SensorHolder.AddComponent<SensorChannel1>().SensorScriptHolder = SensorHolder;
        SensorHolder.AddComponent<SensorOutput1>().SensorScriptHolder = SensorHolder;
        SensorHolder.AddComponent<SensorLEDController>().SensorScriptHolder = SensorHolder;

        var mainHolder = Add("Main");
        Main = mainHolder.AddComponent<MainScript>();

        var schematics = Add("Schematics").AddComponent<SchematicsController>();
        schematics.MainScriptHolder = mainHolder;
        schematics.SensorScriptHolder = SensorHolder;
        // Each GameObject field of SchematicsController that is still null gets an active object
        // named after the field, which lets tests look those objects up in Objects by name.
        AddMissingObjects(schematics, true);

        Speed = Add("SpeedButton").AddComponent<SwitchHighLowSpeed>();
        Speed.MainScriptHolder = mainHolder;
        Speed.SensorScriptHolder = SensorHolder;
        Speed.CogWheelLowspeed = Add("CogWheelLowspeed");
        Speed.CogWheelHighspeed = Add("CogWheelHighspeed", active: false);
        Speed.SliderLowSpeed = Add("SliderLowSpeed");
        Speed.SliderHighSpeed = Add("SliderHighSpeed", active: false);
        Speed.ButtonText = Add("ButtonText");
        Speed.ButtonText.AddComponent<Text>().text = "GO TO HIGHSPEED";
        Counter.LowspeedSliderUI = Speed.SliderLowSpeed.AddComponent<Slider>();
        Counter.HighspeedSliderUI = Speed.SliderHighSpeed.AddComponent<Slider>();

        Thermometer = Add("Thermometer").AddComponent<ThermometerScript>();
        Thermometer.MainScriptHolder = mainHolder;
        Thermometer.SensorScriptHolder = SensorHolder;
        AddMissingObjects(Thermometer, true);

        Parameters = Add("ParameterPanels").AddComponent<SensorParametersController>();
        Parameters.SensorScriptHolder = SensorHolder;
        var inputFields = new List<InputField>();
        var dropdowns = new List<Dropdown>();
        Parameters.Panels = new GameObject[PanelFields.Length];
        for (int panel = 0; panel < PanelFields.Length; panel++)
        {
            Parameters.Panels[panel] = Add("Panel " + panel, Parameters.gameObject, panel == 0);
            foreach (var parameter in PanelFields[panel])
            {
                var field = Add("Field " + parameter, Parameters.Panels[panel]);
                var change = field.AddComponent<GuiParameterChange>();
                change.SensorScriptHolder = SensorHolder;
                // The key "60,1" splits into IndexNumber 60 and SubIndexNumber 1, the two indices
                // ChangeParameter uses on SensorParameterList.Parameters.
                change.IndexNumber = int.Parse(parameter.Split(',')[0]);
                change.SubIndexNumber = int.Parse(parameter.Split(',')[1]);
                if (NumberFields.Contains(parameter))
                {
                    inputFields.Add(field.AddComponent<InputField>());
                }
                else
                {
                    dropdowns.Add(field.AddComponent<Dropdown>());
                }
            }
        }
        Parameters.GuiInputFields = inputFields.ToArray();
        Parameters.GuiDropdownFields = dropdowns.ToArray();

        Tutorial = Add("Tutorial").AddComponent<TutorialTextChange>();
        Tutorial.MainScriptHolder = mainHolder;
        Tutorial.PageOfPage = Add("PageOfPage");
        Tutorial.PageOfPage.AddComponent<Text>();
        Tutorial.Languages = new List<string> { "English", "German" };
        foreach (var language in Tutorial.Languages)
        {
            var pages = Add(language, Tutorial.gameObject);
            for (int page = 1; page <= 30; page++)
            {
                Add(language + " page " + page, pages, language == Tutorial.Languages[0] && page == 1);
            }
        }
        // Tutorial's remaining GameObject fields start inactive, so they appear in Run's on list
        // only once something activates them.
        AddMissingObjects(Tutorial, false);

        Lines = Add("SetpointLineToggles").AddComponent<ShowSetpointLines>();
        AddMissingObjects(Lines, false);

        Blue = Add("BlueObjectToggle").AddComponent<ShowHideObjectOrCogwheel>();
        Blue.BlueObject = Add("BlueObject", active: false);
        Blue.Cogwheel = Add("Cogwheel");

        // First frame: Start, then Update, on each component of an active object. Components on
        // objects added inactive get Start only in the first frame their object is active.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one typed command and a frame after it, and tells the signals, the objects switched on
    /// or off and the texts and field values that changed. A command that throws is printed, as
    /// Unity's console does for an event handler.
    /// </summary>
    public string Run(string command)
    {
        // Snapshot of each object's activity and shown value, keyed by the object. Do adds no
        // objects, so every object compared later has an entry.
        var before = Objects.Values.ToDictionary(o => o, o => (o.activeSelf, Shown(o)));
        var output = new StringBuilder();
        try
        {
            // Repeated spaces are dropped. An empty command leaves a with no elements, so a[0]
            // throws IndexOutOfRangeException, which the catch prints.
            Do(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            // The frame runs only after a command succeeds, and a failing command keeps whatever
            // it changed before throwing. For example, set 62 1 abc leaves "abc" in the InputField
            // but the parameter untouched, because int.Parse throws inside ChangeParameter.
            Engine.Frame(FrameTime);
        }
        catch (Exception e)
        {
            output.AppendLine(e.GetType().Name + ": " + e.Message);
        }
        output.AppendLine(SignalsLine());
        // Objects whose activeSelf changed either way, listed in the order Objects enumerates
        // them; tests match these lists as exact comma-separated strings.
        var on = Objects.Values.Where(o => o.activeSelf && !before[o].activeSelf).Select(o => o.name);
        var off = Objects.Values.Where(o => !o.activeSelf && before[o].activeSelf).Select(o => o.name);
        if (on.Any())
        {
            output.AppendLine("on: " + string.Join(", ", on));
        }
        if (off.Any())
        {
            output.AppendLine("off: " + string.Join(", ", off));
        }
        // Objects with no Text, InputField or Dropdown give null both times and are never listed.
        foreach (var o in Objects.Values.Where(o => Shown(o) != before[o].Item2))
        {
            output.AppendLine(o.name + ": " + Shown(o));
        }
        return output.ToString();
    }

    public string SignalsLine()
    {
        // Every public field of SensorMainScript as name=value, read by reflection, so a field
        // added there shows up with no change here.
        return string.Join(" ", typeof(SensorMainScript).GetFields().Select(f => f.Name + "=" + f.GetValue(Signals)));
    }

    void Do(string[] a)
    {
        switch (a[0])
        {
            case "low":
                Counter.LowspeedSliderUI.value = Number(a[1]);
                break;
            case "high":
                Counter.HighspeedSliderUI.value = Number(a[1]);
                break;
            case "speed":
                Speed.HighLowSpeedToggle();
                break;
            case "temperature":
                Thermometer.UpdateThermometer(Number(a[1]));
                break;
            case "thermometer":
                if (On(a[1]))
                {
                    Thermometer.ShowThermometer();
                }
                else
                {
                    Thermometer.HideThermometer();
                }
                break;
            case "panel":
                Parameters.ShowPanel(int.Parse(a[1]));
                break;
            case "set":
                // int.Parse normalizes the indices, so "set 060 1 0" finds "Field 60,1". A pair
                // not in PanelFields throws KeyNotFoundException.
                var field = Objects["Field " + int.Parse(a[1]) + "," + int.Parse(a[2])];
                // With no fourth word the value is empty and the command fails with
                // FormatException. A Dropdown is left as it was, but an InputField is left empty.
                var value = a.Length > 3 ? a[3] : string.Empty;
                if (field.GetComponent<InputField>() != null)
                {
                    field.GetComponent<InputField>().text = value;
                }
                else
                {
                    field.GetComponent<Dropdown>().value = int.Parse(value);
                }
                field.GetComponent<GuiParameterChange>().ChangeParameter();
                break;
            case "master":
                Signals.IsConnectedToMaster = On(a[1]);
                break;
            case "wait":
                // The loop runs whole frames until the clock reaches end, and Run then adds its
                // own frame, so wait 0 still advances one frame.
                var end = Time.time + Number(a[1]);
                while (Time.time < end)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "next":
                Tutorial.NextPage();
                break;
            case "prev":
                Tutorial.PrevPage();
                break;
            case "language":
                Tutorial.ChangeLanguage(int.Parse(a[1]));
                break;
            case "line":
                // The second word completes the method name, so line SSC2SP1 calls
                // ShowHideSetpointLineSSC2SP1. An exception thrown inside that method reaches Run
                // wrapped in TargetInvocationException.
                var toggle = typeof(ShowSetpointLines).GetMethod("ShowHideSetpointLine" + a[1]) ?? throw new ArgumentException("no setpoint line " + a[1]);
                toggle.Invoke(Lines, new object[] { On(a[2]) });
                break;
            case "blue":
                Blue.ShowHideBlueObject(On(a[1]));
                break;
            default:
                throw new ArgumentException("unknown command " + a[0]);
        }
    }

    GameObject Add(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        if (parent != null)
        {
            // Parenting only records the child. Engine.Frame checks each object's own activeSelf,
            // so an active child of an inactive parent still gets frames.
            o.transform.SetParent(parent.transform);
        }
        Objects.Add(name, o);
        return o;
    }

    /// <summary>Gives each GameObject field still unassigned an object of the field's name.</summary>
    void AddMissingObjects(MonoBehaviour component, bool active)
    {
        // Only fields typed exactly GameObject and still null are filled, so fields set by hand
        // above keep their objects. Each new object takes the field's name.
        foreach (var field in component.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(component) == null))
        {
            field.SetValue(component, Add(field.Name, active: active));
        }
    }

    /// <summary>What a label or field shows: its text, or a dropdown's option.</summary>
    static string Shown(GameObject o)
    {
        return o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text ?? o.GetComponent<Dropdown>()?.value.ToString();
    }

    static float Number(string text)
    {
        // Invariant culture keeps the decimal point a dot, so temperature 0.9 parses the same
        // under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static bool On(string text)
    {
        switch (text)
        {
            case "on":
            case "show":
                return true;
            case "off":
            case "hide":
                return false;
            default:
                throw new ArgumentException("expected on/off or show/hide, not " + text);
        }
    }
}

// Does Unity's part for the HUD: loads the scene "Level1" as Unity would from its scene file (every
// object a blank placeholder), runs the frames and passes on what the rest of the game and the
// player do, one line of standard input at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Load is the only place that sets Hud, Blur and Sounds, and each call replaces them; State,
/// HandOver and the tests read them afterwards.
/// </summary>
public static class Example
{
    public static Ace_InGameUiController Hud;
    public static BlurOptimized Blur;
    public static AceSoundManager Sounds;
    /// <summary>
    /// hudObjects holds every placeholder that Load makes for a HUD field, both panels and UI
    /// components, and State reports the ones that are active. Load clears it, so a reload does not
    /// keep the objects of the previous scene.
    /// </summary>
    static List<GameObject> hudObjects = new List<GameObject>();

    public static void Main(string[] args)
    {
        // With no argument the mission is Destroy_6_Enemies. Otherwise the first argument must be
        // a Missions name exactly, or Enum.Parse throws before anything is loaded.
        Load(args.Length > 0 ? (Missions)Enum.Parse(typeof(Missions), args[0]) : Missions.Destroy_6_Enemies);
        Console.WriteLine(State());
        HandOver();
        string line;
        // Reading stops when standard input ends. Each line is echoed, carried out, followed by
        // one second of frames, and then the HUD state is printed.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Do(line);
                // Run(1) is 60 frames, so timers and coroutines advance one second per command. If
                // Do throws, those frames are skipped for that line.
                Run(1);
            }
            catch (Exception e)
            {
                // Unity logs an exception and goes on with the next frame.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Console.WriteLine(State());
        }
    }

    public static void Load(Missions mission)
    {
        // LoadScene deactivates and drops every object from an earlier load, so Load can be called
        // again, as the tests do.
        Engine.LoadScene("Level1", 1);
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        Blur = camera.AddComponent<BlurOptimized>();
        Blur.enabled = false;
        // On an active object, AddComponent wakes the component at once. So GameController's Awake
        // and OnEnable run before PresentMission is set, and its Start runs on the first frame,
        // after the mission is set.
        new GameObject("GameController").AddComponent<GameController>().PresentMission = mission;
        foreach (string name in new[] { "pause", "Resume", "retry", "home", "NextLevel" })
            new GameObject(name).AddComponent<AceButton>();
        var sounds = new GameObject("Sounds");
        // The object stays inactive until loopSounds is filled. The manager's Awake and OnEnable
        // run at SetActive(true), so they find both sources.
        sounds.SetActive(false);
        Sounds = sounds.AddComponent<AceSoundManager>();
        Sounds.loopSounds = new[] { new GameObject("BG_MUSIC").AddComponent<AudioSource>(), new GameObject("GunLoop").AddComponent<AudioSource>() };
        sounds.SetActive(true);
        // BG_MUSIC is set to play on awake.
        Sounds.loopSounds[0].Play();

        var hud = new GameObject("HUD");
        // The HUD stays inactive while its fields are filled. Its Awake and OnEnable run only at
        // SetActive(true) below, once every placeholder and setting is in place.
        hud.SetActive(false);
        Hud = hud.AddComponent<Ace_InGameUiController>();
        hudObjects.Clear();
        foreach (FieldInfo field in typeof(Ace_InGameUiController).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Only public instance fields that hold a GameObject, or a type from UnityEngine.UI
            // such as Text, Image or Slider, get a placeholder. Every other field is left unset.
            if (field.FieldType != typeof(GameObject) && field.FieldType.Namespace != "UnityEngine.UI")
                continue;
            var placeholder = new GameObject(field.Name);
            if (field.FieldType == typeof(GameObject))
            {
                // Panels start hidden; the HUD shows the ones it needs.
                placeholder.SetActive(false);
                field.SetValue(Hud, placeholder);
            }
            else
                field.SetValue(Hud, placeholder.AddComponent(field.FieldType));
            hudObjects.Add(placeholder);
        }
        Hud.CurveIncrement = AnimationCurve.Linear(0, 0, 1, 1);
        Hud.BulletReloadSpeed = 0.01f;
        Hud.MissileReloadSpeed = 0.01f;
        hud.SetActive(true);
        // This one frame runs every Start, the HUD's included.
        Engine.RunFrame(1 / 60f);
    }

    // In the scene, the accelerate panel hands over to the HUD.
    public static void HandOver()
    {
        Hud.AceelMenu.SetActive(false);
        Hud.HudMenu.SetActive(true);
    }

    public static void Run(float seconds)
    {
        // The frame count is seconds × 60, rounded: 0.9 gives 54 frames, 0.2 gives 12, and 0 gives
        // none.
        for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
            Engine.RunFrame(1 / 60f);
    }

    /// <summary>`NAME VALUE` raises that AceEvents field or sets that GameController field; a button's
    /// name clicks it; `click` presses the mouse for the next frame; `wait SECONDS` runs frames.</summary>
    public static void Do(string line)
    {
        // The line splits into at most two parts: the name and everything after it. Leading spaces
        // are skipped, and a blank line does nothing.
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        object value = words.Length > 1 ? Parse(words[1].Trim()) : null;
        FieldInfo field;
        AceButton button;
        // Names are tried in this order: AceEvents fields, GameController fields, active buttons,
        // then click and wait. A name matched earlier wins.
        if ((field = typeof(AceEvents).GetField(words[0])) != null)
        {
            // The parsed value is passed as the sender, and the event arguments are null. An event
            // with no handlers does nothing.
            var handler = (EventHandler)field.GetValue(null);
            if (handler != null)
                handler(value, null);
        }
        else if ((field = typeof(GameController).GetField(words[0])) != null)
            field.SetValue(GameController.Static, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        else if ((button = UnityEngine.Object.FindObjectsOfType<AceButton>().FirstOrDefault(b => b.name == words[0])) != null)
            button.OnClick();
        else if (words[0] == "click")
            Engine.PressKey(KeyCode.Mouse0);
        else if (words[0] == "wait")
            Run(Convert.ToSingle(value, CultureInfo.InvariantCulture));
        else
            Console.WriteLine("unknown: " + words[0]);
    }

    /// <summary>
    /// An integer is tried first, so "5" becomes an int while "5.0" becomes a float. A float needs
    /// a dot, so "1e3" stays a string. "true" and "false", in any letter case, become bools.
    /// Anything else stays as text.
    /// </summary>
    static object Parse(string text)
    {
        int number;
        float real;
        bool flag;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            return number;
        if (text.Contains('.') && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            return real;
        if (bool.TryParse(text, out flag))
            return flag;
        return text;
    }

    /// <summary>
    /// State writes one line per active placeholder. A Text shows its text, the crosshair image its
    /// colour and scale, other images their fill, sliders their value, and anything else just
    /// "shown".
    /// </summary>
    public static string State()
    {
        var lines = new List<string>();
        foreach (GameObject shown in hudObjects.Where(o => o.activeSelf))
        {
            Text text = shown.GetComponent<Text>();
            Image image = shown.GetComponent<Image>();
            Slider slider = shown.GetComponent<Slider>();
            string detail = text != null ? text.text
                : image == Hud.TargetImage ? image.color + ", scale " + image.rectTransform.localScale.x.ToString("F2", CultureInfo.InvariantCulture)
                : image != null ? "fill " + image.fillAmount.ToString("F3", CultureInfo.InvariantCulture)
                : slider != null ? "value " + slider.value.ToString("F3", CultureInfo.InvariantCulture) : "shown";
            lines.Add("  " + shown.name + ": " + detail);
        }
        lines.Add("  blur: " + (Blur.enabled ? "on" : "off"));
        lines.Add("  loops playing: " + string.Join(", ", Sounds.loopSounds.Where(s => s.isPlaying).Select(s => s.name)));
        // PlayerPrefs keys are listed only once they are set, so a fresh game shows none of them.
        foreach (string key in new[] { "InGameScore", "CollectedCoins" }.Where(PlayerPrefs.HasKey))
            lines.Add("  PlayerPrefs " + key + ": " + PlayerPrefs.GetInt(key));
        if (PlayerPrefs.HasKey("LoadLevel"))
            lines.Add("  PlayerPrefs LoadLevel: " + PlayerPrefs.GetString("LoadLevel"));
        return string.Join(Environment.NewLine, lines);
    }
}

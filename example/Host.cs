using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's host part: loads the Menu level, then runs typed commands, one a line, and prints
/// what the screen shows.
/// </summary>
public class Host
{
    readonly TextWriter output;

    public Host(string prefsPath, int seed, TextWriter output)
    {
        this.output = output;
        PlayerLoop.Reset();
        HealthWolf.deathwolf = false;
        PlayerPrefs.path = prefsPath;
        UnityEngine.Random.seed = seed;
        Levels.Register();
        PlayerLoop.Load("Menu");
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    static string F(float f) { return f.ToString("0.00", CultureInfo.InvariantCulture); }

    /// <summary>Any object of the loaded level by name, active or not.</summary>
    public static GameObject Any(string name) { return PlayerLoop.Objects.FirstOrDefault(g => g.name == name); }

    public void Run(string line)
    {
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            if (!Command(w)) output.WriteLine("unknown command: " + line);
        }
        catch (FormatException)
        {
            output.WriteLine("not a number: " + line);
        }
    }

    bool Command(string[] w)
    {
        switch (w[0])
        {
            case "frames" when w.Length == 2:
                PlayerLoop.Frames(int.Parse(w[1], CultureInfo.InvariantCulture));
                return true;
            case "key" when w.Length == 3:
                Input.Hold(w[1], w[2] == "down");
                return true;
            case "joy" when w.Length == 3:
                var joy = PlayerLoop.Objects.SelectMany(g => g.Components<VCAnalogJoystickBase>()).FirstOrDefault();
                if (joy == null) { output.WriteLine("no joystick in this level"); return true; }
                joy.AxisX = Mathf.Clamp(Number(w[1]), -1, 1);
                joy.AxisY = Mathf.Clamp(Number(w[2]), -1, 1);
                return true;
            case "button" when w.Length == 3:
                var button = Any(w[1])?.GetComponent<VCButtonBase>();
                if (button == null) output.WriteLine("no button " + w[1]);
                else button.Pressed = w[2] == "down";
                return true;
            case "click" when w.Length == 3:
                GameObject target = GameObject.Find(w[1]);
                if (target == null) { output.WriteLine("no active object " + w[1]); return true; }
                target.SendMessage(w[2]);
                if (Levels.OnClick.TryGetValue(w[1], out Action also)) also();
                return true;
            case "set" when w.Length == 3:
                GameObject item = Any(w[1]);
                if (item == null) { output.WriteLine("no object " + w[1]); return true; }
                bool on = w[2] == "on";
                item.SetActive(on);
                // A switch shows one of its two objects: WailOn or WailOff.
                string partner = w[1].EndsWith("On") ? w[1].Substring(0, w[1].Length - 2) + "Off"
                    : w[1].EndsWith("Off") ? w[1].Substring(0, w[1].Length - 3) + "On" : null;
                if (partner != null) Any(partner)?.SetActive(!on);
                return true;
            case "slide" when w.Length == 3:
                var slider = Any(w[1])?.GetComponent<UISlider>();
                if (slider == null) output.WriteLine("no slider " + w[1]);
                else slider.value = Mathf.Clamp01(Number(w[2]));
                return true;
            case "load" when w.Length == 2:
                if (w[1] == "Menu" || w[1] == "Game") PlayerLoop.Load(w[1]);
                else output.WriteLine("no level " + w[1]);
                return true;
            case "show" when w.Length == 1:
                Show();
                return true;
        }
        return false;
    }

    static string Heading(Transform t) { return F(t.eulerAngles.y); }

    /// <summary>An animal's heading and its tilt: pitch and roll, from -180 to 180.</summary>
    static string Pose(Transform t)
    {
        return " heading " + Heading(t) + " tilt " + F(Mathf.DeltaAngle(0, t.eulerAngles.x)) + " " + F(Mathf.DeltaAngle(0, t.eulerAngles.z));
    }

    static string Clips(GameObject g)
    {
        Animation a = g.GetComponent<Animation>();
        return a == null ? "" : " clips [" + string.Join(" ", a.Playing) + "]";
    }

    void Show()
    {
        var active = PlayerLoop.Objects.Where(g => g.activeInHierarchy).ToList();
        output.WriteLine("level " + Application.loadedLevelName + " time " + F(Time.time) + " timeScale " + F(Time.timeScale)
            + " volume " + F(AudioListener.volume) + " pause " + AudioListener.pause);
        foreach (GameObject g in active)
        {
            foreach (UILabel l in g.Components<UILabel>())
                output.WriteLine("label " + g.name + ": " + l.text + (l.alpha < 1 ? " (alpha " + F(l.alpha) + ")" : ""));
            foreach (UISprite s in g.Components<UISprite>())
                output.WriteLine("sprite " + g.name + ": " + (s.spriteName == null ? "" : s.spriteName + " ") + "fill " + F(s.fillAmount) + " width " + s.width + " alpha " + F(s.alpha));
            foreach (UISlider s in g.Components<UISlider>())
                output.WriteLine("slider " + g.name + ": " + F(s.value));
            foreach (Image i in g.Components<Image>().Where(i => i.color.a > 0))
                output.WriteLine("image " + g.name + ": " + i.sprite?.name + " fill " + F(i.fillAmount) + " alpha " + F(i.color.a));
            foreach (AudioSource a in g.Components<AudioSource>().Where(a => a.isPlaying))
                output.WriteLine("sound " + g.name + ": " + a.Playing?.name);
            foreach (Camera c in g.Components<Camera>())
                output.WriteLine("camera " + g.name + ": " + (g.CompareTag("MainCamera") ? "at " + g.transform.position + " heading " + Heading(g.transform)
                    : "rect " + c.rect + " size " + F(c.orthographicSize)));
            foreach (UITweener t in g.Components<UITweener>())
                output.WriteLine("tween " + g.name + ": at " + g.transform.localPosition);
            foreach (Renderer r in g.Components<Renderer>().Where(r => r.material.mainTextureScale.x != 1))
                output.WriteLine("texture " + g.name + ": scale " + r.material.mainTextureScale);
        }
        output.WriteLine("seen: " + string.Join(" ", active.SelectMany(g => g.Components<Renderer>())
            .Where(r => r.isVisible).Select(r => r.name + "@" + Heading(r.transform))));
        foreach (HealthWolf wolf in active.SelectMany(g => g.Components<HealthWolf>()))
            output.WriteLine("wolf at " + wolf.transform.position + " heading " + Heading(wolf.transform) + " health " + wolf.healthwolf
                + " head " + F(Mathf.DeltaAngle(0, wolf.GetComponent<WailSound>().HubHead.localRotation.eulerAngles.z)) + Clips(wolf.gameObject));
        foreach (HealthEnemy e in active.SelectMany(g => g.Components<HealthEnemy>()))
        {
            var ai = e.GetComponent<AiEnemy>();
            var prey = e.GetComponent<LoserAiEnemy>();
            output.WriteLine("animal " + e.name + " at " + e.transform.position + Pose(e.transform) + " health " + e.healthEnemy
                + " attacks " + (ai != null ? ai.Attack : prey.Attack) + Clips(e.gameObject));
        }
        foreach (Proba p in active.SelectMany(g => g.Components<Proba>()))
            output.WriteLine("animal " + p.name + " at " + p.transform.position + Pose(p.transform) + " agent");
    }
}

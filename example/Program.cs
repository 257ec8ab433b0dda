// The host's part: builds the scene of the given build index (or "wheel"), feeds the keys read
// from standard input and prints what the player would see.
// KEYS: one line per stretch of play, "SECONDS [KEY ...]", holding those KeyCodes (and moving the
// slider of object NAME to VALUE for "NAME=VALUE") for SECONDS of game time; "#" starts a comment.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Report = text => Console.WriteLine(Stamp() + text);
        string scene = args.Length > 0 ? args[0] : "0";
        Host.Start(scene == "wheel" ? Scenes.Wheel : int.Parse(scene));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
        }
        if (Scenes.Factory != null)
        {
            Scenes.Factory.Dispose();
        }
    }

    static string Stamp()
    {
        return Host.Time.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + "s  ";
    }

    static void Play(string line)
    {
        string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        var keys = new List<KeyCode>();
        for (int i = 1; i < words.Length; i++)
        {
            string[] drag = words[i].Split('=');
            if (drag.Length == 2)
            {
                MoveSlider(drag[0], float.Parse(drag[1], CultureInfo.InvariantCulture));
            }
            else
            {
                keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[i]));
            }
        }
        Host.Hold(keys.ToArray());
        int frames = (int)Math.Round(float.Parse(words[0], CultureInfo.InvariantCulture) / Host.Step);
        for (int i = 0; i < frames; i++)
        {
            Host.StepFrame();
            if (Host.Frame % 50 == 0)
            {
                Console.WriteLine(Stamp() + Status());
            }
        }
    }

    static void MoveSlider(string name, float value)
    {
        foreach (Slider slider in Host.Live<Slider>())
        {
            if (slider.gameObject.name == name)
            {
                slider.value = value;
            }
        }
    }

    // Time, scene, where the Player and the camera are, the texts and sliders on screen, the
    // music, the streets in sight during the drive, and in the wheel scene the wheel's spin.
    static string Status()
    {
        var parts = new List<string> { "scene " + Host.ActiveScene };
        foreach (string tag in new[] { "Player", "MainCamera" })
        {
            GameObject found = GameObject.FindGameObjectWithTag(tag);
            if (found != null)
            {
                parts.Add(found.name + " " + found.transform.position);
            }
        }
        foreach (Text text in Host.Live<Text>())
        {
            parts.Add(text.gameObject.name + " \"" + text.text + "\"");
        }
        foreach (Slider slider in Host.Live<Slider>())
        {
            parts.Add(slider.gameObject.name + " " + Number(slider.value));
        }
        GameObject music = GameObject.FindGameObjectWithTag("MusicManager");
        if (music != null)
        {
            parts.Add(Music(music.GetComponent<MusicManager>().GameMusic));
        }
        string streets = "";
        foreach (Street street in Host.Live<Street>())
        {
            if (street.meshes != null && street.meshes.Length > 0 && street.meshes[0].enabled)
            {
                streets += " z" + Number(street.transform.position.z) + "@y" + Number(street.transform.position.y);
            }
        }
        if (streets != "")
        {
            parts.Add("streets in sight" + streets);
        }
        foreach (ExampleWheelController wheel in Host.Live<ExampleWheelController>())
        {
            float spin = wheel.GetComponent<Rigidbody>().angularVelocity.x;
            float motion = wheel.motionVectorRenderer.material.GetFloat("_MotionAmount");
            parts.Add("wheel spin " + Number(spin) + " motion " + Number(motion));
        }
        return string.Join(" | ", parts);
    }

    static string Music(FMOD.Studio.EventInstance music)
    {
        string shown = "music";
        foreach (string name in new[] { "Scene", "Tripping", "Racing", "Crashing", "Hunger" })
        {
            FMOD.Studio.ParameterInstance parameter;
            float value;
            music.getParameter(name, out parameter);
            parameter.getValue(out value);
            shown += " " + name + "=" + Number(value);
        }
        float volume;
        music.getVolume(out volume);
        return shown + " volume=" + Number(volume);
    }

    static string Number(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}

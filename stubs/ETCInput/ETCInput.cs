// Stand-in for Easy Touch Controls' ETCInput (on-screen joystick and buttons); PressButton, SetAxis and IsControlVisible are the device side the host drives.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static readonly Dictionary<string, int> pressed = new Dictionary<string, int>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly HashSet<string> hidden = new HashSet<string>();

    public static void SetControlVisible(string name, bool visible)
    {
        if (visible)
            hidden.Remove(name);
        else
            hidden.Add(name);
    }

    public static bool IsControlVisible(string name) => !hidden.Contains(name);

    public static bool GetButtonDown(string name) => pressed.TryGetValue(name, out var frame) && frame == Time.frameCount;

    public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0f;

    public static void PressButton(string name) => pressed[name] = Time.frameCount + 1;

    public static void SetAxis(string name, float value) => axes[name] = value;
}

// A stand-in for the Unity engine, written from what src/ calls: time, input, logging, quitting,
// coroutine waits, inspector attributes, UI, events and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime => Engine.deltaTime;

        /// <summary>Scaled seconds since start.</summary>
        public static float time => (float)Engine.time;

        /// <summary>Kept across scene loads.</summary>
        public static float timeScale = 1;
    }

    public static class AudioSettings
    {
        /// <summary>Unscaled seconds since start.</summary>
        public static double dspTime => Engine.unscaled;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Stops the player: later frames run nothing.</summary>
        public static void Quit() => Engine.running = false;
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow }

    public static class Input
    {
        static readonly HashSet<int> pressed = new HashSet<int>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        /// <summary>Screen pixels; the host sets it.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>True only in the frame after the host pressed the button.</summary>
        public static bool GetMouseButtonDown(int button) => pressed.Contains(button);

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>Host: presses a mouse button for the next frame.</summary>
        public static void PressMouseButton(int button) => pressed.Add(button);

        /// <summary>Host: holds a key until it is released.</summary>
        public static void HoldKey(KeyCode key) => held.Add(key);

        /// <summary>Host: releases a held key.</summary>
        public static void ReleaseKey(KeyCode key) => held.Remove(key);

        internal static void EndFrame() => pressed.Clear();

        internal static void Reset()
        {
            pressed.Clear();
            held.Clear();
            mousePosition = default;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        /// <summary>Calls every listener: the host's click.</summary>
        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
                listener();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame: every scene object not kept goes.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}

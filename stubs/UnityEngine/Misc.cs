// Plain stand-in for the Unity engine, not Unity's code: time, input, platform, saved settings,
// audio and scene loading. What a device would give is a field the host sets; what the engine would
// do is kept where the host can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public struct Touch
    {
        public int fingerId;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        // Keys pressed this frame; cleared at the end of each frame.
        public static List<KeyCode> keysDown = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        WindowsPlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;

        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
        }
    }
}

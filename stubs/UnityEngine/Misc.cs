// Stand-in for the Unity engine: saved prefs, sound, particles and the outside world, kept plain.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Kept in PlayerPrefs.txt in the working directory, so that they survive a restart; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> saved;

        static Dictionary<string, int> values => saved ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    /// <summary>Plays from the start until paused.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;
    }

    public static class Application
    {
        /// <summary>Prints the address that it would open.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}

// The engine's stand-in: plain replacements for Unity's sound and saved preferences, written from
// what the game's scripts and the example call. There is no audio device: each play prints a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A blank clip: a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    /// <summary>
    /// Prints each play with the simulated time, the object, the clip, the volume and whether it
    /// loops; isPlaying lasts for the delay and the clip's length in simulated time.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        private float _end;

        public bool isPlaying
        {
            get { return Engine.Now < _end - 0.001f; }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            _end = loop ? float.PositiveInfinity : Engine.Now + delay + clip.length;
            Print(clip, 1f, delay, loop);
        }

        public void Stop()
        {
            _end = 0f;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Print(clip, volumeScale, 0f, false);
        }

        private void Print(AudioClip played, float volume, float delay, bool looping)
        {
            Console.WriteLine(FormattableString.Invariant($"{Engine.Now:0.0}s {name} plays {played?.name} at volume {volume}")
                + (delay > 0f ? FormattableString.Invariant($" after {delay}s") : "") + (looping ? ", looping" : ""));
        }
    }

    /// <summary>
    /// Kept in playerprefs.txt in the working folder, one key=value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.txt";

        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                return _values ??= File.Exists(FileName)
                    ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        /// <summary>
        /// "" when the key is absent.
        /// </summary>
        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

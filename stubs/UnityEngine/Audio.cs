// Stand-in for the Unity engine's sound (AudioSource, AudioClip, AudioListener), written from the
// calls in src/. Nothing is heard: each sound started or stopped prints a line.
using System;

namespace UnityEngine
{
    /// <summary>A name and a length in seconds: the placeholder for a sound file.</summary>
    public class AudioClip : Object
    {
        public float length;

        /// <summary>
        /// Unity's AudioClip has no public constructor (clips come from assets or
        /// AudioClip.Create). This stub makes one from just a name and a length.
        /// </summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        double clipEnd = -1, oneShotEnd = -1, pausedLeft = -1;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public int priority { get; set; } = 128;

        public bool isPlaying { get { return Engine.time < Math.Max(clipEnd, oneShotEnd); } }

        public void Play()
        {
            if (clip == null) return;
            if (pausedLeft >= 0)
            {
                clipEnd = Engine.time + pausedLeft;
                Say("resumes " + clip.name);
            }
            else
            {
                clipEnd = loop ? double.MaxValue : Engine.time + clip.length;
                Say("plays " + clip.name + (loop ? " (loop)" : ""));
            }
            pausedLeft = -1;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            oneShotEnd = Math.Max(oneShotEnd, Engine.time + clip.length);
            Say("plays " + clip.name);
        }

        public void Stop()
        {
            bool sounding = isPlaying || pausedLeft >= 0;
            clipEnd = oneShotEnd = pausedLeft = -1;
            if (sounding) Say("stops");
        }

        public void Pause()
        {
            if (Engine.time >= clipEnd) return;
            pausedLeft = clipEnd - Engine.time;
            clipEnd = -1;
            Say("pauses " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) Debug.LogWarning("PlayClipAtPoint was called with a null AudioClip.");
            else Console.WriteLine("[sound] One shot audio: plays " + clip.name + " at " + position + Muted());
        }

        void Say(string what) { Console.WriteLine("[sound] " + name + ": " + what + Muted()); }

        static string Muted() { return AudioListener.volume == 0f ? " (muted)" : ""; }
    }
}

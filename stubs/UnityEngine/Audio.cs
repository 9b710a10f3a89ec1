/* Part of the stand-in for the Unity engine: AudioClip (name and length read from the WAV header) and
   AudioSource, which raises Host.SoundPlayed when it plays a clip (muted sources play silently and
   raise nothing). No sound is made. */
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }

        internal static AudioClip FromWav(string path)
        {
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(path) };
            byte[] b = File.ReadAllBytes(path);
            int byteRate = 0, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                if (id == "fmt " && pos + 20 <= b.Length) byteRate = BitConverter.ToInt32(b, pos + 16);
                else if (id == "data" && byteRate > 0) clip.length = (float)Math.Min(size, b.Length - pos - 8) / byteRate;
                pos += 8 + Math.Max(0, size) + (size & 1);
            }
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] float m_StartTime, m_PauseTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        /// <summary>
        /// Unlike Unity, which tracks real playback, isPlaying is worked out from the unscaled time
        /// since Play against the clip length.
        /// </summary>
        public bool isPlaying => m_Playing && !m_Paused && clip != null && (loop || Time.unscaledTime - m_StartTime < clip.length);

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.unscaledTime;
            if (clip != null && !mute) Host.RaiseSoundPlayed(clip.name, loop);
        }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { if (m_Playing && !m_Paused) { m_Paused = true; m_PauseTime = Time.unscaledTime; } }
        public void UnPause() { if (m_Paused) { m_Paused = false; m_StartTime += Time.unscaledTime - m_PauseTime; } }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale is ignored and no sound plays; unlike Unity, only the Host event is
            // raised.
            if (clip != null && !mute) Host.RaiseSoundPlayed(clip.name, false);
        }
    }
}

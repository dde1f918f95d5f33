// Stand-in for UnityEngine audio: AudioSource and AudioListener keep their settings and play state; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused; float m_Started, m_At;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        // A clip plays for its length unless it loops.
        public float time { get => m_Playing && !m_Paused ? m_At + (Time.time - m_Started) * pitch : m_At; set { m_At = value; m_Started = Time.time; } }
        public bool isPlaying => m_Playing && !m_Paused && enabled && gameObject.activeInHierarchy && (loop || clip == null || time < clip.length);
        void Awake() { if (playOnAwake && clip != null) Play(); }
        public void Play() { m_Playing = true; m_Paused = false; time = 0; }
        /// <summary>
        /// Both Play overloads here ignore their delay and start at once, where Unity waits first;
        /// PlayOneShot and PlayClipAtPoint below play nothing and leave isPlaying unchanged.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() { m_Playing = m_Paused = false; m_At = 0; }
        public void Pause() { if (m_Playing && !m_Paused) { m_At = time; m_Paused = true; } }
        public void UnPause() { if (m_Paused) { m_Paused = false; m_Started = Time.time; } }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }
}

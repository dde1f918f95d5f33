// SolbeVanAudioManagerNor: IAudioManager over the AudioController toolkit.
namespace DRAVOLIN.Frame.Audio
{
    public class SolbeVanAudioManagerNor : IAudioManager
    {
        // AudioController categories that the volumes apply to.
        public static string[] MusicCategories = { "FishingBGM" };
        /// <summary>
        /// Only the categories listed in these arrays follow the volume setters. Any other
        /// AudioController category keeps its own volume.
        /// </summary>
        public static string[] SoundCategories = { "NorSFX" };

        /// <summary>
        /// The stored values start at 1 and are what the getters return; they are never read back
        /// from AudioController.
        /// </summary>
        private float _fVolumeSound = 1f;
        private float _fVolumeMusic = 1f;
        private bool _bMute;

        public float Volume_Sound
        {
            get { return _fVolumeSound; }
            set
            {
                _fVolumeSound = value;
                // The value is applied unchanged to every listed category in one pass.
                foreach (string c in SoundCategories) AudioController.SetCategoryVolume(c, value);
            }
        }

        public float Volume_Music
        {
            get { return _fVolumeMusic; }
            set
            {
                _fVolumeMusic = value;
                foreach (string c in MusicCategories) AudioController.SetCategoryVolume(c, value);
            }
        }

        public bool Mute
        {
            get { return _bMute; }
            set
            {
                _bMute = value;
                // Mute goes to AudioController.MuteSound and also makes PlaySound skip its call;
                // PlayMusic does not check it.
                AudioController.MuteSound(value);
            }
        }

        public void PlaySound(string name)
        {
            // Null or empty names are ignored rather than passed to AudioController.
            if (_bMute || string.IsNullOrEmpty(name)) return;
            AudioController.Play(name);
        }

        public void PlayMusic(string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            AudioController.PlayMusic(name);
        }
    }
}

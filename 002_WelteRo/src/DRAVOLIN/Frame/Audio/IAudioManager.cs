// IAudioManager: the game's sound front: volumes, mute, one-shot sounds and music.
namespace DRAVOLIN.Frame.Audio
{
    public interface IAudioManager
    {
        float Volume_Sound { get; set; }
        float Volume_Music { get; set; }
        bool Mute { get; set; }
        void PlaySound(string name);
        void PlayMusic(string name);
    }
}

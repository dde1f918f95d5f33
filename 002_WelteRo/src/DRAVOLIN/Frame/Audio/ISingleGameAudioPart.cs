/*
 * Contract for an audio part that is registered with and unregistered from an IAudioManager and
 * exposes its music and sound category names.
 */
namespace DRAVOLIN.Frame.Audio
{
    public interface ISingleGameAudioPart
    {
        void OnPartRegistered(IAudioManager parent);
        void OnPartUnRegistered();
        string[] MusicCategories { get; }
        string[] SoundCategories { get; }
    }
}

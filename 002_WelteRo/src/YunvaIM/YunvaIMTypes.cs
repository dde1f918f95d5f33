/*
 * Voice IM delegate and enum types: a one-argument generic callback, a callback taking a
 * CmdChannel and three uint values, and enums for network state, speech languages, log level,
 * output script and speech modes.
 */
namespace YunvaIM
{
    public delegate void Callback<T>(T arg1);

    public delegate void YvCallBack(CmdChannel type, uint cmdid, uint parser, uint context);

    public enum YvNet
    {
        YvNetDisconnect = 0,
        YvNetConnect = 1,
    }

    public enum Yvimspeech_language
    {
        /// <summary>
        /// Values start at 1, so a zeroed Yvimspeech_language names no member.
        /// </summary>
        im_speech_zn = 1,
        im_speech_ct = 2,
        im_speech_en = 3,
    }

    public enum YvlogLevel
    {
        LOG_LEVEL_OFF = 0,
        LOG_LEVEL_DEBUG = 1,
        LOG_LEVEL_INFO = 2,
        LOG_LEVEL_ERROR = 3,
    }

    public enum yvimspeech_outlanguage
    {
        im_speechout_simplified = 0,
        im_speechout_traditional = 1,
    }

    public enum yvspeech
    {
        speech_file = 0,
        speech_file_and_url = 1,
        speech_url = 2,
        speech_live = 3,
    }
}

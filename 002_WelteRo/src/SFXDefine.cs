/// <summary>SoundConfig ids of the fishing UI sounds.</summary>
public enum SFXDefine
{
    ButtonClick = 1,
}

public enum SFX
{
    SFX_Tase = 1,
}

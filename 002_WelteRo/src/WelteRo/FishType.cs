namespace WelteRo
{
    /// <summary>Fish type ids of FishConfig that the code treats specially.</summary>
    public enum FishType
    {
        FISH_GOLDEN_BOMB = 21,
    }

    /// <summary>FishConfig.gaintype: coins, or else trophies.</summary>
    public enum GainTypeEnum
    {
        coins = 1,
    }
}

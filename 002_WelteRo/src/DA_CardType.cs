// DaA card-type thresholds used by the test panel (same values as DaAResolveData's out-card checks).
public enum DA_CardType : byte
{
    CT_BOMB = 5,
    CT_RED_SCREEN = 7,
}

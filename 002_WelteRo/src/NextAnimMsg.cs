/// <summary>
/// Plain holder pairing an animation name with a time and AnimationType.
/// </summary>
internal class NextAnimMsg
{
    public string StrAnimName;
    public float AnimTime = 0.0f;
    public AnimationType AnimType;
}

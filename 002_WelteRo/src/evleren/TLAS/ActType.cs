/*
 * Action kinds, with None (0) as the default value.
 */
namespace evleren.TLAS
{
    public enum ActType
    {
        None = 0,
        BaseSeq = 1,
        ObjectAnimMove = 2,
        Test = 3,
        Test2 = 4,
        PlayAnimator = 5,
        PlaySequence = 6,
    }
}

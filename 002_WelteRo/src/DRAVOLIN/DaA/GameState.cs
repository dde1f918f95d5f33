/*
 * Two game states; default(GameState) is GS_FREE, value 0.
 */
namespace DRAVOLIN.DaA
{
    public enum GameState
    {
        GS_FREE = 0,
        GS_PLAYING = 1,
    }
}

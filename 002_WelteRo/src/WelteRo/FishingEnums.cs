/*
 * Fishing enums for bound sides, bullet spawn points, fish group layouts and fish move motors.
 * Each starts at 0, so the defaults are Top, center, None and BySpline.
 */
namespace WelteRo
{
    public enum BoundSide
    {
        Top = 0,
        Right = 1,
        Bottom = 2,
        Left = 3,
    }

    public enum BulletSpawnEnum
    {
        center = 0,
        left = 1,
        right = 2,
    }

    public enum FishGroupType
    {
        None = 0,
        Queue = 1,
        SphereRand = 2,
        InSameHPlane = 3,
        InSameHPlane_Minus = 4,
    }

    public enum FishMoveMotorType
    {
        BySpline = 0,
        ByAJiMiDe = 1,
        BySplineHelix = 2,
        ByTweenUseSplineData = 3,
    }
}

/*
 * Replays two Spine animations on a SkeletonGraphic at random intervals, each on its own track (1
 * and 2) so they can play side by side. Start launches the second loop as a separate coroutine and
 * then runs the first loop itself.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

public class DoubleSpineBlinkPlayer : MonoBehaviour
{
    const int BlinkTrack1 = 1;
    const int BlinkTrack2 = 2;
    public string blinkAnimation1 = "eye";
    public float minimumDelay1 = .15f, maximumDelay1 = 3.0f;

    public string blinkAnimation2 = "emerge";
    public float minimumDelay2 = .15f, maximumDelay2 = 3.0f;

    // Use this for initialization
    IEnumerator Start()
    {
        StartCoroutine(SecondAnimationBlink());

        var skeletonAnimation = GetComponent<SkeletonGraphic>();
        if (skeletonAnimation == null) yield break;

        while (true)
        {
            skeletonAnimation.AnimationState.SetAnimation(BlinkTrack1, blinkAnimation1, false);
            // Random.Range on floats includes both ends, so with the defaults each replay comes
            // 0.15 to 3 seconds after the previous one.
            yield return new WaitForSeconds(UnityEngine.Random.Range(minimumDelay1, maximumDelay1));
        }
    }


    IEnumerator SecondAnimationBlink()
    {
        var skeletonAnimation = GetComponent<SkeletonGraphic>();
        if (skeletonAnimation == null) yield break;

        while (true)
        {
            skeletonAnimation.AnimationState.SetAnimation(BlinkTrack2, blinkAnimation2, false);
            yield return new WaitForSeconds(UnityEngine.Random.Range(minimumDelay2, maximumDelay2));
        }
    }

    public void StopBlink()
    {
        // Both loops run as coroutines on this behaviour, so this ends both.
        StopAllCoroutines();
    }
}

// SmallAnimDecorateUtil: small attention animations on UI objects.
using UnityEngine;
using DG.Tweening;

public static class SmallAnimDecorateUtil
{
    // Grows the object to fScale times its size and back, fDur seconds each way.
    public static void ScaleHint(GameObject go, float fScale, float fDur)
    {
        Transform tr = go.transform;
        Vector3 baseScale = tr.localScale;
        tr.DOKill(true);
        tr.DOScale(baseScale * fScale, fDur).SetLoops(2, LoopType.Yoyo).OnComplete(() => tr.localScale = baseScale);
    }
}

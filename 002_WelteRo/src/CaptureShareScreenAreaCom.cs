// CaptureShareScreenAreaCom: captures the screen area between two corner points and shares it as an image.
using UnityEngine;

public class CaptureShareScreenAreaCom : MonoBehaviour
{
    public Transform _trLeftBottom;
    public Transform _trRightTop;

    public void LetsSmile(Camera cam)
    {
        StartCoroutine(SingletonMonoBehaviour<ShareManager>.Instance.ShareScreenShotByRect(_trLeftBottom, _trRightTop, cam));
    }
}

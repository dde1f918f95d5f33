/*
 * Scales a perspective camera's field of view once at startup, so screens taller than the
 * reference aspect keep the reference width in view; CDTimeManager is an empty class.
 */
using UnityEngine;
#region 其它帮助类
using evleren;
#endregion

namespace evleren
{
    public class CDTimeManager
    {
       
    }
}
#region  摄影机UI自适应设置
public class CameraScale : MonoBehaviour
{
    public int mNormalWidth = 960;
    // 640
    public int mNormallHeight = 640;
    // Use this for initialization

    void Start()
    {
        Camera curCamera = GetComponent<Camera>();
        if (curCamera == null)
        {
            return;
        }
        int newH = 0;
        // With a 960x640 reference, a 1024x768 screen gives newH = round(960/1024*768) = 720 and a
        // scale of 1.125. A 1920x1080 screen keeps newH at 640 and a scale of 1.
        if (System.Convert.ToSingle(Screen.height) / Screen.width > System.Convert.ToSingle(mNormallHeight) / mNormalWidth)
        {
            newH = Mathf.RoundToInt(System.Convert.ToSingle(mNormalWidth) / Screen.width * Screen.height);
        }
        else
        {
            newH = mNormallHeight;
        }
        float scale = System.Convert.ToSingle(newH * 1f / mNormallHeight);
        // This runs only in Start, so later resolution changes are not applied.
        curCamera.fieldOfView *= scale;
    }
}
#endregion

/*
 * Gives a UI element press feedback. Pressing plays a paused DOTween scale-up to 1.1 over 0.1 s,
 * and releasing plays it backwards. For type 1 it also tweens the "_Speed" float of a per-button
 * material copy. Start builds the tween and the material, and onDown and onUp, hooked through
 * EventTriggerListener, drive both.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonScal : MonoBehaviour
{

    public static class ButtonType { public const int TYPE_MIN = 0, TYPE_5 = 5; }

    public int type ;
    Material gray = null;                       //换色
    float scal = 1.1f;
    float dureTime = 0.1f;
    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(gameObject).onDown = onDown;
        EventTriggerListener.Get(gameObject).onUp = onUp;
        Tweener tweener =transform.DOScale(new Vector3(scal, scal, scal), dureTime);
        // If auto-kill stayed on, the tween would be destroyed after its first completion, and
        // later DOPlayForward or DOPlayBackwards calls would have nothing to play.
        tweener.SetAutoKill(false);
        tweener.Pause();

        if (Global.Instance == null)
            return;

        // Type 1 copies m_Material_Btn and type 2 copies m_Material_Gray, so changes to this
        // button's material leave the shared asset alone. Any other type, or a missing source,
        // keeps the image's own material.
        if (type == 1 && Global.Instance.NumList != null && Global.Instance.NumList.m_Material_Btn != null)
            gray = Instantiate<Material>(Global.Instance.NumList.m_Material_Btn);                 //实例化新的Gray材质
        else if (type == 2 && Global.Instance.NumList != null && Global.Instance.NumList.m_Material_Gray != null)
            gray = Instantiate<Material>(Global.Instance.NumList.m_Material_Gray);                 //实例化新的Gray材质
        else
            gray = null;

        if (gray != null)
            transform.GetComponent<Image>().material = gray;                            //赋值
    }

    public void onDown(GameObject btn)
    {
        transform.DOPlayForward();
        if (gray != null && type == 1)
            gray.DOFloat(0.2f, "_Speed", dureTime);
    }

    public void onUp(GameObject btn)
    {
        transform.DOPlayBackwards();
        if (gray != null && type == 1)
            gray.DOFloat(0.0f, "_Speed", dureTime);
    }
 
}

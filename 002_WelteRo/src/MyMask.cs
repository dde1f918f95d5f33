/*
 * Clips child particle systems to this mask's rectangle by writing the rectangle's bounds into
 * their shared materials once at Start. The bounds come from the mask's position converted into
 * the local space of the Canvas_Lobby canvas, then scaled down when the screen is narrower than
 * the 1136x640 reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyMask : Mask
{
    protected override void Start()
    {
        base.Start();

        int w = Screen.width;       //屏幕宽
        int h = Screen.height;      //屏幕高

        int cw = 1136;      //标准宽
        int ch = 640;       //标准高

        float cRatio = (float)cw / (float)ch;    //标准宽高比
        float sRatio = (float)w / (float)h;      //屏幕宽高比
        float ratio = 1;

        // Example: a 1024x768 screen gives sRatio 1.333 against cRatio 1.775, so ratio is about
        // 1.33; screens as wide as the reference or wider keep ratio 1.
        if (cRatio > sRatio)
        {
            ratio = cRatio / sRatio; //可视面积下降的比率
        }

        Canvas c = GameObject.Find("Canvas_Lobby").GetComponent<Canvas>();
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(c.transform as RectTransform,
                                                                    transform.position, c.GetComponent<Camera>(), out pos))
        {
            RectTransform rt = (RectTransform)transform;
            float minX = rt.rect.x + pos.x;
            float minY = rt.rect.y + pos.y;

            float maxX = minX + rt.rect.width;
            float maxY = minY + rt.rect.height;

            var particles = transform.GetComponentsInChildren<ParticleSystem>();

            foreach (var p in particles)
            {
                p.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinX", minX / 100 / ratio);
                p.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinY", minY / 100 / ratio);

                p.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxX", maxX / 100 / ratio);
                p.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxY", maxY / 100 / ratio);
            }
        }
    }
}

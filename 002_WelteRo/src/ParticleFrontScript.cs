/*
 * Sets one fixed material render queue on every renderer under this object, either at Start or on
 * demand from the inspector's context menu.
 */
using UnityEngine;
using System.Collections;

//New Particle Render Queue
public class ParticleFrontScript : MonoBehaviour {
	public int renderQueue=4000;

    private void Start()
    {
        SetRenderQueue(transform);
    }

    /// <summary>
    /// 依次遍历子物体，每一个子物体进行逻辑处理，再依次进行子物对象的遍历
    /// </summary>
    /// <param name="currentTransform"></param>
    private void SetRenderQueue(Transform currentTransform)
    {

        // Renderers with no shared material are skipped. Writing through material rather than
        // sharedMaterial gives each renderer its own copy, so other objects that use the shared
        // material keep their queue.
        if (currentTransform.GetComponent<Renderer>() != null && currentTransform.GetComponent<Renderer>().sharedMaterial != null)
        {
            currentTransform.GetComponent<Renderer>().material.renderQueue = renderQueue;
        }

        if (currentTransform.childCount != 0)
        {
            foreach (Transform tran in currentTransform)
            {
                SetRenderQueue(tran);
            }
        }
    }


    [ContextMenu("立即执行")]
    void ApplyNow()
    {
        SetRenderQueue(transform);
    }
}

using UnityEngine;

public class Elem_CornEffect : MonoBehaviour
{

    /// <summary>
    /// Hides the parent, so the whole effect disappears, not only this object.
    /// </summary>
    public void DisableMe()
    {
        this.transform.parent.gameObject.SetActive(false);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

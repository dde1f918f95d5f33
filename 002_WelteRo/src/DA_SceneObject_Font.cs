using UnityEngine;

/// <summary>
/// Holds font scene objects, moved onto panel 2.
/// </summary>
public class DA_SceneObject_Font : DA_SceneObjectBase
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

using UnityEngine;

/// <summary>
/// Holds main scene objects, moved onto panel 1.
/// </summary>
public class DA_SceneObject_Main : DA_SceneObjectBase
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

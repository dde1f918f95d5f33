using UnityEngine;

/// <summary>
/// Holds effect scene objects, moved onto panel 3.
/// </summary>
public class DA_SceneObject_Effect : DA_SceneObjectBase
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

using UnityEngine;

/// <summary>
/// Holds background scene objects, moved onto panel 0.
/// </summary>
public class DA_SceneObject_BG : DA_SceneObjectBase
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

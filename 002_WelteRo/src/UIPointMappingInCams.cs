/*
 * Keeps this object over a point seen by another camera, in edit mode as well. The point is mapped
 * to a viewport position in _camSrc and then back to world space through _camDest, while this
 * object keeps its own Z. Nothing happens until all three references are set.
 */
using UnityEngine;

using evleren;

[ExecuteInEditMode]
public class UIPointMappingInCams : MonoBehaviour 
{
    public Camera _camSrc;
    public Transform _ptInSrc;
    public Camera _camDest;

    //----------private:
    private float _fSrcZ;
    private Vector3 _v3UIWorld = Vector3.zero;


	void Update () 
    {
        if (_camSrc == null || _ptInSrc == null || _camDest == null)
            return;

        _fSrcZ = transform.position.z;
        _v3UIWorld = ToolsUseful.GetViewportPointFromWorldPos(_ptInSrc.position, _camSrc);
        _v3UIWorld = ToolsUseful.GetWorldPosFromViewportPoint(_v3UIWorld, _camDest);
        _v3UIWorld.z = _fSrcZ;
        transform.position = _v3UIWorld;        
	}
}

using UnityEngine;

/// <summary>
/// Runs in edit mode as well. No code in this class reads these fields.
/// </summary>
[ExecuteInEditMode]
public class CameraView : MonoBehaviour 
{
    //设置UIOnBounds上下边缘直接的距离
    public float upperDistance = 8.5f;
    public float lowerDistance = 12f;

    private Camera theCamera;	// Camera reference used for bounds calculation
    private Transform tx;		// Transform reference -> faster than component derived one

    public bool _bDrawBoundArea = true;
    public int _nDrawBoundThickNess = 50;


}

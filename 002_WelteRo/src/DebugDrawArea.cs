/*
 * Editor debug helper that keeps one shape request and draws it as gizmos. Callers hand a
 * DrawAreaType and a Hashtable of named parameters to PushDraw, and OnDrawGizmos reads them back
 * on each gizmo pass. Only the CapsuleCast type draws anything, using the pt1, pt2, fR, dir and
 * fScaleDir entries of the table. Awake keeps the first instance in the static field and carries
 * it across scene loads.
 */
using UnityEngine;
using System.Collections;
using evleren;

public class DebugDrawArea : MonoBehaviour
{
    public static DebugDrawArea instance = null;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // A later copy removes only this component and leaves its GameObject in place, so
            // instance keeps pointing at the first one.
            Destroy(this);
        }
    }

    private DrawAreaType _eType;
    private Hashtable _tValues;

    /// <summary>
    /// Each push replaces the previous type and table, since nothing is queued, so only the latest
    /// request is drawn.
    /// </summary>
    public void PushDraw(DrawAreaType eType, Hashtable values)
    {
        Debug.LogWarning("<color=orange>[Warning]</color>---Push Draw !!!~~~~~~~~~");
        _eType = eType;
        _tValues = values;
    }

    /// <summary>
    /// Callback to draw gizmos that are pickable and always drawn.
    /// </summary>
    void OnDrawGizmos()
    {
        if (_eType == DrawAreaType.None || _tValues == null)
        {
            return;
        }

        switch (_eType)
        {
            case DrawAreaType.None:
                break;

            case DrawAreaType.CapsuleCast:
                {
                    Vector3 pt1 = Vector3.zero;
                    Vector3 pt2 = Vector3.zero;
                    float fR = 0;
                    Vector3 dir = Vector3.zero;
                    float fScaleDir = 1;
                    
                    ToolsUseful.GetTableParam<Vector3>(_tValues, "pt1", ref pt1);
                    ToolsUseful.GetTableParam<Vector3>(_tValues, "pt2", ref pt2);
                    ToolsUseful.GetTableParam<float>(_tValues, "fR", ref fR);
                    ToolsUseful.GetTableParam<Vector3>(_tValues, "dir", ref dir);
                    ToolsUseful.GetTableParam<float>(_tValues, "fScaleDir", ref fScaleDir);
                    DrawCapsuleCast(pt1, pt2, fR, dir, fScaleDir);

                    break;
                }

            default:
                break;
        }
    }

    private void DrawCapsuleCast(Vector3 pt1, Vector3 pt2, float fR, Vector3 dir, float fScaleDir = 1)
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(pt1, fR);
        Gizmos.DrawSphere(pt2, fR);

        Gizmos.color = Color.blue;
        // The side lines are offset only along x: with pt1 (0,0,0), pt2 (0,2,0) and fR 0.5 they
        // run at x -0.5 and x 0.5, from y 0 to y 2.
        Vector3 pt1Tmp = pt1;
        pt1Tmp.x -= fR;
        Vector3 pt1Tmp2 = pt1;
        pt1Tmp2.x += fR;

        Vector3 pt2Tmp = pt2;
        pt2Tmp.x -= fR;
        Vector3 pt2Tmp2 = pt2;
        pt2Tmp2.x += fR;

        Gizmos.DrawLine(pt1Tmp, pt2Tmp);
        Gizmos.DrawLine(pt1Tmp2, pt2Tmp2);

        Gizmos.color = Color.red;
        Gizmos.DrawRay(pt1, dir * fScaleDir);
        Gizmos.DrawRay(pt2, dir * fScaleDir);
    }

}

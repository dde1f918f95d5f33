/*
 * Editor helper that builds a helix wound along a Bezier spline. The "Generate" context menu fills
 * _lst, OnDrawGizmos draws the points and the segments between them, and PlayMove tweens _trMove
 * along the points over 20 seconds. The Home key logs the flags value a.
 */
using UnityEngine;
using WelteRo;
using DG.Tweening;
using System.Collections.Generic;

public class TestHelix : MonoBehaviour {

    public AlriRen.QuadraticBezier.BezierSpline _spline;
    public Transform _trMove;


    public hhh a = hhh.AAA | hhh.BBB;

    [System.Flags]
    public enum hhh
    {
        AAA = 1 << 0,
        BBB =  1 << 1,
    }

    List<Vector3> _lst = new List<Vector3>();

    public float _fR = 2;
    public float _fC = 3;
    public float _fCircleCount = 1;

    public int _nCount = 50;

    [ContextMenu("Generate")]
    void Generate()
    {
        _lst.Clear();
        // The loop includes _nCount, giving _nCount + 1 points for ratios from 0 to 1; for
        // example, 51 points when _nCount is 50.
        for(int i = 0;i<= _nCount;++i)
        {
            float fRatio = (float)i / _nCount;
            // The angle runs from 0 to _fCircleCount full turns. The offset advances _fC per
            // radian along X and circles with radius _fR in Y and Z. It is added to the spline
            // point at the same ratio.
            float fAngle = Mathf.Lerp(0, _fCircleCount * 2f * Mathf.PI, fRatio);

            Vector3 vOffA = Vector3.zero;
            Vector3 vOffB = Vector3.zero;
            vOffA = _spline.GetPoint(fRatio);

            _lst.Add(vOffA + new Vector3(
                _fC * fAngle,
                _fR * Mathf.Cos(fAngle),
                _fR * Mathf.Sin(fAngle)));
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Home))
        {
            Debug.Log("<color=green>[log]</color>---" + a);
        }
    }
    void PlayMove()
    {
        _trMove.DOPath(_lst.ToArray(), 20);
    }

    void OnDrawGizmos()
    {
        if (_lst.Count == 0)
            return;
        for (int i = 0; i < _lst.Count - 1;++i)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(_lst[i], 1);

            Gizmos.color = Color.blue;
            Gizmos.DrawLine(_lst[i], _lst[i + 1]);
        }
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(_lst[_lst.Count - 1], 1);

    }
}

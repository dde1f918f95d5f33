/*
 * Builds BezierSpline paths from FishingPathConfig rows and hands each fish a FishPathParam
 * describing how to follow one. GetPathParam reads the row, creates that path's spline as a child
 * on first request and caches it by path id, so fish on the same path share one spline. Each param
 * also gets a copy of the manager's four tuning fields.
 */
using System.Collections.Generic;
using AlriRen.QuadraticBezier;
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// What a move motor needs: the path, the moved transform, the time to cover the path and the
    /// offset of this fish from the path.
    /// </summary>
    public class FishPathParam
    {
        public BezierSpline _spline;
        public Transform _trMove;
        public float _fLifeDur;
        public Vector3 _vOffset;
        public bool _bLoop;
        public float _fHelixRadius;
        public float _fHelixCircleCount;
        public float _fAJiMiDeScale;
        public float _fAJiMiDeCircleCount;
    }

    /// <summary>
    /// Builds one BezierSpline child per FishingPathConfig row on first use: localPos places it,
    /// pathPoints gives its points as x,y,z triples.
    /// </summary>
    public class FishPathManager : MonoBehaviour
    {
        public float _fHelixRadius = 20f;
        public float _fHelixCircleCount = 3f;
        public float _fAJiMiDeScale = 10f;
        public float _fAJiMiDeCircleCount = 6f;

        Dictionary<int, BezierSpline> _dict = new Dictionary<int, BezierSpline>();

        public FishPathParam GetPathParam(int nPathId, float fLifeDur, Transform trMove, Vector3 vOffset)
        {
            // The dictionary indexer throws KeyNotFoundException for an id missing from the table.
            FishingPathConfig config = FishingPathConfig.dic[nPathId];
            BezierSpline spline;
            // A destroyed spline compares equal to null under Unity's overloaded ==, so its path
            // is built again.
            if (!_dict.TryGetValue(nPathId, out spline) || spline == null)
            {
                spline = CreateSpline(config);
                _dict[nPathId] = spline;
            }
            FishPathParam param = new FishPathParam();
            param._spline = spline;
            param._trMove = trMove;
            param._fLifeDur = fLifeDur;
            param._vOffset = vOffset;
            // Any nonzero isLoop counts as looping.
            param._bLoop = config.isLoop != 0;
            // These are copied at call time, so later edits to the manager affect only params made
            // afterwards.
            param._fHelixRadius = _fHelixRadius;
            param._fHelixCircleCount = _fHelixCircleCount;
            param._fAJiMiDeScale = _fAJiMiDeScale;
            param._fAJiMiDeCircleCount = _fAJiMiDeCircleCount;
            return param;
        }

        BezierSpline CreateSpline(FishingPathConfig config)
        {
            GameObject go = new GameObject("FishPath_" + config.Id);
            go.transform.parent = transform;
            float[] pos = config.localPos;
            // With fewer than three values the spline sits at the manager's origin.
            go.transform.localPosition = pos != null && pos.Length >= 3 ? new Vector3(pos[0], pos[1], pos[2]) : Vector3.zero;
            BezierSpline spline = go.AddComponent<BezierSpline>();
            float[] pts = config.pathPoints ?? new float[0];
            // Integer division drops leftover values: 13 floats give 4 points, which is one cubic
            // curve (3n+1 points).
            spline.points = new Vector3[pts.Length / 3];
            for (int i = 0; i < spline.points.Length; i++)
            {
                spline.points[i] = new Vector3(pts[i * 3], pts[i * 3 + 1], pts[i * 3 + 2]);
            }
            return spline;
        }
    }
}

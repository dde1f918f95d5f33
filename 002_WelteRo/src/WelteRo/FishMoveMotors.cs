/*
 * Moves a fish transform along a path that each motor describes as a position for a ratio from 0
 * to 1. The factory picks the motor by type. The shared base measures the path once in InitData,
 * then advances a speed-scaled clock in Update, turning the fish toward a point slightly ahead.
 * InitData must run before ReStart or Update. Clear drops the parameters, which halts Update.
 */
using UnityEngine;

namespace WelteRo
{
    public static class FishMoveMotorFactory
    {
        public static FishMoveMotorBase CreateMotor(FishMoveMotorType type)
        {
            switch (type)
            {
                case FishMoveMotorType.ByAJiMiDe: return new FishMoveMotor_ByAJiMiDePos();
                case FishMoveMotorType.BySplineHelix: return new FishMoveMotor_BySplineHelix();
                case FishMoveMotorType.ByTweenUseSplineData: return new FishMoveMotor_ByTweenUseSplineData();
                // Any other value, including types not listed here, gets the plain spline motor.
                default: return new FishMoveMotor_BySpline();
            }
        }
    }

    /// <summary>
    /// Moves the transform from ratio 0 to 1 of its path over the life time (wrapping when the path
    /// loops), scaled by the global speed and halted by AllPaused or Paused, facing the way it goes.
    /// </summary>
    public abstract class FishMoveMotor_Path : FishMoveMotorBase
    {
        protected const int SampleCount = 32;
        protected FishPathParam _param;
        float _fTime;
        float _fLength;

        // Position on the path at a ratio from 0 to 1, before the fish's offset.
        protected abstract Vector3 Evaluate(float fRatio);

        public override void InitData(FishPathParam param)
        {
            _param = param;
            _fLength = 0f;
            // Sums 32 chords as the path length. Evaluate reads _param, so _param has to be set
            // before this loop runs.
            Vector3 vPrev = Evaluate(0f);
            for (int i = 1; i <= SampleCount; i++)
            {
                Vector3 v = Evaluate((float)i / SampleCount);
                _fLength += Vector3.Distance(vPrev, v);
                vPrev = v;
            }
        }

        public override void ReStart()
        {
            _fTime = 0f;
            _bIsPaused = false;
            // Places the fish at the path start right away, without waiting for the next Update.
            if (_param != null) MoveTo(0f);
        }

        public override void Update()
        {
            if (_param == null || _param._trMove == null || AllPaused || _bIsPaused)
            {
                return;
            }
            _fTime += Time.deltaTime * _fScaleAllSpeedValue;
            // The 0.01 floor keeps a zero life from dividing by zero. For example, a life of 4 s
            // and a time of 5 s gives a ratio of 1.25, which becomes 0.25 on a looping path and 1
            // otherwise.
            float fRatio = _fTime / Mathf.Max(_param._fLifeDur, 0.01f);
            MoveTo(_param._bLoop ? Mathf.Repeat(fRatio, 1f) : Mathf.Clamp01(fRatio));
        }

        void MoveTo(float fRatio)
        {
            Vector3 vPos = Evaluate(fRatio);
            // Near the end the look-ahead is capped at 1, so at ratio 1 the direction is zero and
            // the previous rotation is kept.
            Vector3 vDir = Evaluate(Mathf.Min(fRatio + 0.01f, 1f)) - vPos;
            if (vDir.sqrMagnitude > 1e-6f)
            {
                _param._trMove.rotation = Quaternion.LookRotation(vDir);
            }
            _param._trMove.position = vPos + _param._vOffset;
        }

        public override void Clear()
        {
            _param = null;
        }

        public override float GetVelocity()
        {
            // Mean speed: for example, a length of 20 over a 10 s life at scale 1 gives 2 units
            // per second.
            return _param == null ? 0f : _fLength / Mathf.Max(_param._fLifeDur, 0.01f) * _fScaleAllSpeedValue;
        }
    }

    /// <summary>Follows the spline by its curve parameter.</summary>
    public class FishMoveMotor_BySpline : FishMoveMotor_Path
    {
        protected override Vector3 Evaluate(float fRatio)
        {
            return _param._spline.GetPoint(fRatio);
        }
    }

    /// <summary>Circles the spline on a helix of _fHelixRadius, _fHelixCircleCount turns in all.</summary>
    public class FishMoveMotor_BySplineHelix : FishMoveMotor_Path
    {
        protected override Vector3 Evaluate(float fRatio)
        {
            Vector3 vDir = _param._spline.GetDirection(fRatio);
            // Side axis across the tangent; a tangent along world forward falls back to world up.
            // vUp then completes a frame around the spline.
            Vector3 vSide = Vector3.Cross(vDir, Vector3.forward);
            if (vSide.sqrMagnitude < 1e-6f) vSide = Vector3.Cross(vDir, Vector3.up);
            vSide.Normalize();
            Vector3 vUp = Vector3.Cross(vDir, vSide);
            // A count of 3 sweeps 6π over the whole path, which is three full circles.
            float fAngle = fRatio * _param._fHelixCircleCount * 2f * Mathf.PI;
            return _param._spline.GetPoint(fRatio) + _param._fHelixRadius * (Mathf.Cos(fAngle) * vSide + Mathf.Sin(fAngle) * vUp);
        }
    }

    /// <summary>
    /// An Archimedean spiral (radius = scale * angle) around the path's origin, over
    /// _fAJiMiDeCircleCount half turns.
    /// </summary>
    public class FishMoveMotor_ByAJiMiDePos : FishMoveMotor_Path
    {
        protected override Vector3 Evaluate(float fRatio)
        {
            // π per count gives half turns; the radius grows with the angle, and z stays at the
            // origin's depth.
            float fAngle = fRatio * _param._fAJiMiDeCircleCount * Mathf.PI;
            float fRadius = _param._fAJiMiDeScale * fAngle;
            return _param._spline.transform.position + new Vector3(fRadius * Mathf.Cos(fAngle), -fRadius * Mathf.Sin(fAngle), 0f);
        }
    }

    /// <summary>Follows the spline at an even speed, by the length walked rather than the curve parameter.</summary>
    public class FishMoveMotor_ByTweenUseSplineData : FishMoveMotor_BySpline
    {
        /// <summary>
        /// Cumulative path lengths at the 33 sample points.
        /// </summary>
        float[] _arrLen = new float[SampleCount + 1];

        public override void InitData(FishPathParam param)
        {
            _param = param;
            _arrLen[0] = 0f;
            Vector3 vPrev = base.Evaluate(0f);
            for (int i = 1; i <= SampleCount; i++)
            {
                Vector3 v = base.Evaluate((float)i / SampleCount);
                _arrLen[i] = _arrLen[i - 1] + Vector3.Distance(vPrev, v);
                vPrev = v;
            }
            // Runs after the table is filled, because the base measures length through this
            // class's Evaluate, which reads _arrLen.
            base.InitData(param);
        }

        protected override Vector3 Evaluate(float fRatio)
        {
            // Finds the sample segment that holds this length and interpolates within it. For
            // example, with a total of 10 and ratio 0.5, fLen is 5; if _arrLen[15] is 4.8 and
            // _arrLen[16] is 5.3, fPart is 0.4 and the spline parameter is 15.4/32.
            float fLen = Mathf.Clamp01(fRatio) * _arrLen[SampleCount];
            int i = 0;
            while (i < SampleCount - 1 && _arrLen[i + 1] < fLen) i++;
            float fSeg = _arrLen[i + 1] - _arrLen[i];
            // A zero-length segment is given part 0 instead of a division by zero.
            float fPart = fSeg > 0f ? (fLen - _arrLen[i]) / fSeg : 0f;
            return base.Evaluate((i + fPart) / SampleCount);
        }
    }
}

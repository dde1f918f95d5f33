/*
 * Test component that creates a motor from FishMoveMotorFactory on Start and restarts it. It then
 * advances the motor by calling its Update once per frame from this component's Update.
 */
using UnityEngine;

namespace WelteRo
{
    public class FishMoveMotorTestCom : MonoBehaviour
    {

        FishMoveMotor_ByAJiMiDePos _motor;

        public float _fMoveDur = 20f;
        Vector3 _moveOff = Vector3.zero;

        void Start()
        {
            _motor = FishMoveMotorFactory.CreateMotor(FishMoveMotorType.ByAJiMiDe) as FishMoveMotor_ByAJiMiDePos;

            FishingPathConfig fpc = FishingPathConfig.dic[2016];
            _motor.ReStart();
        }

        Vector3 MoveOffFunc(AlriRen.QuadraticBezier.BezierSpline spline, float fRatio)
        {
            return spline.GetDirection(fRatio);
        }

        void Update()
        {
            // The motor moves only while this component is enabled and updating.
            _motor.Update();
        }



        void OnDrawGizmos()
        {
            Gizmos.color = Color.black;
        }

    }
}

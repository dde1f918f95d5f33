/*
 * Places a group's fish in a layered fan around the first fish; all of them follow the define's
 * path and differ only by a fixed offset.
 */
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// 同一水平面的鱼鱼群（金字塔）
    /// </summary>
    public class FishGroup_InSameHPlane : FireThing_FishGroup
    {
        float _fFishIntervalDist = -1;
        float _fSqrt3_2 = 0.866f;
        public bool _bMinus;

        void GenerateRelative(ref Vector3 outPos, int nIndex)
        {
            // Indexes 1 and 2 share row 1, and 3 and 4 share row 2. For spacing d, index 1 gives
            // (0.866d, -d/4, -d/2) and index 2 gives (0.866d, d/2, d/2).
            int row = (int)((nIndex + 1) / 2f);
            outPos.x = row * _fSqrt3_2 * _fFishIntervalDist * (_bMinus ? (-1) : 1);
            outPos.y = nIndex * _fFishIntervalDist / ((nIndex % 2 == 0) ? 4 : -4);
            outPos.z = (row / 2f) * _fFishIntervalDist * ((nIndex % 2 == 0) ? 1 : (-1));
        }

        protected override void AddFish(int nUid, FireThing_BaseFish fishEntity)
        {
            base.AddFish(nUid, fishEntity);
            int i = _dictFish.Count;
            if (i == 1)
            {
                // The spacing comes from the first fish's bound radius, so it is set before any
                // offset is computed.
                _fFishIntervalDist = fishEntity.GetBoundRadius() * UnityEngine.Random.Range(1.7f, 3f);
            }
            Vector3 vPos = Vector3.zero;
            if (i > 1)
            {
                this.GenerateRelative(ref vPos, i - 1);
            }
            var motor = FishMoveMotorFactory.CreateMotor((FishMoveMotorType)(FishingPathConfig.dic[FishDefineConfig.dic[_nDefId].pathID].pathType));
            motor.InitData(WelteRoScene.Instance.mgrFishPath.GetPathParam(FishDefineConfig.dic[_nDefId].pathID, FishDefineConfig.dic[_nDefId].lifeDur, fishEntity.transform, vPos));
            fishEntity.moveMotor = motor;
            fishEntity.FishStart();
        }
    }
}

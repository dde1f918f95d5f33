/*
 * Spreads a group's fish over a sphere around a shared path. Each fish follows the define's path
 * with its own offset and a random animation slowdown.
 */
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// 球型内部的鱼群
    /// </summary>
    public class FishGroup_InSphere : FireThing_FishGroup
    {
        FishDefineConfig _fishDefine;

        float fIncrement = 2.4f;
        float fOff;
        float _fFishRadius;
        int _nFishCount;

        protected override void OnGroupCreated()
        {
            _fishDefine = FishDefineConfig.dic[_nDefId];
            if (!FishingPathConfig.dic.ContainsKey(_fishDefine.pathID))
            {
			Debug.LogError("<color=red>[Error]</color>---FishGroup_InSphere找不到PahtID:" + _fishDefine.pathID);
                // Without a path, the group destroys itself before any fish is spawned.
                OnThingDestroy();
                return;
            }
            _nFishCount = 0;
            for (int i = 0; i < _fishDefine.fishCountInGroup.Length; i++)
            {
                _nFishCount += _fishDefine.fishCountInGroup[i];
            }
            // fOff is the vertical step on the unit sphere: 4 fish give 0.5, so y runs -0.75,
            // -0.25, 0.25, 0.75.
            fOff = 2f / _nFishCount;

            base.OnGroupCreated();
        }

        protected override void AddFish(int nUid, FireThing_BaseFish fishEntity)
        {
            // Read before base.AddFish, so the first fish uses index 0.
            var y = _dictFish.Count * fOff - 1 + (fOff / 2f);
            var r = Mathf.Sqrt(1 - y * y);
            // The angle advances 2.4 radians per index, plus a random whole number of steps below
            // the fish count.
            var phi = (_dictFish.Count + UnityEngine.Random.Range(0, _nFishCount)) * fIncrement;
            base.AddFish(nUid, fishEntity);
            // The radius comes from each fish's own bound radius, so fish of different sizes sit
            // on different shells.
            _fFishRadius = fishEntity.GetBoundRadius() * UnityEngine.Random.Range(2f, 3f); ;

            var motor = FishMoveMotorFactory.CreateMotor((FishMoveMotorType)(FishingPathConfig.dic[_fishDefine.pathID].pathType));
            motor.InitData(WelteRoScene.Instance.mgrFishPath.GetPathParam(_fishDefine.pathID, _fishDefine.lifeDur, fishEntity.transform,
                new Vector3(Mathf.Cos(phi) * r, y, Mathf.Sin(phi) * r) * _fFishRadius));
            fishEntity.moveMotor = motor;
            fishEntity.FishStart();

            // 设置一点随机动画
            fishEntity.fishAnim.SlowAnimInDur(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 5f));
        }
    }
}

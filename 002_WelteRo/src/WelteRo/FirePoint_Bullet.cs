/*
 * Bullet launcher that spawns bullets from a UI-space cannon into the 2D game world. Fire maps
 * each create point through the UI camera to screen coordinates and then into the 2D world camera,
 * and creates one bullet there through CreateThing. In the after-create callback it sets the
 * follow mode, charges the player's coins for the current level and turns body rotation on or off.
 * In the scene's shotgun mode this runs for the center, left and right points; otherwise it runs
 * for the center only.
 */
using System.Collections.Generic;
using DG.Tweening;
using evleren;
using UnityEngine;


namespace WelteRo
{
    //基础子弹发射器
    public class FirePoint_Bullet : FirePoint_Common
    {
        /// <summary>
        /// 这些等级旋转的子弹
        /// </summary>
        public List<int> _lstBulletNeedRotateLv = null;

        /// <summary>
        /// 摄像机 UI
        /// </summary>
        public Camera NewSeeCameraUIRoot;

        /// <summary>
        /// This level sets both the price of each shot and whether bullets spin; it is set from
        /// outside through Lv.
        /// </summary>
        private int _nLv = 0;
        public int Lv
        {
            get { return _nLv; }
            set { _nLv = value; }
        }

        /// <summary>
        /// 子弹旋转速度
        /// </summary>
        public float _fRotateBulletSpeed = -2000;

        public override void Fire()
        {
            // This override replaces FirePoint_Common.Fire without calling it, so only the steps
            // below run.
            if (WelteRoScene.Instance.cannonData.IsShotGun)
            {
                Vector3 v3ViewCenter = _trCreatePosCenter.position;
                Vector3 screenPos = ToolsUseful.GetScreenPos(v3ViewCenter, WelteRoScene.Instance._uIRootCamera);
                // The screen position from the UI camera is turned back into a world point with
                // the 2D world camera, so the bullet appears where the cannon point is seen on
                // screen.
                Vector3 v3WorldPosSetDepthZero = ToolsUseful.GetWorldPos(screenPos, WelteRoScene.Instance._cam2DWorld);

                Vector3 v3ViewCenterLeft = _trCreatePosLeft.position;
                Vector3 screenPosLeft = ToolsUseful.GetScreenPos(v3ViewCenterLeft, WelteRoScene.Instance._uIRootCamera);
                Vector3 v3WorldPosSetDepthZeroLeft = ToolsUseful.GetWorldPos(screenPosLeft, WelteRoScene.Instance._cam2DWorld);

                Vector3 v3ViewCenterRight = _trCreatePosRight.position;
                Vector3 screenPosRight = ToolsUseful.GetScreenPos(v3ViewCenterRight, WelteRoScene.Instance._uIRootCamera);
                Vector3 v3WorldPosSetDepthZeroRight = ToolsUseful.GetWorldPos(screenPosRight, WelteRoScene.Instance._cam2DWorld);

                Vector3[] arryV3 = { v3WorldPosSetDepthZero, v3WorldPosSetDepthZeroLeft, v3WorldPosSetDepthZeroRight };
                // The array index matches the spawn side (0 center, 1 left, 2 right), and that
                // side is handed on to CreateThing as bse.
                for (int i = 0; i < arryV3.Length; ++i)
                {
                    BulletSpawnEnum bse = BulletSpawnEnum.center;
                    switch (i)
                    {
                        case 0:
                            bse = BulletSpawnEnum.center;
                            break;
                        case 1:
                            bse = BulletSpawnEnum.left;
                            break;
                        case 2:
                            bse = BulletSpawnEnum.right;
                            break;
                    }

                    // The lambda is passed as the after-create action, so it runs once the bullet
                    // has been initialised.
                    CreateThing(arryV3[i], bse, null, (BaseFireThing thing) =>
                    {
                        FireThing_BulletBase fbcb = thing as FireThing_BulletBase;
                        // With no subscriber on _eventChangeBulletFollow, the follow component is
                        // switched off; with a subscriber, the subscriber receives the bullet
                        // instead.
                        if (_eventChangeBulletFollow == null)
                        {
                            //不是点鱼追踪子弹的时候，就不用每次重复创建，用以前创建的直接飞出去而已
                            fbcb.gameObject.GetComponent<FishingSkillFollowModeWithBullet>().CloseFllowMode();
                        }

                        if (_eventChangeBulletFollow != null)
                        {
                            _eventChangeBulletFollow(fbcb);
                        }

                        //扣除金币
                        int nLostBulletCoin = WelteRoScene.Instance.playerData.GetBulletCostCoinCount(_nLv);
                        // Cost is charged per bullet, so a shotgun volley charges three times: a
                        // level costing 10 coins takes 30.
                        WelteRoScene.Instance.playerData.AddCoin(-nLostBulletCoin);

                        //是否旋转子弹
                        if (_lstBulletNeedRotateLv != null && _lstBulletNeedRotateLv.Contains(_nLv))
                        {
                            // Only levels listed in _lstBulletNeedRotateLv spin, at
                            // _fRotateBulletSpeed; a null list means no level spins.
                            fbcb.SetIsRotateBody(true, _fRotateBulletSpeed);
                        }
                        else
                        {
                            fbcb.SetIsRotateBody(false, 0);
                        }
                    });

                    // The base FireEffect does nothing; here it is called once per bullet, at that
                    // bullet's position.
                    FireEffect(arryV3[i], false);
                }
            }
            else
            {
                //这样创建是【直射 】的子弹
                Vector3 v3ViewCenter = _trCreatePosCenter.position;
                Vector3 screenPosView = ToolsUseful.GetScreenPos(v3ViewCenter, WelteRoScene.Instance._uIRootCamera);
                Vector3 v3WorldPosSetDepthZero = ToolsUseful.GetWorldPos(screenPosView, WelteRoScene.Instance._cam2DWorld);
                CreateThing(v3WorldPosSetDepthZero, BulletSpawnEnum.center, null, (BaseFireThing thing) =>
                {
                    FireThing_BulletBase fbcb = thing as FireThing_BulletBase;

                    if (_eventChangeBulletFollow == null)
                    {
                        //不是点鱼追踪子弹的时候，就不用每次重复创建，用以前创建的直接飞出去而已
                        fbcb.gameObject.GetComponent<FishingSkillFollowModeWithBullet>().CloseFllowMode();
                    }

                    if (_eventChangeBulletFollow != null)
                    {
                        _eventChangeBulletFollow(fbcb);
                    }

                    //扣除金币
                    int nLostBulletCoin = WelteRoScene.Instance.playerData.GetBulletCostCoinCount(_nLv);
                    WelteRoScene.Instance.playerData.AddCoin(-nLostBulletCoin);

                    //是否旋转子弹
                    if (_lstBulletNeedRotateLv != null && _lstBulletNeedRotateLv.Contains(_nLv))
                    {
                        fbcb.SetIsRotateBody(true, _fRotateBulletSpeed);
                    }
                    else
                    {
                        fbcb.SetIsRotateBody(false, 0);
                    }
                });

                FireEffect(v3WorldPosSetDepthZero);
            }
        }

        public delegate void ChangeBulletFollow(FireThing_BulletBase bullet);
        /// <summary>
        /// Subscribers receive each bullet right after it is created, and having any subscriber
        /// also keeps the bullet's follow mode open.
        /// </summary>
        public event ChangeBulletFollow _eventChangeBulletFollow;//子弹追踪

    }
}

/*
 * Net launcher: Fire spawns one net at the center point and, after creation, passes it as a
 * FireThing_FishingNetFindMode to the _eventSetNetLayer subscribers. SetInitData stores a
 * direction and a level that are read back through CreatePosInGameCamDir and Lev.
 */
using DG.Tweening;
using evleren;
using UnityEngine;


namespace WelteRo
{
    //次级渔网发射器
    public class FirePoint_Net : FirePoint_Common
    {
        public delegate void SetNetLayerSameOnBullet(FireThing_FishingNetFindMode ffnf);
        public event SetNetLayerSameOnBullet _eventSetNetLayer;

        Vector3 _dir = Vector3.zero;
        int _nLv = 0;

        public Vector3 CreatePosInGameCamDir
        {
            get {return _dir;    }
        }
        public int Lev
        {
            get { return _nLv; }
        }

        public override void Fire()
        {
            CreateThing(_trCreatePosCenter.position, BulletSpawnEnum.center, null, (BaseFireThing thing) =>
            {
                FireThing_FishingNetFindMode ffnf = thing as FireThing_FishingNetFindMode;
                _eventSetNetLayer(ffnf);
            });
        }

        /// <summary>
        /// Both values stay zero until this is called.
        /// </summary>
        public void SetInitData(Vector3 dir, int nLev)
        {
            _dir = dir;
            _nLv = nLev;
        }

    }

}

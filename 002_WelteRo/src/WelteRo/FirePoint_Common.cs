/*
 * Base launcher that holds a prefab plus the transforms that decide where things spawn and which
 * way they face. Fire spawns one object at the center create point through CreateThing.
 * CreateThing takes the object from the pool, turns it to face GetDir and runs the optional
 * before-action. It then initialises the object as a bullet or as another thing, depending on the
 * prefab's tag, and finally runs the optional after-action.
 */
using UnityEngine;

namespace WelteRo
{
    // 发射器基类
    public class FirePoint_Common : BaseFirePoint
    {
        /// <summary>
        /// 子弹等实体
        /// </summary>
        public Transform _prefabFireThing = null;

        /// <summary>
        /// 发射点位置(决定角度用的，如果没有这这个位置，就用fire出来的这个对象的位置)
        /// </summary>
        public Transform _trFirePointBodyPos = null;
        public Transform _trCreatePosCenter = null;
        public Transform _trCreatePosLeft = null;
        public Transform _trCreatePosRight = null;

        /// <summary>
        /// If neither transform is assigned, both fall back to this transform, GetDir becomes the
        /// zero vector and spawned objects get a z angle of Atan2(0,0) = 0.
        /// </summary>
        void Awake()
        {
            if (_trFirePointBodyPos == null)
            {
                _trFirePointBodyPos = transform;
            }

            if (_trCreatePosCenter == null)
            {
                _trCreatePosCenter =  _trFirePointBodyPos;
            }
        }

        public override void Fire()
        {
            base.Fire();

            Vector3 v3FirePos = _trCreatePosCenter.position;
            CreateThing(v3FirePos, BulletSpawnEnum.center);

            FireEffect(v3FirePos);
        }

        public override Vector3 GetDir()
        {
            return (_trCreatePosCenter.position - _trFirePointBodyPos.position).normalized;
        }

        /// <summary>
        /// 创建一个实物(子弹、渔网等等)
        /// </summary>
        /// <param name="v3CreatePos">位置</param>
        /// <param name="actionBeforeCreate">创建之前执行的任务</param>
        /// <param name="actionAfterCreate">创建之后执行的任务</param>
        public virtual void CreateThing(Vector3 v3CreatePos, BulletSpawnEnum bse, System.Action<BaseFireThing> actionBeforeCreate = null, System.Action<BaseFireThing> actionAfterCreate = null)
        {
            // Without a prefab nothing is created and neither action runs.
            if (_prefabFireThing == null)
                return;

            GameObject obj = ObjectPoolController.Instantiate(_prefabFireThing.gameObject, v3CreatePos, Quaternion.identity) as GameObject;
            // The pooled object is switched on if it is inactive, before any setup touches it.
            if (!obj.activeInHierarchy)
            {
                obj.SetActive(true);
            }

            // The z angle comes from the direction: a GetDir of (0,1,0) gives 90 degrees, and
            // (-1,0,0) gives 180.
            float rotateZ = Mathf.Atan2(GetDir().y, GetDir().x) * Mathf.Rad2Deg;
            Vector3 v3ObjEulerTemp = obj.transform.eulerAngles;
            v3ObjEulerTemp.z = rotateZ;
            obj.transform.eulerAngles = v3ObjEulerTemp;

            var thing = obj.GetComponent<BaseFireThing>();

            //创建子弹前的一些行为
            if (actionBeforeCreate != null)
            {
                actionBeforeCreate(thing);
            }

            //根据不同发射类型，调用不同的发射物体自己的init接口来初始化数据
            if (_prefabFireThing.gameObject.tag == "bullet")
            {
                thing.CreatBullet(this, bse);
            }
            else
            {
                thing.OnThingCreate(this);
            }

            //创建子弹后的一些行为
            if (actionAfterCreate != null)
            {
                actionAfterCreate(thing);
            }
        }

        public override Vector3 GiveYouBulletRotate(BulletSpawnEnum bse)
        {
            // Each case returns the unit direction from the body point to that side's create
            // point; any other value falls back to center.
            switch (bse)
            {
                case BulletSpawnEnum.center:
                    Vector3 v3Dir = _trCreatePosCenter.position - _trFirePointBodyPos.position;
                    return v3Dir.normalized;
                case BulletSpawnEnum.left:
                    Vector3 v3DirLeft = _trCreatePosLeft.position - _trFirePointBodyPos.position;
                    return v3DirLeft.normalized;
                case BulletSpawnEnum.right:
                    Vector3 v3DirRight = _trCreatePosRight.position - _trFirePointBodyPos.position;
                    return v3DirRight.normalized;
                default:
                    return (_trCreatePosCenter.position - _trFirePointBodyPos.position).normalized;
            }
        }

        /// <summary>
        /// 发射器发射子弹
        /// </summary>
        /// <param name="effectPos"></param>
        /// <param name="bCreateBulletAfterEffect">是否合成器子弹创建之后（不要合成器子弹创建之前）</param>
        protected virtual void FireEffect(Vector3 effectPos, bool bCreateBulletAfterEffect = false)
        {
        }
    }
}

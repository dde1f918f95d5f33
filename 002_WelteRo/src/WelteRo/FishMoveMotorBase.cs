using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// 基本可以负责所有模型的运动，控制
    /// </summary>
    public class FishMoveMotorBase
    {
        /// <summary>
        /// 全局暂停
        /// </summary>
        public static bool AllPaused;

        /// <summary>
        /// A per-motor pause, separate from the static AllPaused. The base class only stores it.
        /// </summary>
        protected bool _bIsPaused;

        /// <summary>
        /// 全局暂立速度
        /// </summary>
        protected static float _fScaleAllSpeedValue = 1.0f;

        /// <summary>
        /// 设置全局速度
        /// </summary>
        /// <param name="fScale"></param>
        public static void SetScaleAllSpeed(float fScale)
        {
            // Static, so it is shared by every motor and survives scene loads. WelteRoScene
            // resets it to 1.
            _fScaleAllSpeedValue = fScale;
        }

        public virtual void InitData(FishPathParam param)
        {
            
        }

        public virtual void ReStart()
        {
             
        }

        public virtual void Update()
        {
         
        }


        public virtual void Paused(bool bIsPaused)
        {
            _bIsPaused = bIsPaused;
        }

        public virtual void Clear()
        {
         
        }


        /// <summary>
        /// The base motor reports 0. Subclasses return their real speed.
        /// </summary>
        public virtual float GetVelocity()
        {
            return 0f;
        }

        public virtual void OnDrawGizmos()
        {
            
        }
    }
}

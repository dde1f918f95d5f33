/*
 * Bullet base that moves itself each frame without physics. Update first steps the position along
 * _dirMove at _fSpeedForce units per second and bounces off the fishing tank's edges. It then
 * turns the object to face its direction and can spin the body sprite. OnThingCreate or
 * CreatBullet must set the level, sprite, destroy effect and direction before the bullet moves.
 * OnThingDestroy plays the effect and hands the object to ObjectPoolController. The static
 * PauseAllCast flag is shared by all bullets, and the ray-cast subclass checks it.
 */
using UnityEngine;
using System.Collections;
using evleren;

namespace WelteRo
{
	public class FireThing_BulletBase : BaseFireThing 
	{
		/// <summary>
		/// The fish-boom switching state sets this to true on entry and clears it on exit, so
		/// ray-cast bullets find no fish during the switch.
		/// </summary>
		public static bool PauseAllCast = false ;

		/// <summary>
		/// Keeps the starting direction, because _dirMove flips whenever the bullet bounces.
		/// </summary>
		public Vector3 bornDir;
		
		/// <summary>
		/// UpdateMove multiplies this by deltaTime, so it acts as units per second. For example, a
		/// value of 10 with a 0.02 s frame moves the bullet 0.2 units that frame.
		/// </summary>
		public float _fSpeedForce = 20000.0f ;

        public FirePoint_Net _fpFishingNet ;
		
		public string _strDestroyEffectName ;
		
		protected bool _bRotateBody ;
		
		protected float _fRotateBodySpeed = -2000.0f ;
		
		protected SpriteRenderer _bodySprite ;
		
		protected int _nLv ;
		
		protected Quaternion _srcBodyRotation ;
		
		private float _fAngleTmp ;
		private Vector3 _angleTmp = Vector3.zero ;
		public Vector3 _dirMove = Vector3.zero ;
		
		private Vector3 _posSaved = Vector3.zero ;
		protected virtual void Awake()
		{
			_bodySprite = GetComponentInChildren<SpriteRenderer>() ;
			if(_bodySprite == null)
			{
				Debug.LogWarning("<color=orange>[Warning]</color>---子弹没有SpriteRenderer!!") ;
			}
			
			// Saves the sprite's original rotation so ChangeBodySprite can undo any spin when the
			// bullet is set up again.
			_srcBodyRotation = _bodySprite.transform.localRotation ;
		}
		
		protected virtual void Update()
		{
			// Moving comes before aiming, so the angle already reflects any bounce made this
			// frame.
			UpdateMove() ;
			
			Update_Angle();
			
			Update_RotateBody() ;
		}
		
		void Update_RotateBody()
		{
			if(_bRotateBody)
			{
				_bodySprite.transform.Rotate(0.0f, 0.0f, _fRotateBodySpeed * Time.deltaTime) ;
			}
		}
		
		void UpdateMove()
		{
		    // Saves the position before the step so that a step leaving the tank can be undone.
		    _posSaved = this.transform.position; 
			this.transform.position += (_fSpeedForce * Time.deltaTime) * _dirMove ;



            Vector3 pos = this.transform.position; 
		    // Indices of tankSidePos as used here: 0 is the top bound, 1 the right, 2 the bottom
		    // and 3 the left.
		    if ((pos.y < WelteRoScene.Instance._fishingTank.tankSidePos[2].y )
             || (pos.y > WelteRoScene.Instance._fishingTank.tankSidePos[0].y ))
		    {
		        // Out of bounds on y: the step is undone and the vertical part of the direction is
		        // reversed. For example, (0.6, 0.8) becomes (0.6, -0.8).
		        this.transform.position = _posSaved;
		        _dirMove.y = - _dirMove.y ;
		    }

		    // The x check uses the same post-step position, so hitting a corner reverses both
		    // parts. For example, (0.6, 0.8) becomes (-0.6, -0.8).
		    if ((pos.x < WelteRoScene.Instance._fishingTank.tankSidePos[3].x)
             || (pos.x > WelteRoScene.Instance._fishingTank.tankSidePos[1].x))
		    {
		        this.transform.position = _posSaved;
		        _dirMove.x = - _dirMove.x ;
		    }
		}
		
		void Update_Angle()
		{
			// Atan2 of the direction gives the heading in degrees about z, so the local x axis
			// points the way the bullet travels. For example, direction (0, 1) gives 90.
			_fAngleTmp = Mathf.Atan2(_dirMove.y, _dirMove.x) * Mathf.Rad2Deg ;
			_angleTmp = transform.eulerAngles ;
			_angleTmp.z = _fAngleTmp ;

			transform.eulerAngles = _angleTmp ;
		}
		
		public override void OnThingCreate(BaseFirePoint pt)
		{
			base.OnThingCreate(pt) ;
			
			// pt must be a FirePoint_Bullet; with any other type the as-cast leaves fp null.
			FirePoint_Bullet fp = pt as FirePoint_Bullet ;
			
			_nLv = fp.Lv ;


            // The level indexes a configured table that names the destroy effect, so _nLv must lie
            // within that table's range.
            _strDestroyEffectName = Define.PathName_Effect + "/" + Define.Prefix_BulletDesEffect + GameDefine.dic[Define.GameDefineID_BulletLvMapDesEffectIndex].defineType[_nLv];
			
			ChangeBodySprite(_nLv) ;
			
			// Both fields start from the fire point's direction, and only _dirMove changes when
			// the bullet bounces.
			bornDir = pt.GetDir() ;
            _dirMove = pt.GetDir() ;
            print(_dirMove);
		}

        /// <summary>
        /// Setup used when a spawn pattern is given. Level, effect and sprite are set the same way,
        /// but the direction comes from GiveYouBulletRotate for the given BulletSpawnEnum.
        /// </summary>
        public override void CreatBullet(BaseFirePoint pt, BulletSpawnEnum bse)
        {
            base.CreatBullet(pt, bse);

            FirePoint_Bullet fp = pt as FirePoint_Bullet;

            _nLv = fp.Lv;
             

            _strDestroyEffectName = Define.PathName_Effect + "/" + Define.Prefix_BulletDesEffect + GameDefine.dic[Define.GameDefineID_BulletLvMapDesEffectIndex].defineType[_nLv];

            ChangeBodySprite(_nLv);
            bornDir = pt.GiveYouBulletRotate(bse);
            _dirMove = pt.GiveYouBulletRotate(bse);
        }

		public override void OnThingDestroy()
		{
			base.OnThingDestroy() ;
			
			PlayBulletDestroyEffect() ;
			
			ObjectPoolController.Destroy(gameObject) ;
		}
		
		public virtual void SetIsRotateBody(bool bRotate, float fRotateSpeed)
		{
			_bRotateBody = bRotate ;
			_fRotateBodySpeed = fRotateSpeed ;
		}
		
		protected virtual void ChangeBodySprite(int nLv)
		{
			// Sprite names are one-based, so level 0 loads the sprite whose name ends in 1.
			string _strPath = Define.PathName_FishingBulletSprite + "/" + Define.Prefix_BulletSpriteName + (nLv + 1).ToString();
			
			WelteRoLoadedPrefabContainer.Instance.LoadRealSprite(Define.PathName_Fishing, _strPath,
			(Sprite s) =>
			{
				// A null result leaves the previous sprite in place.
				if(s != null)
				{
					_bodySprite.sprite = s ;
				}
			}) ;
			
			// The rotation is reset here rather than in the callback, so the body starts straight
			// whenever the callback runs.
			_bodySprite.transform.localRotation = _srcBodyRotation ;
		}
		
		
		protected virtual void PlayBulletDestroyEffect()
		{
			if (_strDestroyEffectName.Length > 0)
			{
				Hashtable ht = ToolsUseful.Hash(
					"name", _strDestroyEffectName,
					"folder", Define.PathName_Fishing,
					"position", transform.position
					);

				OneShotEffectMgr.Instance().OneShotParticleEffect(ht, null, null);
			}
		}
	}
}

/*
 * Bullet that looks for fish by ray. Each physics step it takes its screen position under the 2D
 * world camera and turns it into a world point for the game camera. It then casts a ray from the
 * game camera through that point against the fish layers. A hit only sets a flag. The next Update
 * fires the linked net fire point with the ray direction and the bullet's level, turns off the
 * follow component and destroys the bullet. Casting stops while PauseAllCast is set or a net is
 * already waiting to fire.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
	public class FireThing_Bullet_RayCastMode : FireThing_BulletBase 
	{
		public float _fRayRadius ;
		
		public bool _bDrawDebugRay ;
		
		public int _nCheckLayer ;
		
		private RaycastHit[] _hits ;
		private bool _bNeedFireNet ;
		
		private Vector3 _posInGameCam = Vector3.zero ;
		private Vector3 _posTmp = Vector3.zero ;
		private Vector3 _dirInGame = Vector3.zero ;

		private int[] _nHitIds = new int[1] ;
		
		protected override void Awake()
		{
			base.Awake() ;
			
			// The mask joins the normal and auto-aim fish layers. SetNetLayer also hands it to
			// nets.
			_nCheckLayer = ToolsUseful.GetLayerValue(Define.LayerName_Fish) | ToolsUseful.GetLayerValue(Define.LayerName_AutoAimFish) ;
			
			// Nets configured through this fire point's event get this bullet's mask.
			// _fpFishingNet must be set before Awake, and OnDestroy removes the handler.
			_fpFishingNet._eventSetNetLayer += SetNetLayer ;
		}

		void SetNetLayer(FireThing_FishingNetFindMode ffnf)
		{
			ffnf._nCheckLayer = _nCheckLayer ;
		}
		
		public override void OnThingCreate (BaseFirePoint pt)
		{
			base.OnThingCreate (pt);
			// Clears any hit left over from the object's previous use.
			_bNeedFireNet = false ;
		}
		
		void FixedUpdate()
		{
			// 每帧都发射一条射线，如果命中则发射渔网
			
			if(PauseAllCast || _bNeedFireNet)
			{
				return ;
			}
			ProfilerSample.BeginSample("BulletRayCast" ) ;
			// Screen position under the 2D camera, turned into a game-camera world point, so the
			// ray passes through where the bullet appears on screen.
			_posTmp = ToolsUseful.GetScreenPos(transform.position, WelteRoScene.Instance._cam2DWorld) ;
			
			_posInGameCam = ToolsUseful.GetWorldPos(_posTmp, WelteRoScene.Instance._camGame) ;
			
			_dirInGame = Vector3.Normalize(_posInGameCam - WelteRoScene.Instance._camGame.transform.position) ;
			
			bool isHit = Physics.Raycast(WelteRoScene.Instance._camGame.transform.position,
			                             _dirInGame,
			                             Mathf.Infinity,
			                             _nCheckLayer) ;
			
			if(isHit)
			{
				// The net is fired later, in Update, not inside the physics step.
				_bNeedFireNet = true ;
			}
			
			ProfilerSample.EndSample();
		}
		
		protected override void Update ()
		{
			base.Update() ;
			
			if(_bNeedFireNet)
			{
				// The flag is cleared first, so each hit fires one net.
				_bNeedFireNet = false ;
				
				
				if(_fpFishingNet != null)
				{
					_fpFishingNet.SetInitData(_dirInGame, _nLv) ;
					_fpFishingNet.Fire() ;
				}
				
                // Requires a FishingSkillFollowModeWithBullet component on the same object.
                GetComponent<FishingSkillFollowModeWithBullet>().enabled = false;
				OnThingDestroy() ;
			}
		}
		
		void OnDrawGizmos()
		{
			if(Application.isPlaying && _bDrawDebugRay)
			{
				Gizmos.color = Color.magenta ;
				
				Gizmos.DrawSphere(_posInGameCam, 3.0f) ;
				
				Gizmos.DrawRay(WelteRoScene.Instance._camGame.transform.position ,
				               Vector3.Normalize(_posInGameCam - WelteRoScene.Instance._camGame.transform.position) * 1000.0f) ;
			}
		}
		
		void OnDestroy()
		{
			_fpFishingNet._eventSetNetLayer -= SetNetLayer ;
		}
	}
}

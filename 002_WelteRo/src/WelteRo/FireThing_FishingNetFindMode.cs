/*
 * Net that finds its fish in a single sweep. On its first Update after creation it casts a sphere
 * from the game camera along the fire point's direction and records up to the net's maximum of hit
 * fish ids. It plays each fish's attacked animation and, in local play, applies the hits directly.
 * It then sends a hit request and lives until its timer runs out.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
	public class FireThing_FishingNetFindMode : FireThing_FishingNetBase
	{

		/// <summary>
		/// The bullet's mask overwrites this through the net fire point's layer event.
		/// </summary>
		public int _nCheckLayer ;
		
		private RaycastHit[] _hits ;
		
		private Vector3 _posInGameCam = Vector3.zero ;
		private Vector3 _posTmp = Vector3.zero ;

		void Awake () {	
			
			_nCheckLayer = ToolsUseful.GetLayerValue(Define.LayerName_Fish) | ToolsUseful.GetLayerValue(Define.LayerName_AutoAimFish) ;
		}
		
		protected override void Update()
		{
			if(_fCurLife <= 0.0f)
			{
				return ;
			}
			
			// _fpn is cleared after the sweep, so the sweep runs once per life of the net.
			if(_fpn != null)
			{
				CastAndReqFish(_fpn) ;
				_fpn = null ;
			}
			
			
			_fCurLife -= Time.deltaTime ;
			if(_fCurLife <= 0.0f)
			{
				OnThingDestroy() ;
			}
		}
		
		void CastAndReqFish(FirePoint_Net fpn)
		{
			
			
			// Sphere of radius _fNetRadius, cast along the direction the net fire point stored,
			// against _nCheckLayer.
			_hits = Physics.SphereCastAll(WelteRoScene.Instance._camGame.transform.position,
			                                 _fNetRadius,
			                                 fpn.CreatePosInGameCamDir,
			                                 Mathf.Infinity,
			                                 _nCheckLayer) ;
			// The count is capped at the buffer size. For example, if the maximum were 5, seven
			// hits would send 5 ids and drop the rest.
			int nSendNum = _hits == null ? 0 : Mathf.Min(_hits.Length, Define.Fishing_NetMaxCount) ;
			if(_hits != null && _hits.Length > 0)
			{
				for(int i = 0; i < nSendNum; i++)
				{
                    

                    // The collider sits on a child of the fish, so the fish component is looked up
                    // on its parent.
                    FireThing_BaseFish fb = _hits[i].collider.transform.parent.GetComponent<FireThing_BaseFish>() ;
					_hitedFishUId[i] = fb.Uid ;


					//播被攻击动画
					fb.fishAnim.PlayAttacked() ;


                    //如果当前是本地，那么直接处理鱼被攻击
                    if (WelteRoScene.Instance.Fishinglocal)
                    {
                        // Fish with no group go to the fish manager; grouped fish go to the group
                        // manager with their group id.
                        if (fb.GroupId == Define.Fishing_InvalidGroupId)
                        {
                            WelteRoScene.Instance.fishManager.FishAttacked(_fpn.Lev, new int[] { fb.Uid });
                        }
                        else
                        {
                            WelteRoScene.Instance.fishGroupMgr.FishAttacked(_fpn.Lev, fb.GroupId, new int[] { fb.Uid });
                        }
                    }
				}
            }
            // Sent with a count of 0 when nothing is hit. Only the first nSendNum ids of the
            // buffer count.
            WelteRoScene.Instance.fishManager.Req_HitFish(_fpn.Lev, nSendNum, _hitedFishUId);
		}


        public override void OnThingCreate(BaseFirePoint pt)
        {
            base.OnThingCreate(pt);
            // Starting the timer is what lets Update run, so the sweep happens on the next frame.
            _fCurLife = _fDurLife;
        }

		public override void OnThingDestroy()
		{
			base.OnThingDestroy() ;
			
			_fCurLife = 0.0f ;
			
			ObjectPoolController.Destroy(gameObject) ;
			
			
		}
	}
}

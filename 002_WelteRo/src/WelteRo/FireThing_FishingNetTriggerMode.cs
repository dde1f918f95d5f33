/*
 * Net that collects fish as its child trigger touches them. Each new fish's id, and in local play
 * its group id, is appended up to the net's maximum, and a flag makes the next Update report them.
 * In local play it applies only the entries added since the last report. Otherwise it sends the
 * whole list so far. On creation it resets its counters and sits at the game camera facing the
 * fire point's direction, and it lives for _fDurLife seconds.
 */
using UnityEngine;
using evleren;

namespace WelteRo
{
    //捕鱼网触发子弹，捕鱼，渔网消失逻辑
    public class FireThing_FishingNetTriggerMode : FireThing_FishingNetBase
    {

        /// <summary>
        /// Number of fish recorded so far, which is also the next free index in the buffers.
        /// </summary>
        int _nCurCountInNet;

        // Entries already handled in local play.
        int _nSentCount;

        ColliderTrigger_Enter _triggerEnter = null;

        int[] _nGroupId;

        bool _bSend = false;


        void Awake()
        {
            if (WelteRoScene.Instance.Fishinglocal)
            {
                // Group ids are kept only in local play, so _nGroupId stays null otherwise and
                // must not be read then. Fishinglocal is read once, in Awake.
                _nGroupId = new int[Define.Fishing_NetMaxCount];
            }
            _triggerEnter = GetComponentInChildren<ColliderTrigger_Enter>();
            // += adds this handler alongside any other listeners on the trigger.
            _triggerEnter._actionTriggerEnter += OnSthEnter;
        }

        void OnSthEnter(GameObject go)
        {
            // Once the net is full, further fish are ignored.
            if (_nCurCountInNet >= Define.Fishing_NetMaxCount)
            {
                return;
            }
           
			// The collider sits on a child of the fish. Contacts whose parent has no fish
			// component are skipped.
			FireThing_BaseFish fb = go.transform.parent.GetComponent<FireThing_BaseFish>() ;
			if(fb == null)
			{
				return ;
            }
            
			if(WelteRoScene.Instance.Fishinglocal)
            {
                _nGroupId[_nCurCountInNet] = fb.GroupId;
            }
            // Post-increment stores at the current count and then advances it. The first fish goes
            // to index 0, and the count becomes 1.
            _hitedFishUId[_nCurCountInNet++] = fb.Uid ;
            
            
            _bSend = true ;
			
			// A count of 1 right after the increment means this was the first fish, so the sound
			// plays once per net.
			if(_nCurCountInNet == 1)
			{
                //捕鱼网碰到第一条鱼
                WelteRoSoundCtrler.Instance.PlaySFX(18);
			}
        }
        

		protected override void Update ()
		{
			// The base Update runs the life timer first and may destroy the net, which clears
			// _bSend before the check below.
			base.Update () ;
			
			if(_bSend)
			{
				_bSend = false ;
				if(WelteRoScene.Instance.Fishinglocal)
				{
					// Example: 2 fish were reported earlier and 3 more arrive now, so i runs from
					// 2 to 4 and _nSentCount becomes 5.
					for (int i = _nSentCount; i < _nCurCountInNet; i++)
					{
						if(_nGroupId[i] == Define.Fishing_InvalidGroupId)
						{
							WelteRoScene.Instance.fishManager.FishAttacked(_fpn.Lev, new int[] { _hitedFishUId[i] }) ;
						}
						else
						{
							WelteRoScene.Instance.fishGroupMgr.FishAttacked(_fpn.Lev, _nGroupId[i], new int[] { _hitedFishUId[i] }) ;
						}
					}
					_nSentCount = _nCurCountInNet ;
				}
				else
				{
                    // This branch sends the whole list from index 0 each time, including fish sent
                    // before.
                    WelteRoScene.Instance.fishManager.Req_HitFish(_fpn.Lev, _nCurCountInNet, _hitedFishUId);	
				}
			}
		}
		
        public override void OnThingCreate(BaseFirePoint pt)
        {
            base.OnThingCreate(pt);
            _fCurLife = _fDurLife;

            _nCurCountInNet = 0;
            _nSentCount = 0;
            _bSend = false;

            // The net starts at the game camera facing the fire direction, the same origin and
            // direction the find-mode net sweeps from.
            transform.position = WelteRoScene.Instance._camGame.transform.position;
            transform.forward = (pt as FirePoint_Net).CreatePosInGameCamDir;
        }

		public override void OnThingDestroy()
		{
			base.OnThingDestroy() ;
            
			
			_fCurLife = 0.0f ;
			
			_bSend = false ;
			
			ObjectPoolController.Destroy(gameObject) ;
		}
    }
}

/*
 * Steers a raycast bullet toward the fish that the cannon's aim targets. OnEnable subscribes to
 * two cannon rotate-control events. An aim-target event stores the fish's screen point and
 * switches the bullet's check layer to auto-aim fish. After a 0.1 s coroutine it sets isSet, and
 * from then on Update turns the bullet each frame toward that stored point. A later event for a
 * different fish, the close event or a null target disables the component; that restores the wider
 * layer mask, and OnDisable unsubscribes.
 */
using UnityEngine;
using System.Collections;
using WelteRo;
using evleren;

public class FishingSkillFollowModeWithBullet : MonoBehaviour {

	public Camera _lookMeCamera;
	public Vector3 _v2MyScreenPosition ;
	public Vector2 _v2TargetFishScreenPositon;

	public bool isSet;

	public int firstFishUid;
	public int updateFishUid;

	public bool isFirst;
	public bool isTestNotFirst;
	public int debuglayerint;

	void OnEnable(){
		WelteRoScene.Instance._elemCannon.rotateCtrl._event._eventOnAimTargetMove += OpenAutoFollowMode;
		WelteRoScene.Instance._elemCannon.rotateCtrl._event._eventCloseFllowMode += CloseFllowMode;
		_lookMeCamera = WelteRoScene.Instance._cam2DWorld;
		isSet = false;
		isFirst = true;
	}

	public void TakeMeAutoAimCheckLayer(){
		this.GetComponent<FireThing_Bullet_RayCastMode> ()._nCheckLayer = ToolsUseful.GetLayerValue (Define.LayerName_AutoAimFish);
		debuglayerint = 1;
	}

	public void TakeMeNotAutoAimCheckLayer(){
		// Combines both layer values with bitwise OR, so raycasts hit ordinary fish as well as
		// auto-aim fish.
		this.GetComponent<FireThing_Bullet_RayCastMode> ()._nCheckLayer = ToolsUseful.GetLayerValue (Define.LayerName_Fish) | ToolsUseful.GetLayerValue (Define.LayerName_AutoAimFish);
		debuglayerint = 2;
	}

	/// <summary>
	/// Steering waits 0.1 s; until isSet turns true, Update leaves the bullet on its current
	/// course.
	/// </summary>
	IEnumerator SetIsSet(){
		yield return new WaitForSeconds (0.1f);

		isSet = true;
	}

	void CloseAutoFollowMode(){

		TakeMeNotAutoAimCheckLayer ();

		this.enabled = false;
	}

	/// <summary>
	/// Puts movement and facing back to bornDir, and clears isSet so Update stops re-aiming.
	/// </summary>
	void ResetBulletNotAutoFollow(){
		isSet = false;
		var bulletbase = this.GetComponent<FireThing_Bullet_RayCastMode> ();
		bulletbase._dirMove = bulletbase.bornDir;
		this.transform.rotation = Quaternion.LookRotation (Vector3.forward, bulletbase.bornDir);
	}

	public void CloseFllowMode(){
		CloseAutoFollowMode ();
	}

	public void OpenAutoFollowMode(FireThing_BaseFish _targetfishtrans){

		if (_targetfishtrans!=null) {

			if (isFirst == true) {
				firstFishUid = _targetfishtrans.Uid;
				isFirst = false;
			}
			updateFishUid = _targetfishtrans.Uid;

			var fishpos = _targetfishtrans.gameObject.transform;
			// The fish's screen point is taken with Camera.main and stored once, so Update steers
			// toward this stored point, not the fish's live position.
			_v2TargetFishScreenPositon = Camera.main.WorldToScreenPoint (fishpos.position);

			_v2MyScreenPosition = ToolsUseful.GetScreenPos (this.transform.position,_lookMeCamera);

			// StartCoroutine needs an active GameObject, so an inactive bullet closes follow mode
			// instead of starting the delay.
			if (this.gameObject.activeInHierarchy == true) {
				TakeMeAutoAimCheckLayer ();
				StartCoroutine (SetIsSet ());
			} else {
				CloseAutoFollowMode ();
			}

		} else {
			CloseAutoFollowMode ();
		}
	}

	// Update is called once per frame
	void Update () {

		if (isSet) {
			// Only the first fish seen since OnEnable is followed. E.g. first uid 7, then an event
			// with uid 9: the bullet flies straight along bornDir and stops following.
			if (updateFishUid != firstFishUid) {
				ResetBulletNotAutoFollow ();
				CloseAutoFollowMode ();
			} else {
				_v2MyScreenPosition = ToolsUseful.GetScreenPos (this.transform.position, _lookMeCamera);

				var dir = ToolsUseful.LookDir (_v2MyScreenPosition, _v2TargetFishScreenPositon);
				// With forward as the axis, LookRotation points the bullet's up vector along dir;
				// the extra 90° about Z then turns its facing, while _dirMove gets the unrotated
				// dir.
				this.transform.rotation = Quaternion.LookRotation (Vector3.forward, dir);
				this.transform.Rotate (Vector3.forward, 90f);

				var bulletbase = this.GetComponent<FireThing_Bullet_RayCastMode> ();
				bulletbase._dirMove = dir;
			}
		}

	}

	void OnDisable(){
		isSet = false;
		WelteRoScene.Instance._elemCannon.rotateCtrl._event._eventOnAimTargetMove -= OpenAutoFollowMode;
		WelteRoScene.Instance._elemCannon.rotateCtrl._event._eventCloseFllowMode -= CloseFllowMode;
	}
}

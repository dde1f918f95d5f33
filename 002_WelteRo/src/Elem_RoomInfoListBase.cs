/*
 * Builds a list of room rows with a title row on top and one row per room code. AddNewLine adds
 * the title when the list is empty, then loads the row prefab for the scene id and creates the row
 * in the load callback. Loaded prefabs are cached per scene, so later rows for the same scene skip
 * loading. RemoveLine takes out one row and also drops the title once nothing else is left.
 * Subclasses can replace LoadLinePrefab to supply a prefab another way.
 */
using UnityEngine;
using System.Collections.Generic;

public class Elem_RoomInfoListBase : MonoBehaviour {

	/// <summary>
	/// Id -1 keeps the title's entry in _dictLines apart from the room codes used as keys for the
	/// other rows.
	/// </summary>
	const int TITLE_LINE_ID = -1;

	public UIControl_List _lstLine;
	public Elem_RoomInfoLineTitle _prefabTitle;
	public Elem_RoomInfoLineCreateOrJoin _prefabItem;

	[SerializeField]RoomInfoType _infoType;
	public virtual RoomInfoType InfoType{get{return _infoType;}}

	/// <summary>
	/// Maps a row id to its row instance; the title is stored under TITLE_LINE_ID.
	/// </summary>
	protected Dictionary<int, Elem_RoomInfoLineBase> _dictLines = new Dictionary<int, Elem_RoomInfoLineBase>();
	/// <summary>
	/// Caches one row prefab per scene id.
	/// </summary>
	protected Dictionary<int, Elem_RoomInfoLineBase> _dictPrefab = new Dictionary<int, Elem_RoomInfoLineBase>();

	void OnDestroy(){
		
	}

	virtual public void Init(){
		Clear();
	}

	virtual public void Clear(){
		_lstLine.ResetContent();
		_dictLines.Clear();
		_dictPrefab.Clear();
	}

	virtual public void AddNewLine(int nSceneId, int nRoomCode){
		// 添加标题
		if ( _lstLine.ElemCount() == 0){
			Elem_RoomInfoLineTitle titleLine = _lstLine.CreateAndAddItem(_prefabTitle) as Elem_RoomInfoLineTitle;
			titleLine.Init(InfoType, TITLE_LINE_ID);
			_dictLines.Add(TITLE_LINE_ID, titleLine);
		}

		Debug.Log(string.Format("<color=blue>[ToDo]nSceneId = {0} </color>:", nSceneId));
		// The row is created in the callback, so it may appear after a load finishes. Adding the
		// same room code twice makes Dictionary.Add throw.
		LoadLinePrefab(nSceneId, delegate(Elem_RoomInfoLineBase prefabLine) {
			Elem_RoomInfoLineBase line = _lstLine.CreateAndAddItem(prefabLine) as Elem_RoomInfoLineBase;
			line.Init(InfoType, nRoomCode);
			_dictLines.Add(nRoomCode, line);
		});
	}

	virtual public void RemoveLine(int nId){
		if ( !_dictLines.ContainsKey(nId) ){
			return;
		}

		_lstLine.Remove(_dictLines[nId]);
		_dictLines.Remove(nId);
		// For example, removing the last room row leaves only the title, so the title is removed
		// and the map is emptied too.
		if ( _dictLines.Count == 1 && _dictLines.ContainsKey(TITLE_LINE_ID)){
			_lstLine.Remove(_dictLines[TITLE_LINE_ID]);
			_dictLines.Clear();
		}
	}

	virtual protected void LoadLinePrefab(int nSceneId, System.Action<Elem_RoomInfoLineBase> actionAfterLoad){
		// With no config the callback never runs, so no row is added, although the title may
		// already have been added.
		if (!GameHallPrefabConfig.dic.ContainsKey(nSceneId)) {
			Debug.LogWarning("<color=orange>[Warning]</color>---找不到"+nSceneId+"的配置");
			return;
		}

		if (_dictPrefab.ContainsKey(nSceneId)) {
			if(actionAfterLoad!=null)
				actionAfterLoad(_dictPrefab[nSceneId]);
		}else {
			GameHallPrefabConfig gameHallCfg = GameHallPrefabConfig.dic[nSceneId];
			// A prefab name of length 1 counts as not set.
			if (gameHallCfg.prefabRoomInfoLine.Length==1) {
				Debug.LogWarning("<color=orange>[Warning]</color>---"+nSceneId+"没有配置prefabRoomInfoLine" );
				return;
			}
			Loader.Instance.LoadPrefab(gameHallCfg.moduleName, gameHallCfg.prefabRoomInfoLine, prefab => {
				Elem_RoomInfoLineBase infoLinePrefab = prefab.GetComponent<Elem_RoomInfoLineBase>();
				_dictPrefab[nSceneId] = infoLinePrefab;
				if (actionAfterLoad!=null)
					actionAfterLoad(infoLinePrefab);
			});
		}
	}
}

/*
 * Uses the single assigned prefab for every row instead of loading one per scene; the id is
 * ignored.
 */
using UnityEngine;

public class Elem_RoomInfoListNew : Elem_RoomInfoListBase {
	public Elem_RoomInfoLineNew _prefabNew;

	protected override void LoadLinePrefab(int nId, System.Action<Elem_RoomInfoLineBase> actionAfterLoad){
		if (actionAfterLoad!=null)
			actionAfterLoad(_prefabNew);
	}

}

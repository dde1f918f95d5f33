/*
 * Title row whose text is the localized value keyed by the line type's name. The id passed in is
 * stored but not used.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomInfoLineTitle : Elem_RoomInfoLineBase {

	public Text _title;

	override public void Init(RoomInfoType lineType, int nExtra){
		base.Init(lineType, nExtra);
		_title.text = GenerateTitle(lineType);
	}

	string GenerateTitle(RoomInfoType lineType){
		Debug.Log("<color=blue>[ToDo]根据lineType生成title名称</color>:");
		// The key is the enum name, so MineOpen looks up "MineOpen".
		return Localization.GetValue(lineType.ToString(), LocaliztionLan.CN);
	}
}

/*
 * Keeps a list row's info type and numeric id, which subclasses read in their own Init and click
 * handlers.
 */
using UnityEngine;

public class Elem_RoomInfoLineBase : UIControl_ListItemBase {

	protected RoomInfoType _lineType;
	protected int _nId;

	public RoomInfoType lineType{
		get{return _lineType;}
	}

	// Use this for initialization
	virtual public void Init(RoomInfoType lineType, int nId){
		_lineType = lineType;
		_nId = nId;
	}

	virtual public void OnBnClickLineEnter(){

	}

}

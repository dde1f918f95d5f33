/*
 * Builds an act sequence from config rows and runs it on Start. Each row's act type is created
 * through ActFactory, filled from its row and added in order. The end callback logs a warning
 * twice.
 */
using UnityEngine;

using evleren.TLAS;

public class TestActSeq : MonoBehaviour {

    private int _nSeqId = 1;

    private int _nCurIndex = 0;
    private ActSequenceBase _actSeq = new ActSequenceBase();

    private static System.Action pl = null;

	void Start () 
    {
        LoadSeq();
	}

    private void LoadSeq()
    {
        // Keys are read one after another, starting at _nSeqId * ActSeqToIndexValue. Reading stops
        // at the first missing key, so rows after a gap are never loaded.
        _nCurIndex = _nSeqId * ActSequenceBase.ActSeqToIndexValue;

        while (TLASActConfig.dic.ContainsKey(_nCurIndex))
        {
            TLASActConfig cfg = TLASActConfig.dic[_nCurIndex];
            _nCurIndex++;

            ActBase ab = ActFactory.CreateAct((ActType)cfg.actType);
            ab.FillDataFromConfig(cfg);
            _actSeq.AddAct(ab);
        }

        _actSeq.ActionActEnd += delegate()
        {
            Debug.LogWarning("<color=red>[哈哈—哈哈哈哈哈哈哈哈哈哈哈—哈哈]</color>");
            Debug.LogWarning("<color=red>[哈哈—哈哈哈哈哈哈哈哈哈哈哈—哈哈]</color>");
        };
        
        _actSeq.Execute();
    }
}

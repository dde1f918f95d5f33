/*
 * Animates a row of volume bars to imitate a microphone level while recording. The bars are the
 * Image components under this object; each step enables bars 0 through some index and hides the
 * rest. _playOpp chooses whether the animation starts by itself or only when StartSimulateRecord
 * is called, and StopSimulateRecord freezes it with all bars shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RecordVolume : MonoBehaviour
{
    public enum PlayOpp
    {
        Awake,
        Enable,
        Start,
        Manual,
    }

    [SerializeField]
    PlayOpp _playOpp = PlayOpp.Manual;

    public Vector2 rangeInterval = Vector2.one;     //显示的时间间隔
    public bool _bRandomSeq = true;                //是随机显示（音量随机），还是顺序显示（音量有序）

    Image[] volumes;
    /// <summary>
    /// Wait before the first step; each later wait is drawn from rangeInterval.
    /// </summary>
    float _fInterval = 0.5f;
    bool _bIsStarting;

    float _fCurInterval;
    int _nCurShowIndex;

    void Awake()
    {
        volumes = GetComponentsInChildren<Image>();
        if (_playOpp == PlayOpp.Awake)
        {
            StartSimulateRecord();
        }
    }

    void Start()
    {
        if (_playOpp == PlayOpp.Start)
        {
            StartSimulateRecord();
        }
    }

    void Enable()
    {
        if (_playOpp == PlayOpp.Enable)
        {
            StartSimulateRecord();
        }
    }

    //      public api
    public void StartSimulateRecord()
    {
        _bIsStarting = true;
    }
    public void StopSimulateRecord()
    {
        _bIsStarting = false;
        VolumeShow(volumes.Length - 1);
    }
    //!     public api

    void Update()
    {
        if (_bIsStarting && volumes.Length > 0)
        {
            if (_bRandomSeq)
            {
                Update_RandomVolume();
            }
            else
            {
                Update_SequeueVolume();
            }
        }
    }

    void Update_RandomVolume()
    {
        _fCurInterval += Time.deltaTime;
        if (_fCurInterval >= _fInterval)
        {
            _fInterval = GenerateInterval();
            RandomVolumeShow();
            _fCurInterval = 0f;
        }
    }

    void Update_SequeueVolume()
    {
        _fCurInterval += Time.deltaTime;
        if (_fCurInterval >= _fInterval)
        {
            _fInterval = GenerateInterval();
            // With four bars the steps show bars 0, 0-1, 0-2, 0-3 and then start over at 0.
            VolumeShow(_nCurShowIndex++);
            _fCurInterval = 0f;
            if (_nCurShowIndex >= volumes.Length)
            {
                _nCurShowIndex = 0;
            }
        }
    }

    void VolumeShow(int nShowToIndex)
    {
        for (int i = 0; i < volumes.Length; i++)
        {
            volumes[i].enabled = i <= nShowToIndex;
        }
    }

    void RandomVolumeShow()
    {
        // The upper bound is exclusive, so the index runs from 0 to the last bar.
        int nIndex = Random.Range(0, volumes.Length);
        VolumeShow(nIndex);
    }

    float GenerateInterval()
    {
        // Random.Range with floats can return either end of rangeInterval.
        return Random.Range(rangeInterval.x, rangeInterval.y);
    }
}

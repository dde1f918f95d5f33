/*
 * One scrolling barrage line. Show sets the text, asks the manager's delegate for a start point,
 * and tweens the item leftward at a linear pace. Update clears isBlock once the item passes its
 * block point, and returns it to the pool through the removal callback at its end or when the
 * active scene is not "Fishing". BeRigisterDelegate must run before Show.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
public class FishingBarrageItem : MonoBehaviour
{

    private RectTransform rt;
    public int id;
    
	public float _tBarrageLife;
    private bool _bIsMove = false;

    public Text _strContent;
	public float _fBlockPosX = 0;
	public bool _bDelay;
    public float _fDesPosX = 0;

    public Vector3 _barrageOrigin = Vector3.zero;

    public Func<SpawnBarragePosEnum, FishingBarrageItem, Vector2> InitTheBarrage;
    public Action<FishingBarrageItem> RemovemeFrombList;
    /// <summary>
    /// While true, the manager refuses spawn heights close to this item's origin.
    /// </summary>
    public bool isBlock = true;

    void Awake()
    {
        rt = GetComponent<RectTransform>();
    }
    public void BeRigisterDelegate(Func<SpawnBarragePosEnum, FishingBarrageItem, Vector2> InitFunc, Action<FishingBarrageItem> re)
    {
        InitTheBarrage = InitFunc;
        RemovemeFrombList = re;
    }

    public void Show(string _content, Color _textColor, int _nFontSize, SpawnBarragePosEnum whereSpawn)
    {
        // With null content the previous text stays and only the colour is reset to white.
        if (_content != null)
        {
            _strContent.text = _content;
            _strContent.color = _textColor;
            _strContent.fontSize = _nFontSize;
        }
        else
        {
            _strContent.color = Color.white;
        }

		_barrageOrigin  = InitTheBarrage(whereSpawn, this);

        // Example for text 200 wide: the manager's origin x is 669, the block point 469 and the
        // destination -670. Life is 0.02 seconds per unit of width, so 4 seconds here.
        _fDesPosX = -570 - _strContent.preferredWidth / 2;
		_fBlockPosX = 569 - _strContent.preferredWidth / 2;

        rt.localScale = Vector3.one;
        rt.anchoredPosition3D = _barrageOrigin;
        isBlock = true;
        rt.localScale = Vector3.one;

        _tBarrageLife = (_strContent.preferredWidth) * 0.02f;

        rt.DOLocalMoveX(_fDesPosX, _tBarrageLife, false).SetEase(Ease.Linear);
        _bIsMove = true;

    }

    private void Update()
    {
        if (_bIsMove)
        {
            if (rt.anchoredPosition.x <= _fDesPosX + 10)
            {
                _bIsMove = false;
                RemovemeFrombList(this);
                ObjectPoolController.Destroy(this.gameObject);
            }
			if (rt.anchoredPosition.x <= _fBlockPosX)
            {
                isBlock = false;
            }

        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Fishing")
        {
            _bIsMove = false;
            RemovemeFrombList(this);
            ObjectPoolController.Destroy(this.gameObject);
            isBlock = false;
        }
    }
}

using UnityEngine;
using Assets.Scripts.Game.DaA;
using Protocol;
using SolbeVan;
using SolbeVan.Global;
using Assets.Scripts.Common.Entity;
using Assets.Scripts.Common.Entity.Enum;
using Assets.Scripts.Common.Common;
using Assets.Scripts.Common.NetWork;
using DG.Tweening;

public class DaASceneCtrl : SingletonMonoBehaviour<DaASceneCtrl>
{
    public DaAScene _scene;

    void Start()
    {


    }

    public void TakeCard()
    {        
        if (!DA_SceneDataMgr.Instance.isTakeCard)
            return;

        DA_SceneDataMgr.Instance.isTakeCard = true;
        short OutCardUserID = DA_SceneDataMgr.Instance.takeCardData.wOutCardUser;
        short TakeUserID = DA_SceneDataMgr.Instance.takeCardData.wTakeUser;
        DA_SceneUIMgr.Instance.PlayTakeCardAnim(OutCardUserID, TakeUserID);
    }


}

/*
 * Singleton scene controller. When a take-card event is pending in DA_SceneDataMgr, it consumes
 * the event and has DA_SceneUIMgr animate the card moving from the outgoing player to the taking
 * player.
 */
using UnityEngine;
using Assets.Scripts.Common.NetWork;
using DG.Tweening;

public partial class DaASceneCtrl : SingletonMonoBehaviour<DaASceneCtrl>
{
    public DaAScene _scene;

    void Start()
    {


    }

    public void TakeCard()
    {        
        if (!DA_SceneDataMgr.Instance.isTakeCard)
            return;

        // Clearing the flag first means repeat calls do nothing until new take-card data is
        // flagged again.
        DA_SceneDataMgr.Instance.isTakeCard = false;
        short OutCardUserID = DA_SceneDataMgr.Instance.takeCardData.wOutCardUser;
        short TakeUserID = DA_SceneDataMgr.Instance.takeCardData.wTakeUser;
        DA_SceneUIMgr.Instance.PlayTakeCardAnim(OutCardUserID, TakeUserID);
    }


}

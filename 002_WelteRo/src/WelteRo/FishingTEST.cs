/*
 * Debug harness for the fishing scene. Awake loads the game definitions and the sound config and
 * initialises Loader, and Update maps keys to test actions. PageUp runs the coin effect with a
 * random target, and PageDown times 100 sphere casts toward the fish layer. End shows the
 * low-score notice, Home logs fish and group counts, and F1 to F4 request skills 1 to 4.
 */
using UnityEngine;
using WelteRo;
using DG.Tweening;
using System.Collections.Generic;
using evleren;

namespace WelteRo
{
#region TestIndentity
[System.Serializable]
public class TestStruct
{
    public int _nValue;
}
#endregion


public class FishingTEST : MonoBehaviour
{

    public Transform _trMove;
    public Transform[] _trRefPts;

    public FirePoint_Common _fire;

    public Elem_CoinCircleEffect _effect;

    Dictionary<int, int> dict = new Dictionary<int, int>();
    List<int> _lstKey = new List<int>();

    void Awake()
    {
        GameDefine.load();
        SoundConfig.load();
        Loader.Instance.Init(null);
    }

    void Start()
    {

    }

    /// <summary>
    /// TestStruct is a class, so setting _nValue changes the shared instance with or without ref.
    /// The ref only lets the method replace the reference itself.
    /// </summary>
    public void ChangeTestStructValue(ref TestStruct ts, int nValue)
    {
        ts._nValue = nValue;
    }

    void OnDrawGizmosSelected()
    {

    }

    void OnDrawGizmos()
    {
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
        }

        if (Input.GetKeyUp(KeyCode.PageUp))     //数字动画测试
        {
            _effect.gameObject.SetActive(true);
            // The int overload of Random.Range excludes the upper bound, so targets run from 123
            // to 333332.
            _effect.SetTargetValue(Random.Range(123, 333333));
        }

        if (Input.GetKeyUp(KeyCode.PageDown))
        {
            RaycastHit[] hits = null;
            int LayerFishValue = ToolsUseful.GetLayerValue(Define.LayerName_Fish);

            // This object's position is projected to the screen through the 2D world camera and
            // then into the game camera's world. The casts go from the game camera toward that
            // point.
            Vector3 vPos = ToolsUseful.GetScreenPos(transform.position, WelteRoScene.Instance._cam2DWorld);
            Vector3 vGameWorldPos = ToolsUseful.GetWorldPos(vPos, WelteRoScene.Instance._camGame);

            // The TimeStamp scope, labelled "Cast", encloses all 100 casts. Only the last result
            // is left in hits.
            using (TimeStamp sss = new TimeStamp("Cast"))
            {
                for (int i = 0; i < 100; ++i)
                {
                    hits = Physics.SphereCastAll(WelteRoScene.Instance._camGame.transform.position, 10f,
                        Vector3.Normalize(vGameWorldPos - WelteRoScene.Instance._camGame.transform.position), float.PositiveInfinity, LayerFishValue);
                }
            }
        }

        if (Input.GetKeyUp(KeyCode.End))         //小飘字
        {
            WelteRoScene.Instance._MainUI.ShowNotice(BeforeLoad.Instance.Chinese.m_ScoreNotEnough);
        }

        if (Input.GetKeyUp(KeyCode.Home))         //鱼的数量
        {
            Debug.Log("<color=green>[log]</color>---当前鱼数量:" + WelteRoScene.Instance.fishManager.GetFishCount());
            Debug.Log("<color=green>[log]</color>---当前鱼群数量：" + WelteRoScene.Instance.fishGroupMgr.GetFishGroupCount() + " 鱼数量:" +
                WelteRoScene.Instance.fishGroupMgr.GetFishCountInAllGroup());
        }

        if (Input.GetKeyUp(KeyCode.F1))
        {
            WelteRoScene.Instance.skillManager.Req_CastSkill(1);
        }
        if (Input.GetKeyUp(KeyCode.F2))
        {
            WelteRoScene.Instance.skillManager.Req_CastSkill(2);
        }
        if (Input.GetKeyUp(KeyCode.F3))
        {
            WelteRoScene.Instance.skillManager.Req_CastSkill(3);
        }
        if (Input.GetKeyUp(KeyCode.F4))
        {
            WelteRoScene.Instance.skillManager.Req_CastSkill(4);
        }

    }
}
}

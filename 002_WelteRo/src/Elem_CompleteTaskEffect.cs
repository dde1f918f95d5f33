/*
 * Effect for a completed fishing task: DisableMypar reports the task in ftm to
 * FishingTaskMoudleManager and hides par, while ScaleTheCoinCount scales the gold value when
 * RewardType is 1 and the trophy value otherwise.
 */
using UnityEngine;
using WelteRo;

public class Elem_CompleteTaskEffect : MonoBehaviour
{

    public GameObject par;
    public ElemTool_MultiTimeScale goldValue;
    public ElemTool_MultiTimeScale trophyValue;
    public FishingTaskMoudle ftm;
    public void DisableMypar()
    {
        FishingTaskMoudleManager.Instance.CompleteTask(ftm);
        par.SetActive(false);
    }
    public void ScaleTheCoinCount()
    {
        if (ftm.RewardType == 1)
        {
            goldValue.AddTimeScale();
        }
        else
        {
            trophyValue.AddTimeScale();
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

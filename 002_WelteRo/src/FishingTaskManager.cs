/*
 * Holds fishing tasks in one list behind a lazily created singleton and lets UI listen for task
 * display. Tasks are value-type records (target fish, count, reward, progress) that are added,
 * read by index and removed through the manager. OpenTaskModeEvent and ShowTaskEvent push a task
 * to showtaskevent subscribers, and CompleteTask pays the reward into player data. Because
 * FishingTaskMoudle is a struct, GetATask and the list indexer hand out copies, so setting
 * NowProcess on a returned value leaves the stored task unchanged.
 */
using System.Collections.Generic;

public struct FishingTaskMoudle
{
    private int _taskeIndex;    //任务编号
    private int _taskId;        //任务id
    private int _fishId;        //击杀鱼的类型
    private int _fishCount;     //击杀鱼的数量
    private int _rewardType;    //获得物品的类型 1表示金币类型 2表示奖杯类型
    private int _gainCoin;      //获得金币
    private int _gainTrophy;    //获得奖杯
    private int _nowProcess;    //当前任务进度

    public int NowProcess
    {
        get { return _nowProcess; }
        set { _nowProcess = value; }
    }

    public int RewardType
    {       
        get { return _rewardType; }
        set { _rewardType = value; }
    }

    public int TaskeIndex
    {
        get { return _taskeIndex; }
        set { _taskeIndex = value; }
    }

    public int TaskId
    {
        get { return _taskId; }
        set { _taskId = value; }
    }

    public int FishId
    {
        get { return _fishId; }
        set { _fishId = value; }
    }

    public int FishCount
    {
        get { return _fishCount; }
        set { _fishCount = value; }
    }

    public int GainCoin
    {
        get { return _gainCoin; }
        set { _gainCoin = value; }
    }

    public int GainTrophy
    {
        get { return _gainTrophy; }
        set { _gainTrophy = value; }
    }
}

public class FishingTaskMoudleManager
{
    /// <summary>
    /// An ordered list despite its name; index 0 is the task that OpenTaskModeEvent shows and
    /// RemoveTaskOne removes.
    /// </summary>
    private List<FishingTaskMoudle> _dFishTaksDic = new List<FishingTaskMoudle>();
    public delegate void ShowTaskPanelDelegate(FishingTaskMoudle ftm);
    public delegate void KillFishProceeUpdate(int ftm);

    public event ShowTaskPanelDelegate showtaskevent;
    public event KillFishProceeUpdate KillFishProceeUpdateEvent;

    private int KillProcess;

    public int KillProcess1
    {
        get { return KillProcess; }
        set { KillProcess = value; }
    }

    /// <summary>
    /// 实例化任务模块管理器
    /// </summary>
    private static FishingTaskMoudleManager _instance;

    public static FishingTaskMoudleManager Instance
    {
        // Built on first read. The setter can replace it or set it to null, and after null the
        // next read builds a fresh manager with an empty list.
        get { if (_instance == null) { _instance = new FishingTaskMoudleManager(); } return _instance; }
        set { _instance = value; }
    }

    /// <summary>
    /// 返回一个任务列表
    /// </summary>
    /// <returns></returns>
    public List<FishingTaskMoudle> ReturnTheTaskList()
    {
        // Returns the live list, so a caller's Add or Remove changes the manager's own tasks.
        return _dFishTaksDic;
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    /// <param name="ftm">任务</param>
    public void CompleteTask(FishingTaskMoudle ftm)
    {
        // RewardType 1 pays GainCoin; any other value, not only 2, pays GainTrophy.
        if (ftm.RewardType == 1)
        {
            WelteRo.WelteRoScene.Instance.playerData.AddCoin(ftm.GainCoin);
        }
        else
        {
            WelteRo.WelteRoScene.Instance.playerData.AddTrophy(ftm.GainTrophy);
        }

        // TaskeIndex 5 also closes the fishing task UI frame after paying; other indexes leave it
        // open.
        if (ftm.TaskeIndex == 5)
        {
            SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance.HideUI(DRAVOLIN.UI.UGUIFrameID.ID_UIFrameFishingTask_BY);
        }
    }

    public bool ShowTaskEvent(FishingTaskMoudle ftm)
    {
        // The result tells whether any subscriber existed; false means the task was not shown.
        if (showtaskevent != null)
        {
            showtaskevent(ftm);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 增加新的任务
    /// </summary>
    /// <param name="task">新的任务</param>
    public void AddNewTask(FishingTaskMoudle task)
    {
        _dFishTaksDic.Add(task);
    }

    public void RemoveTaskOne()
    {
        // Removes the head task; on an empty list the indexer throws ArgumentOutOfRangeException.
        _dFishTaksDic.Remove(_dFishTaksDic[0]);
    }

    /// <summary>
    /// 删除任务
    /// </summary>
    /// <param name="task">需要删除的任务</param>
    public void RemoveTask(FishingTaskMoudle task)
    {
        // Struct equality compares every field, NowProcess included, so a copy whose progress
        // differs from the stored task matches nothing and no task is removed.
        _dFishTaksDic.Remove(task);
    }

    /// <summary>
    /// 获得相应的任务
    /// </summary>
    /// <param name="index">任务编号</param>
    /// <returns></returns>
    public FishingTaskMoudle GetATask(int index)
    {
        // index is a list position, not TaskeIndex; a position out of range throws.
        return _dFishTaksDic[index];
    }

    public void ClearTaskList()
    {
        _dFishTaksDic.Clear();
    }

    public void OpenTaskModeEvent()
    {
        // Shows only the head task, and does nothing when the list is empty or no panel is
        // subscribed.
        if (_dFishTaksDic.Count != 0 && showtaskevent != null)
        {
            showtaskevent(_dFishTaksDic[0]);
        }
    }
}

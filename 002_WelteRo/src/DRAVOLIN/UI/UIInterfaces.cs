/*
 * Generic UI contracts keyed by a frame id type T. The manager loads, shows, hides and destroys
 * frames by id, hands them to callers through Action<IFrame<T>> callbacks, and reports whether a
 * frame is loaded. Each frame receives load, show, hide and destroy notifications. UGUIFrameID and
 * UGUIPannel are concrete id and panel enums.
 */
using System;

namespace DRAVOLIN.UI
{
    /// <summary>
    /// T appears in no member; it pairs a frame with an IUIManager&lt;T&gt; of the same id type,
    /// whose GetFrame and callbacks use IFrame&lt;T&gt;.
    /// </summary>
    public interface IFrame<T>
    {
        void OnFrameLoad();
        void OnFrameShow();
        void OnFrameHide();
        void OnFrameDestroy();
    }

    public interface IUIManager<T>
    {
        /// <summary>
        /// bLoadAndShow defaults to false, but the callback has no default, so every LoadUI call
        /// must pass one, even if it is null.
        /// </summary>
        void LoadUI(T frameId, Action<IFrame<T>> actionAfterLoad, bool bLoadAndShow = false);
        void ShowUI(T frameId, Action<IFrame<T>> actionAfterShow = null);
        void HideUI(T frameId);
        void DestroyUI(T frameId);
        void HideAll();
        void DestroyAll();
        IFrame<T> GetFrame(T frameId);
        bool IsLoaded(T frameId);
    }

    /// <summary>
    /// ID_None is 0, the default of an unset field, and the other members run without gaps from 1
    /// to 39.
    /// </summary>
    public enum UGUIFrameID
    {
        ID_None = 0,
        ID_FrameMessageBox = 1,
        ID_FrameMessageSimple = 2,
        ID_FramePersonalHall = 3,
        ID_FrameInputRoomNum = 4,
        ID_FrameCreateRoom = 5,
        ID_FrameMyRoomInfo = 6,
        ID_FrameRoomLog = 7,
        ID_FrameMaJiangMain = 8,
        ID_FrameMaJiangPrepare = 9,
        ID_FrameMaJiangBreakActionProcess = 10,
        ID_FrameMaJiangChat = 11,
        ID_FrameMaJiangEnd = 12,
        ID_FrameMaJiangRoomCurrentRecord = 13,
        ID_UIFrameBottom_BJ = 14,
        ID_UIFrameCenter_BJ = 15,
        ID_UIFrameEndGame_BJ = 16,
        ID_UIFrameTop_BJ = 17,
        ID_UIFrameUsers_BJ = 18,
        ID_UIStartWnd_DA = 19,
        ID_UIGameWnd_DA = 20,
        ID_UIClearingWnd_DA = 21,
        ID_UIFrameFriendCurrentRecord_DA = 22,
        ID_UIFrameFriendTotalRecord_DA = 23,
        ID_UIFrameFriendDissMissPlane_DA = 24,
        ID_UIFrameDaARoomMessageWindow_DA = 25,
        ID_UIFrameFriendGameEndPlane_DA = 26,
        ID_UIFrameBG_HW = 27,
        ID_UIFrameBottom_HW = 28,
        ID_UIFrameCenter_HW = 29,
        ID_UIFrameEndGame_HW = 30,
        ID_UIFrameTop_HW = 31,
        ID_UIFrameUsers_HW = 32,
        ID_UIFrameFishingTask_BY = 33,
        ID_UIFrameFishingHelpWindow_BY = 34,
        ID_UIFrameFishingBackWindow_BY = 35,
        ID_UIFrameFishingOptionWindow_BY = 36,
        ID_UIFrameFishingMain_BY = 37,
        ID_UIFrameFishingBarrageChatPanel = 38,
        ID_UIFrameFishingUseSkillDialog = 39,
    }

    public enum UGUIPannel
    {
        Panel0 = 0,
        Panel1 = 1,
        Panel2 = 2,
        Panel3 = 3,
    }
}

/*
 * Builds the table that maps each UI frame ID to the prefab that draws it, the module folder
 * holding that prefab and the canvas panel it is placed on. The shared object is reached through
 * Instance, and InitRegisterAll runs the base setup before registering each frame group in turn.
 * Each entry goes through the private RegisterUI, which packs the four values into a UGUIRegData
 * record and passes it to the inherited two-argument RegisterUI, where the table itself is kept.
 */
using UnityEngine;

namespace DRAVOLIN.UI {
	public class UGUIRegisterInfo : BaseUIRegisterInfo<UGUIFrameID, UGUIRegData> {
		/// <summary>
		/// Shared object, created on the first read of Instance and returned by every later read.
		/// </summary>
		private static UGUIRegisterInfo _Instance;
		
		public UGUIRegisterInfo() { }

		public static UGUIRegisterInfo Instance {
			get {
				if(_Instance == null) {
					_Instance = new UGUIRegisterInfo();
				}

				return _Instance;
			}
		}

		public override void InitRegisterAll() {
			// Lets the base type do its own setup before the frame entries below are added.
			base.InitRegisterAll();

			#region Lobby(0-999)
			
			// Every lobby frame loads from Define.PathName_Lobby; the two message frames sit on
			// Panel3, the personal hall on Panel1 and the room dialogs on Panel2.
			RegisterUI(UGUIFrameID.ID_FrameMessageBox, "UI/FrameMessageBox", Define.PathName_Lobby, UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_FrameMessageSimple, "UI/FrameMessageSimple", Define.PathName_Lobby, UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_FramePersonalHall, "UI/FramePersonalHall", Define.PathName_Lobby, UGUIPannel.Panel1);
			RegisterUI(UGUIFrameID.ID_FrameInputRoomNum, "UI/FrameInputRoomNum", Define.PathName_Lobby, UGUIPannel.Panel2);
			RegisterUI(UGUIFrameID.ID_FrameCreateRoom, "UI/FrameCreateRoom", Define.PathName_Lobby, UGUIPannel.Panel2);
			RegisterUI(UGUIFrameID.ID_FrameMyRoomInfo, "UI/FrameMyRoomInfo", Define.PathName_Lobby, UGUIPannel.Panel2);
			RegisterUI(UGUIFrameID.ID_FrameRoomLog, "UI/FrameRoomLog", Define.PathName_Lobby, UGUIPannel.Panel2);

			#endregion

			#region MaJiang(1000-1200)

			RegisterUI(UGUIFrameID.ID_FrameMaJiangMain, "UI/FrameMaJiangMain", Define.PathName_MaJiang, UGUIPannel.Panel1);
			RegisterUI(UGUIFrameID.ID_FrameMaJiangPrepare, "UI/FrameMaJiangPrepare", Define.PathName_MaJiang, UGUIPannel.Panel1);
			RegisterUI(UGUIFrameID.ID_FrameMaJiangChat, "UI/FrameJaJiangChat", Define.PathName_MaJiang, UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_FrameMaJiangBreakActionProcess, "UI/FrameMaJiangBreakProcess", Define.PathName_MaJiang, UGUIPannel.Panel1);
			RegisterUI(UGUIFrameID.ID_FrameMaJiangEnd, "UI/FrameMaJiangEnd", Define.PathName_MaJiang, UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_FrameMaJiangRoomCurrentRecord, "UI/FrameMaJiangRoomCurrentRecord", Define.PathName_MaJiang, UGUIPannel.Panel3);

			#endregion

			#region BaoJian(1200-2000)

			// No canvas is given here, so the default parameter places this frame on Panel1; only
			// the end-game frame in this group is moved to Panel3.
			RegisterUI(UGUIFrameID.ID_UIFrameBottom_BJ, "UIFrame/UIFrameBottom", Define.PathName_BaoJian);
			RegisterUI(UGUIFrameID.ID_UIFrameCenter_BJ, "UIFrame/UIFrameCenter", Define.PathName_BaoJian);
			RegisterUI(UGUIFrameID.ID_UIFrameEndGame_BJ, "UIFrame/UIFrameEndGame", Define.PathName_BaoJian, UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_UIFrameTop_BJ, "UIFrame/UIFrameTop", Define.PathName_BaoJian);
			RegisterUI(UGUIFrameID.ID_UIFrameUsers_BJ, "UIFrame/UIFrameUsers", Define.PathName_BaoJian);

			#endregion

			#region 达达（去点点）(6000 - 7000)
			RegisterUI(UGUIFrameID.ID_UIStartWnd_DA, "UI/Panel_Start", Define.PathName_DaDaA, UGUIPannel.Panel0);
			RegisterUI(UGUIFrameID.ID_UIGameWnd_DA, "UI/Panel_GameWnd", Define.PathName_DaDaA);
			RegisterUI(UGUIFrameID.ID_UIClearingWnd_DA, "UI/Panel_ClearingWnd", Define.PathName_DaDaA, UGUIPannel.Panel3);
			// The module here is the DaDaA path with "/aFriendRoom" appended, so these friend-room
			// frames carry a different module string from the other frames in this group.
			RegisterUI(UGUIFrameID.ID_UIFrameFriendCurrentRecord_DA, "friendroom/UI/FrameDaARoomCurrentRecord", Define.PathName_DaDaA + "/aFriendRoom", UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_UIFrameFriendTotalRecord_DA, "friendroom/UI/FrameDaARoomTotalRecord", Define.PathName_DaDaA + "/aFriendRoom", UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_UIFrameFriendDissMissPlane_DA, "friendroom/UI/FrameDaARoomDissMissGame", Define.PathName_DaDaA + "/aFriendRoom", UGUIPannel.Panel3);

			RegisterUI(UGUIFrameID.ID_UIFrameDaARoomMessageWindow_DA, "friendroom/UI/FrameDaARoomMessageWindow", Define.PathName_DaDaA + "/aFriendRoom", UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_UIFrameFriendGameEndPlane_DA, "friendroom/UI/FrameFriendGameEndPlane", Define.PathName_DaDaA + "/aFriendRoom", UGUIPannel.Panel3);
			#endregion

			#region 红五(8000 - 9000)
			RegisterUI(UGUIFrameID.ID_UIFrameBG_HW, "UIFrame/UIFrameBg", Define.PathName_HongWu, UGUIPannel.Panel0);
			// This prefab name is the same as the BaoJian bottom frame's; the two entries differ
			// only in their ID and module, so the module string is what tells them apart.
			RegisterUI(UGUIFrameID.ID_UIFrameBottom_HW, "UIFrame/UIFrameBottom", Define.PathName_HongWu);
			RegisterUI(UGUIFrameID.ID_UIFrameCenter_HW, "UIFrame/UIFrameCenter", Define.PathName_HongWu);
			RegisterUI(UGUIFrameID.ID_UIFrameEndGame_HW, "UIFrame/UIFrameEndGame", Define.PathName_HongWu, UGUIPannel.Panel3);
			RegisterUI(UGUIFrameID.ID_UIFrameTop_HW, "UIFrame/UIFrameTop", Define.PathName_HongWu);
			RegisterUI(UGUIFrameID.ID_UIFrameUsers_HW, "UIFrame/UIFrameUsers", Define.PathName_HongWu);
			#endregion

            #region 捕鱼场景（去点点）(10000 - 12000)
			RegisterUI(UGUIFrameID.ID_UIFrameFishingTask_BY, "UI/FishingTaskPanel", Define.PathName_Fishing, UGUIPannel.Panel0);
			RegisterUI(UGUIFrameID.ID_UIFrameFishingHelpWindow_BY, "UI/FrameFishing_Help", Define.PathName_Fishing);
			RegisterUI(UGUIFrameID.ID_UIFrameFishingBackWindow_BY, "UI/FrameFishing_Back", Define.PathName_Fishing);
			RegisterUI(UGUIFrameID.ID_UIFrameFishingOptionWindow_BY, "UI/FrameFishing_Setting", Define.PathName_Fishing);
			RegisterUI(UGUIFrameID.ID_UIFrameFishingMain_BY, "UI/FishingSceneMainUI", Define.PathName_Fishing);
			RegisterUI (UGUIFrameID.ID_UIFrameFishingBarrageChatPanel, "UI/FishingFrameBarrageManagerPanel 1", Define.PathName_Fishing);
			RegisterUI (UGUIFrameID.ID_UIFrameFishingUseSkillDialog, "UI/FrameFishingUseSkillDialog", Define.PathName_Fishing);
			#endregion
		}

		/// <summary>
		/// Fills a UGUIRegData from its arguments and forwards it by ID; leaving out nCanvas gives
		/// UGUIPannel.Panel1, which is why entries such as the HongWu top frame end up on Panel1
		/// without naming it.
		/// </summary>
		void RegisterUI(UGUIFrameID id, string strPrefabName, string strModuleName, UGUIPannel nCanvas = UGUIPannel.Panel1) {
			UGUIRegData regData = new UGUIRegData();
			regData._nFrameID = id;
			regData._strPrefabName = strPrefabName;
			regData._strModuleName = strModuleName;
			regData._nCanvas = nCanvas;

			// The second argument is a UGUIRegData rather than a string, so this call resolves to
			// the inherited two-argument RegisterUI and not back to this method.
			RegisterUI(id, regData);
		}
	}
}

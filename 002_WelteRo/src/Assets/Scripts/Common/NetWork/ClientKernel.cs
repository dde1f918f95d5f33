/*
 * Contract a game module implements so shared network code can pass it scene and game messages,
 * each as a ByteBuffer and a raw byte array, plus score, status, join, ready and match updates,
 * and can ask for its module name, file path and scene name.
 */
namespace Assets.Scripts.Common.NetWork
{
    public interface ClientKernel
    {
        bool OnGameSceneMessage(byte cbGameStatus, ByteBuffer buf, byte[] buffer);
        /// <summary>
        /// Besides its bool result, the implementation can set the ref flag to change the caller's
        /// variable.
        /// </summary>
        bool OnGameMessage(int wSubCmdID, ByteBuffer buf, byte[] buffer, int wDataSize, ref bool reset);
        void UpdateUserScore(CMD_GR_UserScore UserScore);
        void OnUserFreeStatus(CMD_GR_UserStatus userinfo);
        void OnOrtherUserJoin(tagUserInfoHead userinfo);
        void OnUserReady(int mChairID, int mUserID);
        string OnReturnModulName();
        string OnReturnRelativeFilePath();
        string OnReturnSceneName();
        GameMatch OnGetMatchPanel();
        void OnMatchOrderData(tagOrderData orderData);
        void OnShowMatchReward();
    }
}

/*
 * Registration entry linking a frame id to its prefab name, module folder and parent panel.
 */
using UnityEngine;

namespace DRAVOLIN.UI
{
    public class UGUIRegData 
    {
        public UGUIFrameID _nFrameID;
        public string _strPrefabName = string.Empty;
        public string _strModuleName = string.Empty;

        public UGUIPannel _nCanvas = UGUIPannel.Panel1;
    }
}

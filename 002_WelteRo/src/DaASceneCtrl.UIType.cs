// DaASceneCtrl's panel names: the UGUIManager panel each layer of the DaA scene sits on.
using DRAVOLIN.UI;

public partial class DaASceneCtrl
{
    public enum UIType
    {
        GUI_Back_Ground = UGUIPannel.Panel0,
    }
}

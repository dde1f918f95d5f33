/*
 * Holds the four scene-object groups and drives them together. Init registers each group's
 * objects. Move sends the background, main, font and effect groups to UI panels 0, 1, 2 and 3.
 * DA_SceneMain calls Init and then Move, in the formal scene only.
 */
using UnityEngine;

public class DA_SceneObjectMgr : MonoBehaviour
{
    public DA_SceneObject_BG _sceneObject_bg;

    public DA_SceneObject_Effect _sceneObject_effect;

    public DA_SceneObject_Font _sceneObject_font;

    public DA_SceneObject_Main _sceneObject_Main;

    public void Init()
    {
        _sceneObject_bg.Init();

        _sceneObject_effect.Init();

        _sceneObject_font.Init();

        _sceneObject_Main.Init();
    }

    public void Move()
    {
        _sceneObject_bg.Move(SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance._Pannels[0]);

        _sceneObject_effect.Move(SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance._Pannels[3]);

        _sceneObject_font.Move(SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance._Pannels[2]);

        _sceneObject_Main.Move(SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance._Pannels[1]);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

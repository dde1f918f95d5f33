/*
 * Root MonoBehaviour whose GameObject Awake keeps alive across scene loads through
 * DontDestroyOnLoad.
 */
using UnityEngine;



using DG.Tweening;

using UnityEngine.EventSystems;
using Core;

using ICSharpCode.SharpZipLib.Zip;

using Core.Cache;





public class GameEngine : MonoBehaviour {


    void Awake() {

        DontDestroyOnLoad(gameObject);

    }

    void Ready() {
    }

    private void LoadNewVersion(float progress) {
    }
}

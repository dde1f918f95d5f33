/*
 * Waits until the end of the first frame after Awake, then starts loading through
 * Global.Instance.StartLoad; no movie is played here.
 */
using UnityEngine;
using System.Collections;

public class PlayMovie : MonoBehaviour
{
    // Use this for initialization

    void Awake()
    {
        StartCoroutine(playMovice());
    }

    IEnumerator playMovice()
    {
        yield return new WaitForEndOfFrame();
        Global.Instance.StartLoad();
        Debug.Log("Play Movice is finish !!!");
    }

}

/*
 * Declares a component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FishingBarragePanel : MonoBehaviour {
    void Start()
    {

    }

    void Update()
    {

    }
}

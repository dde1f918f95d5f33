/*
 * Draws a smoothed frames-per-second readout in white 20-point text at the top-left and caps the
 * frame rate at 60.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {

    GUIStyle style = new GUIStyle();

	// Use this for initialization
	void Awake () {
        style.fontSize = 20;
        style.normal.textColor = Color.white;
        Application.targetFrameRate = 60;
	}

    void OnGUI()
    {
        // For example, a smoothDeltaTime of 0.02 s shows "50.0 fps".
        float fps = 1.0f / Time.smoothDeltaTime;
        GUI.Label(new Rect(10, 5, 50, 20), fps.ToString("#,##0.0 fps"), style);
    }
}

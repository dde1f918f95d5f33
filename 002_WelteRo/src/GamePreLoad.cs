/*
 * Plays the logo movie full screen with its controls hidden, then starts loading the Login scene
 * asynchronously, from a coroutine begun in Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GamePreLoad : MonoBehaviour {
    private const string LOGIN_SCENE_NAME = "Login";

	void Start ()
    {
        StartCoroutine(startGameScene());
	}

    private IEnumerator startGameScene()
    {
        Handheld.PlayFullScreenMovie("logo.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(LOGIN_SCENE_NAME);
        yield return null;
    }
}

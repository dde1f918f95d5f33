/*
 * Boots the game from scene 0 in a fresh temporary folder and checks that it reaches the Login
 * scene with Global and a LoadingView alive.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    /// <summary>The start: scene 0 runs GamePreLoad, which loads "Login"; PlayMovie starts the loading screen.</summary>
    [Fact]
    public void PreloadReachesTheLoginSceneAndItsLoadingScreen()
    {
        var data = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
        Program.Setup(data);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.RunFrames(10);
        Assert.Equal("Login", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Global.Instance);
        Assert.NotNull(Object.FindObjectOfType<LoadingView>());
    }
}

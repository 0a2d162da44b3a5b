using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashOpensMainMenuAfterThreeAndAHalfSeconds()
    {
        Play.Fresh();
        Scenes.Load("Splash");
        Scenes.Run(3.4f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Scenes.Run(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}

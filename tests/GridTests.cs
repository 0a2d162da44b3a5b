/*
 * Drives the level-selection grid through its public handlers and checks what it builds from saved
 * progress: button labels, which buttons unlock, star colours, ten-button paging, level loading
 * and the delayed back navigation. Each test starts from Play.Fresh so prefs from earlier tests
 * cannot leak in, and Grid opens the scene so Start has already built the buttons before any
 * assertion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GridTests
{
    static LevelSelection Grid()
    {
        Play.Open("LevelSelection");
        return Play.Find<LevelSelection>();
    }

    static Transform Button(LevelSelection grid, int i) => grid.btnContainer.transform.GetChild(i);

    [Fact]
    public void GridLabelsUnlocksStarsAndPages()
    {
        Play.Fresh();
        // With LevelCompleted at 2 the test expects the buttons at indices 0 to 2 to be clickable
        // and index 3 to stay locked.
        PlayerPrefs.SetInt("LevelCompleted", 2);
        // Two stars saved as Star_1 should show on the button at index 1: its star image 1 turns
        // white and star image 2 does not.
        PlayerPrefs.SetInt("Star_1", 2);
        LevelSelection grid = Grid();
        Assert.Equal("20", Button(grid, 19).GetChild(0).GetComponent<Text>().text);
        Assert.True(Button(grid, 2).GetComponent<Button>().interactable);
        Assert.False(Button(grid, 3).GetComponent<Button>().interactable);
        Transform stars = Button(grid, 1).GetChild(1);
        Assert.Equal(Color.white, stars.GetChild(1).GetComponent<Image>().color);
        Assert.NotEqual(Color.white, stars.GetChild(2).GetComponent<Image>().color);
        // Only ten buttons show at a time, so index 10 starts hidden; right_bttn moves to the next
        // ten, hiding index 9, and plays the click sound.
        Assert.False(Button(grid, 10).gameObject.activeSelf);
        grid.right_bttn();
        Assert.True(Button(grid, 10).gameObject.activeSelf);
        Assert.False(Button(grid, 9).gameObject.activeSelf);
        Assert.True(grid.click.isPlaying);
        grid.left_bttn();
        Assert.True(Button(grid, 9).gameObject.activeSelf);
        Assert.False(Button(grid, 10).gameObject.activeSelf);
    }

    [Fact]
    public void LevelButtonSavesItsNumberAndLoadsItsScene()
    {
        Play.Fresh();
        // Level3 saves 3 as CurrentLevel but the scene expected next is Level4, one above the
        // saved number.
        Grid().Level3();
        // The scene change only takes effect on the following frame.
        Engine.Frame(Scenes.Step);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("Level4", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackAfterATenthOfASecondAndEscapeOpenShop()
    {
        Play.Fresh();
        Grid().LevelSelection_Back();
        // Back waits between 0.05 and 0.15 seconds before leaving, so the scene is unchanged at
        // 0.05 and changed by 0.15.
        Scenes.Run(0.05f);
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
        Scenes.Run(0.1f);
        Assert.Equal("Vehicleselect", SceneManager.GetActiveScene().name);
        // A freshly opened grid also goes back to Vehicleselect when Escape is pressed.
        Grid();
        Input.Press(KeyCode.Escape);
        Engine.Frame(Scenes.Step);
        Assert.Equal("Vehicleselect", SceneManager.GetActiveScene().name);
    }
}

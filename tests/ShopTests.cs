/*
 * Opens the Vehicleselect shop with bow 1 and avatar 1 owned and a chosen coin balance, and checks
 * switching between the bow and avatar panels, browsing with the arrows, lock icons and prices,
 * buying with and without enough coins, spec bars easing toward the shown bow, equipping and the
 * way back to the menu. Shop reopens the scene for each test, so the browsing position always
 * starts from the first entry. Arrow reads whether a named button is clickable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>The shop with bow 1 and avatar 1 owned, as the main menu's defaults leave them.</summary>
    static CarSelection Shop(int coins = 0)
    {
        Play.Fresh();
        PlayerPrefs.SetInt("car1", 1);
        PlayerPrefs.SetInt("avatar1", 1);
        PlayerPrefs.SetInt("car", 1);
        // coins defaults to 0, so tests that do not buy start with no money.
        PlayerPrefs.SetInt("Coin", coins);
        Play.Open("Vehicleselect");
        return Play.Find<CarSelection>();
    }

    /// <summary>
    /// Play.On throws if no object has that name.
    /// </summary>
    static bool Arrow(string name) => Play.On<Button>(name).interactable;

    [Fact]
    public void SwitchSwapsBowAndAvatarPanels()
    {
        CarSelection shop = Shop();
        // The bow panel, index 1, shows first, and the switch button offers the other list.
        Assert.True(shop.SelectionPanel[1].activeSelf);
        Assert.False(shop.SelectionPanel[0].activeSelf);
        Assert.Equal("SELECT AVATAR", shop.switchbutton.text);
        shop.Switch_Bow_Avatar();
        Assert.True(shop.SelectionPanel[0].activeSelf);
        Assert.False(shop.SelectionPanel[1].activeSelf);
        Assert.Equal("SELECT BOW", shop.switchbutton.text);
    }

    [Fact]
    public void ArrowsBrowseWithPreviewEndArrowsLockAndCost()
    {
        CarSelection shop = Shop();
        // On the first, owned bow Prev is off, Next is on and no lock shows.
        Assert.False(Arrow("Prev"));
        Assert.True(Arrow("Next"));
        Assert.False(shop.lockIcon[0].enabled);
        // Bow 2 is not owned, so its lock shows, Buy is enabled and it costs 1000.
        shop.right_bttn();
        Assert.Equal("Bow2", shop.Bow_Image.overrideSprite.name);
        Assert.True(Arrow("Prev") && Arrow("Next"));
        Assert.True(shop.lockIcon[0].enabled && shop.buy.interactable);
        Assert.Equal("1000", shop.CostText[0].GetComponent<Text>().text);
        shop.right_bttn();
        shop.right_bttn();
        shop.right_bttn();
        // After four clicks carNumber reads 4 and Next turns off, so the bow list ends there.
        Assert.Equal(4, CarSelection.carNumber);
        Assert.False(Arrow("Next"));
        shop.Switch_Bow_Avatar();
        // The avatar list ends at its second entry, which costs 3000; going back to the owned
        // first avatar turns off Prev and the lock.
        shop.right_bttn();
        Assert.Equal("Avatar2", shop.Avatar_Image.overrideSprite.name);
        Assert.Equal("3000", shop.CostText[0].GetComponent<Text>().text);
        Assert.False(Arrow("Next"));
        shop.left_bttn();
        Assert.False(Arrow("Prev"));
        Assert.False(shop.lockIcon[0].enabled);
    }

    [Fact]
    public void BuyWithEnoughCoinsPaysAndUnlocks()
    {
        // 2500 coins buy bow 2 at 1000, leaving 1500 in prefs and on screen and marking car2
        // owned.
        CarSelection shop = Shop(2500);
        shop.right_bttn();
        shop.Buy_bttn();
        Assert.Equal(1500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        Assert.Equal("1500", shop.TotalCoin.text);
        Assert.False(shop.lockIcon[0].enabled);
    }

    [Fact]
    public void BuyShortOfCoinsOpensStoreAndKeepsCoins()
    {
        // 500 coins cannot cover avatar 2's 3000, so the store panel opens and neither the coins
        // nor avatar2 change.
        CarSelection shop = Shop(500);
        shop.Switch_Bow_Avatar();
        shop.right_bttn();
        shop.Buy_bttn();
        Assert.True(shop.storePanel.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("avatar2"));
    }

    [Fact]
    public void SpecBarsEaseTowardShownBowEveryFrame()
    {
        CarSelection shop = Shop();
        float first = shop.specs[0].rectTransform.sizeDelta.x;
        // Each frame the bar moves a Step fraction of the way to its target: from a width of 0
        // toward bow 1's -50, so with a Step of 0.02 it reads -1, then -1 + (-40 + 1) × 0.02 =
        // -1.78 toward bow 2's -40.
        Assert.Equal(-50f * Scenes.Step, first, 3);
        shop.right_bttn();
        Engine.Frame(Scenes.Step);
        Assert.Equal(first + (-40f - first) * Scenes.Step, shop.specs[0].rectTransform.sizeDelta.x, 3);
    }

    [Fact]
    public void DriveEquipsOwnedBowAndOpensLevelGrid()
    {
        CarSelection shop = Shop();
        // Bow 2 is marked owned after the shop opened, so Drive equips it, saving car 2, and loads
        // the level grid on the next frame.
        PlayerPrefs.SetInt("car2", 1);
        shop.right_bttn();
        shop.Drive_bttn();
        Engine.Frame(Scenes.Step);
        Assert.Equal(2, PlayerPrefs.GetInt("car"));
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DriveOnUnownedBowKeepsSavedBow()
    {
        CarSelection shop = Shop();
        // The third bow is not owned, so Drive leaves the saved bow at 1.
        shop.right_bttn();
        shop.right_bttn();
        shop.Drive_bttn();
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void BackAndEscapeOpenMainMenu()
    {
        // Back loads MainMenu on the next frame, and Escape on a reopened shop does the same.
        Shop().Back_bttn();
        Engine.Frame(Scenes.Step);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Shop();
        Input.Press(KeyCode.Escape);
        Engine.Frame(Scenes.Step);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}

/*
 * Builds the main menu scene in the constructor and checks what the menu buttons show, hide, save
 * and load. Mainmenu's two panels and the seven pairs of buttons for levels 2 to 8 are plain
 * objects, so each test reads their activeSelf to see what is on screen. Frame and the captured
 * console come from SceneTest.
 */
using UnityEngine;
using Xunit;

// The main menu scene: Mainmenu with its two panels, MissionSelection_Script on the level-selection panel.
public class MenuTests : SceneTest
{
    readonly GameObject menuPanel, levelPanel;
    readonly GameObject[] unlocked = new GameObject[7], locked = new GameObject[7];
    readonly Mainmenu menu;
    readonly MissionSelection_Script selection;

    public MenuTests()
    {
        menu = new GameObject("Canvas").AddComponent<Mainmenu>();
        menuPanel = new GameObject("Menu");
        levelPanel = new GameObject("LevelSelection");
        menu.menuObject = menuPanel;
        menu.levelSelection = levelPanel;
        // Index i of both arrays holds the buttons of level i + 2.
        for (int i = 0; i < 7; i++)
        {
            unlocked[i] = new GameObject("UnLocked" + (i + 2));
            locked[i] = new GameObject("Locked" + (i + 2));
        }
        selection = levelPanel.AddComponent<MissionSelection_Script>();
        selection.UnLockedButton = unlocked;
        selection.LockedButton = locked;
    }

    /// <summary>
    /// The first frame runs Mainmenu's Start, which hides the level panel before the selection on
    /// it is reached. MissionSelection_Script's Start therefore runs only on the frame after Play
    /// shows the panel.
    /// </summary>
    void OpenLevelSelection()
    {
        Frame();
        menu.Play();
        Frame();
    }

    [Fact]
    public void TheMainMenuOpensUnpausedWithTheLevelSelectionHidden()
    {
        // Starting at 0 shows that the menu's first frame sets the time scale back to 1.
        Time.timeScale = 0;
        Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.True(menuPanel.activeSelf);
        Assert.False(levelPanel.activeSelf);
    }

    [Fact]
    public void PlayAndSettingOpenTheLevelSelectionAndBackReturns()
    {
        Frame();
        menu.Play();
        Assert.False(menuPanel.activeSelf);
        Assert.True(levelPanel.activeSelf);
        menu.Back();
        Assert.True(menuPanel.activeSelf);
        Assert.False(levelPanel.activeSelf);
        menu.Setting();
        Assert.False(menuPanel.activeSelf);
        Assert.True(levelPanel.activeSelf);
    }

    [Fact]
    public void MoreGamesAndShareOpenTheirStorePages()
    {
        menu.MoreGames();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Example+Games", console.ToString());
        menu.ShareGames();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.mad.armored.racing&hl=en", console.ToString());
    }

    [Fact]
    public void OpeningTheLevelSelectionKeepsSavedUnlocks()
    {
        // All seven levels saved as unlocked before the selection opens must stay saved and show
        // every unlocked button.
        for (int level = 2; level <= 8; level++)
        {
            PlayerPrefs.SetInt("Level" + level, 1);
        }
        OpenLevelSelection();
        for (int level = 2; level <= 8; level++)
        {
            Assert.Equal(1, PlayerPrefs.GetInt("Level" + level));
        }
        Assert.All(unlocked, button => Assert.True(button.activeSelf));
        Assert.All(locked, button => Assert.False(button.activeSelf));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    public void AnUnlockedLevelShowsItsButtonOnTheNextFrame(int level)
    {
        OpenLevelSelection();
        PlayerPrefs.SetInt("Level" + level, 1);
        Frame();
        for (int i = 0; i < 7; i++)
        {
            // Only index level - 2 turns unlocked, so the test relies on no other level being
            // saved when it starts.
            Assert.Equal(i == level - 2, unlocked[i].activeSelf);
            Assert.Equal(i != level - 2, locked[i].activeSelf);
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    public void ALevelButtonStoresItsLevelAndLoadsCarSelection(int button)
    {
        OpenLevelSelection();
        // Buttons run from 1 to 8 while unlocks run from 2 to 8, so button 1 stores SelectLevel 0.
        typeof(MissionSelection_Script).GetMethod("Level_Selection" + button).Invoke(selection, null);
        Assert.Equal(button - 1, PlayerPrefs.GetInt("SelectLevel"));
        Assert.Contains("Activity indicator: Small", console.ToString());
        Assert.Equal("CarSelection", Application.loadedLevelName);
    }
}

/*
 * Checks a first start from cleared PlayerPrefs: the home menu is shown, with its header, gift,
 * purchase buttons, music checkbox and 0% progress text. It then toggles music, gains coins and
 * starts again to see both come back. Parallel runs are turned off because each start rebuilds
 * state through the static Engine and gameController.ggc.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    // Starts the game as the player does: the scene is built, then the first frame runs.
    public static uiManager startGame()
    {
        Engine.NewScene();
        gameScene.buildScene();
        Engine.Frame();
        return gameController.ggc.ui;
    }

    [Fact]
    public void homeShowsWithSettingsPurchasesAndProgressFromPlayerPrefs()
    {
        // Clearing PlayerPrefs makes every check below start from default values.
        PlayerPrefs.DeleteAll();
        uiManager ui = startGame();
        Engine.Run(0.5f);

        Assert.Equal("home", ui.currentMenu);
        Assert.True(ui.uiContainers[0].activeSelf);
        Assert.False(ui.uiContainers[1].activeSelf);
        Assert.Equal("", ui.header_title.text);
        Assert.True(ui.headerBtns[4].activeSelf);
        Assert.False(ui.headerBtns[0].activeSelf);
        Assert.True(ui.gift_ready);
        Assert.True(ui.gift_objs[0].activeSelf);
        Assert.True(ui.checkbox_sprites[1].activeSelf);
        Assert.True(ui.gc.sc.music.isPlaying);
        Assert.True(ui.iap_btns[0].activeSelf && ui.iap_btns[2].activeSelf && ui.iap_btns[4].activeSelf);
        Assert.Equal("0% COMPLETED", ui.world_progress.text);

        // Saved settings and progress come back on the next start.
        ui.toggleMusic();
        ui.gc.pg.showCoinsGained("+250 COINS!", 250);
        // Nothing clears PlayerPrefs between the two starts, so this run sees the saved toggle and
        // coins.
        ui = startGame();
        Assert.False(ui.checkbox_sprites[1].activeSelf);
        Assert.False(ui.gc.sc.music.isPlaying);
        // This is the 250 passed to showCoinsGained, and stats_txt[0] shows it as text.
        Assert.Equal(250, ui.gc.pg.coins);
        Assert.Equal("250", ui.gc.pg.stats_txt[0].text);
    }
}

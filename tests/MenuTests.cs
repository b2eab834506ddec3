/*
 * xUnit tests drive the menu screens through uiManager and progressController, advance the stub
 * engine with Engine.Run, and read the visible state from activeSelf flags and Text values. Each
 * test starts from fresh(), which wipes PlayerPrefs (and so playerprefs.json) before starting a
 * game, so it begins as a first launch. Calling StartTests.startGame again without clearing is how
 * a test checks that something survives a restart. listen() points Engine.Output at a StringWriter
 * so announced lines and platform calls can be asserted, and the tests that listen set Output back
 * to null at the end.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Clearing every saved preference first matters because all tests share the one preferences
    /// file; the short run lets start-up work happen before the caller's first assertion.
    /// </summary>
    static uiManager fresh()
    {
        PlayerPrefs.DeleteAll();
        uiManager ui = StartTests.startGame();
        Engine.Run(1);
        return ui;
    }

    /// <summary>
    /// Engine output from now on lands in the returned writer, and assertions search its whole text
    /// with Contains or EndsWith, so earlier lines in the same writer still match.
    /// </summary>
    static StringWriter listen()
    {
        StringWriter w = new StringWriter();
        Engine.Output = w;
        return w;
    }

    /// <summary>
    /// Escape acts as the Back button; the run gives the key press time to be handled before the
    /// caller checks currentMenu.
    /// </summary>
    static void back()
    {
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(1);
    }

    [Fact]
    public void menusOpenFromHomeAndBackOrHomeReturns()
    {
        uiManager ui = fresh();
        Assert.True(ui.uiContainers[10].activeSelf);
        // Each entry gives the opener, the container index it must show, the expected header title
        // and whether header button 4 shows; the workshop (8) is the only menu that keeps
        // container 10 visible.
        var menus = new (System.Action open, int c, string title, bool btn4)[] {
            (ui.showRobotWorkshop, 8, "ROBOT WORKSHOP", true), (ui.showWorldMode, 1, "CHOOSE A WORLD", false),
            (ui.showMissions, 7, "MISSIONS", false), (ui.showStats, 6, "STATISTICS", true),
            (ui.showSettings, 5, "SETTINGS", true), (ui.showEndless, 12, "CHOOSE A WORLD", false) };
        foreach (var m in menus)
        {
            for (int home = 0; home < 2; home++)
            {
                m.open();
                Engine.Run(1);
                Assert.True(ui.uiContainers[m.c].activeSelf && !ui.uiContainers[0].activeSelf);
                Assert.Equal(m.c == 8, ui.uiContainers[10].activeSelf);
                Assert.Equal(m.title, ui.header_title.text);
                Assert.True(ui.headerBtns[0].activeSelf);
                Assert.Equal(m.btn4, ui.headerBtns[4].activeSelf);
                // The first pass leaves with Back and the second with goHome, and both must
                // restore the same home state checked below.
                if (home == 0) back(); else { ui.goHome(); Engine.Run(1); }
                Assert.Equal("home", ui.currentMenu);
                Assert.True(ui.uiContainers[0].activeSelf && ui.uiContainers[10].activeSelf && !ui.uiContainers[m.c].activeSelf);
                Assert.False(ui.headerBtns[0].activeSelf);
            }
        }
        // With no run in between, opening the workshop right after world select leaves currentMenu
        // at world_select.
        ui.showWorldMode();
        ui.showRobotWorkshop();
        Assert.Equal("world_select", ui.currentMenu);
        ui.showLevels(0);
        Engine.Run(1);
        Assert.Equal("WORLD 1 - HANGAR", ui.header_title.text);
        Assert.True(ui.uiContainers[2].activeSelf && ui.levelContainers[0].activeSelf && ui.headerBtns[1].activeSelf);
        // Back from a world's level list returns to world select, not to home.
        back();
        Assert.Equal("world_select", ui.currentMenu);

        // The level list keeps its scroll position for the next start.
        ui.showLevels(0);
        // -400 is set straight on the scroll container, a level is played, and the game is
        // restarted without clearing prefs, so the x read back after showLevels must still be
        // -400.
        ui.level_scroll_containers[0].localPosition = new Vector3(-400, 0, 0);
        ui.levelInfoContainers[0].playLevel();
        Engine.Run(2);
        ui = StartTests.startGame();
        ui.showLevels(0);
        Assert.Equal(-400, ui.level_scroll_containers[0].localPosition.x);
    }

    [Fact]
    public void settingsAreKeptAcrossARestart()
    {
        uiManager ui = fresh();
        StringWriter w = listen();
        // These are the first-launch defaults; the same sprite and control indices are checked
        // again after the restart to show every toggle was saved.
        Assert.True(ui.sfx_enabled && ui.performance_mode && ui.checkbox_sprites[2].activeSelf && ui.checkbox_sprites[5].activeSelf);
        Assert.True(ui.checkbox_sprites[3].activeSelf && ui.control_obj[0].activeSelf && !ui.control_obj[1].activeSelf);
        Assert.Equal(1, ui.gc.char_obj.moveSensitivity);
        Assert.True(levelContainer.wlc.ambient.activeSelf);
        ui.toggleMusic();
        ui.toggleAudio();
        ui.togglePerformance();
        ui.setControlScheme("drag");
        ui.slider.value = 2.5f;
        ui.saveDragSensitivity();
        Assert.False(ui.gc.sc.music.isPlaying);
        Assert.Equal(2.5f, ui.gc.char_obj.moveSensitivity);
        // Switching performance mode off is expected to write the 1280x720 screen line; switching
        // it back on later writes 1920x1080.
        Assert.Contains("screen 1280x720", w.ToString());
        ui.showWorldMode();
        // With sound effects off, opening world select must not play UI sound 0; the last block
        // checks the opposite once they are back on.
        Assert.False(ui.gc.sc.uiSounds[0].isPlaying);

        ui = StartTests.startGame();
        w = listen();
        // listen is called after startGame but before Run(1), so the screen line asserted next has
        // to be one written while the engine runs.
        Engine.Run(1);
        Assert.Contains("screen 1280x720", w.ToString());
        Assert.False(ui.music_enabled || ui.sfx_enabled || ui.performance_mode || ui.gc.sc.music.isPlaying || levelContainer.wlc.ambient.activeSelf);
        Assert.False(ui.checkbox_sprites[1].activeSelf || ui.checkbox_sprites[2].activeSelf || ui.checkbox_sprites[5].activeSelf);
        Assert.True(ui.checkbox_sprites[4].activeSelf && !ui.checkbox_sprites[3].activeSelf && ui.control_obj[1].activeSelf && !ui.control_obj[0].activeSelf);
        Assert.Equal("drag", ui.controls);
        Assert.Equal(2.5f, ui.gc.char_obj.moveSensitivity);
        // Both the robot's sensitivity and the slider come back as 2.5 after the restart.
        Assert.Equal(2.5f, ui.slider.value);

        ui.toggleMusic();
        ui.toggleAudio();
        ui.togglePerformance();
        Assert.True(ui.gc.sc.music.isPlaying && levelContainer.wlc.ambient.activeSelf);
        Assert.Contains("screen 1920x1080", w.ToString());
        ui.showWorldMode();
        Assert.True(ui.gc.sc.uiSounds[0].isPlaying);
        Engine.Output = null;
    }

    [Fact]
    public void recordingAnswersAndMessages()
    {
        uiManager ui = fresh();
        StringWriter w = listen();
        // Asking for recording only sends an askPermission call; the setting stays off until
        // enableAndroidRecording gives the answer.
        ui.toggleRecording();
        Assert.Contains("askPermission", w.ToString());
        Assert.False(ui.allow_recording);
        ui.enableAndroidRecording();
        Assert.True(ui.allow_recording && ui.checkbox_sprites[0].activeSelf);
        // Restarting without clearing shows that the granted permission is kept, and the restart
        // at 714 shows that a later refusal is kept too.
        ui = StartTests.startGame();
        Assert.True(ui.allow_recording && ui.checkbox_sprites[0].activeSelf);
        // A refusal turns the checkbox off and opens unlock popup 0 with the could-not-enable
        // title.
        ui.disableAndroidRecording();
        Assert.False(ui.allow_recording || ui.checkbox_sprites[0].activeSelf);
        Assert.True(ui.gc.pg.unlockPopups[0].activeSelf);
        Assert.Equal("RECORDING COULD NOT BE ENABLED.", ui.gc.pg.message_title.text);
        ui = StartTests.startGame();
        Assert.False(ui.allow_recording || ui.checkbox_sprites[0].activeSelf);
        progressController pg = ui.gc.pg;

        ui.showShareError();
        Assert.Equal("SHARING FAILED!", pg.message_title.text);
        ui.showRecordingDisabled();
        Assert.Equal("RECORDING IS CURRENTLY DISABLED.", pg.message_title.text);
        // showMessage splits at the underscore: "HELLO_THERE" gives the title HELLO and the popup
        // text THERE.
        ui.showMessage("HELLO_THERE");
        Assert.Equal("HELLO", pg.message_title.text);
        Assert.Equal("THERE", pg.popup_txt[0].text);
        // The open line must be the last output, so openUrl is checked by the tail of the writer's
        // text.
        ui.openUrl("http://example.com");
        Assert.EndsWith("open http://example.com", w.ToString().Trim());
        Engine.Output = null;
    }

    [Fact]
    public void homeShowsProgressHighScoreAndRank()
    {
        uiManager ui = fresh();
        // Both game-over coroutines run during the same Run(3), and the home screen must then show
        // the stored progress, the 900 high score and no rank.
        ui.StartCoroutine(ui.showGameOver(100, 0, 0, 3, 1, 1, 1, "COMPLETED!"));
        ui.StartCoroutine(ui.showEndlessGameOver(900));
        Engine.Run(3);
        ui.showHome();
        Assert.Equal("1% COMPLETED", ui.world_progress.text);
        Assert.Equal("HIGHSCORE: 900", ui.endless_score.text);
        Assert.Equal("NOT RANKED YET.", ui.endless_rank.text);
    }

    [Fact]
    public void dailyGiftGivesThePartThenCoinsOrPartsWhenTheTimerEnds()
    {
        uiManager ui = fresh();
        progressController pg = ui.gc.pg;
        int[] toy = pg.robots[1].GetComponent<robotInfo>().pieces_found, machine = pg.robots[4].GetComponent<robotInfo>().pieces_found;
        // The gift is timed: the explosion is hidden after 1.8 and shown by 2.0, the toy part is
        // found by 2.3, and the unlock popup replaces the gift popup by 3.8.
        ui.openGift();
        Assert.True(ui.crate_scene.activeSelf && ui.gift_popup.activeSelf);
        Engine.Run(1.8f);
        Assert.False(ui.giftExplosion.activeSelf);
        Engine.Run(0.2f);
        Assert.True(ui.giftExplosion.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal(1, toy[0]);
        // The label counts down from twelve hours, so one second has already gone when it is read.
        Assert.Equal("11:59:59", ui.gift_time_label.text);
        Engine.Run(1.5f);
        Assert.True(pg.unlockPopups[3].activeSelf && ui.crate_scene.activeSelf && !ui.gift_popup.activeSelf);
        pg.hideUnlockPopup(3);
        Assert.False(ui.crate_scene.activeSelf);
        // A second gift before the timer ends only shows the come-back message.
        ui.openGift();
        Assert.Contains("COME BACK AT A LATER TIME", pg.popup_txt[1].text);

        // Shortening maxTime to 3 lets the timer run out within the following Run(3).
        ui.maxTime = 3;
        ui.showHome();
        Engine.Run(3);
        Assert.True(ui.gift_ready && ui.gift_objs[0].activeSelf);
        ui.showNotificationPopup();
        ui.hideNotificationPopup(true);
        Engine.Run(1);
        // The seed fixes the draw; with this stub's System.Random, seed 1 must give coins, +100
        // taking the total to 200.
        Random.InitState(1);
        ui.openGift();
        Engine.Run(4);
        Assert.Equal(200, pg.coins);
        Assert.Equal("+100 COINS!", pg.popup_txt[4].text);
        Assert.False(ui.crate_scene.activeSelf);

        pg.unlockRobots_bg();
        // After unlockRobots_bg, part 2 of robot 4 is set back to 0, so seed 14's draw must hand
        // out exactly that part and schedule a notification.
        machine[2] = 0;
        Engine.Run(1);
        StringWriter w = listen();
        Random.InitState(14);
        ui.openGift();
        Engine.Run(4);
        Assert.Equal(1, machine[2]);
        Assert.True(pg.unlockPopups[3].activeSelf && ui.crate_scene.activeSelf);
        Assert.Contains("setNotification", w.ToString());
        Engine.Output = null;

        // A first gift whose part is already found gives coins.
        ui = fresh();
        ui.gc.pg.collectPartUI("toy", 0);
        ui.openGift();
        Engine.Run(3);
        // The test expects 250 coins when the first gift's toy part is already collected.
        Assert.Equal(250, ui.gc.pg.coins);
    }

    [Fact]
    public void purchasesSwitchTheButtonsAndAreRestored()
    {
        // Before any purchase, iap buttons 1, 3 and 5 are hidden.
        uiManager ui = playLevel3();
        Assert.False(ui.iap_btns[1].activeSelf || ui.iap_btns[3].activeSelf || ui.iap_btns[5].activeSelf);
        // A coin of the run gives 10 at the game over, 20 with the coin doubler.
        System.Action coinAndFinish = () =>
        {
            Engine.Enter("robot", "coin");
            Engine.Enter("robot", "finish");
            Engine.Run(3);
        };
        coinAndFinish();
        Assert.Equal("10", ui.gc.pg.coins_earned.text);
        ui.removeAds();
        Assert.Equal("ADS REMOVED!", ui.gc.pg.message_title.text);
        ui.enableCoinDoubler();
        Assert.Equal("COINS DOUBLED!", ui.gc.pg.message_title.text);
        // Restarting runs the level again with both purchases active, so the same coin now pays
        // 20.
        ui.restartGame();
        Engine.Run(1);
        coinAndFinish();
        Assert.Equal("20", ui.gc.pg.coins_earned.text);
        ui = StartTests.startGame();
        // 30 matches the 10 and 20 earned by the two runs, and it survives the restart along with
        // both purchases.
        Assert.Equal(30, ui.gc.pg.coins);
        Assert.True(ui.ads_removed && ui.coins_doubled && ui.iap_btns[1].activeSelf && ui.iap_btns[3].activeSelf && ui.iap_btns[4].activeSelf);
        Assert.False(ui.iap_btns[0].activeSelf || ui.iap_btns[2].activeSelf || ui.unlock_all);
        Assert.True(ui.worldContainers[1].locked);

        // Adding 250 before unlockAll is why the total after the next restart reads 280, the
        // earlier 30 plus 250.
        ui.gc.pg.showCoinsGained("", 250);
        ui.unlockAll();
        Assert.Equal("EVERYTHING UNLOCKED!", ui.gc.pg.message_title.text);
        ui = StartTests.startGame();
        Assert.True(ui.unlock_all && ui.iap_btns[5].activeSelf && !ui.iap_btns[4].activeSelf);
        // After unlockAll, every world is open and every part of every robot counts as found.
        Assert.All(ui.worldContainers, wc => Assert.False(wc.locked));
        Assert.All(ui.gc.pg.robots, r => Assert.All(r.GetComponent<robotInfo>().pieces_found, p => Assert.Equal(1, p)));
        Assert.Equal(280, ui.gc.pg.coins);
    }

    [Fact]
    public void backClosesTheShopBeforeTheMenu()
    {
        uiManager ui = fresh();
        ui.showWorldMode();
        ui.gc.pg.showShop();
        Assert.True(ui.shop_open && ui.gc.pg.unlockPopups[2].activeSelf);
        // With the shop open, Back closes only the shop and stays on world select.
        back();
        Assert.False(ui.shop_open || ui.gc.pg.unlockPopups[2].activeSelf);
        Assert.Equal("world_select", ui.currentMenu);
        // The shop's own close button frees Back too.
        ui.gc.pg.showShop();
        ui.gc.pg.hideUnlockPopup(2);
        // Because the shop was closed by its own button, this Back leaves world select for home.
        back();
        Assert.Equal("home", ui.currentMenu);
    }

    static uiManager playLevel3()
    {
        uiManager ui = fresh();
        // Level 3 is unlocked first so that it can be played from world 0's list; the run lets the
        // level load.
        ui.levelInfoContainers[3].unlockLevel();
        ui.showLevels(0);
        ui.levelInfoContainers[3].playLevel();
        Engine.Run(2);
        return ui;
    }

    [Fact]
    public void missionsMoveOnWithKillsAndShowAtGameOver()
    {
        uiManager ui = playLevel3();
        progressController pg = ui.gc.pg;
        Assert.Equal("DESTROY 5 BATS: 0 / 5", pg.mission_banner_txt.text);
        // Each pass hits the bat found by name and restarts the level, so the bat mission's count
        // reaches 5 across five runs.
        for (int i = 0; i < 5; i++)
        {
            Engine.Find("bat").GetComponent<batInfo>().hitBat(50);
            ui.gc.restartGame();
            Engine.Run(0.1f);
        }
        Engine.Find("crate").GetComponent<crateInfo>().hitCrate(50);
        Engine.Run(12);
        ui.closeEnergyPopup();
        Engine.Run(2);
        // By the game over, the banner shows the second mission with the crate already counted as
        // 1.
        Assert.Equal("DESTROY 10 CRATES: 1 / 10", pg.go_mission_txt.text);
        ui.goHome();
        ui.showMissions();
        Assert.Equal("DESTROY 5 BATS: 5 / 5", pg.mission_txt[0].text);
        Assert.Equal("DESTROY 10 CRATES: 1 / 10", pg.mission_txt[1].text);
        // The mission screen lists the finished bat mission at 5 / 5, the crate mission at 1 / 10
        // and the untouched ghost mission at 0 / 5.
        Assert.Equal("DESTROY 5 GHOSTS: 0 / 5", pg.mission_txt[2].text);
    }

    [Fact]
    public void statsShowWhatWasPlayedAndTheRobot()
    {
        uiManager ui = playLevel3();
        // The 900 coins added here show up as the first stat; the second run then scores one bat,
        // one crate and one mole hit.
        ui.gc.pg.showCoinsGained("", 900);
        Engine.Enter("robot", "star_0");
        Engine.Enter("robot", "star_1");
        Engine.Enter("robot", "finish");
        Engine.Run(3);
        ui.restartGame();
        Engine.Run(1);
        Engine.Find("bat").GetComponent<batInfo>().hitBat(50);
        Engine.Find("crate").GetComponent<crateInfo>().hitCrate(50);
        Engine.Collide("mole", "laser");
        Engine.Run(1);
        // A run left from pause still counts.
        ui.pauseGame();
        ui.goHome();
        Engine.Run(1);
        ui.showStats();
        Engine.Run(1);
        string[] expected = { "900", "2 / 237", "1", "1", "1", "0 MIN" };
        // Joining the six texts with | makes one assertion that shows every mismatch at once.
        Assert.Equal(string.Join("|", expected), string.Join("|", System.Array.ConvertAll(ui.gc.pg.stats_txt, t => t.text)));
        // The played time is only checked within 2 to 3.
        Assert.InRange(ui.gc.pg.time_played, 2, 3);
        // The stats screen also shows the robot preview with robot 0 only.
        Assert.True(ui.char_preview_scene.activeSelf && ui.gc.pg.robots[0].activeSelf && !ui.gc.pg.robots[1].activeSelf);
    }

    [Fact]
    public void workshopShowsPartsAndUpgradesTheRobot()
    {
        uiManager ui = fresh();
        progressController pg = ui.gc.pg;
        Assert.False(ui.upgrade_label.activeSelf);
        pg.collectPartUI("toy", 0);
        pg.showCoinsGained("", 1200);
        ui.showHome();
        // The upgrade label appears once a part is found and there are coins to spend.
        Assert.True(ui.upgrade_label.activeSelf);
        ui.showRobotWorkshop();
        Engine.Run(1);
        Assert.Equal("1 / 6", pg.robot_parts_txt[1].text);
        Assert.Equal("0 / 6", pg.robot_parts_txt[0].text);
        pg.showRobotUpgrade();
        Engine.Run(1);
        Assert.Equal("UPRGADE YOUR ROBOT", ui.header_title.text);
        Assert.True(pg.upgradePanel.activeSelf);
        pg.upgradeRobot();
        // The first upgrade takes 1200 down to 700, and the second is refused with the coins left
        // at 700.
        Assert.Equal(700, pg.coins);
        Assert.Equal("LEVEL 2", pg.upgrade_level_txt.text);
        pg.upgradeRobot();
        Assert.Equal(700, pg.coins);
        Assert.Equal("YOU DON'T HAVE ENOUGH COINS FOR THIS UPGRADE.", pg.popup_txt[1].text);
        // Back from the upgrade panel closes it and returns the header to ROBOT WORKSHOP.
        back();
        Assert.Equal("ROBOT WORKSHOP", ui.header_title.text);
        Assert.False(pg.upgradePanel.activeSelf);
        pg.showRobotUpgrade();
        ui.goHome();
        Engine.Run(0.5f);
        // Going home from the upgrade panel is delayed: currentMenu is still robot_upgrade after
        // 0.5 and home by 0.6.
        Assert.Equal("robot_upgrade", ui.currentMenu);
        Engine.Run(0.1f);
        Assert.Equal("home", ui.currentMenu);
        Assert.False(ui.upgrade_label.activeSelf);
    }
}

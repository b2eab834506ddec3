/*
 * Plays whole sessions through the UI manager: world and level menus, unlocking, finishing and
 * failing runs, next level, pause, energy recharge, ads and rating prompts, the tutorial and
 * endless mode. fresh wipes saved data and starts a game, storing the uiManager in a static field
 * that gc reads through, so each test calls fresh before anything else. play, runOut and restart
 * chain the usual clock steps for tapping a level, draining energy and replaying; error reads the
 * popup text where rejection messages appear. Some tests point Engine.Output at a StringWriter and
 * search what it captured for star states and named calls.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Shared by every test in the class and replaced on each fresh call.
    /// </summary>
    static uiManager ui;
    static gameController gc => ui.gc;

    static void fresh()
    {
        PlayerPrefs.DeleteAll();
        ui = StartTests.startGame();
    }
    // Unlocks level l, opens its world's list and taps it.
    static void play(int l)
    {
        ui.levelInfoContainers[l].unlockLevel();
        // Levels 0–28 belong to world 0, 29–53 to world 1 and the rest to world 2: level 28 opens
        // list 0, level 29 list 1.
        ui.showLevels(l < 29 ? 0 : l < 54 ? 1 : 2);
        // The list needs a second before its card can be tapped; the two seconds after cover the
        // loading screen.
        Engine.Run(1);
        ui.levelInfoContainers[l].playLevel();
        Engine.Run(2);
    }
    static void enter(string name) => Engine.Enter("robot", name);
    // Runs until the energy is out, declines the recharge with Back, and waits for the game over.
    static void runOut()
    {
        Engine.Run(11);
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(3);
    }
    static void restart()
    {
        // The extra second lets the replayed level start before the test goes on.
        ui.restartGame();
        Engine.Run(1);
    }
    static string error => gc.pg.popup_txt[1].text;

    [Fact]
    public void worldCardOpensLevelsOrShowsStarsMissing()
    {
        fresh();
        // The three stars saved for level 0 count toward world 1, so the message asks for 9 more
        // rather than the full amount.
        PlayerPrefs.SetInt("rdr_lvl_stars_0", 3);
        ui.showWorldMode();
        Engine.Run(1);
        ui.worldContainers[1].playWorld();
        Assert.True(gc.pg.unlockPopups[1].activeSelf);
        Assert.Contains(">9</color> MORE STARS", error);
        // A rejected world card keeps the world menu open.
        Assert.Equal("world_select", ui.currentMenu);
        ui.worldContainers[0].playWorld();
        Engine.Run(1);
        Assert.Equal("level_select", ui.currentMenu);
        Assert.True(ui.levelContainers[0].activeSelf && !ui.levelContainers[1].activeSelf);
    }

    [Fact]
    public void playLevelLoadsOnceAndShowsGameUIMissionAndBossUI()
    {
        fresh();
        ui.showLevels(0);
        Engine.Run(1);
        ui.levelInfoContainers[1].playLevel();
        // Level 1 is still locked on a fresh game, so tapping it gives the error and stays on the
        // level list.
        Assert.Contains("THIS LEVEL", error);
        Assert.Equal("level_select", ui.currentMenu);
        ui.levelInfoContainers[3].unlockLevel();
        ui.showLevels(0);
        ui.levelInfoContainers[3].playLevel();
        // uiContainers[9] shows at once on the first play and is gone after two seconds, when the
        // game UI takes over.
        Assert.True(ui.uiContainers[9].activeSelf);
        Engine.Run(2);
        Assert.False(ui.uiContainers[9].activeSelf);
        Assert.True(ui.uiContainers[4].activeSelf && gc.char_obj.gameActive);
        Assert.Equal("game", ui.currentMenu);
        Assert.Equal("DESTROY 5 BATS: 0 / 5", gc.pg.mission_banner_txt.text);
        Assert.False(ui.bossUI.activeSelf);
        // Back home, then a second play of the same world: no loading screen, the boss UI on 28.
        ui.pauseGame();
        Engine.Run(1);
        ui.goHome();
        Engine.Run(1);
        ui.levelInfoContainers[28].unlockLevel();
        ui.showLevels(0);
        Engine.Run(1);
        ui.levelInfoContainers[28].playLevel();
        // The world is already loaded, so level 28 starts without a loading screen and at once
        // shows the boss UI.
        Assert.False(ui.uiContainers[9].activeSelf);
        Assert.Equal("game", ui.currentMenu);
        Assert.True(ui.bossUI.activeSelf && gc.char_obj.gameActive);
    }

    [Fact]
    public void finishSavesBestResultsAndUnlocks()
    {
        fresh();
        play(3);
        // 100 damage kills the 50-health bat for 150 points, which becomes the shown score.
        Engine.Find("bat_hit").GetComponent<batHit>().hitBat(100);
        enter("star_0");
        enter("star_1");
        StringWriter output = new StringWriter();
        // Output is captured only around the finish, so the star lines searched below come from
        // the result screen.
        Engine.Output = output;
        enter("finish");
        Engine.Run(3);
        Engine.Output = null;
        Assert.Equal("LEVEL 1-4 COMPLETED!", ui.level_nmb_text.text);
        Assert.Equal("150", ui.go_score_txt.text);
        Assert.Contains("go_star_0: star_earned\ngo_star_1: star_earned\ngo_star_2: star_empty", output.ToString().Replace("\r", ""));
        Assert.True(ui.new_hs.activeSelf);
        Assert.False(ui.levelInfoContainers[4].locked);
        Assert.Equal(ui.next_icon, ui.nextBtn_icon.GetComponent<UnityEngine.UI.Image>().sprite);
        // The first finish sets game_modes to 1 and shows the endless mode popup, while world 1
        // stays locked.
        Assert.Equal(1, gc.pg.game_modes);
        Assert.True(gc.pg.unlockPopups[5].activeSelf);
        Assert.Contains("ENDLESS MODE", gc.pg.popup_txt[5].text);
        Assert.True(ui.worldContainers[1].locked);

        // A lower score and fewer stars keep the best; this pass unlocks world 2.
        restart();
        enter("star_0");
        enter("finish");
        Engine.Run(3);
        Assert.False(ui.new_hs.activeSelf);
        // The replay with one star and no score keeps the saved best of 150 and 2 stars.
        Assert.Equal(150, ui.levelInfoContainers[3].level_score);
        Assert.Equal(2, ui.levelInfoContainers[3].level_stars);
        Assert.False(ui.worldContainers[1].locked);
        Assert.True(gc.pg.unlockPopups[0].activeSelf);

        // Three stars on each next track: at 50 stars world 3 unlocks.
        for (int i = 4; i < 20; i++)
        {
            // Checked before each pass: after levels 4–18 the total is 2 + 15 × 3 = 47 stars and
            // world 2 is still locked.
            Assert.True(ui.worldContainers[2].locked);
            ui.nextLevel();
            Engine.Run(1);
            enter("star_0");
            enter("star_1");
            enter("star_2");
            enter("finish");
            Engine.Run(3);
        }
        // The pass on level 19 brings the total to 2 + 16 × 3 = 50 stars, which unlocks world 2.
        Assert.False(ui.worldContainers[2].locked);
    }

    [Fact]
    public void failedLevelSavesNothing()
    {
        fresh();
        play(3);
        Engine.Find("bat_hit").GetComponent<batHit>().hitBat(100);
        enter("star_0");
        Engine.Run(11);
        // After 11 s the energy popup is up with its coin option hidden.
        Assert.True(ui.energyPopup.activeSelf);
        Assert.False(ui.energyPopupBtns[0].activeSelf);
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(3);
        Assert.Equal("LEVEL 1-4 FAILED!", ui.level_nmb_text.text);
        Assert.False(ui.energyPopup.activeSelf);
        // A failed run keeps score and stars at 0, level 4 locked, game_modes at 0 and the next
        // button on the locked icon.
        Assert.Equal(0, ui.levelInfoContainers[3].level_score);
        Assert.Equal(0, ui.levelInfoContainers[3].level_stars);
        Assert.True(ui.levelInfoContainers[4].locked);
        Assert.Equal(0, gc.pg.game_modes);
        Assert.Equal(ui.locked_icon, ui.nextBtn_icon.GetComponent<UnityEngine.UI.Image>().sprite);
    }

    [Fact]
    public void nextLevelAndRestart()
    {
        fresh();
        play(3);
        batInfo bat = Engine.Find("bat").GetComponent<batInfo>();
        bat.hitBat(100);
        runOut();
        // The level was failed, so level 4 is still locked and next only shows the error.
        ui.nextLevel();
        Assert.Equal("YOU HAVEN'T UNLOCKED THE NEXT LEVEL YET.", error);
        restart();
        Assert.Equal(3, gc.currentLevel);
        // restart rebuilds the level: the bat is back with health 50 and the score is 0.
        Assert.True(bat.bat_obj.activeSelf && bat.batEnabled && bat.health == 50);
        Assert.Equal(0, gc.score);
        Assert.Equal("game", ui.currentMenu);
        Assert.True(gc.char_obj.gameActive && levelContainer.wlc.levels[3].activeSelf);
        enter("finish");
        Engine.Run(3);
        ui.nextLevel();
        Engine.Run(1);
        Assert.Equal(4, gc.currentLevel);
        Assert.True(levelContainer.wlc.levels[4].activeSelf && gc.char_obj.gameActive);
        Assert.False(ui.uiContainers[3].activeSelf);

        // From a world's last level, next goes on only into an unlocked world.
        play(28);
        runOut();
        ui.nextLevel();
        // Level 29 lies in world 1, which is still locked, so next is refused until unlockWorld_bg
        // opens it.
        Assert.Contains("NEXT LEVEL", error);
        ui.worldContainers[1].unlockWorld_bg();
        ui.nextLevel();
        // Two seconds cover the loading into the new world.
        Engine.Run(2);
        Assert.Equal(29, gc.currentLevel);
        Assert.Equal(1, ui.currentWorld);
        Assert.True(levelContainer.wlc.levels[29].activeSelf && gc.char_obj.gameActive);
    }

    [Fact]
    public void pauseResumesRestartsAndGoesHome()
    {
        // Level 2 played first pauses after its loading screen.
        fresh();
        play(2);
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(1);
        Assert.Equal("pause", ui.currentMenu);
        Assert.True(ui.uiContainers[11].activeSelf && ui.gamePaused);
        // Pausing sets timeScale to 0.1, not 0, and shows the first tip.
        Assert.Equal(0.1f, Time.timeScale, 3);
        string tip = gc.tip_txt.text;
        Assert.Equal(gc.tips[0], tip);
        // 21 seconds on the clock while paused are enough for the tip to change.
        Engine.Run(21);
        Assert.NotEqual(tip, gc.tip_txt.text);
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(4);
        Assert.Equal("game", ui.currentMenu);
        Assert.False(ui.uiContainers[11].activeSelf || ui.gamePaused);
        Assert.Equal(1f, Time.timeScale);

        play(3);
        batInfo bat = Engine.Find("bat").GetComponent<batInfo>();
        bat.hitBat(100);
        ui.pauseGame();
        Engine.Run(1);
        // Restarting from pause resets the bat and score and puts timeScale back to 1.
        ui.restartFromPause();
        Engine.Run(1);
        Assert.Equal("game", ui.currentMenu);
        Assert.True(bat.bat_obj.activeSelf && gc.char_obj.gameActive);
        Assert.Equal(0, gc.score);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ui.uiContainers[11].activeSelf);

        // Home at once from pause: the run ends and time runs at full speed.
        ui.pauseGame();
        ui.goHome();
        Engine.Run(1);
        Assert.Equal("home", ui.currentMenu);
        Assert.True(ui.uiContainers[0].activeSelf);
        Assert.False(ui.uiContainers[11].activeSelf || gc.char_obj.gameActive || levelContainer.wlc.levels[3].activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void energyRechargeWithCoinsOrAdThenSecondOutEnds()
    {
        fresh();
        // 500 coins are granted so the 200-coin recharge can be paid.
        gc.pg.showCoinsGained("", 500);
        gc.char_obj.runSpeed = 19;
        play(3);
        Engine.Run(11);
        // z 190 + 50 in world mode falls in the band below 250.
        Assert.Equal("200 COINS", ui.coin_btn_label.text);
        Assert.True(ui.energyPopupBtns[0].activeSelf);
        ui.rechargeEnergy("coins");
        // 500 − 200 leaves 300, which is also written to the rr_coins key.
        Assert.Equal(300, gc.pg.coins);
        Assert.Equal(300, PlayerPrefs.GetInt("rr_coins"));
        Assert.True(ui.coin_recharge_used && ui.countDown.activeSelf);
        // During the countdown the robot stays stopped; four seconds after the recharge it runs
        // again with energy 10.
        Engine.Run(3);
        Assert.False(gc.char_obj.gameActive);
        Engine.Run(1);
        Assert.True(gc.char_obj.gameActive);
        Assert.Equal(10f, gc.char_obj.energy, 0);
        Engine.Run(1.1f);
        Assert.False(ui.countDown.activeSelf || ui.energyPopup.activeSelf);
        // The second time energy runs out, the level fails with no key press.
        Engine.Run(10);
        Assert.Equal("LEVEL 1-4 FAILED!", ui.level_nmb_text.text);

        // A coin recharge already used hides the coin option; an ad recharge clears it.
        restart();
        Engine.Run(10);
        // coin_recharge_used carries over the restart, so the coin button stays hidden.
        Assert.True(ui.energy_popup_active);
        Assert.False(ui.energyPopupBtns[0].activeSelf);
        ui.rechargeEnergy("ad");
        Assert.False(ui.coin_recharge_used);
        Engine.Run(5);
        Assert.True(gc.char_obj.gameActive);
        Assert.Equal("game", ui.currentMenu);
        Engine.Run(10);
        // After the ad recharge the next run-out ends the game and recharge_time is back at 0.
        Assert.Equal("game_over", ui.currentMenu);
        Assert.Equal(0, ui.recharge_time);

        // A countdown left for home doesn't start the robot behind it.
        restart();
        Engine.Run(10);
        ui.rechargeEnergy("ad");
        ui.pauseGame();
        ui.goHome();
        // Fifteen seconds is long past the countdown, yet the robot stays stopped on the home
        // screen.
        Engine.Run(15);
        Assert.Equal("home", ui.currentMenu);
        Assert.False(gc.char_obj.gameActive);
    }

    [Fact]
    public void adAfterLevel3WithCooldownAndRatingOnce()
    {
        fresh();
        StringWriter output = new StringWriter();
        Engine.Output = output;
        ui.setAdsCooldown(30);
        play(3);
        runOut();
        Assert.DoesNotContain("showVideoAd", output.ToString());
        // Level 3 showed no ad; raising time_played to 1200 lets the next game overs show one.
        gc.pg.time_played = 1200;
        play(4);
        runOut();
        restart();
        runOut();
        // said holds the output up to the second game over of level 4, about 15 s after the first,
        // inside the 30 s cooldown.
        string said = output.ToString();
        // The 20-second wait plus a restart and a run-out put the third game over about 35 s after
        // the first ad, past the cooldown.
        Engine.Run(20);
        restart();
        runOut();
        Engine.Output = null;
        // Splitting on a name and skipping the first piece leaves one piece per match, so Single
        // means exactly one call.
        Assert.Single(said.Split("rateGame")[1..]);
        Assert.Single(said.Split("showVideoAd")[1..]);
        // The later game over adds a second ad but no second rating prompt.
        Assert.Equal(2, output.ToString().Split("showVideoAd").Length - 1);
        Assert.Single(output.ToString().Split("rateGame")[1..]);
    }

    [Fact]
    public void tutorialStepsAndHelpShowOnTheFirstLevel()
    {
        fresh();
        play(0);
        ui.startTutorial();
        Assert.True(ui.tutPopup.activeInHierarchy && ui.stepContainers[0].activeInHierarchy);
        // Three nextTutorial calls step past the last step and close the popup.
        ui.nextTutorial();
        Assert.True(ui.stepContainers[1].activeSelf && !ui.stepContainers[0].activeSelf);
        ui.nextTutorial();
        ui.nextTutorial();
        Assert.False(ui.tutPopup.activeSelf);
        ui.showTutHelp();
        Assert.True(ui.tutHelp.activeInHierarchy);
        // hideTutHelp runs as a coroutine and has hidden the help within a second.
        ui.StartCoroutine(ui.hideTutHelp());
        Engine.Run(1);
        Assert.False(ui.tutHelp.activeSelf);
        // The energy popup shows over the first level too.
        Engine.Run(10);
        Assert.True(ui.energyPopup.activeInHierarchy);
    }

    [Fact]
    public void endlessCardsRunsAndGameOver()
    {
        fresh();
        PlayerPrefs.SetInt("rdr_endless_worldrank_HANGAR", 2);
        ui.playEndlessLocked();
        Assert.Contains("THIS GAME MODE", error);
        ui.showEndless();
        Engine.Run(1);
        endlessWorldInfo[] cards = ui.endlessWorldContainers;
        // Only card 0 is unlocked on a fresh game; cards 1 and 3 show locked.
        Assert.True(cards[0].unlocked_content.activeSelf && !cards[0].locked);
        Assert.True(cards[1].locked_content.activeSelf && cards[1].locked && cards[3].locked);
        // The saved rank of 2 shows as 2nd, next to a score of 0.
        Assert.Equal("HANGAR 1 0 WORLD RANK : 2nd!", cards[0].world_title_txt.text + " " + cards[0].world_nmb_txt.text + " " + cards[0].world_score_txt.text + " " + cards[0].world_rank_txt.text);
        Assert.Equal("COMING SOON", cards[3].world_title_txt.text);
        cards[3].playEndlessWorld();
        Assert.Contains("NOT YET AVAILABLE", error);
        cards[1].playEndlessWorld();
        Assert.Contains(">12</color> MORE STARS", error);

        cards[0].playEndlessWorld();
        Assert.True(ui.uiContainers[9].activeSelf);
        Engine.Run(2);
        Assert.Equal("game", ui.currentMenu);
        Assert.True(endlessController.elc.sectors[0].activeSelf && gc.endlessBonusUI.activeSelf && gc.char_obj.gameActive);
        // One laser hit on the mole gives the 25 points the game over shows, a new high score with
        // the doubling button.
        Engine.Collide("mole", "laser");
        runOut();
        Assert.Equal("<size=90>GAME OVER!</size>", ui.level_nmb_text.text);
        Assert.Equal("25", ui.go_score_txt.text);
        Assert.True(ui.new_hs.activeSelf && gc.pg.coins_double_btn.activeSelf);
        Assert.False(endlessController.elc.sectors[0].activeSelf || gc.endlessBonusUI.activeSelf);

        // Back to the cards and again: no loading. A lower score keeps the high score; more
        // than 250 coins hides the doubling offer.
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(1);
        Assert.Equal("endless_world_select", ui.currentMenu);
        cards[0].playEndlessWorld();
        // The second endless play from the card list shows no loading screen.
        Assert.False(ui.uiContainers[9].activeSelf);
        Engine.Run(1);
        Assert.True(gc.char_obj.gameActive);
        gc.increaseScore(10, null, "score");
        // 10 points is below the best of 25, so no new high score; 300 game coins, over 250, hide
        // the doubling button.
        gc.gameCoins = 300;
        runOut();
        Assert.False(ui.new_hs.activeSelf || gc.pg.coins_double_btn.activeSelf);
        ui.showEndless();
        Assert.Equal("25", cards[0].world_score_txt.text);
        ui.showHome();
        Assert.Equal("HIGHSCORE: 25", ui.endless_score.text);
    }
}

/*
 * Keeps the player's coins, play time, unlocked game mode, robot upgrade level, mission state,
 * destroyed-object counts and robot parts in memory, reading them from PlayerPrefs in loadProgress
 * and writing them back in saveProgress. Every action that awards or spends something saves at
 * once, while countMission and the play-time counter in Update only change memory until the next
 * save. Part flags live on each robot's robotInfo and are keyed by its type string. Popups are
 * addressed by index into unlockPopups: showPopup opens one, and hideUnlockPopup animates it out
 * and switches it off half a second later. Mission and upgrade texts are built from the parallel
 * mission arrays and from upgrade_prices.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's progress: coins, play time, game modes, robot parts, the robot's upgrade level,
/// missions and statistics, all kept in PlayerPrefs. It also runs the popups. unlockPopups holds, in
/// order, the message, error, shop, robot part, coins and game mode popups, and popup_txt their
/// texts.
/// </summary>
public class progressController : MonoBehaviour
{
    public uiManager sm;
    public Animator robotCam;
    public GameObject[] robots;
    public int currentRobot;
    public int coins;
    public float time_played;
    public int game_modes;
    public int enemies_destroyed;
    public int crates_destroyed;
    public int upgrade_level;
    /// <summary>
    /// upgrade_prices[k] is the cost of going from upgrade_level k to k+1, so with 5 prices
    /// upgrade_level runs from 0 to 5.
    /// </summary>
    public int[] upgrade_prices = { 500, 1000, 2000, 4000, 8000 };
    /// <summary>
    /// mission_types, mission_names and mission_goals are parallel, one mission per index, and must
    /// keep the same length; mission 1, for example, asks for 10 "crate" hits.
    /// </summary>
    public string[] mission_types = { "bat", "crate", "ghost", "mol", "worm", "katapult" };
    public string[] mission_names = { "BATS", "CRATES", "GHOSTS", "MOLES", "WORMS", "CATAPULTS" };
    public int[] mission_goals = { 5, 10, 5, 3, 3, 2 };
    /// <summary>
    /// Index into the mission arrays; mission_progress counts toward mission_goals[currentMission]
    /// and returns to 0 when the mission advances.
    /// </summary>
    public int currentMission;
    public int mission_progress;
    public Text coins_earned;
    public GameObject coins_double_btn;
    public GameObject pieces_obj;
    public GameObject[] unlockPopups;
    public Text[] popup_txt;
    public Text message_title;
    public Text[] mission_txt;
    public Text go_mission_txt;
    public Text mission_banner_txt;
    public Animator missionBanner;
    public Text[] stats_txt;
    public Text[] robot_parts_txt;
    public GameObject upgradePanel;
    public Text upgrade_level_txt;
    public Text upgrade_price_txt;

    void Update()
    {
        // Play time grows only while the character's game is active.
        if (gameController.ggc.char_obj.gameActive)
        {
            time_played += Time.deltaTime;
        }
    }
    public void loadProgress()
    {
        // Keys that were never saved read as 0, so a fresh install starts with 0 coins, mission 0,
        // upgrade level 0 and no parts.
        coins = PlayerPrefs.GetInt("rr_coins");
        time_played = PlayerPrefs.GetFloat("rr_time_played");
        game_modes = PlayerPrefs.GetInt("rr_game_modes");
        upgrade_level = PlayerPrefs.GetInt("rr_upgrade_level");
        currentMission = PlayerPrefs.GetInt("rr_mission");
        mission_progress = PlayerPrefs.GetInt("rr_mission_progress");
        enemies_destroyed = PlayerPrefs.GetInt("rr_stats_enemies");
        crates_destroyed = PlayerPrefs.GetInt("rr_stats_crates");
        // The shot count is stored on gameController.ggc, so that object must exist before this
        // runs.
        gameController.ggc.shots_hit = PlayerPrefs.GetInt("rr_stats_shots");
        for (int i = 0; i < robots.Length; i++)
        {
            robotInfo robot = robots[i].GetComponent<robotInfo>();
            for (int p = 0; p < robot.pieces_found.Length; p++)
            {
                // One key per part, built from the robot type and the part index, for example
                // "rr_robot_robot_piece_2"; robots that share a type also share keys.
                robot.pieces_found[p] = PlayerPrefs.GetInt("rr_robot_" + robot.type + "_piece_" + p);
            }
        }
        // "n0" gives group separators and no decimals in the current culture, for example "12,345"
        // in an English culture.
        stats_txt[0].text = coins.ToString("n0");
        stats_txt[1].text = sm.total_stars + " / " + sm.max_stars;
        stats_txt[2].text = enemies_destroyed.ToString("n0");
        stats_txt[3].text = crates_destroyed.ToString("n0");
        stats_txt[4].text = gameController.ggc.shots_hit.ToString("n0");
        // Minutes are rounded down: 150 seconds shows "2 MIN".
        stats_txt[5].text = (int)(time_played / 60) + " MIN";
    }
    public void saveProgress()
    {
        // Uses the same keys that loadProgress reads, so the two methods must be changed together.
        PlayerPrefs.SetInt("rr_coins", coins);
        PlayerPrefs.SetFloat("rr_time_played", time_played);
        PlayerPrefs.SetInt("rr_game_modes", game_modes);
        PlayerPrefs.SetInt("rr_upgrade_level", upgrade_level);
        PlayerPrefs.SetInt("rr_mission", currentMission);
        PlayerPrefs.SetInt("rr_mission_progress", mission_progress);
        PlayerPrefs.SetInt("rr_stats_enemies", enemies_destroyed);
        PlayerPrefs.SetInt("rr_stats_crates", crates_destroyed);
        PlayerPrefs.SetInt("rr_stats_shots", gameController.ggc.shots_hit);
        for (int i = 0; i < robots.Length; i++)
        {
            robotInfo robot = robots[i].GetComponent<robotInfo>();
            for (int p = 0; p < robot.pieces_found.Length; p++)
            {
                PlayerPrefs.SetInt("rr_robot_" + robot.type + "_piece_" + p, robot.pieces_found[p]);
            }
        }
    }

    void showPopup(int n)
    {
        unlockPopups[n].SetActive(true);
        // Restarting "showUnlock" from time 0 replays it even if the popup is already open.
        unlockPopups[n].GetComponent<Animator>().Play("showUnlock", -1, 0f);
    }
    public void hideUnlockPopup(int n)
    {
        unlockPopups[n].GetComponent<Animator>().Play("hideUnlock", -1, 0f);
        // The popup stays active while "hideUnlock" plays and is switched off 0.5 s later by
        // disablePopup.
        StartCoroutine(disablePopup(n));
        // The robot part popup is the last step of a gift, so it also closes the crate scene.
        if (n == 3)
        {
            sm.crate_scene.SetActive(false);
            sm.crateTexture.Release();
        }
        else if (n == 2)
        {
            // Index 2 is the shop, so closing it clears the flag that showShop set.
            sm.shop_open = false;
        }
    }
    IEnumerator disablePopup(int n)
    {
        yield return new WaitForSeconds(0.5f);
        unlockPopups[n].SetActive(false);
    }
    public void showMessagePopup(string title, string body)
    {
        message_title.text = title;
        popup_txt[0].text = body;
        showPopup(0);
    }
    public void showErrorPopup(string text)
    {
        popup_txt[1].text = text;
        showPopup(1);
    }
    public void showShop()
    {
        sm.shop_open = true;
        showPopup(2);
    }
    public void collectPartUI(string type, int piece)
    {
        // Marks the part on every robot whose type matches, or on none if no type matches; a piece
        // index outside pieces_found throws before anything is saved.
        for (int i = 0; i < robots.Length; i++)
        {
            robotInfo robot = robots[i].GetComponent<robotInfo>();
            if (robot.type == type)
            {
                robot.pieces_found[piece] = 1;
            }
        }
        saveProgress();
        pieces_obj.SetActive(true);
        popup_txt[3].text = "YOU FOUND A NEW PART FOR THE " + type.ToUpper() + " ROBOT!";
        showPopup(3);
    }
    public void showCoinsGained(string label, int amount)
    {
        // The coins are added and saved before the popup shows.
        coins += amount;
        saveProgress();
        popup_txt[4].text = label;
        showPopup(4);
    }
    public void showGameModeUnlock(int mode)
    {
        // The value replaces game_modes rather than adding to it.
        game_modes = mode;
        saveProgress();
        showPopup(5);
    }
    public void unlockRobots_bg()
    {
        // Marks every part of every robot as found and saves, without showing any popup.
        for (int i = 0; i < robots.Length; i++)
        {
            int[] pieces = robots[i].GetComponent<robotInfo>().pieces_found;
            for (int p = 0; p < pieces.Length; p++)
            {
                pieces[p] = 1;
            }
        }
        saveProgress();
    }

    /// <summary>
    /// Missions come one at a time, in order, and start over after the last one.
    /// </summary>
    public void countMission(string type)
    {
        // The type must equal mission_types exactly, so "crate" counts and "crates" does not;
        // other types are ignored. For example, with mission 5 (goal 2), the second hit moves
        // currentMission to (5+1)%6 = 0 and resets the progress to 0.
        if (mission_types[currentMission] == type)
        {
            mission_progress++;
            if (mission_progress >= mission_goals[currentMission])
            {
                currentMission = (currentMission + 1) % mission_types.Length;
                mission_progress = 0;
            }
        }
    }
    string missionText(int id, int progress)
    {
        // For id 1 and progress 4 this gives "DESTROY 10 CRATES: 4 / 10".
        return "DESTROY " + mission_goals[id] + " " + mission_names[id] + ": " + progress + " / " + mission_goals[id];
    }
    public void createMissionUI()
    {
        for (int i = 0; i < mission_txt.Length; i++)
        {
            int progress = 0;
            // Missions before the current one show as complete and later ones as 0; with
            // currentMission 2 and progress 3, the lines show 5 / 5, 10 / 10, 3 / 5, then 0 for
            // the rest.
            if (i < currentMission)
            {
                progress = mission_goals[i];
            }
            else if (i == currentMission)
            {
                progress = mission_progress;
            }
            mission_txt[i].text = missionText(i, progress);
        }
    }
    public void setGoMission()
    {
        go_mission_txt.text = missionText(currentMission, mission_progress);
    }
    public IEnumerator showCurrentMission(string type)
    {
        mission_banner_txt.text = missionText(currentMission, mission_progress);
        // The type argument names the Animator state that shows the banner, and after 3 s the
        // banner switches to "hide"; callers must run this as a coroutine.
        missionBanner.Play(type, -1, 0f);
        yield return new WaitForSeconds(3f);
        missionBanner.Play("hide", -1, 0f);
    }

    public void showRobotSelect()
    {
        sm.currentMenu = "robot_select";
        upgradePanel.SetActive(false);
        for (int i = 0; i < robots.Length; i++)
        {
            int[] pieces = robots[i].GetComponent<robotInfo>().pieces_found;
            int found = 0;
            for (int p = 0; p < pieces.Length; p++)
            {
                // Each flag is 0 or 1, so the sum is the number of parts found, for example "4 /
                // 6".
                found += pieces[p];
            }
            robot_parts_txt[i].text = found + " / " + pieces.Length;
        }
    }
    public void showRobotUpgrade()
    {
        sm.currentMenu = "robot_upgrade";
        upgradePanel.SetActive(true);
        setUpgradeStats();
        sm.StartCoroutine(sm.showHeader());
    }
    public void upgradeRobot()
    {
        // Besides checking coins, checkUpgrades keeps upgrade_prices[upgrade_level] from being
        // read past the last price.
        if (!checkUpgrades())
        {
            showErrorPopup("YOU DON'T HAVE ENOUGH COINS FOR THIS UPGRADE.");
            return;
        }
        // At level 0 with 700 coins, this pays 500, leaves 200 coins and raises the level to 1, so
        // the next price shows as 1,000.
        coins -= upgrade_prices[upgrade_level];
        upgrade_level++;
        saveProgress();
        setUpgradeStats();
    }
    public void setUpgradeStats()
    {
        // The shown level is one higher than upgrade_level, so 0 shows "LEVEL 1" and 5 shows
        // "LEVEL 6" with "MAX LEVEL".
        upgrade_level_txt.text = "LEVEL " + (upgrade_level + 1);
        if (upgrade_level < upgrade_prices.Length)
        {
            upgrade_price_txt.text = upgrade_prices[upgrade_level].ToString("n0") + " COINS";
        }
        else
        {
            upgrade_price_txt.text = "MAX LEVEL";
        }
    }
    public bool checkUpgrades()
    {
        // Because && short-circuits, the price is read only while upgrade_level is below the array
        // length.
        return upgrade_level < upgrade_prices.Length && coins >= upgrade_prices[upgrade_level];
    }
    public void resetRobot()
    {
        upgradePanel.SetActive(false);
        robotCam.Play("showHome");
        robots[currentRobot].GetComponent<robotInfo>().anim.Play("showHome");
    }
    public void resetUIRobot()
    {
        for (int i = 0; i < robots.Length; i++)
        {
            // Only the current robot stays active.
            robots[i].SetActive(i == currentRobot);
        }
    }
    public void showStatsRobot()
    {
        resetUIRobot();
        robotCam.Play("showStats", -1, 0f);
        robots[currentRobot].GetComponent<robotInfo>().anim.Play("showStats", -1, 0f);
    }
}

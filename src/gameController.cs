/*
 * Coordinates a run through the static ggc, which Awake assigns: Start loads settings and progress
 * and shows the home menu. loadLevel and setupEndlessMode reset the run, show only the chosen
 * track, wait loadTime the first time a world or the endless mode loads, hide the loading UI and
 * then let the robot resume. Score and coins count per run, and stopGame saves progress and hides
 * every track after a short delay. Time-scale easing uses the ease counter as a token, so only the
 * most recent ease writes to Time.timeScale and stopGame can cancel any ease in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game: it starts the menus, loads world levels and endless sectors, and keeps the run's
/// score. gameType is "world" or "endless".
/// </summary>
public class gameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and read by the other scripts as gameController.ggc; if there were more
    /// than one instance, the last one to wake would win.
    /// </summary>
    public static gameController ggc;
    public uiManager ui;
    public soundController sc;
    public particleController pc;
    public progressController pg;
    public charController char_obj;
    public GameObject mh;
    public string gameType = "world";
    public int currentLevel;
    public int currentWorld;
    /// <summary>
    /// Cleared by loadWorld when the world or mode changes, and set once the load wait has run.
    /// </summary>
    public bool worldLoaded;
    /// <summary>
    /// Set after the first endless load wait; nothing here clears it, so later endless runs start
    /// without the wait.
    /// </summary>
    public bool endlessLoaded;
    public int score;
    public int gameCoins;
    public int shots_hit;
    /// <summary>
    /// WaitForSeconds counts in scaled time, but resetRun sets the time scale to 1 before the wait,
    /// so the wait lasts 1.5 real seconds.
    /// </summary>
    public float loadTime = 1.5f;
    public Text score_txt;
    public GameObject endlessBonusUI;
    public Animator lights;
    public Text tip_txt;
    public string[] tips = { "COLLECT ENERGY TO KEEP YOUR ROBOT RUNNING.", "BREAK CRATES TO FIND WHAT IS INSIDE.", "COLLECT STARS TO UNLOCK NEW WORLDS.", "UPGRADE YOUR ROBOT IN THE WORKSHOP." };
    /// <summary>
    /// Index into tips; cycleTips advances it before displaying, so the text seeded with tips[0]
    /// changes to tips[1] first.
    /// </summary>
    public int tip;
    /// <summary>
    /// Token counter: each easeTime takes the next value, and any increment cancels an ease that
    /// holds an older one.
    /// </summary>
    public int ease;

    void Awake()
    {
        ggc = this;
    }
    void Start()
    {
        ui.loadSettings();
        pg.loadProgress();
        ui.checkIAPs();
        ui.showHome();
    }
    public void increaseScore(int amount, Transform pos, string type)
    {
        score += amount;
        // The "n0" format adds group separators, for example 12345 is shown as "12,345" in an
        // English culture.
        score_txt.text = score.ToString("n0");
    }
    public void destroyEnemy(string type)
    {
        pg.enemies_destroyed++;
        // Counts the kill in the progress totals and toward missions of that type.
        pg.countMission(type);
    }
    public void destroyCrate()
    {
        pg.crates_destroyed++;
        pg.countMission("crate");
    }
    public void loadWorld(int wid)
    {
        // Another world, or a return from endless mode, has to load before its first level runs.
        if (wid != currentWorld || gameType != "world")
        {
            // Setting currentWorld afterwards keeps the comparison above working against the
            // previous world.
            worldLoaded = false;
        }
        currentWorld = wid;
    }
    public IEnumerator loadLevel(int lid)
    {
        gameType = "world";
        currentLevel = lid;
        // Resetting first sets gameActive to false, so the robot stands still during the load
        // wait.
        resetRun();
        endlessController.elc.hideSectors();
        levelContainer.wlc.hideLevels();
        // Hiding every sector and level before this leaves exactly one track visible; lid must be
        // a valid index into levels.
        levelContainer.wlc.levels[lid].SetActive(true);
        // Only the first level after a world change waits; later levels in the same world start at
        // once.
        if (!worldLoaded)
        {
            yield return new WaitForSeconds(loadTime);
            worldLoaded = true;
            ui.StartCoroutine(ui.hideLoadingUI());
        }
        // Runs after the wait, and resumeGame checks that the track is still active.
        char_obj.resumeGame();
    }
    public IEnumerator setupEndlessMode(int wid)
    {
        gameType = "endless";
        currentWorld = wid;
        resetRun();
        levelContainer.wlc.hideLevels();
        endlessController.elc.hideSectors();
        // wid indexes the sectors, one per world.
        endlessController.elc.sectors[wid].SetActive(true);
        endlessBonusUI.SetActive(true);
        if (!endlessLoaded)
        {
            yield return new WaitForSeconds(loadTime);
            endlessLoaded = true;
            ui.StartCoroutine(ui.hideLoadingUI());
        }
        char_obj.resumeGame();
    }
    void resetRun()
    {
        // Clears any slow-down left from the previous run, which also keeps the load wait in real
        // seconds.
        Time.timeScale = 1;
        score = 0;
        gameCoins = 0;
        score_txt.text = "0";
        // Every run starts with its one energy recharge available.
        ui.recharge_time = 0;
        char_obj.gameActive = false;
        char_obj.stars = 0;
        // Moves the robot back to the origin; resetToSafeZone then refills its energy.
        char_obj.playerStrafeObject.position = Vector3.zero;
        char_obj.resetToSafeZone();
    }
    public void restartGame()
    {
        if (gameType == "world")
        {
            // Replays the same level or endless sector with a fresh score.
            StartCoroutine(loadLevel(currentLevel));
        }
        else
        {
            StartCoroutine(setupEndlessMode(currentWorld));
        }
    }
    public IEnumerator stopGame()
    {
        // Stops the robot at once, before the 0.3-second delay.
        char_obj.gameActive = false;
        pg.saveProgress();
        // Cancels any pending Invoke of cycleTips on this component.
        CancelInvoke("cycleTips");
        // Bumping the token makes any running easeTime stop without writing, so the 1 set next is
        // not overwritten.
        ease++;
        Time.timeScale = 1;
        // The level stays in view while the menu slides in.
        yield return new WaitForSeconds(0.3f);
        levelContainer.wlc.hideLevels();
        endlessController.elc.hideSectors();
        hideEndlessBonusUI();
    }
    public IEnumerator slowDownGame(float t)
    {
        // Returns the iterator without running it; the caller must pass it to StartCoroutine.
        return easeTime(0.1f, t);
    }
    public IEnumerator speedUpGame(float t)
    {
        return easeTime(1f, t);
    }
    IEnumerator easeTime(float target, float t)
    {
        // Eases over real time, so the slowed game doesn't stretch the ease itself. A newer ease
        // takes over from an older one.
        int id = ++ease;
        // Example: easing from 1 to 0.1 over t = 0.5 gives 1 + (0.1 - 1) * 0.25 / 0.5 = 0.55 after
        // 0.25 seconds.
        float start = Time.timeScale;
        // With t of 0 or less the loop body never runs and the target is set directly below.
        for (float passed = 0; passed < t && id == ease; passed += Time.unscaledDeltaTime)
        {
            Time.timeScale = start + (target - start) * passed / t;
            yield return null;
        }
        // The final snap also applies only if no newer ease or stopGame has taken over.
        if (id == ease)
        {
            Time.timeScale = target;
        }
    }
    public void cycleTips()
    {
        // Wraps around; with 4 tips, index 3 goes back to 0.
        tip = (tip + 1) % tips.Length;
        tip_txt.text = tips[tip];
    }
    public void hideEndlessBonusUI()
    {
        endlessBonusUI.SetActive(false);
    }
    public void changeLights(string name, float t)
    {
        lights.CrossFade(name, t);
    }
    public void cleanMemory()
    {
        // Forces a full collection, which can stall the frame it runs in.
        System.GC.Collect();
    }
}

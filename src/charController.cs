/*
 * Runs the robot's part of a run: while gameActive is set, Update moves playerStrafeObject forward
 * along z and drains energy, and when energy reaches zero it stops and asks the UI for the energy
 * popup. Trigger contacts add energy, coins or stars, and a finish trigger in world mode ends the
 * run. finishGame banks the run's coins into progress and saves them, then starts the world or
 * endless game-over coroutine on the UI. resumeGame turns movement back on only while the current
 * track object is active, and resetToSafeZone refills energy and returns the robot to x = 0.
 */
using UnityEngine;

/// <summary>
/// The robot. While the game is active it runs forward along z and uses up energy. When the energy
/// is gone it stops and the energy popup offers a recharge.
/// </summary>
public class charController : MonoBehaviour
{
    public bool gameActive;
    public Transform playerStrafeObject;
    public float strafeSpeed;
    public float maxStrafeSpeed = 10;
    public float moveSensitivity = 1;
    public float runSpeed = 10;
    /// <summary>
    /// Drains by one per second of scaled game time, so the default 10 lasts 10 seconds at a time
    /// scale of 1.
    /// </summary>
    public float energy = 10;
    public float maxEnergy = 10;
    public int stars;

    void Update()
    {
        if (gameActive)
        {
            Vector3 pos = playerStrafeObject.position;
            pos.z += runSpeed * Time.deltaTime;
            playerStrafeObject.position = pos;
            // Time.deltaTime is scaled, so while the game is slowed, energy drains more slowly
            // too.
            energy -= Time.deltaTime;
            if (energy <= 0)
            {
                energy = 0;
                // Clearing gameActive stops both movement and draining, so this branch and the
                // popup run once per empty tank until resumeGame sets it again.
                gameActive = false;
                gameController.ggc.ui.showEnergyPopup();
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Once the run is stopped, pickups are ignored and a finish trigger cannot end the run a
        // second time.
        if (!gameActive)
        {
            return;
        }
        if (other.gameObject.tag == "energy")
        {
            energyInfo pickup = other.GetComponent<energyInfo>();
            energy += pickup.value;
            pickup.collectEnergy();
        }
        else if (other.gameObject.tag == "coin")
        {
            energyInfo pickup = other.GetComponent<energyInfo>();
            // Example: a coin worth 10 gives 20 with the doubler on and 10 without; the int cast
            // drops any fraction of the value.
            gameController.ggc.gameCoins += (int)pickup.value * (gameController.ggc.ui.coins_doubled ? 2 : 1);
            pickup.collectEnergy();
        }
        else if (other.gameObject.tag == "star")
        {
            // Stars are only counted here; finishGame turns the count into one flag per star for
            // the world game-over screen.
            stars++;
        }
        else if (other.gameObject.tag == "finish" && gameController.ggc.gameType == "world")
        {
            finishGame("COMPLETED!");
        }
    }
    /// <summary>
    /// Ends the run as a loss: it banks coins and shows game over the same way as a completed
    /// level.
    /// </summary>
    public void endGame()
    {
        finishGame("FAILED!");
    }
    void finishGame(string state)
    {
        gameController gc = gameController.ggc;
        gameActive = false;
        gc.pg.coins += gc.gameCoins;
        gc.pg.saveProgress();
        // Example: stars = 2 gives the flags 1, 1, 0.
        if (gc.gameType == "world")
        {
            // A star value of 1 means that star was collected in this run.
            gc.ui.StartCoroutine(gc.ui.showGameOver(gc.score, gc.currentLevel, gc.currentWorld, stars, stars > 0 ? 1 : 0, stars > 1 ? 1 : 0, stars > 2 ? 1 : 0, state));
        }
        else
        {
            gc.ui.StartCoroutine(gc.ui.showEndlessGameOver(gc.score));
        }
    }
    public void resumeGame()
    {
        gameController gc = gameController.ggc;
        // In world mode the track is a level indexed by currentLevel; in endless mode it is a
        // sector indexed by currentWorld.
        GameObject track = gc.gameType == "world" ? levelContainer.wlc.levels[gc.currentLevel] : endlessController.elc.sectors[gc.currentWorld];
        // If stopGame has already hidden the track, for instance while a load wait was running,
        // the robot stays stopped.
        if (track.activeSelf)
        {
            gameActive = true;
        }
    }
    public void resetToSafeZone()
    {
        // Example: with maxEnergy 10, energy returns to 10 whatever is left.
        energy = maxEnergy;
        Vector3 pos = playerStrafeObject.position;
        // Only x is reset, so the robot returns to the centre line without losing its progress
        // along z.
        pos.x = 0;
        playerStrafeObject.position = pos;
    }
}

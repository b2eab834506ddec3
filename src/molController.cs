/*
 * Enemy that travels along a movement clip and surfaces at intervals. resetMol, run on enable,
 * starts the move clip at delay and queues spawnMol after a random wait. spawnMol stops the
 * movement and plays the spawn clip. Two seconds later continueMol hides it, and resumeMol
 * restarts movement from the saved time and queues the next stop. Bullet hits go through hitMol,
 * which either resumes the cycle early or, at zero health, ends it with killMol.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class molController : MonoBehaviour
{
    public string type = "move";
    public float delay;
    public Animation moveAnim;
    public Animation molAnim;
    public ParticleSystem molParticles;
    public ParticleSystem molSpawnParticles;
    public float currentTime;
    public bool objectActive;
    public GameObject[] stenen;
    public Transform molTransform;
    public int health = 125;
    public Animator hitAnim;
    public bool molHit;
    public float speed = 1;
    public bool playerActive;
    public bool playSound = true;
    public void spawnMol()
    {
        // Cancelled first so no other queued stop can fire while this surfaced phase runs.
        CancelInvoke("spawnMol");
        // Saving the clip time lets resumeMol restart the movement where it stopped rather than
        // from the start.
        currentTime = moveAnim[type].time;
        moveAnim.Stop();
        molParticles.Stop();
        molAnim.Play("spawn");
        molSpawnParticles.Play();
        if (playerActive)
        {
            shakeManager.Shake(0.1f, 0.1f);
        }
        if (playSound)
        {
            gameController.ggc.sc.playWater(molTransform, 21);
        }
        if (objectActive)
        {
            Invoke("continueMol", 2f);
        }
    }
    public IEnumerator resumeMol()
    {
        if (objectActive)
        {
            // The quarter-second pause separates the hide effects started by continueMol from the
            // restart of movement.
            yield return new WaitForSeconds(0.25f);
            moveAnim[type].time = currentTime;
            moveAnim[type].speed = speed;
            moveAnim.Play(type);
            molParticles.Play();
            randomStop();
        }
    }
    public void continueMol()
    {
        if (objectActive)
        {
            CancelInvoke("spawnMol");
            CancelInvoke("continueMol");
            // The hide clip is crossfaded only after a hit; clearing molHit here keeps later
            // continueMol calls from repeating it.
            if (molHit)
            {
                molAnim.CrossFade("hide");
                molHit = false;
            }
            molSpawnParticles.Play();
            if (playerActive)
            {
                shakeManager.Shake(0.1f, 0.1f);
            }
            if (playSound)
            {
                gameController.ggc.sc.playWater(molTransform, 22);
            }
            StartCoroutine(resumeMol());
        }
    }
    public void randomStop()
    {
        CancelInvoke("spawnMol");
        // Float Random.Range includes both ends, so the next surfacing comes 0.5 to 2.5 seconds
        // after movement resumes.
        float randomtime = Random.Range(0.5f, 2.5f);
        Invoke("spawnMol", randomtime);
    }
    public void resetMol()
    {
        playerActive = false;
        // Stopping coroutines and the queued spawnMol clears anything left from an earlier
        // activation before the new cycle starts.
        StopAllCoroutines();
        health = 125;
        molHit = false;
        CancelInvoke("spawnMol");
        objectActive = true;
        moveAnim.Play(type);
        moveAnim[type].speed = speed;
        moveAnim[type].time = delay;
        molParticles.Play();
        molAnim.Play("hidden");
        randomStop();
    }
    public void killMol()
    {
        if (objectActive)
        {
            gameController.ggc.pc.spawnExplosion(molTransform.position);
            gameController.ggc.increaseScore(250, molTransform, "score");
            gameController.ggc.sc.playSound(37);
            shakeManager.Shake(0.2f, 0.2f);
            moveAnim.Stop();
            molParticles.Stop();
            molAnim.CrossFade("hide");
            molSpawnParticles.Play();
            StopAllCoroutines();
            CancelInvoke("spawnMol");
            objectActive = false;
        }
    }
    public void hitMol(int damage)
    {
        // On a survivable hit, the queued continueMol is cancelled and then called directly, so
        // movement resumes after resumeMol's 0.25-second pause instead of after the 2-second
        // surfaced wait. Example: with 125 health and 50-damage bullets, health goes to 75, then
        // 25, and the third hit reaches -25 and kills.
        CancelInvoke("continueMol");
        health -= damage;
        if (health <= 0)
        {
            killMol();
            gameController.ggc.destroyEnemy("mol");
        }
        else
        {
            molHit = true;
            hitAnim.Play("hit");
            moveAnim.Stop();
            molParticles.Stop();
            molAnim.Play("hit");
            shakeManager.Shake(0.1f, 0.1f);
            continueMol();
        }
    }
    void OnDisable()
    {
        StopAllCoroutines();
        // Clearing objectActive makes continueMol, resumeMol and killMol do nothing until resetMol
        // sets it again.
        objectActive = false;
    }
    void OnEnable()
    {
        resetMol();
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            playerActive = true;
            playSound = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerActive = false;
            playSound = false;
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "bullet")
        {
            // The bullet's damage value is used both as the score awarded and as the damage dealt.
            gameController.ggc.increaseScore(other.gameObject.GetComponent<laserController>().damage, other.transform, "shot");
            gameController.ggc.shots_hit++;
            hitMol(other.gameObject.GetComponent<laserController>().damage);
        }
    }
}

/*
 * Enemy worm that surfaces and dives in a loop. resetWorm, run on enable, restores health and
 * objects and calls resetTimer, which starts spawnWorm. spawnWorm waits delay, may move to a
 * worm_x position, shows a warning, and a second later plays the spawn clip with ground or water
 * effects chosen by type. An enemy-tagged collider leaving the trigger calls diveWorm, which plays
 * hide effects and queues resetTimer again. Bullet hits pause the spawn clip, and zero health ends
 * the loop through killWorm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class wormController : MonoBehaviour
{
    public GameObject wormObject;

    public Transform centerTransform;
    public GameObject steen1;
    public GameObject steen2;

    public ParticleSystem spawnParticle;
    public ParticleSystem hideParticle;

    public ParticleSystem waterSpawnParticle;
    public ParticleSystem waterHideParticle;

    public Animation wormAnim;
    public float[] worm_x;

    public bool objectActive;
    public float delay;

    public bool playerActive;

    public Animator hitAnim;
    public Animator warning;

    public string type = "grond";
    public bool wormDown = false;
    public bool playSound = true;

    public int health = 150;

    public bool switch_pos = false;

    public float pauseTime = 0;

    public void resetWorm()
    {
        health = 150;
        wormObject.SetActive(true);
        steen1.SetActive(true);
        steen2.SetActive(true);
        objectActive = true;
        // With wormDown false, the first dive after a spawn can go ahead; diveWorm sets it so
        // repeated exit events queue only one respawn.
        wormDown = false;

        resetTimer();
    }

    public IEnumerator spawnWorm()
    {
        if(objectActive)
        {
            yield return new WaitForSeconds(delay);
            if (switch_pos)
            {
                Vector3 tempv = transform.position;
                // Integer Random.Range(0, 3) picks index 0, 1 or 2, so worm_x needs at least three
                // entries.
                tempv.x = worm_x[Random.Range(0, 3)];
                transform.position = tempv;
            }
            warning.Play("show");
            yield return new WaitForSeconds(1f);
            wormAnim["spawn"].time = 0;
            wormAnim.Play("spawn");
            // Clearing wormDown here allows diveWorm to run again for this appearance.
            wormDown = false;
            if (type == "grond")
            {
                spawnParticle.Play();
                if (playSound)
                {
                    gameController.ggc.sc.playWater(steen1.transform, 21);
                }
            }
            else
            {
                waterSpawnParticle.Play();
                if (playSound)
                {
                    gameController.ggc.sc.playWater(steen1.transform, 19);
                }
            }
            if (playerActive)
            {
                shakeManager.Shake(0.1f, 0.1f);
            }
        }
    }
    public void diveWorm()
    {
        if (!wormDown)
        {
            wormDown = true;

            if (type == "grond")
            {
                hideParticle.Play();
                if (playSound)
                {
                    gameController.ggc.sc.playWater(steen2.transform, 21);
                }
            }
            else
            {
                waterHideParticle.Play();
                if (playSound)
                {
                    gameController.ggc.sc.playWater(steen2.transform, 20);
                }
            }
            if (playerActive)
            {
                shakeManager.Shake(0.1f, 0.1f);
            }
            getNewSpawnPoint();
        }
    }
    public void getNewSpawnPoint()
    {
        // Cancelling first keeps at most one resetTimer queued, so overlapping dives cannot start
        // two spawn coroutines.
        CancelInvoke("resetTimer");
        if (type == "grond")
        {
            // Ground worms return after a random 0.75 to 1.5 seconds and water worms after exactly
            // 1 second; spawnWorm then adds delay plus the 1-second warning.
            Invoke("resetTimer", Random.Range(0.75f, 1.5f));
        }
        else
        {
            Invoke("resetTimer", 1f);
        }
    }
    public void resetTimer()
    {
        if(objectActive)
        {
            StartCoroutine(spawnWorm());
        }
    }
    public void OnDisable()
    {
        StopAllCoroutines();
        objectActive = false;
    }
    public void OnEnable()
    {
        resetWorm();
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            playerActive = true;
            playSound = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerActive = false;
            playSound = false;
        }
        else if (other.gameObject.tag == "enemy")
        {
            diveWorm();
        }
    }
    public void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "bullet")
        {
            gameController.ggc.increaseScore(other.gameObject.GetComponent<laserController>().damage, other.transform, "shot");
            gameController.ggc.shots_hit++;
            hitWorm(other.gameObject.GetComponent<laserController>().damage);
        }
    }
    public void hitWorm(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            killWorm();
        }
        else
        {
            // A hit interrupts the worm only while the spawn clip is playing; at other times only
            // health drops.
            if (wormAnim.IsPlaying("spawn"))
            {
                CancelInvoke("continueWorm");
                // Example: a hit 0.4 seconds into the spawn clip stores 0.4 and stops the clip,
                // and 0.1 seconds later continueWorm restarts it from 0.4.
                pauseTime = wormAnim["spawn"].time;
                wormAnim.Stop();
                hitAnim.Play("hit");
                shakeManager.Shake(0.1f, 0.05f);
                Invoke("continueWorm", 0.1f);
            }
        }
    }
    public void continueWorm()
    {
        CancelInvoke("continueWorm");
        wormAnim["spawn"].time = pauseTime;
        wormAnim.Play("spawn");
        shakeManager.Shake(0.1f, 0.1f);
    }
    public void killWorm()
    {
        CancelInvoke("continueWorm");
        CancelInvoke("resetTimer");
        // Clearing objectActive makes resetTimer start nothing, so the loop stays ended until
        // resetWorm runs on the next enable.
        objectActive = false;
        playSound = false;
        wormAnim.Stop();
        gameController.ggc.destroyEnemy("worm");
        gameController.ggc.sc.playSound(37);
        gameController.ggc.pc.spawnExplosion(centerTransform.position);
        gameController.ggc.increaseScore(250, centerTransform, "score");
        shakeManager.Shake(0.2f, 0.2f);
        wormObject.SetActive(false);
        // Only ground worms hide the two stones; water worms leave them visible.
        if (type == "grond")
        {
            steen1.SetActive(false);
            steen2.SetActive(false);
        }
    }
}

/*
 * Switch puzzle that moves a highlight across the switches every 0.3 seconds until a trigger is
 * hit. resetSwitch, run on each enable, picks the correct switch at random, restores the five TNT
 * objects, the rock, the hidden spikes and all triggers, then starts the cycle. cycleSwitches and
 * nextSwitch keep calling each other through Invoke. hitTrigger stops the cycle, reveals every
 * switch, fires the spikes one by one on a wrong pick, then detonates the TNT in sequence and
 * removes the rock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tntSwitch : MonoBehaviour {
    public string switch_type = "door";
    public int correct_trigger;

    public SpriteRenderer[] switches;
    public Animator[] switchAnim;
    public Sprite[] switchStates;
    public Collider[] triggers;
    public GameObject[] tnt;
    public GameObject rock;
    public Animation[] spikes;
    public ParticleSystem[] explosion;

    /// <summary>
    /// cs is the switch shown in the current step; old_cs is the one shown before it, whose
    /// animation gets replaced by hide.
    /// </summary>
    private int cs;
    private int old_cs;


    public void resetSwitch()
    {
        CancelInvoke("cycleSwitches");
        // Integer Random.Range excludes the upper bound, so the correct switch is 0, 1 or 2
        // however many switches exist.
        correct_trigger = Random.Range(0, 3);
        rock.SetActive(true);
        tnt[0].SetActive(true);
        tnt[1].SetActive(true);
        tnt[2].SetActive(true);
        tnt[3].SetActive(true);
        tnt[4].SetActive(true);
        for (int i = 0; i < spikes.Length; i++)
        {
            spikes[i].Play("hidden");
        }
        for (int i = 0; i < triggers.Length; i++)
        {
            triggers[i].enabled = true;
        }
        cycleSwitches();
    }
    public void cycleSwitches()
    {
        CancelInvoke("cycleSwitches");
        if (gameController.ggc.char_obj.gameActive)
        {
            switchAnim[old_cs].Play("hide");
        }
        // Only the correct switch gets the second sprite while cycling, so it looks different from
        // the others as the highlight passes over it.
        if (cs == correct_trigger)
        {
            switches[cs].sprite = switchStates[1];
        }
        else
        {
            switches[cs].sprite = switchStates[0];
        }
        if (gameController.ggc.char_obj.gameActive)
        {
            switchAnim[cs].Play("show");
        }
        nextSwitch();
    }
    public void nextSwitch()
    {
        old_cs = cs;
        cs++;
        // Wraps the index: with three switches, cs runs 0, 1, 2, 0 and old_cs trails one step
        // behind.
        if(cs >= switches.Length)
        {
            cs = 0;
        }
        Invoke("cycleSwitches", 0.3f);
    }
    public IEnumerator hitTrigger(int nmb)
    {
        CancelInvoke("cycleSwitches");
        for (int i = 0; i < switches.Length; i++)
        {
            switches[i].sprite = switchStates[1];
            switchAnim[i].Play("show_end");
            triggers[i].enabled = false;
        }
        // Each spike waits 0.1 seconds before the next, so a wrong pick delays the explosions by
        // 0.1 seconds per spike.
        if(nmb != correct_trigger)
        {
            gameController.ggc.sc.playSound(18);
            for (int i = 0; i < spikes.Length; i++)
            {
                spikes[i].Play("fast");
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            gameController.ggc.sc.playSound(14);
        }
        // Explosions are spaced 0.15 seconds apart: five TNT objects, then the rock with
        // explosion[5]. The explosion array therefore needs six entries and tnt needs five.
        explosion[0].Play();
        tnt[0].SetActive(false);
        shakeManager.Shake(0.2f, 0.2f);
        gameController.ggc.sc.playSound(16);
        yield return new WaitForSeconds(0.15f);
        explosion[1].Play();
        tnt[1].SetActive(false);
        shakeManager.Shake(0.2f, 0.2f);
        gameController.ggc.sc.playSound(11);
        yield return new WaitForSeconds(0.15f);
        explosion[2].Play();
        tnt[2].SetActive(false);
        shakeManager.Shake(0.2f, 0.2f);
        gameController.ggc.sc.playSound(40);
        yield return new WaitForSeconds(0.15f);
        explosion[3].Play();
        tnt[3].SetActive(false);
        shakeManager.Shake(0.2f, 0.2f);
        gameController.ggc.sc.playSound(11);
        yield return new WaitForSeconds(0.15f);
        explosion[4].Play();
        tnt[4].SetActive(false);
        shakeManager.Shake(0.2f, 0.2f);
        gameController.ggc.sc.playSound(16);
        yield return new WaitForSeconds(0.15f);
        explosion[5].Play();
        rock.SetActive(false);
        shakeManager.Shake(0.2f, 0.5f);
        gameController.ggc.sc.playSound(11);
    }
    public void OnEnable()
    {
        resetSwitch();
    }
    public void OnDisable()
    {
        CancelInvoke("cycleSwitches");
        StopAllCoroutines();
    }
}

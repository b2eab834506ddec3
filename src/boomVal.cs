/*
 * Drives a falling obstacle. On enable, resetBoom poses the clip at its first frame with speed
 * zero so it holds still, and arms the trigger. The coroutine laatBoomVallen disarms the trigger,
 * plays the clip from delay at speed, picks one of two sounds by ridder, and shakes the camera
 * again 0.35 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class boomVal : MonoBehaviour {
    public Collider trigger;
    public Animation anim;
    public string anim_type = "val";
    public float delay;
    public bool ridder;
    public float speed = 1;

    public void resetBoom()
    {
        anim[anim_type].time = 0;
        anim[anim_type].speed = 0;
        anim.Play(anim_type);
        trigger.enabled = true;
    }
    public IEnumerator laatBoomVallen()
    {
        shakeManager.Shake(0.25f, 0.25f);
        trigger.enabled = false;
        anim[anim_type].time = delay;
        anim[anim_type].speed = speed;
        anim.Play(anim_type);
        //sound
        if (ridder)
        {
            gameController.ggc.sc.playSound(35);
        }
        else
        {
            gameController.ggc.sc.playSound(15);
        }
        yield return new WaitForSeconds(0.35f);
        shakeManager.Shake(0.15f, 0.15f);
    }
    private void OnEnable()
    {
        resetBoom();
    }
}

/*
 * Reacts to trigger contacts around a hammer. A Player entering sets player_active, so later
 * hammer_shake contacts also shake the screen, and leaving clears it and mutes sound. Each
 * hammer_shake contact moves the hp particle object to x = 3.1 or -3.1 by side and reverse, then
 * plays its particles. OnEnable resets the flags and the sound counter.
 */
using UnityEngine;

public class hammerShake : MonoBehaviour {
    public bool player_active = false;
    public GameObject hp;
    public int side; // 0 = both sides or center, 1 = left only, 5 = keep position, any other = right only
    public bool reverse;
    public int delaySound;
    public bool playSound = true;
    Vector3 hp_pos = new Vector3(0, 0, 0);
	public void shakeScreen()
	{
		shakeManager.Shake (0.25f, 0.1f);
	}
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            player_active = true;
            playSound = true;
        }
        if (player_active && other.gameObject.tag == "hammer_shake")
        {
            shakeScreen();
        }
        if (other.gameObject.tag == "hammer_shake")
        {
            // The first two hammer_shake contacts after enabling only count delaySound up from 0
            // to 2. Sound plays from the third contact on, and only while playSound holds.
            if (delaySound > 1)
            {
                if (playSound)
                {
                    gameController.ggc.sc.playHammer(transform);
                }
            } else
            {
                delaySound++;
            }
            hp_pos = hp.transform.localPosition;
            // With side 0 the particles go to the hammer's own side of x = 0. A hammer at world x
            // 2 puts them at 3.1, or at -3.1 when reverse is set.
            if (side == 0) // center
            {
                if (this.transform.position.x > 0)
                {
                    if (reverse == false)
                    {
                        hp_pos.x = 3.1f;
                    } else
                    {
                        hp_pos.x = -3.1f;
                    }
                } else
                {
                    if (reverse == false)
                    {
                        hp_pos.x = -3.1f;
                    } else
                    {
                        hp_pos.x = 3.1f;
                    }
                }
            } else if (side == 1) // left only
            {
                hp_pos.x = -3.1f;
            } else if (side != 5) // right only
            {
                hp_pos.x = 3.1f;
            }
            hp.transform.localPosition = hp_pos;
            hp.GetComponent<ParticleSystem>().Play();
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            player_active = false;
            playSound = false;
        }
    }
    void OnEnable()
    {
        delaySound = 0;
        playSound = true;
        player_active = false;
    }
    
}

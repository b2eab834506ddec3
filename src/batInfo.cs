/*
 * Keeps a bat's health and switches its Animation clips between flying and hit reactions. OnEnable
 * calls resetAnim to show the bat, restore 50 health and restart the fly clip. A surviving hit
 * calls resumeFly after 0.5 seconds, and a fatal hit runs destroyBat.
 */
using UnityEngine;

public class batInfo : MonoBehaviour {
	public string type = "fly";
    public int health = 50;
    public float speed = 1;
    public GameObject bat_obj;
    public Animator batHit;
    public Animation animations;
    public float delay;
    public Transform exp_pos;
    public bool batEnabled;

	public void resetAnim() {
        bat_obj.SetActive(true);
        batEnabled = true;
        CancelInvoke ("resumeFly");
        animations ["fly"].time = delay;
        animations["fly"].speed = speed;
        animations.Play ("fly");
        health = 50;
    }

    void OnEnable() {
        resetAnim();
    }
	public void hitBat(int damage) {
		health -= damage;
		animations["hit"].time = 0f;
		batHit.Play ("hit", -1, 0);
		animations.Play ("hit");
		shakeManager.Shake (0.1f, 0.05f);
		if (health <= 0)
		{
            // batEnabled stops later hits on a dead bat from running destroyBat again: with health
            // 10, two 20-damage hits leave -10, then -30, but only the first destroys.
            if (batEnabled)
            {
                destroyBat();
                batEnabled = false;
            }
		} else {
            // Restarting the timer means rapid hits keep postponing the return to flying.
            CancelInvoke("resumeFly");
			Invoke ("resumeFly", 0.5f);
		}
	}

	public void resumeFly() {
		CancelInvoke ("resumeFly");
        animations["fly"].speed = speed;
        animations.CrossFade ("fly");
	}

	public void destroyBat() {
        batEnabled = false;
        bat_obj.SetActive(false);
		shakeManager.Shake (0.15f, 0.05f);
		gameController.ggc.sc.playSound(37);
		gameController.ggc.pc.spawnExplosion(exp_pos.position);
		gameController.ggc.increaseScore(150, exp_pos, "score");
		gameController.ggc.destroyEnemy("bat");
	}
}

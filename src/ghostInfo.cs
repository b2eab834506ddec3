/*
 * Keeps a ghost's health and plays the clip named by type, starting delay seconds in. OnEnable
 * calls resetAnim, which also shows the shield for every type except idle and throw. Each hit
 * subtracts damage, and at zero or below destroyGhost hides the ghost and adds 350 score.
 */
using UnityEngine;

public class ghostInfo : MonoBehaviour {
	public float health = 150f;
	public string type = "idle";
	public float speed = 1;
	public Animation animations;
	public float delay;
	public Animator hitAnim;
	public GameObject ghostObj;
	public Transform ghost_pos;
	public GameObject shieldObj;

	public void resetAnim() {
        ghostObj.SetActive(true);
		// type indexes the clip directly, so it must name a clip on animations.
		animations [type].time = delay;
        animations[type].speed = speed;
        animations.Play (type);
		health = 150f;
		if (type == "idle" || type == "throw") {
			shieldObj.SetActive (false);
		} else {
			shieldObj.SetActive (true);
		}
    }

	public void hitGhost(int damage) {
		health -= damage;
		hitAnim.Play ("hit", -1, 0);
		shakeManager.Shake (0.1f, 0.1f);
		if (health <= 0) {
			destroyGhost ();
		}
	}

	void destroyGhost() {
		animations.Stop ();
		ghostObj.SetActive (false);
		shakeManager.Shake (0.15f, 0.05f);
		gameController.ggc.pc.spawnExplosion (ghost_pos.position);
		gameController.ggc.increaseScore (350, ghost_pos, "score");
		gameController.ggc.sc.playSound (37);
		gameController.ggc.destroyEnemy ("ghost");
	}

	void OnEnable() {
		resetAnim();
	}
}

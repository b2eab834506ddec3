/*
 * Restarts the hammer clip named by type at delay seconds on Start and on each enable, and clears
 * the hammerShake player flag.
 */
using UnityEngine;

public class hammerController : MonoBehaviour {
	public string type = "smash";
	public Animation parent_anim;
	public float delay;
	public hammerShake parent;

	public void Start()
	{
		resetHammer ();
	}

	public void resetHammer() {
        parent_anim[type].time = delay;
		parent_anim.Play (type);
		parent.player_active = false;
	}

	public void OnEnable() {
		resetHammer ();
	}
}

/*
 * Passes hit damage on to the linked batInfo parent.
 */
using UnityEngine;

public class batHit : MonoBehaviour {
	public batInfo parent;

	public void hitBat(int damage) {
		parent.hitBat (damage);
	}
}

/*
 * Passes hit damage on to the linked ghostInfo parent component.
 */
using UnityEngine;

public class ghostHit : MonoBehaviour {
	public ghostInfo parent;

	public void hitGhost(int damage) {
		parent.hitGhost (damage);
	}
}

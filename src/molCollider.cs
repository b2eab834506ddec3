/*
 * Holds a link to a molController and forwards damage to its hitMol.
 */
using UnityEngine;

public class molCollider : MonoBehaviour {
    public molController parent;
    private void hitMol(int damage)
    {
        parent.hitMol(damage);
    }
}

/*
 * Forwards float damage to the linked vatController's hitVat.
 */
using UnityEngine;

public class vatCollider : MonoBehaviour {
    public vatController parent;
    public void hitVat(float damage)
    {
        parent.hitVat(damage);
    }
}

/*
 * Calls diveWorm on the parent when an enemy named Worm_2 leaves this trigger.
 */
using UnityEngine;

public class wormDive : MonoBehaviour
{
    public wormController parent;
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "enemy" && other.gameObject.name == "Worm_2")
        {
            parent.diveWorm();
        }
    }
}

/*
 * Relays to the parent kpController: a type of "start" starts the katapult, and any other value
 * stops it.
 */
using UnityEngine;

public class kpCollider : MonoBehaviour {
    public kpController parent;
    public string type = "start";
    public void switchKatapult()
    {
        if(type == "start")
        {
            parent.startKatapult();
        }
        else
        {
            parent.stopKatapult();
        }
    }
}

/*
 * At Start, plays the named clip on parent_anim beginning at time delay and at the given speed.
 */
using UnityEngine;

public class swingingStam : MonoBehaviour
{
    public Animation parent_anim;
    public string type = "swing";
    public float delay;
    public float speed = 2;

    void Start()
    {
        resetHammer();
    }
    void resetHammer()
    {
        parent_anim[type].time = delay;
        parent_anim[type].speed = speed;
        parent_anim.Play(type);
    }
}

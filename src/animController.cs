/*
 * Restarts a named clip on an Animation from a set start time and playback speed whenever the
 * object is enabled.
 */
using UnityEngine;

public class animController : MonoBehaviour {

    public Animation animations;
    public string type = "swing";
    public float delay;
    public float speed = 1;

    public void resetAnim()
    {
        animations[type].time = delay;
        animations[type].speed = speed;
        animations.Play(type);
    }
    public void OnEnable()
    {
        resetAnim();
    }
}

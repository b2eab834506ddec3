/*
 * Breakable plank. breekPlank plays the break clip, particles, a sound and a shake, and disables
 * the first five colliders. resetPlank, run on each enable, plays the default clip and re-enables
 * them. The colliders array needs at least five entries.
 */
using UnityEngine;

public class plankController : MonoBehaviour
{
    public Animation plankAnim;
    public Collider[] colliders;
    public ParticleSystem explosion;
    public void breekPlank()
    {
        plankAnim.Play("break");
        explosion.Play();
        gameController.ggc.sc.playSound(23);
        shakeManager.Shake(0.25f, 0.1f);
        //triggers
        colliders[0].enabled = false;
        colliders[1].enabled = false;
        colliders[2].enabled = false;
        colliders[3].enabled = false;
        colliders[4].enabled = false;
    }
    public void resetPlank()
    {
        plankAnim.Play("default");
        colliders[0].enabled = true;
        colliders[1].enabled = true;
        colliders[2].enabled = true;
        colliders[3].enabled = true;
        colliders[4].enabled = true;
    }
    private void OnEnable()
    {
        resetPlank();
    }
}

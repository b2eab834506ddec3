/*
 * Destructible barrel. Each hit subtracts damage and plays hit feedback. Once health reaches zero
 * or below, destroyVat hides the barrel and background, adds score and plays the explosion.
 */
using UnityEngine;

public class vatController : MonoBehaviour
{
    public float health = 100;
    public Animation hitAnim;
    public Animator hitAnimator;
    public GameObject vatObj;
    public GameObject bgObj;
    public ParticleSystem explosion;

    public void hitVat(float damage)
    {
        health -= damage;
        hitAnim.Play("hit");
        hitAnimator.Play("hit");
        shakeManager.Shake(0.1f, 0.1f);
        if (health <= 0)
        {
            destroyVat();
        }
    }
    public void destroyVat()
    {
        bgObj.SetActive(false);
        gameController.ggc.increaseScore(250, vatObj.transform, "score");
        vatObj.SetActive(false);
        explosion.Play();
        shakeManager.Shake(0.25f, 0.02f);
        gameController.ggc.sc.playSound(40);
    }
    public void resetVat()
    {
        bgObj.SetActive(true);
        vatObj.SetActive(true);
        // resetVat runs on each enable, so the barrel starts at 200 health rather than the field's
        // default of 100.
        health = 200;
    }
    private void OnEnable()
    {
        resetVat();
    }
}

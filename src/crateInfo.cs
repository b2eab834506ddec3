/*
 * Breakable crate with a health counter. hitCrate subtracts damage and either plays hit feedback
 * or, at zero or below, starts destroyCrate. destroyCrate disables the trigger, reports score and
 * destruction to gameController.ggc, swaps to the broken model, reveals any pickup, and hides the
 * broken parts after half a second. resetCrate runs on each enable and restores health, gravity,
 * position and visuals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class crateInfo : MonoBehaviour
{
    public Animation crateAnim;
    public GameObject crate_base;
    public GameObject crate_destroyed;
    public Animator crate_hit;
    public Animator crate_parts_hit;
    public BoxCollider trigger;
    public ParticleSystem smoke;
    public Vector3 startPosition;
    public Rigidbody rb;
    public int health = 50;
    public GameObject shadow;
    public GameObject pickup;

    void Awake()
    {
        // Awake runs before the first OnEnable, so resetCrate always has a captured start position
        // to return to.
        startPosition = transform.position;
    }
    public void hitCrate(int damage)
    {
        // Example: with health 50, two hits of 30 each leave 20 after the first (hit animation)
        // and -10 after the second (destruction).
        health -= damage;
        if (health <= 0)
        {
            StartCoroutine(destroyCrate());
            shakeManager.Shake(0.2f, 0.2f);
        }
        else
        {
            crateAnim["hit"].time = 0;
            crateAnim.Play("hit");
            crate_hit.Play("hit", -1, 0);
            shakeManager.Shake(0.1f, 0.1f);
        }
    }

    public IEnumerator destroyCrate()
    {
        trigger.enabled = false;
        gameController.ggc.sc.playSound(11);
        gameController.ggc.increaseScore(125, transform, "score");
        health = 0;
        smoke.Play();
        rb.useGravity = false;
        crate_base.SetActive(false);
        crate_destroyed.SetActive(true);
        crate_parts_hit.Play("hit", -1, 0);
        crateAnim.Play("destroy");
        gameController.ggc.destroyCrate();
        shadow.SetActive(false);
        if (pickup != null)
        {
            pickup.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        crate_destroyed.SetActive(false);
    }
    public void resetCrate()
    {
        if (pickup != null)
        {
            pickup.SetActive(false);
        }
        health = 50;
        trigger.enabled = true;
        rb.useGravity = true;
        transform.position = startPosition;
        crate_base.SetActive(true);
        crate_destroyed.SetActive(false);
        shadow.SetActive(true);
    }
    void OnEnable()
    {
        resetCrate();
    }
}

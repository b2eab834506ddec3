/*
 * Enemy katapult that turns its platform toward the player and throws stones from a reused set of
 * kpSteen objects. startKatapult fetches the player target from gameController.ggc and starts the
 * shoot clip, after which Update turns the platform. A plank-tagged collider entering the trigger
 * calls gooiSteen. hitKatapult counts health down and, at zero, stops, explodes, scores and
 * disables the unit. resetKatapult runs at Start and on every enable.
 */
using UnityEngine;

public class kpController : MonoBehaviour
{
    public Transform player_object;
    public GameObject katapult;
    public GameObject shadow;
    public Transform platform;
    public bool lookAtPlayer;
    public bool turretActive;
    public Transform steen_target;
    public Transform steen_spawn;
    public GameObject[] stenen;
    public float speed = 1.5f;
    public int sid;
    public Animation kpAnim;
    public Animator hitAnim;
    public int health = 100;
    public int cooldown;
    public BoxCollider bcl;
    public BoxCollider ccl;

    private void Start()
    {
        resetKatapult();
    }
    void Update()
    {
        if (lookAtPlayer)
        {
            Vector3 tmp_target = player_object.position;
            // Flattening the target to the platform's height keeps the rotation about the vertical
            // axis, so the platform does not tilt.
            tmp_target.y = platform.position.y;
            //Rotation
            var targetRotation = Quaternion.LookRotation(tmp_target - platform.position);
            // Smoothly rotate towards the target point.
            platform.rotation = Quaternion.Slerp(platform.rotation, targetRotation, 50 * Time.deltaTime);
        }
    }
    public void gooiSteen(Transform spawn)
    {
        // cooldown alternates between 0 and 1: a throw sets it to 1 and the next call only clears
        // it, so successive calls throw every other time. If the game is inactive, cooldown stays
        // 0 and nothing is thrown.
        if(cooldown == 0)
        {
            if(gameController.ggc.char_obj.gameActive)
            {
                stenen[sid].SetActive(true);
                gameController.ggc.sc.playSound(41);
                shakeManager.Shake(0.1f, 0.1f);
                stenen[sid].GetComponent<kpSteen>().spawnSteen(spawn, player_object);
                // sid steps through stenen so each throw reuses the next stone, wrapping to the
                // first after the last.
                sid++;
                if (sid >= stenen.Length)
                {
                    sid = 0;
                }
                cooldown++;
            }
        }
        else
        {
            cooldown = 0;
        }
    }
    public void hitKatapult(int damage)
    {
        health -= damage;
        if(health <= 0)
        {
            shakeManager.Shake(0.15f, 0.1f);
            stopKatapult();
            gameController.ggc.sc.playSound(11);
            gameController.ggc.pc.spawnExplosion(platform.position);
            gameController.ggc.increaseScore(300, platform, "score");
            katapult.SetActive(false);
            shadow.SetActive(false);
            bcl.enabled = false;
            ccl.enabled = false;
            gameController.ggc.destroyEnemy("katapult");
        }
        else
        {
            shakeManager.Shake(0.1f, 0.05f);
            hitAnim.Play("hit");
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "plank")
        {
            gooiSteen(other.transform);
        }
    }
    public void startKatapult()
    {
        lookAtPlayer = true;
        player_object = gameController.ggc.char_obj.playerStrafeObject;
        kpAnim["shoot"].speed = speed;
        kpAnim.CrossFade("shoot");
    }
    public void stopKatapult()
    {
        lookAtPlayer = false;
        kpAnim.CrossFade("idle");
    }
    public void resetKatapult()
    {
        sid = 0;
        health = 100;
        katapult.SetActive(true);
        shadow.SetActive(true);
        bcl.enabled = true;
        ccl.enabled = true;
        for (int i = 0; i < stenen.Length; i++)
        {
            stenen[i].SetActive(false);
        }
        lookAtPlayer = false;
        platform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        kpAnim.CrossFade("idle");
    }
    private void OnEnable()
    {
        resetKatapult();
    }
}

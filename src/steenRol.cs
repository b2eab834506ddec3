/*
 * Rolling-stone trap. resetSteen, run on each enable, shows the idle stone, hides the physics
 * stone with its velocity cleared, and arms the trigger. laatSteenRollen disarms the trigger,
 * swaps to the physics stone, places it at a fixed local position and rotation, and gives rb an
 * impulse of pushPower.
 */
using UnityEngine;
public class steenRol : MonoBehaviour {

    public Collider trigger;
    public Animation anim;
    public float delay;
    public Rigidbody rb;
    public GameObject steenRigid;
    public GameObject steenIdle;
    public Vector3 pushPower;
    public float speed = 1;

    public void resetSteen()
    {
        steenRigid.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        steenRigid.SetActive(false);
        steenIdle.SetActive(true);
        anim.Play("idle");
        trigger.enabled = true;
    }
    public void laatSteenRollen()
    {
        shakeManager.Shake(0.25f, 0.25f);
        trigger.enabled = false;
        gameController.ggc.sc.playSound(17);
        steenRigid.SetActive(true);
        steenIdle.SetActive(false);
        // Velocity and pose are reset before the impulse so every roll starts the same way,
        // wherever the previous stone ended up.
        steenRigid.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        steenRigid.transform.localPosition = new Vector3(1.1f, 3.89f, 0.774f);
        steenRigid.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        rb.AddForce(pushPower, ForceMode.Impulse);
    }
    private void OnEnable()
    {
        resetSteen();
    }
}

/*
 * Collectible. On collection its trigger and shadow are turned off and the collect clip is faded
 * in. Both enabling and disabling restore the idle clip, the shadow and the trigger, so the object
 * is collectible again whenever it reappears.
 */
using UnityEngine;

public class energyInfo : MonoBehaviour
{
    public Animation energyAnim;
    public Collider trigger;
    public float value = 1;
    public GameObject shadow;
    public void collectEnergy()
    {
        trigger.enabled = false;
        shadow.SetActive(false);
        energyAnim.CrossFade("collect");
    }
    public void resetCoin()
    {
        trigger.enabled = true;
        shadow.SetActive(true);
        energyAnim.Play("idle");
    }
    private void OnEnable()
    {
        resetCoin();
        trigger.enabled = true;
    }
    private void OnDisable()
    {
        resetCoin();
        trigger.enabled = true;
    }
}

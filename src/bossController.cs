using System.Collections;
using UnityEngine;

/// <summary>
/// Shared by the three bosses: it holds still while the robot's energy is recharged, attacks again
/// when the countdown ends, and dies when the level ends.
/// </summary>
public class bossController : MonoBehaviour
{
    public Animator bossAnim;

    public void pauseBoss()
    {
        bossAnim.Play("idle");
    }
    public IEnumerator resumeBoss()
    {
        yield return new WaitForSeconds(3.5f);
        bossAnim.Play("attack");
    }
    public void killBoss()
    {
        bossAnim.Play("die");
    }
}

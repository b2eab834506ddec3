/*
 * Holds a robot's type, its Animator and six part flags, each set to 1 when that part is found.
 */
using UnityEngine;

public class robotInfo : MonoBehaviour
{
    public string type = "robot";
    public Animator anim;
    public int[] pieces_found = new int[6];
}

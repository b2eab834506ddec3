/*
 * Component that only holds a laser's damage value, 25 unless set otherwise.
 */
using UnityEngine;

public class laserController : MonoBehaviour
{
    public int damage = 25;
}

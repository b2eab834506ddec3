/*
 * Registers itself as the static elc in Awake so other scripts reach its sectors, hides every
 * sector on request, and switches the ambient object on or off.
 */
using UnityEngine;

/// <summary>
/// Holds the endless sectors, one per world.
/// </summary>
public class endlessController : MonoBehaviour
{
    public static endlessController elc;
    /// <summary>
    /// Indexed by world id; setupEndlessMode shows sectors[wid].
    /// </summary>
    public GameObject[] sectors;
    public GameObject ambient;

    void Awake()
    {
        elc = this;
    }
    public void hideSectors()
    {
        for (int i = 0; i < sectors.Length; i++)
        {
            sectors[i].SetActive(false);
        }
    }
    public void enableAmbient()
    {
        ambient.SetActive(true);
    }
    public void disableAmbient()
    {
        ambient.SetActive(false);
    }
}

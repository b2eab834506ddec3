using UnityEngine;

/// <summary>
/// Holds the world levels. gameController shows one level at a time, and showing a level again
/// re-enables its obstacles, which reset themselves in OnEnable.
/// </summary>
public class levelContainer : MonoBehaviour
{
    public static levelContainer wlc;
    public GameObject[] levels;
    public GameObject ambient;
    public tutorialController tut;

    void Awake()
    {
        wlc = this;
    }
    public void hideLevels()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(false);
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

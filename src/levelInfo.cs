using UnityEngine;

/// <summary>
/// Level card. level_id is the level's number across all worlds, level_nmb its number within its
/// world. Score, stars and lock are read by the parent worldInfo.
/// </summary>
public class levelInfo : MonoBehaviour
{
    public int level_id;
    public int level_nmb;
    public int level_score;
    public int level_stars;
    public int max_stars = 3;
    public bool locked = true;
    public bool last_level;

    public void unlockLevel()
    {
        locked = false;
        PlayerPrefs.SetInt("rdr_lvl_unlocked_" + level_id, 1);
    }
    public void playLevel()
    {
        if (locked)
        {
            gameController.ggc.pg.showErrorPopup("YOU HAVEN'T UNLOCKED THIS LEVEL YET.\nCOMPLETE THE PREVIOUS LEVEL TO UNLOCK IT!");
        }
        else
        {
            gameController.ggc.ui.setupLevel(level_id, last_level);
        }
    }
}

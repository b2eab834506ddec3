using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// World card. It reads the saved score, stars and lock of each of its levels and shows the world's
/// totals. World 0 is always open.
/// </summary>
public class worldInfo : MonoBehaviour
{
    public int world_nmb;
    public string world_title;
    public bool locked = true;
    public int stars_needed;
    public int score;
    public int world_stars;
    public int max_stars;
    public levelInfo[] levels;
    public GameObject locked_obj;
    public Text world_title_txt;
    public Text world_stars_txt;

    public void loadLevelInfo()
    {
        locked = world_nmb != 0 && PlayerPrefs.GetInt("rdr_world_unlocked_" + world_nmb) == 0;
        score = 0;
        world_stars = 0;
        max_stars = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            levelInfo level = levels[i];
            level.level_score = PlayerPrefs.GetInt("rdr_lvl_score_" + level.level_id);
            level.level_stars = PlayerPrefs.GetInt("rdr_lvl_stars_" + level.level_id);
            // Level 0 is always open. Every other level opens when the level before it is passed,
            // or as the first level of a world that is unlocked.
            level.locked = level.level_id != 0 && PlayerPrefs.GetInt("rdr_lvl_unlocked_" + level.level_id) == 0;
            score += level.level_score;
            world_stars += level.level_stars;
            max_stars += level.max_stars;
        }
        locked_obj.SetActive(locked);
        world_title_txt.text = world_title;
        world_stars_txt.text = world_stars + " / " + max_stars;
    }
    public void unlockWorld()
    {
        unlockWorld_bg();
        gameController.ggc.pg.showMessagePopup("WORLD UNLOCKED!", "YOU HAVE UNLOCKED WORLD " + (world_nmb + 1) + " - " + world_title + "!");
    }
    public void unlockWorld_bg()
    {
        PlayerPrefs.SetInt("rdr_world_unlocked_" + world_nmb, 1);
        levels[0].unlockLevel();
        loadLevelInfo();
    }
    public void playWorld()
    {
        if (locked)
        {
            gameController.ggc.pg.showErrorPopup("YOU HAVEN'T UNLOCKED THIS WORLD YET.\nCOLLECT <color=\"#FF9E24FF\">" + (stars_needed - gameController.ggc.ui.total_stars) + "</color> MORE STARS TO UNLOCK IT!");
        }
        else
        {
            gameController.ggc.ui.showLevels(world_nmb);
        }
    }
}

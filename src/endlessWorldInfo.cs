/*
 * Fills one entry of an endless-mode world menu. loadWorldInfo decides locked or unlocked from the
 * parent worldInfo and a title check, switches the matching content and tint, then shows the
 * title, a one-based number, the high score and the rank read from PlayerPrefs. playEndlessWorld
 * depends on locked having been set by loadWorldInfo: it either shows a popup through pg or starts
 * the world through ll.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class endlessWorldInfo : MonoBehaviour
{
    public int world_nmb;
    public string world_title;
    public int score;
    public bool locked = true;
    public GameObject locked_content;
    public GameObject unlocked_content;
    public Text world_nmb_txt;
    public Text world_title_txt;
    public Text world_score_txt;
    public Text world_rank_txt;
    public Text stars_needed_label;
    public Text stars_needed_info;
    public int stars_needed = 50;
    public uiManager ll;
    public progressController pg;
    public Image bg_image;
    public Image background;
    public Sprite[] bg_sprite;
    public worldInfo parent;
    public void loadWorldInfo()
    {
        // An entry is playable only when the parent world is unlocked and the title is not the
        // placeholder text. Both branches use the first sprite, so only the colours and content
        // differ.
        if (!parent.locked && world_title != "COMING SOON")
        {
            bg_image.sprite = bg_sprite[0];
            background.color = new Color(1, 1, 1, 1);
            unlocked_content.SetActive(true);
            locked_content.SetActive(false);
            locked = false;
        }
        else
        {
            locked = true;
            bg_image.sprite = bg_sprite[0];
            background.color = new Color(1, 1, 1, 0);
            unlocked_content.SetActive(false);
            locked_content.SetActive(true);
            stars_needed_label.text = "" + stars_needed;
            // The unlock hint is written only for parent world numbers above 1 and a nonzero entry
            // number; otherwise the label keeps whatever text it already holds.
            if (parent.world_nmb > 1 && world_nmb != 0)
            {
                stars_needed_info.text = "COLLECT " + stars_needed + " STARS IN\nWORLD MODE TO UNLOCK\nTHIS WORLD.";
            }
        }
        if (!locked)
        {
            bg_image.color = new Color(1, 1, 1, 1);
        }
        else
        {
            bg_image.color = new Color(0.17f, 0.17f, 0.17f, 1);
        }
        //title
        world_title_txt.text = world_title;
        //nmb
        world_nmb_txt.text = "" + (world_nmb + 1);
        //highscore
        score = PlayerPrefs.GetInt("rdr_endless_world_" + world_nmb + "_hs");
        //world score
        world_score_txt.text = "" + score.ToString("n0");
        //rank
        int rank = PlayerPrefs.GetInt("rdr_endless_worldrank_" + world_title);
        string rank_s = "th";
        // A stored rank of 0 or less is shown as unranked.
        if (rank <= 0)
        {
            world_rank_txt.text = "NOT RANKED YET!";
        }
        else
        {
            //determine rank suffix
            rank_s = rankSuffix(rank);
            //enter rank
            world_rank_txt.text = "WORLD RANK : " + rank + rank_s + "!";
        }
    }
    public static string rankSuffix(int rank)
    {
        // The modulo-100 checks keep the teens on "th": 1 gives st, 11 gives th, 21 gives st, 112
        // gives th and 23 gives rd.
        if (rank % 10 == 1 && rank % 100 != 11)
        {
            return "st";
        }
        else if (rank % 10 == 2 && rank % 100 != 12)
        {
            return "nd";
        }
        else if (rank % 10 == 3 && rank % 100 != 13)
        {
            return "rd";
        }
        else
        {
            return "th";
        }
    }
    public void playEndlessWorld()
    {
        if (locked)
        {
            if (world_title == "COMING SOON")
            {
                pg.showErrorPopup("THIS WORLD IS NOT YET AVAILABLE.\nOUR ENGINEERS ARE HARD AT WORK TO PUT THE LAST OBSTACLES IN PLACE.\nPLEASE COME BACK AT A LATER TIME.");
            }
            else
            {
                // The shortfall is stars_needed minus the current total; with 50 needed and 38
                // held it reads 12.
                pg.showErrorPopup("YOU HAVEN'T UNLOCKED THIS WORLD YET.\nCOLLECT <color=\"#FF9E24FF\">" + (stars_needed - pg.sm.total_stars) + "</color> MORE STARS TO UNLOCK IT!");
            }
        }
        else
        {
            ll.playEndless(world_nmb);
        }
    }
}

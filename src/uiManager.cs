/*
 * Runs the menu and in-game interface as one state machine: the string currentMenu names the
 * active screen, and current_ui holds the index of its panel in uiContainers. Every show method
 * starts the hideUIContainers coroutine with the target index before it overwrites current_ui.
 * This works because StartCoroutine runs the coroutine up to its first yield at once, so the
 * coroutine still reads the old index. Each show method then sets currentMenu and starts
 * showHeader, which chooses the title and header buttons from that string. Settings, unlock
 * purchases, level scores and stars, the endless high score and the gift timer are all kept in
 * PlayerPrefs. Game-over screens, the energy recharge popup and the daily gift then drive their
 * own timed sequences of animations and waits.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All collaborators are public fields assigned from outside. The code reads the panel indices in
/// uiContainers as fixed: 0 home, 1 world select, 2 level select, 3 game over, 4 game UI, 5
/// settings, 6 stats, 7 missions, 8 robot workshop, 9 loading, 10 a shared overlay, 11 pause and 12
/// endless world select.
/// </summary>
public class uiManager : MonoBehaviour
{
	public void Start()
	{
	}

	public void Update()
	{
		// GetKeyUp is true for the single frame in which the key is released, so holding Escape
		// triggers only one back step. On Android, Unity reports the system back button as
		// KeyCode.Escape.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			this.goBack();
		}
	}

	/// <summary>
	/// hitarea is switched on at the start of most transitions and game-over sequences and off at
	/// their end. This method lets other code clear it early.
	/// </summary>
	public void disableHitarea()
	{
		this.hitarea.SetActive(false);
	}

	/// <summary>
	/// next is the uiContainers index to show. The caller must not have set current_ui to next yet,
	/// or the early check below makes the call do nothing. The animation and sound chosen depend on
	/// the pair of old and new index. For example, going from 2 to 1 slides the old panel right,
	/// and going from 5 to 3 replays the game-over animations.
	/// </summary>
	public IEnumerator hideUIContainers(int next)
	{
		// Asking for the panel already showing does nothing at all, so hitarea is not touched
		// either.
		if (next != this.current_ui)
		{
			this.char_preview_scene.SetActive(false);
			this.hitarea.SetActive(true);
			// Copied into a local because the caller overwrites current_ui right after
			// StartCoroutine returns. After the 0.3 second wait below, the field already holds
			// next, so the old panel could only be found through this copy.
			int current = this.current_ui;
			// The new panel is activated first so that its Animator can play the entry clip in the
			// same frame.
			this.uiContainers[next].SetActive(true);
			if (next == 0)
			{
				// Panel 10 stays up on the home screen, and the cleanup after the wait leaves it
				// active when next is 0 or 8.
				this.uiContainers[10].SetActive(true);
				this.hitarea.SetActive(false);
				// Leaving the robot workshop (8) for home. The preview camera and the current
				// robot play their home clips so the robot moves back into its home pose.
				if (current == 8)
				{
					this.uiContainers[current].GetComponent<Animator>().Play("moveOut");
					this.uiContainers[next].GetComponent<Animator>().Play("moveIn");
					this.uiContainers[10].GetComponent<Animator>().Play("moveHome");
					this.gc.sc.playUISound(0);
					this.char_preview_scene.SetActive(true);
					this.gc.pg.robotCam.Play("showHome");
					this.gc.pg.robots[this.gc.pg.currentRobot].SetActive(true);
					this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().anim.Play("showHome");
				}
				else if (current == 11)
				{
					// Leaving pause (11) for home fades the pause panel instead of sliding it. The
					// robot preview animations restart from their first frame through normalized
					// time 0.
					this.uiContainers[current].GetComponent<Animator>().Play("fadeOut");
					this.uiContainers[next].GetComponent<Animator>().Play("moveInLeft");
					this.uiContainers[10].GetComponent<Animator>().Play("moveOut");
					this.char_preview_scene.SetActive(true);
					this.gc.pg.robotCam.Play("home", -1, 0f);
					this.gc.pg.robots[this.gc.pg.currentRobot].SetActive(true);
					this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().anim.Play("home", -1, 0f);
					this.gc.sc.playUISound(1);
				}
				else
				{
					// Any other panel going home slides out to the right, and the home panel
					// enters from the left.
					this.uiContainers[current].GetComponent<Animator>().Play("moveOutRight");
					this.uiContainers[next].GetComponent<Animator>().Play("moveInLeft");
					this.uiContainers[10].GetComponent<Animator>().Play("moveOut");
					this.char_preview_scene.SetActive(true);
					this.gc.pg.robotCam.Play("home", -1, 0f);
					this.gc.pg.robots[this.gc.pg.currentRobot].SetActive(true);
					this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().anim.Play("home", -1, 0f);
					this.gc.sc.playUISound(1);
				}
			}
			else if (next == 1 && current == 2)
			{
				// Going from level select (2) back to world select (1) reverses the forward slide
				// direction.
				this.uiContainers[current].GetComponent<Animator>().Play("moveOutRight");
				this.uiContainers[next].GetComponent<Animator>().Play("moveInLeft");
				this.gc.sc.playUISound(1);
			}
			else if (next == 8)
			{
				// Entering the robot workshop (8) from any panel moves overlay 10 into its select
				// pose and shows the chosen robot in the workshop camera view.
				this.uiContainers[current].GetComponent<Animator>().Play("moveOutRight");
				this.uiContainers[next].GetComponent<Animator>().Play("moveInLeft");
				this.uiContainers[10].GetComponent<Animator>().Play("moveSelect");
				this.gc.sc.playUISound(1);
				this.char_preview_scene.SetActive(true);
				this.gc.pg.robotCam.Play("showWorkshop");
				this.gc.pg.robots[this.gc.pg.currentRobot].SetActive(true);
				this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().anim.Play("showSelect");
			}
			else if (current == 3)
			{
				// From game over (3), going to level select, endless select or settings slides,
				// while any other target fades the game-over panel.
				if (next == 2 && current != 11)
				{
					this.uiContainers[current].GetComponent<Animator>().Play("moveOutRight");
					this.uiContainers[next].GetComponent<Animator>().Play("moveInLeft");
					this.gc.sc.playUISound(1);
				}
				else if (next == 12 && current != 11)
				{
					this.uiContainers[current].GetComponent<Animator>().Play("moveOutRight");
					this.uiContainers[next].GetComponent<Animator>().Play("moveInLeft");
					this.gc.sc.playUISound(1);
				}
				else if (next == 5)
				{
					this.uiContainers[current].GetComponent<Animator>().Play("moveOut");
					this.uiContainers[next].GetComponent<Animator>().Play("moveIn");
					this.gc.sc.playUISound(1);
				}
				else
				{
					// The remaining game-over targets fade out with the first UI sound. The robot
					// preview is restored here only when the target is home.
					this.uiContainers[current].GetComponent<Animator>().Play("fadeOut");
					this.uiContainers[next].GetComponent<Animator>().Play("moveIn");
					this.gc.sc.playUISound(0);
					if (next == 0)
					{
						this.char_preview_scene.SetActive(true);
						this.gc.pg.robotCam.Play("home", -1, 0f);
						this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().anim.Play("home", -1, 0f);
					}
				}
			}
			else if (current == 5 && next == 3)
			{
				// Returning from settings (5) to game over (3) restarts the game-over, share and
				// star animations from frame 0, because the game-over panel had been hidden. Stars
				// exist only in world mode.
				this.uiContainers[current].GetComponent<Animator>().Play("moveOutRight");
				this.uiContainers[next].GetComponent<Animator>().Play("moveInLeft");
				this.gameOverUI.Play("active", -1, 0f);
				this.shareBtn.Play("shareActive", -1, 0f);
				if (this.gc.gameType == "world")
				{
					this.stars_anim.Play("starsActive", -1, 0f);
				}
				this.gc.sc.playUISound(1);
			}
			else
			{
				// Default forward transition. If it leaves home (0), overlay 10 is brought back in
				// because home keeps that overlay up.
				this.uiContainers[current].GetComponent<Animator>().Play("moveOut");
				this.uiContainers[next].GetComponent<Animator>().Play("moveIn");
				if (current == 0)
				{
					this.uiContainers[10].SetActive(true);
					this.uiContainers[10].GetComponent<Animator>().Play("moveIn");
				}
				this.gc.sc.playUISound(0);
			}
			// Stats (6) needs the robot preview scene in its home pose whatever panel it came
			// from.
			if (next == 6)
			{
				this.char_preview_scene.SetActive(true);
				this.gc.pg.robotCam.Play("home", -1, 0f);
				this.gc.pg.robots[this.gc.pg.currentRobot].GetComponent<robotInfo>().anim.Play("home", -1, 0f);
			}
			// WaitForSeconds counts scaled game time. The old panel is deactivated only after this
			// delay so that its exit clip can play.
			yield return new WaitForSeconds(0.3f);
			this.uiContainers[current].SetActive(false);
			// Overlay 10 is kept only for home and the workshop. For every other target it is
			// deactivated together with the old panel.
			if (next != 8 && next != 0)
			{
				this.uiContainers[10].SetActive(false);
			}
			this.hitarea.SetActive(false);
		}
	}

	/// <summary>
	/// Resets the hub screen. It refreshes the gift timer and star totals, resets the preview
	/// robot, sets hangar lighting and restarts the background loop. checkFreeGift cancels any
	/// running gift countdown before it starts a new one, so calling showHome repeatedly does not
	/// stack timers.
	/// </summary>
	public void showHome()
	{
		// Must come before current_ui is set to 0, as hideUIContainers reads the old value in its
		// first synchronous step.
		base.StartCoroutine(this.hideUIContainers(0));
		this.checkFreeGift();
		this.getProgress();
		this.char_preview_scene.SetActive(true);
		this.gc.pg.resetUIRobot();
		this.gc.changeLights("hangar", 0.5f);
		// upgrade_label is shown only while gc.pg.checkUpgrades reports true. It is rechecked on
		// every visit to home.
		if (this.gc.pg.checkUpgrades())
		{
			this.upgrade_label.SetActive(true);
		}
		else
		{
			this.upgrade_label.SetActive(false);
		}
		this.bgObject.SetActive(true);
		this.bgAnim.Play("loop");
		this.currentMenu = "home";
		this.current_ui = 0;
		base.StartCoroutine(this.showHeader());
	}

	/// <summary>
	/// Every world container reloads its level info before getProgress sums the stars, so the
	/// totals shown in the header are current.
	/// </summary>
	public void showWorldMode()
	{
		base.StartCoroutine(this.hideUIContainers(1));
		this.currentMenu = "world_select";
		this.current_ui = 1;
		for (int i = 0; i < this.worldContainers.Length; i++)
		{
			this.worldContainers[i].loadLevelInfo();
		}
		this.getProgress();
		base.StartCoroutine(this.showHeader());
	}

	public void showMissions()
	{
		base.StartCoroutine(this.hideUIContainers(7));
		this.currentMenu = "missions";
		this.current_ui = 7;
		gameController.ggc.pg.createMissionUI();
		base.StartCoroutine(this.showHeader());
	}

	public void showStats()
	{
		base.StartCoroutine(this.hideUIContainers(6));
		this.currentMenu = "stats";
		this.current_ui = 6;
		this.char_preview_scene.SetActive(true);
		gameController.ggc.pg.loadProgress();
		gameController.ggc.pg.showStatsRobot();
		base.StartCoroutine(this.showHeader());
	}

	public void checkLoadedStats()
	{
		gameController.ggc.pg.loadProgress();
	}

	/// <summary>
	/// world_id indexes levelContainers, worldContainers and level_scroll_containers, so it must be
	/// valid in all three arrays. Only the chosen world's level list is left active.
	/// </summary>
	public void showLevels(int world_id)
	{
		base.StartCoroutine(this.hideUIContainers(2));
		this.currentMenu = "level_select";
		this.current_ui = 2;
		this.currentWorld = world_id;
		for (int i = 0; i < this.levelContainers.Length; i++)
		{
			this.levelContainers[i].SetActive(false);
		}
		this.levelContainers[world_id].SetActive(true);
		this.worldContainers[world_id].loadLevelInfo();
		int max_stars = this.worldContainers[world_id].max_stars;
		int total_world_stars = this.worldContainers[world_id].world_stars;
		// Shows collected and maximum stars for this world. For example, 12 of 36 is shown as "12
		// / 36".
		this.world_stars_collected.text = total_world_stars + " / " + max_stars;
		// Restores the horizontal scroll offset that setupLevel saved for this world.
		// PlayerPrefs.GetFloat returns 0 for a missing key, so the first visit starts at x 0.
		this.scroll_lvl = (int)PlayerPrefs.GetFloat("rr_scroller_pos_world_" + this.currentWorld);
		Vector3 localPosition = this.level_scroll_containers[this.currentWorld].localPosition;
		localPosition.x = this.scroll_lvl;
		this.level_scroll_containers[this.currentWorld].localPosition = localPosition;
		base.StartCoroutine(this.showHeader());
	}

	/// <summary>
	/// lid is passed to gc.loadLevel, and last sets lastLevel, which nextLevel later reads to
	/// decide whether to move on to the next world. Levels 28, 53 and 78 are the boss levels
	/// checked throughout this class. Their boss is paused here while the world game type is
	/// active.
	/// </summary>
	public void setupLevel(int lid, bool last)
	{
		this.lastLevel = last;
		print("test");
		if (this.gc.gameType == "world")
		{
			if (this.gc.currentLevel == 28)
			{
				this.boss1.pauseBoss();
			}
			else if (this.gc.currentLevel == 53)
			{
				this.boss2.pauseBoss();
			}
			else if (this.gc.currentLevel == 78)
			{
				this.boss3.pauseBoss();
			}
		}
		// Saves the current scroll offset, truncated to an int, so that showLevels can restore it
		// when the player comes back to this world.
		this.scroll_lvl = (int)this.level_scroll_containers[this.currentWorld].localPosition.x;
		PlayerPrefs.SetFloat("rr_scroller_pos_world_" + this.currentWorld, this.scroll_lvl);
		this.gc.loadWorld(this.currentWorld);
		StartCoroutine(this.gc.loadLevel(lid));
		// When this runs from the game-over screen, no screen change is started here, and leaving
		// game over is left to other code such as hideGameOver.
		if(this.currentMenu != "game_over"){
		// If the world is already loaded, the game UI appears at once and level select (panel 2)
		// fades out. Otherwise the loading panel is shown.
		if (this.gc.worldLoaded)
		{
			base.StartCoroutine(this.showGameUI());
			base.StartCoroutine(this.fadeOutUI(2));
		}
		else
		{
			this.showLoadingUI();
		}
		}
	}

	/// <summary>
	/// Builds the header for the current value of currentMenu. Each button that should appear is
	/// activated and plays "show" only if it was inactive, so a button that is already showing does
	/// not replay its clip. Buttons that should disappear play "hide" and are deactivated after
	/// 0.25 seconds. Stats and robot_upgrade only add buttons and never hide any.
	/// </summary>
	public IEnumerator showHeader()
	{
		this.titleAnim.Play("hide", -1, 0f);
		// The pause header skips the opening delay, so it appears in the same frame as the pause
		// panel.
		if (this.currentMenu !="pause") 
		{
			yield return new WaitForSeconds(0.25f);
		}
		// Home clears the title and keeps only button 4. The other five play "hide" first and are
		// deactivated after the wait.
		if (this.currentMenu == "home")
		{
			this.header_title.text = string.Empty;
			if (this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].GetComponent<Animator>().Play("hide");
			}
			if (this.headerBtns[1].activeSelf)
			{
				this.headerBtns[1].GetComponent<Animator>().Play("hide");
			}
			if (this.headerBtns[2].activeSelf)
			{
				this.headerBtns[2].GetComponent<Animator>().Play("hide");
			}
			if (this.headerBtns[3].activeSelf)
			{
				this.headerBtns[3].GetComponent<Animator>().Play("hide");
			}
			if (this.headerBtns[5].activeSelf)
			{
				this.headerBtns[5].GetComponent<Animator>().Play("hide");
			}
			if (!this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].SetActive(true);
				this.headerBtns[4].GetComponent<Animator>().Play("show");
			}
			this.titleAnim.Play("show");
			yield return new WaitForSeconds(0.25f);
			this.headerBtns[0].SetActive(false);
			this.headerBtns[1].SetActive(false);
			this.headerBtns[2].SetActive(false);
			this.headerBtns[3].SetActive(false);
			this.headerBtns[5].SetActive(false);
			yield break;
		}
		if (this.currentMenu == "world_select" || this.currentMenu == "endless_world_select")
		{
			this.header_title.text = "CHOOSE A WORLD";
			this.getProgress();
			// total_stars is a float. A whole value such as 42 still prints as "42".
			this.world_stars_collected.text = "" + this.total_stars;
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[2].activeSelf)
			{
				this.headerBtns[2].SetActive(true);
				this.headerBtns[2].GetComponent<Animator>().Play("show");
			}
			if (this.headerBtns[1].activeSelf)
			{
				this.headerBtns[1].GetComponent<Animator>().Play("hide");
			}
			if (this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].GetComponent<Animator>().Play("hide");
			}
			if (this.headerBtns[5].activeSelf)
			{
				this.headerBtns[5].GetComponent<Animator>().Play("hide");
			}
			this.titleAnim.Play("show");
			yield return new WaitForSeconds(0.25f);
			this.headerBtns[1].SetActive(false);
			this.headerBtns[4].SetActive(false);
			this.headerBtns[5].SetActive(false);
			yield break;
		}
		if (this.currentMenu == "level_select")
		{
			// currentWorld is zero-based, so world index 0 is shown as "WORLD 1".
			this.header_title.text = "WORLD " + (this.currentWorld + 1) + " - " + this.worldContainers[this.currentWorld].world_title;
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[1].activeSelf)
			{
				this.headerBtns[1].SetActive(true);
				this.headerBtns[1].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[2].activeSelf)
			{
				this.headerBtns[2].SetActive(true);
				this.headerBtns[2].GetComponent<Animator>().Play("show");
			}
			if (this.headerBtns[5].activeSelf)
			{
				this.headerBtns[5].GetComponent<Animator>().Play("hide");
			}
			if (this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].GetComponent<Animator>().Play("hide");
			}
			int max_stars = this.worldContainers[this.currentWorld].max_stars;
			int total_world_stars = this.worldContainers[this.currentWorld].world_stars;
			this.world_stars_collected.text = total_world_stars + " / " + max_stars;
			this.titleAnim.Play("show");
			yield return new WaitForSeconds(0.25f);
			this.headerBtns[5].SetActive(false);
			yield break;
		}
		if (this.currentMenu == "missions")
		{
			this.header_title.text = "MISSIONS";
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[3].activeSelf)
			{
				this.headerBtns[3].SetActive(true);
				this.headerBtns[3].GetComponent<Animator>().Play("show");
			}
			if (this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].GetComponent<Animator>().Play("hide");
			}
			this.titleAnim.Play("show");
			yield return new WaitForSeconds(0.25f);
			this.headerBtns[4].SetActive(false);
			yield break;
		}
		if (this.currentMenu == "stats")
		{
			this.header_title.text = "STATISTICS";
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].SetActive(true);
				this.headerBtns[4].GetComponent<Animator>().Play("show");
			}
			this.titleAnim.Play("show");
			yield break;
		}
		if (this.currentMenu == "settings")
		{
			this.header_title.text = "SETTINGS";
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].SetActive(true);
				this.headerBtns[4].GetComponent<Animator>().Play("show");
			}
			if (this.headerBtns[5].activeSelf)
			{
				this.headerBtns[5].GetComponent<Animator>().Play("hide");
			}
			this.titleAnim.Play("show");
			yield return new WaitForSeconds(0.25f);
			this.headerBtns[5].SetActive(false);
			yield break;
		}
		// The game-over header has no title text. It keeps buttons 0, 1 and 5 and removes button
		// 4.
		if (this.currentMenu == "game_over")
		{
			this.header_title.text = string.Empty;
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[1].activeSelf)
			{
				this.headerBtns[1].SetActive(true);
				this.headerBtns[1].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[5].activeSelf)
			{
				this.headerBtns[5].SetActive(true);
				this.headerBtns[5].GetComponent<Animator>().Play("show");
			}
			if (this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].GetComponent<Animator>().Play("hide");
			}
			this.titleAnim.Play("show");
			yield return new WaitForSeconds(0.25f);
			this.headerBtns[4].SetActive(false);
			yield break;
		}
		if (this.currentMenu == "robot_upgrade")
		{
			this.header_title.text = "UPRGADE YOUR ROBOT";
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[1].activeSelf)
			{
				this.headerBtns[1].SetActive(true);
				this.headerBtns[1].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].SetActive(true);
				this.headerBtns[4].GetComponent<Animator>().Play("show");
			}
			this.titleAnim.Play("show");
			yield break;
		}
		if (this.currentMenu == "robot_select")
		{
			this.header_title.text = "ROBOT WORKSHOP";
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			if (!this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].SetActive(true);
				this.headerBtns[4].GetComponent<Animator>().Play("show");
			}
			if (this.headerBtns[1].activeSelf)
			{
				this.headerBtns[1].GetComponent<Animator>().Play("hide");
			}
			this.titleAnim.Play("show");
			yield return new WaitForSeconds(0.25f);
			this.headerBtns[1].SetActive(false);
			yield break;
		}
		if (this.currentMenu == "pause")
		{
			this.header_title.text = string.Empty;
			if (!this.headerBtns[0].activeSelf)
			{
				this.headerBtns[0].SetActive(true);
				this.headerBtns[0].GetComponent<Animator>().Play("show");
			}
			// In pause, button 1 is offered only in world mode. In endless mode it is hidden and
			// then deactivated without a delay.
			if (this.gc.gameType == "world")
			{
				if (!this.headerBtns[1].activeSelf)
				{
					this.headerBtns[1].SetActive(true);
					this.headerBtns[1].GetComponent<Animator>().Play("show");
				}
			}
			else if (this.headerBtns[1].activeSelf)
			{
				this.headerBtns[1].GetComponent<Animator>().Play("hide");
			}
			if (!this.headerBtns[4].activeSelf)
			{
				this.headerBtns[4].SetActive(true);
				this.headerBtns[4].GetComponent<Animator>().Play("show");
			}
			this.titleAnim.Play("show");
			if (this.gc.gameType != "world")
			{
				this.headerBtns[1].SetActive(false);
				yield break;
			}
		}
	}

	/// <summary>
	/// Hides every header button and clears the title. The buttons are deactivated together after
	/// 0.5 seconds of scaled time, which gives the hide clips time to play.
	/// </summary>
	public IEnumerator hideHeader()
	{
		this.header_title.text = string.Empty;
		if (this.headerBtns[0].activeSelf)
		{
			this.headerBtns[0].GetComponent<Animator>().Play("hide");
		}
		if (this.headerBtns[1].activeSelf)
		{
			this.headerBtns[1].GetComponent<Animator>().Play("hide");
		}
		if (this.headerBtns[2].activeSelf)
		{
			this.headerBtns[2].GetComponent<Animator>().Play("hide");
		}
		if (this.headerBtns[3].activeSelf)
		{
			this.headerBtns[3].GetComponent<Animator>().Play("hide");
		}
		if (this.headerBtns[4].activeSelf)
		{
			this.headerBtns[4].GetComponent<Animator>().Play("hide");
		}
		if (this.headerBtns[5].activeSelf)
		{
			this.headerBtns[5].GetComponent<Animator>().Play("hide");
		}
		yield return new WaitForSeconds(0.5f);
		this.headerBtns[0].SetActive(false);
		this.headerBtns[1].SetActive(false);
		this.headerBtns[2].SetActive(false);
		this.headerBtns[3].SetActive(false);
		this.headerBtns[4].SetActive(false);
		this.headerBtns[5].SetActive(false);
	}

	/// <summary>
	/// Handles Escape and the back button. An open shop popup is closed first. Otherwise
	/// currentMenu selects the step back: list screens go home, level select goes to world select,
	/// in game it pauses, and pause toggles back. Game over returns to level or endless select,
	/// robot upgrade returns to the workshop, and settings returns to game over or home.
	/// </summary>
	public void goBack()
	{
		if (this.shop_open)
		{
			this.gc.pg.hideUnlockPopup(2);
			this.shop_open = false;
			return;
		}
		if (this.currentMenu == "home")
		{
			// Outside the editor, home exits by killing the current process. In the editor the
			// remaining checks do not match "home", so nothing happens.
			if (!Application.isEditor)
			{
				Process.GetCurrentProcess().Kill();
				return;
			}
		}
		else if (this.currentMenu == "world_select" || this.currentMenu == "missions" || this.currentMenu == "robot_select" || this.currentMenu == "endless_world_select" || this.currentMenu == "stats")
		{
			this.showHome();
			return;
		}
		if (this.currentMenu == "level_select")
		{
			this.showWorldMode();
			return;
		}
		if (this.currentMenu == "game")
		{
			// An open energy popup takes priority over pausing. closeEnergyPopup also ends the run
			// through gc.char_obj.endGame.
			if (this.energy_popup_active)
			{
				this.closeEnergyPopup();
				return;
			}
			this.pauseGame();
			return;
		}
		else if (this.currentMenu == "pause")
		{
			this.pauseGame();
			return;
		}
		else
		{
			if (this.currentMenu == "game_over")
			{
				// Game over returns to endless world select after an endless run, or to the
				// current world's level select after a world run.
				if (this.gc.gameType == "endless")
				{
					this.showEndless();
				}
				else
				{
					this.showLevels(this.currentWorld);
				}
				if (this.allow_recording)
				{
					this.gc.mh.SendMessage("releaseRecording");
					return;
				}
			}
			else if (this.currentMenu == "robot_upgrade")
			{
				this.gc.pg.setUpgradeStats();
				this.gc.pg.showRobotSelect();
				base.StartCoroutine(this.showHeader());
				return;
			}
			else if (this.currentMenu == "settings")
			{
				// headerBtns[1] being active is taken as the sign that settings was opened from
				// game over, because showSettings turns it on in that case. Otherwise settings
				// returns home.
				if (!this.headerBtns[1].activeSelf)
				{
					this.showHome();
					return;
				}
				// Goes back to game over directly, without the game-over coroutines, so panel 3
				// reappears through the settings-to-game-over transition in hideUIContainers.
				base.StartCoroutine(this.hideUIContainers(3));
				this.currentMenu = "game_over";
				this.current_ui = 3;
				base.StartCoroutine(this.showHeader());
			}
			return;
		}
	}

	/// <summary>
	/// Any active recording is released first. Then currentMenu picks how to leave: upgrade resets
	/// the robot and waits, the workshop goes straight home, and pause also stops the game and
	/// restores the menu background.
	/// </summary>
	public void goHome()
	{
		if (this.allow_recording)
		{
			this.gc.mh.SendMessage("releaseRecording");
		}
		if (this.currentMenu == "robot_upgrade")
		{
			this.gc.pg.resetRobot();
			// The 0.54 second delay comes after resetRobot. delayedGoHome keeps hitarea up during
			// that time.
			base.StartCoroutine(this.delayedGoHome(0.54f));
			return;
		}
		if (this.currentMenu == "robot_select")
		{
			this.char_preview_scene.SetActive(true);
			this.gc.pg.robotCam.Play("showHome");
			this.showHome();
			return;
		}
		if (this.currentMenu == "pause")
		{
			// Stopping from pause clears gamePaused, so a later pauseGame call starts from the
			// unpaused state.
			base.StartCoroutine(this.gc.stopGame());
			this.gamePaused = false;
			this.bgObject.SetActive(true);
			this.bgAnim.Play("show", -1, 0f);
		}
		this.char_preview_scene.SetActive(true);
		this.gc.pg.robotCam.Play("showHome");
		this.showHome();
	}

	/// <summary>
	/// hitarea is turned on for the delay. It is turned off again only by showHome's transition,
	/// which does so only when current_ui is not already 0.
	/// </summary>
	public IEnumerator delayedGoHome(float seconds)
	{
		this.hitarea.SetActive(true);
		yield return new WaitForSeconds(seconds);
		this.showHome();
	}

	/// <summary>
	/// The workshop opens only from home. From any other menu this call does nothing.
	/// </summary>
	public void showRobotWorkshop()
	{
		if (this.currentMenu == "home")
		{
			base.StartCoroutine(this.hideUIContainers(8));
			this.currentMenu = "robot_select";
			this.current_ui = 8;
			base.StartCoroutine(this.showHeader());
			this.char_preview_scene.SetActive(true);
			this.gc.pg.showRobotSelect();
		}
	}

	/// <summary>
	/// The transition starts before currentMenu changes, so the check below still sees the previous
	/// menu.
	/// </summary>
	public void showSettings()
	{
		base.StartCoroutine(this.hideUIContainers(5));
		// Coming from game over, button 1 is turned on. goBack later reads it to return to game
		// over instead of home.
		if (this.currentMenu == "game_over" && !this.headerBtns[1].activeSelf)
		{
			this.headerBtns[1].SetActive(true);
			this.headerBtns[1].GetComponent<Animator>().Play("show");
		}
		this.currentMenu = "settings";
		this.current_ui = 5;
		base.StartCoroutine(this.showHeader());
	}

	/// <summary>
	/// "drag" selects the drag layout. Any other string selects the d-pad layout, but controls
	/// stores the string exactly as passed. checkbox_sprites 3 and 4 are the d-pad and drag ticks,
	/// and control_obj entries 1 to 3 belong to drag while 0 and 4 belong to the d-pad.
	/// </summary>
	public void setControlScheme(string ctrl)
	{
		if (ctrl == "drag")
		{
			this.checkbox_sprites[4].SetActive(true);
			this.checkbox_sprites[3].SetActive(false);
			this.control_obj[0].SetActive(false);
			this.control_obj[1].SetActive(true);
			this.control_obj[2].SetActive(true);
			this.control_obj[3].SetActive(true);
			this.control_obj[4].SetActive(false);
			gameController.ggc.mh.SendMessage("trackEvent", "Settings : Controls : Drag");
		}
		else
		{
			this.checkbox_sprites[3].SetActive(true);
			this.checkbox_sprites[4].SetActive(false);
			this.control_obj[0].SetActive(true);
			this.control_obj[1].SetActive(false);
			this.control_obj[2].SetActive(false);
			this.control_obj[3].SetActive(false);
			this.control_obj[4].SetActive(true);
			// For the d-pad, strafe speed is pinned to its maximum. The drag branch leaves
			// strafeSpeed unchanged.
			this.gc.char_obj.strafeSpeed = this.gc.char_obj.maxStrafeSpeed;
			gameController.ggc.mh.SendMessage("trackEvent", "Settings : Controls : D-Pad");
		}
		this.controls = ctrl;
		PlayerPrefs.SetString("rr_setting_controls", ctrl);
	}

	/// <summary>
	/// Applies the slider value to the character at once and stores it under the key that
	/// loadSettings reads.
	/// </summary>
	public void saveDragSensitivity()
	{
		this.gc.char_obj.moveSensitivity = this.slider.value;
		PlayerPrefs.SetFloat("rr_setting_controls_drag_sensitivity", this.slider.value);
	}

	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key, so each empty check below
	/// is the first-run default. Recording defaults to off, drag sensitivity to 1, controls to
	/// d-pad, and music, sound effects and performance to on.
	/// </summary>
	public void loadSettings()
	{
		if (PlayerPrefs.GetString("rr_setting_recording") != string.Empty)
		{
			if (PlayerPrefs.GetString("rr_setting_recording") == "true")
			{
				this.allow_recording = true;
				this.checkbox_sprites[0].SetActive(true);
				this.replay_btns[0].SetActive(true);
				this.replay_btns[1].SetActive(false);
				this.replay_btns[0].SetActive(false);
				this.replay_btns[1].SetActive(false);
			}
			else
			{
				this.allow_recording = false;
				this.checkbox_sprites[0].SetActive(false);
				this.replay_btns[0].SetActive(false);
				this.replay_btns[1].SetActive(true);
				this.replay_btns[0].SetActive(false);
				this.replay_btns[1].SetActive(false);
			}
		}
		else
		{
			this.allow_recording = false;
			this.checkbox_sprites[0].SetActive(false);
			this.replay_btns[0].SetActive(false);
			this.replay_btns[1].SetActive(true);
			this.replay_btns[0].SetActive(false);
			this.replay_btns[1].SetActive(false);
		}
		float sensitivity = PlayerPrefs.GetFloat("rr_setting_controls_drag_sensitivity");
		// GetFloat returns 0 for a missing key, so both a first run and any stored value of zero
		// or below fall back to a sensitivity of 1.
		if (sensitivity <= 0f)
		{
			this.gc.char_obj.moveSensitivity = 1f;
			this.slider.value = 1f;
		}
		else
		{
			this.gc.char_obj.moveSensitivity = sensitivity;
			this.slider.value = sensitivity;
		}
		if (PlayerPrefs.GetString("rr_setting_controls") != string.Empty)
		{
			if (PlayerPrefs.GetString("rr_setting_controls") == "drag")
			{
				this.checkbox_sprites[3].SetActive(false);
				this.checkbox_sprites[4].SetActive(true);
				this.control_obj[0].SetActive(false);
				this.control_obj[1].SetActive(true);
				this.control_obj[2].SetActive(true);
				this.control_obj[3].SetActive(true);
				this.control_obj[4].SetActive(false);
				this.controls = "drag";
			}
			else
			{
				this.checkbox_sprites[3].SetActive(true);
				this.checkbox_sprites[4].SetActive(false);
				this.control_obj[0].SetActive(true);
				this.control_obj[1].SetActive(false);
				this.control_obj[2].SetActive(false);
				this.control_obj[3].SetActive(false);
				this.control_obj[4].SetActive(true);
				this.controls = "d-pad";
				this.gc.char_obj.strafeSpeed = this.gc.char_obj.maxStrafeSpeed;
			}
		}
		else
		{
			this.checkbox_sprites[3].SetActive(true);
			this.checkbox_sprites[4].SetActive(false);
			this.control_obj[0].SetActive(true);
			this.control_obj[1].SetActive(false);
			this.control_obj[2].SetActive(false);
			this.control_obj[3].SetActive(false);
			this.control_obj[4].SetActive(true);
			this.controls = "d-pad";
			this.gc.char_obj.strafeSpeed = this.gc.char_obj.maxStrafeSpeed;
		}
		// Music is started as a coroutine on this component, so it runs only while this
		// MonoBehaviour is active.
		if (PlayerPrefs.GetString("rr_setting_music") != string.Empty)
		{
			if (PlayerPrefs.GetString("rr_setting_music") == "true")
			{
				this.music_enabled = true;
				this.checkbox_sprites[1].SetActive(true);
				base.StartCoroutine(this.gc.sc.playMusic());
			}
			else
			{
				this.music_enabled = false;
				this.checkbox_sprites[1].SetActive(false);
				this.gc.sc.stopMusic();
			}
		}
		else
		{
			this.music_enabled = true;
			this.checkbox_sprites[1].SetActive(true);
			base.StartCoroutine(this.gc.sc.playMusic());
		}
		if (PlayerPrefs.GetString("rr_setting_sfx") != string.Empty)
		{
			if (PlayerPrefs.GetString("rr_setting_sfx") == "true")
			{
				this.sfx_enabled = true;
				this.checkbox_sprites[2].SetActive(true);
			}
			else
			{
				this.sfx_enabled = false;
				this.checkbox_sprites[2].SetActive(false);
			}
		}
		else
		{
			this.sfx_enabled = true;
			this.checkbox_sprites[2].SetActive(true);
		}
		// Every performance branch returns, so this block must remain the last step of
		// loadSettings.
		if (PlayerPrefs.GetString("rr_setting_performance") != string.Empty)
		{
			if (PlayerPrefs.GetString("rr_setting_performance") == "true")
			{
				this.performance_mode = true;
				this.checkbox_sprites[5].SetActive(true);
				Screen.SetResolution(this.native_width, this.native_height, true);
				return;
			}
			// With performance off, post-processing is turned off through gc.mh, ambient is
			// disabled on the world or endless controller, and checkResolution lowers the
			// resolution after a delay.
			this.performance_mode = false;
			this.checkbox_sprites[5].SetActive(false);
			this.gc.mh.SendMessage("togglePP", "false");
			if (this.gc.gameType == "world")
			{
				levelContainer.wlc.disableAmbient();
			}
			else
			{
				endlessController.elc.disableAmbient();
			}
			base.StartCoroutine(this.checkResolution());
			return;
		}
		else
		{
			this.performance_mode = true;
			this.checkbox_sprites[5].SetActive(true);
			Screen.SetResolution(this.native_width, this.native_height, true);
			if (this.gc.gameType == "world")
			{
				levelContainer.wlc.enableAmbient();
				return;
			}
			endlessController.elc.enableAmbient();
			return;
		}
	}

	/// <summary>
	/// Waits 0.5 seconds, then switches to two thirds of native size. With the default 1920x1080,
	/// (int)(1920*0.6667) is 1280 and (int)(1080*0.6667) is 720, giving 1280x720 fullscreen.
	/// </summary>
	public IEnumerator checkResolution()
	{
		yield return new WaitForSeconds(0.5f);
		Screen.SetResolution((int)(this.native_width * 0.6667f), (int)(this.native_height * 0.6667f), true);
	}

	/// <summary>
	/// Sets the same fields and PlayerPrefs key that loadSettings reads. toggleRecording only sends
	/// the permission request, and the outcome is applied by this method or by
	/// disableAndroidRecording.
	/// </summary>
	public void enableAndroidRecording()
	{
		PlayerPrefs.SetString("rr_setting_recording", "true");
		this.allow_recording = true;
		this.checkbox_sprites[0].SetActive(true);
		this.replay_btns[1].SetActive(false);
		this.replay_btns[0].SetActive(true);
		this.replay_btns[0].SetActive(false);
		this.replay_btns[1].SetActive(false);
		gameController.ggc.mh.SendMessage("trackEvent", "Settings : Recording : Disabled");
	}

	public void showShareError()
	{
		this.gc.pg.showMessagePopup("SHARING FAILED!", "YOU CAN ONLY SHARE YOUR SCORE IF YOU ENABLE\nTHE STORAGE PERMISSIONS IN THE APP SETTINGS.");
	}

	public void disableAndroidRecording()
	{
		PlayerPrefs.SetString("rr_setting_recording", "false");
		this.allow_recording = false;
		this.checkbox_sprites[0].SetActive(false);
		this.replay_btns[0].SetActive(false);
		this.replay_btns[1].SetActive(true);
		this.replay_btns[0].SetActive(false);
		this.replay_btns[1].SetActive(false);
		gameController.ggc.mh.SendMessage("trackEvent", "Settings : Recording : Disabled");
		this.gc.pg.showMessagePopup("RECORDING COULD NOT BE ENABLED.", "YOU HAVE NOT GRANTED THE APP THE CORRECT PERMISSIONS.");
	}

	/// <summary>
	/// When recording is off, this only sends "askPermission" and changes no state. When it is on,
	/// it turns recording off and stores "false".
	/// </summary>
	public void toggleRecording()
	{
		if (!this.allow_recording)
		{
			this.gc.mh.SendMessage("askPermission");
			return;
		}
		PlayerPrefs.SetString("rr_setting_recording", "false");
		this.allow_recording = false;
		this.checkbox_sprites[0].SetActive(false);
		this.replay_btns[0].SetActive(false);
		this.replay_btns[1].SetActive(true);
		this.replay_btns[0].SetActive(false);
		this.replay_btns[1].SetActive(false);
		gameController.ggc.mh.SendMessage("trackEvent", "Settings : Recording : Disabled");
	}

	public void showRecordingDisabled()
	{
		this.gc.pg.showMessagePopup("RECORDING IS CURRENTLY DISABLED.", "YOU CAN RECORD YOUR GAMEPLAY BY ENABLING THE RECORDING OPTION IN THE SETTINGS!");
	}

	public void showMessage(string message)
	{
		// Expects "TITLE_BODY". The part before the first underscore is the title. With no
		// underscore, parts[1] is out of range. With more underscores, the body stops at the
		// second one.
		string[] parts = message.Split("_"[0]);
		this.gc.pg.showMessagePopup(parts[0], parts[1]);
	}

	/// <summary>
	/// Flips music_enabled and stores the matching "true" or "false" string that loadSettings reads
	/// on the next start.
	/// </summary>
	public void toggleMusic()
	{
		if (this.music_enabled)
		{
			PlayerPrefs.SetString("rr_setting_music", "false");
			this.music_enabled = false;
			this.checkbox_sprites[1].SetActive(false);
			this.gc.sc.stopMusic();
			gameController.ggc.mh.SendMessage("trackEvent", "Settings : Music : Stop");
			return;
		}
		PlayerPrefs.SetString("rr_setting_music", "true");
		this.music_enabled = true;
		this.checkbox_sprites[1].SetActive(true);
		base.StartCoroutine(this.gc.sc.playMusic());
		gameController.ggc.mh.SendMessage("trackEvent", "Settings : Music : Play");
	}

	/// <summary>
	/// Only stores the sound effects flag and updates its tick. This method plays or stops nothing.
	/// </summary>
	public void toggleAudio()
	{
		if (this.sfx_enabled)
		{
			PlayerPrefs.SetString("rr_setting_sfx", "false");
			this.sfx_enabled = false;
			this.checkbox_sprites[2].SetActive(false);
			gameController.ggc.mh.SendMessage("trackEvent", "Settings : SFX : Stop");
			return;
		}
		PlayerPrefs.SetString("rr_setting_sfx", "true");
		this.sfx_enabled = true;
		this.checkbox_sprites[2].SetActive(true);
		gameController.ggc.mh.SendMessage("trackEvent", "Settings : SFX : Play");
	}

	/// <summary>
	/// Turning performance on restores native resolution and enables ambient for the current game
	/// type. Turning it off does the reverse and lowers the resolution to two thirds at once,
	/// unlike loadSettings, which delays that step.
	/// </summary>
	public void togglePerformance()
	{
		if (!this.performance_mode)
		{
			PlayerPrefs.SetString("rr_setting_performance", "true");
			this.performance_mode = true;
			this.checkbox_sprites[5].SetActive(true);
			Screen.SetResolution(this.native_width, this.native_height, true);
			gameController.ggc.mh.SendMessage("trackEvent", "Settings : High Quality : Enabled");
			if (this.gc.gameType == "world")
			{
				levelContainer.wlc.enableAmbient();
				return;
			}
			endlessController.elc.enableAmbient();
			return;
		}
		else
		{
			PlayerPrefs.SetString("rr_setting_performance", "false");
			this.performance_mode = false;
			this.checkbox_sprites[5].SetActive(false);
			gameController.ggc.mh.SendMessage("trackEvent", "Settings : High Quality : Disabled");
			this.gc.mh.SendMessage("togglePP", "false");
			if (this.gc.gameType == "world")
			{
				levelContainer.wlc.disableAmbient();
			}
			else
			{
				endlessController.elc.disableAmbient();
			}
			Screen.SetResolution((int)(this.native_width * 0.6667f), (int)(this.native_height * 0.6667f), true);
			return;
		}
	}

	/// <summary>
	/// Sets currentMenu to "loading" but leaves current_ui unchanged, so hideUIContainers(9)
	/// animates out whichever panel is recorded there.
	/// </summary>
	public void showLoadingUI()
	{
		this.currentMenu = "loading";
		base.StartCoroutine(this.hideHeader());
		base.StartCoroutine(this.hideUIContainers(9));
	}

	/// <summary>
	/// Does nothing unless loading panel 9 is active. It fades the panel, hands off to the game UI,
	/// and after 0.4 seconds deactivates the panel and the menu background.
	/// </summary>
	public IEnumerator hideLoadingUI()
	{
		if (this.uiContainers[9].activeSelf)
		{
			this.uiContainers[9].GetComponent<Animator>().Play("fadeOut");
			// World levels above 2 and endless runs get the full game UI. Levels up to 2 in world
			// mode only lose the header and background.
			if (this.gc.currentLevel > 2 || this.gc.gameType == "endless")
			{
				base.StartCoroutine(this.showGameUI());
			}
			else if (this.gc.currentLevel <= 2 && this.gc.gameType == "world")
			{
				base.StartCoroutine(this.hideHeader());
				this.bgAnim.Play("hide", -1, 0f);
				this.currentMenu = "game";
			}
			yield return new WaitForSeconds(0.4f);
			this.uiContainers[9].SetActive(false);
			this.bgObject.SetActive(false);
		}
	}

	/// <summary>
	/// Switches the screen to in-game. Boss UI appears only on levels 28, 53 and 78. The HUD "show"
	/// clip and the current mission appear in endless mode and on world levels above 2. current_ui
	/// is set directly to 4 without a hideUIContainers transition.
	/// </summary>
	public IEnumerator showGameUI()
	{
		if (this.gc.currentLevel == 28 || this.gc.currentLevel == 53 || this.gc.currentLevel == 78)
		{
			this.bossUI.SetActive(true);
			this.bossUI.GetComponent<Animator>().Play("defaultBoss", -1, 0f);
		}
		else
		{
			this.bossUI.SetActive(false);
		}
		this.bgAnim.Play("hide", -1, 0f);
		this.uiContainers[4].SetActive(true);
		this.current_ui = 4;
		if (this.gc.gameType == "world")
		{
			if (this.gc.currentLevel > 2)
			{
				this.gameUI.Play("show", -1, 0f);
				base.StartCoroutine(this.gc.pg.showCurrentMission("show"));
			}
		}
		else
		{
			this.gameUI.Play("show", -1, 0f);
			base.StartCoroutine(this.gc.pg.showCurrentMission("show"));
			// In endless mode the boss UI is forced off even if currentLevel happens to be a boss
			// level number.
			this.bossUI.SetActive(false);
		}
		base.StartCoroutine(this.hideHeader());
		this.currentMenu = "game";
		yield return new WaitForSeconds(0.5f);
		// The background is deactivated after half a second, which lets the "hide" clip started
		// above play first.
		this.bgObject.SetActive(false);
	}

	/// <summary>
	/// Leaves game over for a new run. It is used by restartGame and nextLevel. The game-over clips
	/// play, the game UI comes back after 0.5 seconds, and panel 3 and the background are
	/// deactivated after another 0.5 seconds.
	/// </summary>
	public IEnumerator hideGameOver()
	{
		this.gc.cleanMemory();
		this.shareBtn.Play("hide");
		this.gameOverUI.Play("hide");
		if (this.gc.gameType == "world")
		{
			this.stars_anim.Play("hide", -1, 0f);
		}
		yield return new WaitForSeconds(0.5f);
		this.hitarea.SetActive(false);
		base.StartCoroutine(this.showGameUI());
		yield return new WaitForSeconds(0.5f);
		this.uiContainers[3].SetActive(false);
		this.bgObject.SetActive(false);
	}

	/// <summary>
	/// Endless game-over sequence, spread over waits of 0.2 + 0.5 + 0.5 + 0.5 seconds. It sets up
	/// the panel, records any high score and submits the score, may show an ad, stops recording,
	/// may ask for a rating, and finally releases hitarea and refreshes progress.
	/// </summary>
	public IEnumerator showEndlessGameOver(int score)
	{
		this.gc.mh.SendMessage("disablePause");
		this.hitarea.SetActive(true);
		this.bgCanvas.interactable = true;
		this.bgCanvas.blocksRaycasts = true;
		this.currentMenu = "game_over";
		this.current_ui = 3;
		base.StartCoroutine(this.showHeader());
		this.endless_go_ui.SetActive(true);
		this.world_go_ui.SetActive(false);
		Vector3 localPosition = this.score_label.localPosition;
		// The endless layout puts the score label at y 100, while world mode uses 270 and also
		// shows the next-level button.
		localPosition.y = 100f;
		this.score_label.localPosition = localPosition;
		this.next_lvl_btn.SetActive(false);
		this.gc.pg.setGoMission();
		this.gc.pg.coins_earned.text = "" + this.gc.gameCoins;
		// The coin-doubling button is offered only when 250 coins or fewer were earned in the run.
		// For example, 300 coins hides it.
		if (this.gc.gameCoins > 250)
		{
			this.gc.pg.coins_double_btn.SetActive(false);
		}
		else
		{
			this.gc.pg.coins_double_btn.SetActive(true);
		}
		this.uiContainers[3].SetActive(true);
		this.uiContainers[3].GetComponent<Animator>().Play("default");
		this.stars_anim.Play("stars_hidden", -1, 0f);
		this.shareBtn.Play("show", -1, 0f);
		this.gameOverUI.Play("show", -1, 0f);
		this.level_nmb_text.text = "<size=90>GAME OVER!</size>";
		this.go_score_txt.text = score.ToString("n0");
		this.gc.mh.SendMessage("completeLevel", score);
		yield return new WaitForSeconds(0.2f);
		this.bgObject.SetActive(true);
		this.bgAnim.Play("show", -1, 0f);
		this.bgCanvas.interactable = true;
		this.bgCanvas.blocksRaycasts = true;
		// The high score is stored per world. GetInt returns 0 for a missing key, so any positive
		// score on a fresh install counts as a new high score.
		this.highscore = PlayerPrefs.GetInt("rdr_endless_world_" + this.gc.currentWorld + "_hs");
		if (score > this.highscore)
		{
			this.new_hs.SetActive(true);
			PlayerPrefs.SetInt("rdr_endless_world_" + this.gc.currentWorld + "_hs", score);
		}
		else
		{
			this.new_hs.SetActive(false);
		}
		this.gc.mh.SendMessage("submitScore", score);
		yield return new WaitForSeconds(0.5f);
		// An ad needs both the cooldown to have elapsed and ads not removed. startAdCoolDown then
		// blocks further ads for ads_cooldown seconds.
		if (this.adready && !this.ads_removed)
		{
			this.gc.mh.SendMessage("showVideoAd");
			base.StartCoroutine(this.startAdCoolDown());
		}
		yield return new WaitForSeconds(0.5f);
		this.gc.hideEndlessBonusUI();
		if (this.allow_recording)
		{
			this.gc.mh.SendMessage("StopRecording", score);
		}
		if (this.gc.gameType == "endless")
		{
			endlessController.elc.hideSectors();
		}
		// The rating request is sent once. After it, the key is no longer empty, so the condition
		// stays false on later runs.
		if (this.gc.pg.time_played >= 1200 && PlayerPrefs.GetString("cb_rating_showed") == string.Empty)
		{
			this.gc.mh.SendMessage("rateGame");
			PlayerPrefs.SetString("cb_rating_showed", "popup_shown");
		}
		yield return new WaitForSeconds(0.5f);
		this.hitarea.SetActive(false);
		this.getProgress();
	}

	/// <summary>
	/// Sets the length of the block that startAdCoolDown applies. The default is 60 seconds.
	/// </summary>
	public void setAdsCooldown(float time)
	{
		this.ads_cooldown = time;
	}

	/// <summary>
	/// adready is false for ads_cooldown seconds of scaled game time, so a lowered timescale
	/// lengthens the cooldown.
	/// </summary>
	public IEnumerator startAdCoolDown()
	{
		this.adready = false;
		yield return new WaitForSeconds(this.ads_cooldown);
		this.adready = true;
	}

	/// <summary>
	/// Offers one recharge per run. While recharge_time is 0 the popup is shown with a coin price.
	/// Otherwise the run ends and the counter resets to 0 for the next run.
	/// </summary>
	public void showEnergyPopup()
	{
		if (this.recharge_time <= 0)
		{
			this.energyPopup.SetActive(true);
			this.energy_popup_active = true;
			this.energyPopup.GetComponent<Animator>().Play("show", -1, 0f);
			this.gc.sc.playUISound(0);
			// The price comes from the strafe object's z position, with 50 added in world mode.
			// For example, z = 160 in world mode becomes 210, which falls in the under-250 band,
			// so the price is 200. Every distance below 150 costs 100.
			float distance = this.gc.char_obj.playerStrafeObject.position.z;
			if (this.gc.gameType == "world")
			{
				distance += 50f;
			}
			int price;
			if (distance < 100f)
			{
				price = 100;
			}
			else if (distance < 150f)
			{
				price = 100;
			}
			else if (distance < 200f)
			{
				price = 150;
			}
			else if (distance < 250f)
			{
				price = 200;
			}
			else if (distance < 300f)
			{
				price = 250;
			}
			else if (distance < 350f)
			{
				price = 300;
			}
			else if (distance < 400f)
			{
				price = 350;
			}
			else if (distance < 700f)
			{
				price = 400;
			}
			else if (distance < 750f)
			{
				price = 500;
			}
			else if (distance < 1500f)
			{
				price = 600;
			}
			else
			{
				price = 750;
			}
			// coins_amount is saved here because rechargeEnergy deducts it later. This method must
			// therefore run before a coin recharge.
			this.coins_amount = price;
			this.coin_btn_label.text = price + " COINS";
			this.coins_available_label.text = "YOU HAVE " + this.gc.pg.coins.ToString("n0") + " COINS.";
			Vector3 localPosition = this.energyPopupBtns[1].GetComponent<RectTransform>().localPosition;
			// The coin button is hidden when the player cannot afford it or has already used a
			// coin recharge. Button 1 then moves to y 0. When the coin button is shown, button 1
			// sits at y 80.
			if (this.gc.pg.coins < price || this.coin_recharge_used)
			{
				this.energyPopupBtns[0].SetActive(false);
				localPosition.y = 0f;
			}
			else
			{
				this.energyPopupBtns[0].SetActive(true);
				localPosition.y = 80f;
			}
			this.energyPopupBtns[1].GetComponent<RectTransform>().localPosition = localPosition;
			return;
		}
		// Reached only when a recharge was already used this run. The run ends and the counter
		// goes back to 0.
		this.gc.char_obj.endGame();
		this.recharge_time = 0;
	}

	/// <summary>
	/// Declining the recharge sets the timescale back to 1 and ends the run. The popup is
	/// deactivated after its hide clip by hideEnergyPopup.
	/// </summary>
	public void closeEnergyPopup()
	{
		this.energyPopup.GetComponent<Animator>().Play("hide");
		this.gc.sc.playUISound(1);
		Time.timeScale = 1f;
		this.gc.char_obj.endGame();
		base.StartCoroutine(this.hideEnergyPopup());
		this.energy_popup_active = false;
	}

	public IEnumerator hideEnergyPopup()
	{
		yield return new WaitForSeconds(0.5f);
		this.energyPopup.SetActive(false);
		this.energy_popup_active = false;
	}

	/// <summary>
	/// type "ad" or "coins" chooses the payment. Any other string charges nothing. In every case
	/// the boss on levels 28, 53 or 78 is paused, the character returns to a safe zone, and the
	/// countdown starts. recharge_time is increased, so a second failure in the same run ends the
	/// game.
	/// </summary>
	public void rechargeEnergy(string type)
	{
		if (this.gc.currentLevel == 28)
		{
			this.boss1.pauseBoss();
		}
		else if (this.gc.currentLevel == 53)
		{
			this.boss2.pauseBoss();
		}
		else if (this.gc.currentLevel == 78)
		{
			this.boss3.pauseBoss();
		}
		this.recharge_time++;
		this.energyPopup.GetComponent<Animator>().Play("hide");
		this.gc.char_obj.resetToSafeZone();
		if (type == "ad")
		{
			gameController.ggc.mh.SendMessage("trackEvent", "Recharge : Video Ad ");
			// Paying with an ad clears the coin-used flag, so the coin option appears again on the
			// next offer.
			this.coin_recharge_used = false;
		}
		else if (type == "coins")
		{
			// The coins are deducted and saved at once. With ads removed, coin_recharge_used stays
			// false, so coins can be spent again later.
			this.gc.pg.coins -= this.coins_amount;
			this.gc.pg.saveProgress();
			this.coins_available_label.text = "YOU HAVE " + this.gc.pg.coins.ToString("n0") + " COINS.";
			gameController.ggc.mh.SendMessage("trackEvent", "Recharge : Coins ");
			if (!this.ads_removed)
			{
				this.coin_recharge_used = true;
			}
		}
		base.StartCoroutine(this.startCountDown());
		base.StartCoroutine(this.hideEnergyPopup());
	}

	/// <summary>
	/// Resumes any boss first, shows the countdown, and resumes the character 3.5 seconds later.
	/// The countdown object is deactivated one second after that.
	/// </summary>
	public IEnumerator startCountDown()
	{
		if (this.gc.currentLevel == 28)
		{
			base.StartCoroutine(this.boss1.resumeBoss());
		}
		else if (this.gc.currentLevel == 53)
		{
			base.StartCoroutine(this.boss2.resumeBoss());
		}
		else if (this.gc.currentLevel == 78)
		{
			base.StartCoroutine(this.boss3.resumeBoss());
		}
		this.countDown.SetActive(true);
		this.countDown.GetComponent<Animator>().Play("show", -1, 0f);
		yield return new WaitForSeconds(3.5f);
		this.gc.char_obj.resumeGame();
		yield return new WaitForSeconds(1f);
		this.countDown.SetActive(false);
	}

	public void showSharePopup()
	{
		this.shareBtn.Play("showShare");
		this.gc.sc.playUISound(0);
	}

	public void hideSharePopup()
	{
		this.shareBtn.Play("hideShare");
		this.gc.sc.playUISound(1);
	}

	/// <summary>
	/// World-mode game over. lvl indexes levelInfoContainers, and lvl 0 and 1 use their own HUD
	/// hide clips. star1 to star3 equal to 1 light the matching star. A state other than "FAILED!"
	/// saves the score and stars if they improved and unlocks the next level. The sequence then
	/// waits 0.2, 0.2, 0.5, 0.5 and 0.5 seconds before it releases hitarea.
	/// </summary>
	public IEnumerator showGameOver(int score, int lvl, int type, int stars_hit, int star1, int star2, int star3, string state)
	{
		this.gc.mh.SendMessage("disablePause");
		if (this.gc.currentLevel == 28)
		{
			// Any active boss on levels 28, 53 or 78 is killed before the results are shown.
			this.boss1.killBoss();
		}
		else if (this.gc.currentLevel == 53)
		{
			this.boss2.killBoss();
		}
		else if (this.gc.currentLevel == 78)
		{
			this.boss3.killBoss();
		}
		this.hitarea.SetActive(true);
		this.gc.pg.setGoMission();
		this.currentMenu = "game_over";
		this.current_ui = 3;
		base.StartCoroutine(this.showHeader());
		this.new_hs.SetActive(false);
		if (lvl == 0)
		{
			this.gameUI.Play("hideSlide");
		}
		else if (lvl == 1)
		{
			this.gameUI.Play("hideEnergy");
		}
		else
		{
			this.gameUI.Play("hide");
		}
		this.endless_go_ui.SetActive(false);
		this.world_go_ui.SetActive(true);
		Vector3 localPosition = this.score_label.localPosition;
		localPosition.y = 270f;
		this.score_label.localPosition = localPosition;
		this.next_lvl_btn.SetActive(true);
		// Shows a one-based world number with the level's own number and the state text. For
		// example, world index 1, level number 5 and "COMPLETE!" give "LEVEL 2-5 COMPLETE!".
		this.level_nmb_text.text = "LEVEL " + (this.currentWorld + 1) + "-" + this.levelInfoContainers[lvl].level_nmb + " " + state;
		if (star1 == 1)
		{
			this.stars[0].sprite = this.starSprites[1];
		}
		else
		{
			this.stars[0].sprite = this.starSprites[0];
		}
		if (star2 == 1)
		{
			this.stars[1].sprite = this.starSprites[1];
		}
		else
		{
			this.stars[1].sprite = this.starSprites[0];
		}
		if (star3 == 1)
		{
			this.stars[2].sprite = this.starSprites[1];
		}
		else
		{
			this.stars[2].sprite = this.starSprites[0];
		}
		// Deactivates panels 0 to 3 so that nothing from the menus stays under the results. Panel
		// 3 is switched back on below.
		for (int i = 0; i < this.uiContainers.Length; i++)
		{
			if (i < 4)
			{
				this.uiContainers[i].SetActive(false);
			}
		}
		this.gc.pg.coins_earned.text = "" + this.gc.gameCoins;
		if (this.gc.gameCoins > 250)
		{
			this.gc.pg.coins_double_btn.SetActive(false);
		}
		else
		{
			this.gc.pg.coins_double_btn.SetActive(true);
		}
		this.uiContainers[3].SetActive(true);
		this.uiContainers[3].GetComponent<Animator>().Play("default");
		this.shareBtn.Play("show", -1, 0f);
		this.gameOverUI.Play("show", -1, 0f);
		this.stars_anim.Play("stars_hidden", -1, 0f);
		yield return new WaitForSeconds(0.2f);
		this.bgObject.SetActive(true);
		this.bgAnim.Play("show", -1, 0f);
		this.bgCanvas.interactable = true;
		this.bgCanvas.blocksRaycasts = true;
		yield return new WaitForSeconds(0.2f);
		this.stars_anim.Play("show", -1, 0f);
		this.go_score_txt.text = score.ToString("n0");
		// The next level index is used both for unlocking and for the next-button icon. Each use
		// is guarded against running past the end of levelInfoContainers.
		int nextLevel = lvl + 1;
		if (state != "FAILED!")
		{
			// The saved score and stars change only when the new value is higher. An equal or
			// lower result leaves PlayerPrefs unchanged.
			this.highscore = this.levelInfoContainers[lvl].level_score;
			if (score > this.highscore)
			{
				this.new_hs.SetActive(true);
				PlayerPrefs.SetInt("rdr_lvl_score_" + lvl, score);
				this.levelInfoContainers[lvl].level_score = score;
			}
			int level_stars = this.levelInfoContainers[lvl].level_stars;
			if (stars_hit > level_stars)
			{
				this.levelInfoContainers[lvl].level_stars = stars_hit;
				PlayerPrefs.SetInt("rdr_lvl_stars_" + lvl, stars_hit);
			}
			this.getProgress();
			if (nextLevel < this.levelInfoContainers.Length)
			{
				this.levelInfoContainers[nextLevel].unlockLevel();
			}
			this.gc.mh.SendMessage("completeLevel", score);
			this.gc.mh.SendMessage("setProgression", "Completed");
			this.gc.mh.SendMessage("setGameScore", score);
		}
		else
		{
			this.gc.mh.SendMessage("failLevel");
			this.gc.mh.SendMessage("setProgression", "Failed");
		}
		this.worldContainers[this.currentWorld].loadLevelInfo();
		// After the world reloads its level info, the world's total score is submitted, not the
		// score of this run.
		this.gc.mh.SendMessage("submitScore", this.worldContainers[this.currentWorld].score);
		if (nextLevel < this.levelInfoContainers.Length)
		{
			if (this.levelInfoContainers[nextLevel].locked)
			{
				// A locked next level shows the lock sprite at 100x100. An unlocked one shows the
				// next arrow at 46x74.
				this.nextBtn_icon.GetComponent<Image>().sprite = this.locked_icon;
				this.nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
			}
			else
			{
				this.nextBtn_icon.GetComponent<Image>().sprite = this.next_icon;
				this.nextBtn_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(46f, 74f);
			}
		}
		if (this.gc.pg.time_played >= 1200 && PlayerPrefs.GetString("cb_rating_showed") == string.Empty)
		{
			this.gc.mh.SendMessage("rateGame");
			PlayerPrefs.SetString("cb_rating_showed", "popup_shown");
		}
		yield return new WaitForSeconds(0.5f);
		// In world mode an ad is shown only after currentLevel 3, and also needs the cooldown and
		// ads not removed.
		if (this.adready && !this.ads_removed && this.gc.currentLevel > 3)
		{
			this.gc.mh.SendMessage("showVideoAd");
			base.StartCoroutine(this.startAdCoolDown());
		}
		yield return new WaitForSeconds(0.5f);
		if (this.gc.gameType == "world")
		{
			levelContainer.wlc.hideLevels();
		}
		if (this.allow_recording)
		{
			this.gc.mh.SendMessage("StopRecording", score);
		}
		// checkUnlocks runs at the end of every world game over. On a fail it uses total_stars
		// from the last getProgress call.
		this.checkUnlocks();
		yield return new WaitForSeconds(0.5f);
		this.hitarea.SetActive(false);
	}

	public void restartGame()
	{
		base.StartCoroutine(this.hideGameOver());
		this.gc.restartGame();
	}

	/// <summary>
	/// gc.currentLevel + 1 is the global index in levelInfoContainers. If lastLevel is set, the
	/// next world must exist and be unlocked, and currentWorld then advances. If no unlock is
	/// found, an error popup appears instead.
	/// </summary>
	public void nextLevel()
	{
		int next = this.gc.currentLevel + 1;
		bool unlocked = false;
		if (this.lastLevel)
		{
			int nextWorld = this.currentWorld + 1;
			// At the last world there is nowhere to go, so the error popup is shown.
			if (nextWorld >= this.worldContainers.Length)
			{
				unlocked = false;
			}
			else if (!this.worldContainers[nextWorld].locked)
			{
				unlocked = true;
				this.currentWorld = nextWorld;
			}
			else
			{
				unlocked = false;
			}
		}
		else if (this.levelInfoContainers[next].locked)
		{
			unlocked = false;
		}
		else
		{
			unlocked = true;
		}
		if (unlocked)
		{
			this.hitarea.SetActive(true);
			gameController.ggc.cleanMemory();
			// The next level starts before the game-over panel leaves. hitarea blocks the screen
			// while both run.
			this.levelInfoContainers[next].playLevel();
			base.StartCoroutine(this.hideGameOver());
			return;
		}
		this.gc.pg.showErrorPopup("YOU HAVEN'T UNLOCKED THE NEXT LEVEL YET.");
	}

	/// <summary>
	/// Endless world containers reload their info each time the screen opens.
	/// </summary>
	public void showEndless()
	{
		base.StartCoroutine(this.hideUIContainers(12));
		this.currentMenu = "endless_world_select";
		this.current_ui = 12;
		for (int i = 0; i < this.endlessWorldContainers.Length; i++)
		{
			this.endlessWorldContainers[i].loadWorldInfo();
		}
		base.StartCoroutine(this.showHeader());
	}

	/// <summary>
	/// If the endless mode is not loaded yet, the loading panel is shown. Otherwise the game UI
	/// appears and endless select (panel 12) fades out. Memory is cleaned and endless setup starts
	/// in both cases.
	/// </summary>
	public void playEndless(int wid)
	{
		if (!this.gc.endlessLoaded)
		{
			this.showLoadingUI();
		}
		else
		{
			base.StartCoroutine(this.showGameUI());
			base.StartCoroutine(this.fadeOutUI(12));
		}
		this.gc.cleanMemory();
		base.StartCoroutine(this.gc.setupEndlessMode(wid));
	}

	public void playEndlessLocked()
	{
		this.gc.pg.showErrorPopup("YOU HAVEN'T UNLOCKED THIS GAME MODE YET.\nCOMPLETE THE <color=\"#FF9E24FF\">TUTORIAL</color> UNLOCK IT.");
	}

	/// <summary>
	/// Fades panel nmb and deactivates it after 0.4 seconds. Overlay 10 and endless select 12 are
	/// deactivated too, whatever nmb was.
	/// </summary>
	public IEnumerator fadeOutUI(int nmb)
	{
		this.uiContainers[nmb].GetComponent<Animator>().Play("fadeOut");
		yield return new WaitForSeconds(0.4f);
		this.uiContainers[nmb].SetActive(false);
		this.uiContainers[10].SetActive(false);
		this.uiContainers[12].SetActive(false);
	}

	/// <summary>
	/// Grants at most one unlock per call, in this order. First, the game-mode popup and
	/// achievement appear once level index 3 has a score while game_modes is 0. Next, world 1
	/// unlocks on that same score. Last, the first locked world whose stars_needed is within
	/// total_stars unlocks.
	/// </summary>
	public void checkUnlocks()
	{
		if (this.gc.pg.game_modes == 0 && this.levelInfoContainers[3].level_score > 0)
		{
			this.gc.pg.showGameModeUnlock(1);
			this.gc.mh.SendMessage("submitAchievement", "cb_ach_tutorial");
			return;
		}
		if (this.levelInfoContainers[3].level_score > 0 && this.worldContainers[1].locked)
		{
			this.worldContainers[1].unlockWorld();
			return;
		}
		for (int i = 0; i < this.worldContainers.Length; i++)
		{
			if (this.worldContainers[i].locked && this.worldContainers[i].stars_needed <= this.total_stars)
			{
				// World 1 is unlocked only through the level index 3 rule above. If it is the
				// first match here, the loop still stops without unlocking anything.
				if (i != 1)
				{
					this.worldContainers[i].unlockWorld();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Reloads every world, then sums stars over all levels. For example, 45 of 150 stars gives
	/// Mathf.Round(0.3 * 100) = "30% COMPLETED". It also shows the world 0 endless high score and
	/// the stored rank.
	/// </summary>
	public void getProgress()
	{
		this.max_stars = 0;
		this.total_stars = 0f;
		for (int i = 0; i < this.worldContainers.Length; i++)
		{
			this.worldContainers[i].loadLevelInfo();
		}
		for (int j = 0; j < this.levelInfoContainers.Length; j++)
		{
			this.total_stars += this.levelInfoContainers[j].level_stars;
			this.max_stars += this.levelInfoContainers[j].max_stars;
		}
		this.world_progress.text = Mathf.Round(this.total_stars / this.max_stars * 100f) + "% COMPLETED";
		this.endless_score.text = "HIGHSCORE: " + PlayerPrefs.GetInt("rdr_endless_world_0_hs").ToString("n0");
		int rank = PlayerPrefs.GetInt("rdr_endless_worldrank_MIX");
		// A missing rank reads as 0 and is shown as not ranked. A positive rank gets the suffix
		// from endlessWorldInfo.rankSuffix.
		if (rank <= 0)
		{
			this.endless_rank.text = "NOT RANKED YET.";
			return;
		}
		this.endless_rank.text = "WORLD RANK: " + rank + endlessWorldInfo.rankSuffix(rank);
	}

	public void startTutorial()
	{
		levelContainer.wlc.tut.startTutStep();
	}

	public void nextTutorial()
	{
		levelContainer.wlc.tut.nextStep();
	}

	/// <summary>
	/// Shows the tutorial help panel and plays its clip from the first frame. hideTutHelp reverses
	/// this.
	/// </summary>
	public void showTutHelp()
	{
		this.tutHelp.SetActive(true);
		this.tutHelp.GetComponent<Animator>().Play("show", -1, 0f);
	}

	public IEnumerator hideTutHelp()
	{
		this.tutHelp.GetComponent<Animator>().Play("hide", -1, 0f);
		yield return new WaitForSeconds(0.5f);
		this.tutHelp.SetActive(false);
	}

	/// <summary>
	/// Toggles pause only while in game or paused. Pausing sets current_ui to 11, slows the game
	/// through gc.slowDownGame(0.25f) and starts cycleTips every 2 seconds on gc. Resuming speeds
	/// the game up, cancels the tips and fades out panel 11.
	/// </summary>
	public void pauseGame()
	{
		if (this.currentMenu == "pause" || this.currentMenu == "game")
		{
			if (!this.gamePaused)
			{
				this.gamePaused = true;
				this.currentMenu = "pause";
				this.current_ui = 11;
				base.StartCoroutine(this.showHeader());
				base.StartCoroutine(this.gc.slowDownGame(0.25f));
				this.gc.InvokeRepeating("cycleTips", 2f, 2f);
				this.uiContainers[11].SetActive(true);
				this.uiContainers[11].GetComponent<Animator>().Play("fadeIn");
				return;
			}
			this.gamePaused = false;
			base.StartCoroutine(this.gc.speedUpGame(3f));
			this.uiContainers[11].GetComponent<Animator>().Play("fadeOut");
			base.StartCoroutine(this.hideHeader());
			this.gc.CancelInvoke("cycleTips");
			this.currentMenu = "game";
			base.StartCoroutine(this.hidePauseContainer());
		}
	}

	/// <summary>
	/// Clears the pause state in the same way as resuming, but with a shorter speed-up, and then
	/// restarts the level through gc.restartGame.
	/// </summary>
	public void restartFromPause()
	{
		this.gamePaused = false;
		base.StartCoroutine(this.gc.speedUpGame(0.2f));
		this.uiContainers[11].GetComponent<Animator>().Play("fadeOut");
		this.bgAnim.Play("hide", -1, 0f);
		base.StartCoroutine(this.hideHeader());
		this.gc.CancelInvoke("cycleTips");
		this.currentMenu = "game";
		base.StartCoroutine(this.hidePauseContainer());
		this.gc.restartGame();
	}

	/// <summary>
	/// Deactivates the pause panel 0.5 seconds after its fade-out starts.
	/// </summary>
	public IEnumerator hidePauseContainer()
	{
		yield return new WaitForSeconds(0.5f);
		this.uiContainers[11].SetActive(false);
	}

	/// <summary>
	/// GetInt returns 0 for a missing key, so a fresh install always has its first gift ready.
	/// </summary>
	public void checkFreeGift()
	{
		base.CancelInvoke("reduceGiftTime");
		if (PlayerPrefs.GetInt("crashbots_first_gift") == 0)
		{
			this.first_gift = true;
		}
		else
		{
			this.first_gift = false;
		}
		int secondsPassed = 0;
		if (PlayerPrefs.GetString("crashbots_gift_timer") != string.Empty)
		{
			// The stored value is the DateTime.ToBinary string written by resetGiftTimer. Example:
			// saved 3 hours ago gives secondsPassed 10800 and timeCount 43200-10800 = 32400
			// seconds left.
			long dateData = Convert.ToInt64(PlayerPrefs.GetString("crashbots_gift_timer"));
			this.lastTime = DateTime.FromBinary(dateData);
			secondsPassed = (int)DateTime.Now.Subtract(this.lastTime).TotalSeconds;
		}
		this.timeCount = this.maxTime - secondsPassed;
		// A first gift is always ready, whatever the timer says. If no timer was ever saved,
		// secondsPassed stays 0 and a full maxTime countdown starts.
		if (secondsPassed < this.maxTime && !this.first_gift)
		{
			this.gift_objs[0].SetActive(false);
			this.gift_objs[1].SetActive(true);
			this.reduceGiftTime();
			this.gift_ready = false;
			return;
		}
		this.gift_objs[0].SetActive(true);
		this.gift_objs[1].SetActive(false);
		this.gift_ready = true;
	}

	/// <summary>
	/// If the gift is not ready, only an error popup appears. If it is ready, the first-gift flag
	/// is stored, the crate scene is activated and showGift plays out the reward.
	/// </summary>
	public void openGift()
	{
		if (this.gift_ready)
		{
			PlayerPrefs.SetInt("crashbots_first_gift", 1);
			this.gift_popup.SetActive(true);
			this.gift_popup.GetComponent<Animator>().Play("showUnlock", -1, 0f);
			this.crate_scene.SetActive(true);
			this.gc.pg.pieces_obj.SetActive(false);
			this.crate_obj.SetActive(true);
			this.crate_obj.GetComponent<Animator>().Play("showCratePop", -1, 0f);
			base.StartCoroutine(this.showGift());
			return;
		}
		this.gc.pg.showErrorPopup("COME BACK AT A LATER TIME TO RECEIVE YOUR FREE DAILY GIFT!");
	}

	/// <summary>
	/// The crate pops for 1.9 seconds, the explosion shows for 0.25 seconds, and the reward is
	/// chosen. The popup is removed 1.5 seconds later. A part reward keeps the crate scene up,
	/// while a coin reward tears it down and releases the crate render texture.
	/// </summary>
	public IEnumerator showGift()
	{
		yield return new WaitForSeconds(1.9f);
		this.giftExplosion.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		this.gift_popup.GetComponent<Animator>().Play("hideUnlock", -1, 0f);
		bool hideGiftPopup = true;
		if (this.first_gift)
		{
			this.gift_ready = false;
			PlayerPrefs.SetInt("crashbots_first_gift", 1);
			// The first gift gives part 0 of robots[1] if it is still missing, and otherwise a
			// coin reward.
			if (this.gc.pg.robots[1].GetComponent<robotInfo>().pieces_found[0] == 0)
			{
				this.gc.pg.collectPartUI("toy", 0);
				hideGiftPopup = false;
			}
			else
			{
				this.gc.pg.showCoinsGained("+250 COINS!", 250);
			}
			this.resetGiftTimer();
		}
		else
		{
			// Random.Range with ints excludes the upper bound, so roll is 0 to 5 and each outcome
			// has a one in six chance. A roll of 0 gives the first missing part in the fixed order
			// below, and coins if none is missing.
			int roll = UnityEngine.Random.Range(0, 6);
			if (roll == 0)
			{
				hideGiftPopup = false;
				if (this.gc.pg.robots[1].GetComponent<robotInfo>().pieces_found[2] == 0)
				{
					this.gc.pg.collectPartUI("toy", 2);
				}
				else if (this.gc.pg.robots[1].GetComponent<robotInfo>().pieces_found[3] == 0)
				{
					this.gc.pg.collectPartUI("toy", 3);
				}
				else if (this.gc.pg.robots[1].GetComponent<robotInfo>().pieces_found[0] == 0)
				{
					this.gc.pg.collectPartUI("toy", 0);
				}
				else if (this.gc.pg.robots[2].GetComponent<robotInfo>().pieces_found[2] == 0)
				{
					this.gc.pg.collectPartUI("pig", 2);
				}
				else if (this.gc.pg.robots[2].GetComponent<robotInfo>().pieces_found[0] == 0)
				{
					this.gc.pg.collectPartUI("pig", 0);
				}
				else if (this.gc.pg.robots[2].GetComponent<robotInfo>().pieces_found[3] == 0)
				{
					this.gc.pg.collectPartUI("pig", 3);
				}
				else if (this.gc.pg.robots[3].GetComponent<robotInfo>().pieces_found[0] == 0)
				{
					this.gc.pg.collectPartUI("cannon", 0);
				}
				else if (this.gc.pg.robots[3].GetComponent<robotInfo>().pieces_found[2] == 0)
				{
					this.gc.pg.collectPartUI("cannon", 2);
				}
				else if (this.gc.pg.robots[3].GetComponent<robotInfo>().pieces_found[4] == 0)
				{
					this.gc.pg.collectPartUI("cannon", 4);
				}
				else if (this.gc.pg.robots[3].GetComponent<robotInfo>().pieces_found[5] == 0)
				{
					this.gc.pg.collectPartUI("cannon", 5);
				}
				else if (this.gc.pg.robots[4].GetComponent<robotInfo>().pieces_found[1] == 0)
				{
					this.gc.pg.collectPartUI("machine", 1);
				}
				else if (this.gc.pg.robots[4].GetComponent<robotInfo>().pieces_found[2] == 0)
				{
					this.gc.pg.collectPartUI("machine", 2);
				}
				else if (this.gc.pg.robots[4].GetComponent<robotInfo>().pieces_found[3] == 0)
				{
					this.gc.pg.collectPartUI("machine", 3);
				}
				else if (this.gc.pg.robots[4].GetComponent<robotInfo>().pieces_found[5] == 0)
				{
					this.gc.pg.collectPartUI("machine", 5);
				}
				else
				{
					this.gc.pg.showCoinsGained("+250 COINS!", 250);
					hideGiftPopup = true;
				}
			}
			else if (roll == 1)
			{
				this.gc.pg.showCoinsGained("+100 COINS!", 200);
			}
			else if (roll == 2)
			{
				this.gc.pg.showCoinsGained("+150 COINS!", 250);
			}
			else if (roll == 3)
			{
				this.gc.pg.showCoinsGained("+200 COINS!", 300);
			}
			else if (roll == 4)
			{
				this.gc.pg.showCoinsGained("+250 COINS!", 400);
			}
			else
			{
				this.gc.pg.showCoinsGained("+300 COINS!", 500);
			}
			this.resetGiftTimer();
		}
		yield return new WaitForSeconds(1.5f);
		this.gift_popup.SetActive(false);
		this.giftExplosion.SetActive(false);
		if (hideGiftPopup)
		{
			this.crate_scene.SetActive(false);
			this.crateTexture.Release();
			this.gc.mh.SendMessage("setNotification");
		}
		else if (PlayerPrefs.GetString("cbs_set_notification") == "yes")
		{
			this.gc.mh.SendMessage("setNotification");
		}
	}

	public void showNotificationPopup()
	{
		this.notification_popup.SetActive(true);
		this.notification_popup.GetComponent<Animator>().Play("showUnlock", -1, 0f);
	}

	/// <summary>
	/// Saves the notification answer. Either answer clears first_gift. A yes asks for permission
	/// and schedules a notification.
	/// </summary>
	public void hideNotificationPopup(bool push)
	{
		this.first_gift = false;
		if (push)
		{
			PlayerPrefs.SetString("cbs_set_notification", "yes");
			this.gc.mh.SendMessage("askNotifcationPermission");
			this.gc.mh.SendMessage("setNotification");
		}
		else
		{
			PlayerPrefs.SetString("cbs_set_notification", "no");
		}
		this.notification_popup.GetComponent<Animator>().Play("hideUnlock", -1, 0f);
		base.StartCoroutine(this.disableNotificationPopup());
	}

	public IEnumerator disableNotificationPopup()
	{
		yield return new WaitForSeconds(0.5f);
		this.notification_popup.SetActive(false);
		this.gc.mh.SendMessage("setNotification");
	}

	/// <summary>
	/// Counts the gift timer down by one and reschedules itself every second with Invoke.
	/// CancelInvoke first makes sure only one chain is running. For example, 43200 becomes 43199,
	/// which gives hours 11, minutes floor(3599/60) = 59 and seconds 59, shown as "11:59:59". At 0
	/// the chain stops and the gift becomes ready.
	/// </summary>
	public void reduceGiftTime()
	{
		base.CancelInvoke("reduceGiftTime");
		this.timeCount--;
		// timeCount / 3600 is integer division before Mathf.Floor. For example, 3725 gives 1 hour,
		// then (3725 - 3600) / 60 gives 2 minutes with 5 seconds left, shown as "01:02:05".
		float hours = Mathf.Floor(this.timeCount / 3600);
		float minutes = Mathf.Floor((this.timeCount - hours * 3600f) / 60f);
		float seconds = this.timeCount - hours * 3600f - minutes * 60f;
		if (hours < 10f)
		{
			this.hours_s = "0" + hours;
		}
		else
		{
			this.hours_s = "" + hours;
		}
		if (minutes < 10f)
		{
			this.minutes_s = "0" + minutes;
		}
		else
		{
			this.minutes_s = "" + minutes;
		}
		if (seconds < 10f)
		{
			this.seconds_s = "0" + seconds;
		}
		else
		{
			this.seconds_s = "" + seconds;
		}
		this.gift_time_label.text = this.hours_s + ":" + this.minutes_s + ":" + this.seconds_s;
		if (this.timeCount > 0)
		{
			base.Invoke("reduceGiftTime", 1f);
			return;
		}
		this.gift_objs[0].SetActive(true);
		this.gift_objs[1].SetActive(false);
		this.gift_ready = true;
	}

	/// <summary>
	/// Stores the current local time as the ToBinary string that checkFreeGift reads back. It
	/// restarts the countdown at maxTime and sets the gift as not ready.
	/// </summary>
	public void resetGiftTimer()
	{
		PlayerPrefs.SetString("crashbots_gift_timer", DateTime.Now.ToBinary().ToString());
		this.timeCount = this.maxTime;
		this.gift_objs[0].SetActive(false);
		this.gift_objs[1].SetActive(true);
		this.gift_ready = false;
		this.reduceGiftTime();
	}

	/// <summary>
	/// Each purchase is a fixed string in PlayerPrefs, and each pair of iap_btns switches between
	/// the buy and the owned state. Only the unlock-all flag also unlocks every world and robot,
	/// through their _bg methods.
	/// </summary>
	public void checkIAPs()
	{
		if (PlayerPrefs.GetString("cb_remove_ads") == "ads_removed")
		{
			this.ads_removed = true;
			this.iap_btns[0].SetActive(false);
			this.iap_btns[1].SetActive(true);
		}
		else
		{
			this.ads_removed = false;
			this.iap_btns[0].SetActive(true);
			this.iap_btns[1].SetActive(false);
		}
		if (PlayerPrefs.GetString("cb_coin_doubler") == "coins_doubled")
		{
			this.coins_doubled = true;
			this.iap_btns[2].SetActive(false);
			this.iap_btns[3].SetActive(true);
		}
		else
		{
			this.coins_doubled = false;
			this.iap_btns[2].SetActive(true);
			this.iap_btns[3].SetActive(false);
		}
		if (PlayerPrefs.GetString("cb_unlocked_all") == "unlocked_all")
		{
			this.unlock_all = true;
			this.iap_btns[4].SetActive(false);
			this.iap_btns[5].SetActive(true);
			for (int i = 0; i < this.worldContainers.Length; i++)
			{
				this.worldContainers[i].unlockWorld_bg();
			}
			this.gc.pg.unlockRobots_bg();
			return;
		}
		this.unlock_all = false;
		this.iap_btns[4].SetActive(true);
		this.iap_btns[5].SetActive(false);
	}

	public void enableCoinDoubler()
	{
		this.coins_doubled = true;
		this.iap_btns[2].SetActive(false);
		this.iap_btns[3].SetActive(true);
		PlayerPrefs.SetString("cb_coin_doubler", "coins_doubled");
		this.gc.pg.showMessagePopup("COINS DOUBLED!", "YOU WILL EARN TWICE THE AMOUNT OF COINS!");
	}

	public void removeAds()
	{
		this.ads_removed = true;
		this.iap_btns[0].SetActive(false);
		this.iap_btns[1].SetActive(true);
		PlayerPrefs.SetString("cb_remove_ads", "ads_removed");
		this.gc.pg.showMessagePopup("ADS REMOVED!", "YOU HAVE DISABLED ALL ADVERTISEMENTS!\n<size=30>(Optional rewarded videos will be still be active.)</size>");
	}

	/// <summary>
	/// Writes all three purchase keys, and checkIAPs reads them back to set the flags and buttons
	/// before the success popup appears.
	/// </summary>
	public void unlockAll()
	{
		this.unlock_all = true;
		PlayerPrefs.SetString("cb_coin_doubler", "coins_doubled");
		PlayerPrefs.SetString("cb_remove_ads", "ads_removed");
		PlayerPrefs.SetString("cb_unlocked_all", "unlocked_all");
		this.checkIAPs();
		for (int i = 0; i < this.worldContainers.Length; i++)
		{
			this.worldContainers[i].unlockWorld_bg();
		}
		this.gc.pg.unlockRobots_bg();
		this.endless_unlocked = true;
		this.gc.pg.showMessagePopup("EVERYTHING UNLOCKED!", "EVERY WORLD, ROBOT, AND IAP PURCHASE IS NOW UNLOCKED!");
	}

	public void openUrl(string url)
	{
		Application.OpenURL(url);
	}

	/// <summary>
	/// The values set or compared in this class are home, world_select, endless_world_select,
	/// level_select, missions, stats, settings, game_over, robot_upgrade, robot_select, pause, game
	/// and loading.
	/// </summary>
	public string currentMenu = "home";

	/// <summary>
	/// Indexed by the fixed panel numbers listed on the class. Index 12 is the highest used, so the
	/// array needs at least 13 entries.
	/// </summary>
	public GameObject[] uiContainers;

	public GameObject bgObject;

	public Animator bgAnim;

	public gameController gc;

	public GameObject headerObject;

	public Text header_title;

	public RectTransform header_title_Length;

	/// <summary>
	/// native_width and native_height set the full-quality resolution. With performance mode off
	/// they are scaled by 0.6667.
	/// </summary>
	public int native_width = 1920;

	public int native_height = 1080;

	public int currentWorld;

	public bool lastLevel;

	/// <summary>
	/// Mirrors the uiContainers index of the visible panel. Show methods set it after starting
	/// hideUIContainers, and showGameUI and pauseGame set it directly.
	/// </summary>
	public int current_ui;

	public Animator gameUI;

	public int scroll_lvl;

	public int scroll_world;

	public GameObject char_preview_scene;

	public GameObject unlockPopupContainter;

	/// <summary>
	/// A float, so the percentage in getProgress uses float division.
	/// </summary>
	public float total_stars;

	public GameObject hitarea;

	public bool endless_unlocked;

	public RectTransform arrow_controls;

	public GameObject[] android_btns;

	public GameObject pp;

	public bool standalone_game;

	/// <summary>
	/// One level list per world, indexed by world number. showLevels leaves only the selected one
	/// active.
	/// </summary>
	public GameObject[] levelContainers;

	public worldInfo[] worldContainers;

	/// <summary>
	/// Indexed by the global level number used as gc.currentLevel and as lvl in showGameOver.
	/// </summary>
	public levelInfo[] levelInfoContainers;

	/// <summary>
	/// Six buttons, indices 0 to 5, switched on and off by showHeader and hideHeader.
	/// </summary>
	public GameObject[] headerBtns;

	/// <summary>
	/// One scroll content per world. Its localPosition.x is saved and restored as the scroll
	/// offset.
	/// </summary>
	public RectTransform[] level_scroll_containers;

	public Animator titleAnim;

	public bool shop_open;

	public GameObject upgrade_label;

	public bool adready = true;

	/// <summary>
	/// Length in seconds of the block that startAdCoolDown applies after each ad.
	/// </summary>
	public float ads_cooldown = 60f;

	/// <summary>
	/// The code reads these indices as 0 recording, 1 music, 2 sound effects, 3 d-pad, 4 drag and 5
	/// performance.
	/// </summary>
	public GameObject[] checkbox_sprites;

	public bool sfx_enabled = true;

	public bool music_enabled = true;

	/// <summary>
	/// Holds "drag" or "d-pad" after loadSettings. setControlScheme stores whatever string it is
	/// given.
	/// </summary>
	public string controls = "d-pad";

	public bool allow_recording;

	public GameObject[] control_obj;

	public Slider slider;

	public GameObject[] replay_btns;

	public bool performance_mode = true;

	public uiControllerPC menuController;

	public Animator gameOverUI;

	public Text go_score_txt;

	public int highscore;

	public Animator stars_anim;

	public Image[] stars;

	public Sprite[] starSprites;

	public Text level_nmb_text;

	public GameObject new_hs;

	public Text endless_score_label;

	public RectTransform score_label;

	public GameObject next_lvl_btn;

	public GameObject endless_go_ui;

	public GameObject world_go_ui;

	public GameObject energyPopup;

	public GameObject countDown;

	public GameObject[] energyPopupBtns;

	/// <summary>
	/// Overwritten by showEnergyPopup with the current price before rechargeEnergy deducts it.
	/// </summary>
	public int coins_amount = 300;

	public Text coin_btn_label;

	public Text coins_available_label;

	public bool coin_recharge_used;

	public bool energy_popup_active;

	public hangarBoss boss1;

	public forestBossController boss2;

	public hhBoss boss3;

	public GameObject bossUI;

	/// <summary>
	/// Counts recharges in the current run. showEnergyPopup offers the popup only while it is 0.
	/// </summary>
	public int recharge_time;

	public GameObject nextBtn;

	public GameObject nextBtn_icon;

	public Sprite next_icon;

	public Sprite locked_icon;

	public Animator shareBtn;

	public endlessWorldInfo[] endlessWorldContainers;

	public int max_stars;

	public Text world_progress;

	public Text endless_score;

	public Text endless_rank;

	public Text world_stars_collected;

	public Animator stepAnimator;

	public GameObject tutPopup;

	public GameObject bgLarge;

	public Animator startBtn;

	public GameObject startBtnObject;

	public GameObject[] stepContainers;

	public GameObject tutHelp;

	public bool gamePaused;

	public CanvasGroup bgCanvas;

	public GameObject[] gift_objs;

	public Text gift_time_label;

	/// <summary>
	/// The gift countdown length in seconds. 43200 seconds is 12 hours.
	/// </summary>
	public int maxTime = 43200;

	public int gift_timer;

	public DateTime lastTime;

	public DateTime currentTime;

	/// <summary>
	/// Seconds left on the gift countdown. It is set by checkFreeGift or resetGiftTimer and
	/// decremented by reduceGiftTime.
	/// </summary>
	public int timeCount;

	/// <summary>
	/// True until the first gift has been opened. While it is true, the gift is offered no matter
	/// what the timer says.
	/// </summary>
	public bool first_gift;

	public bool gift_ready;

	public GameObject notification_popup;

	public GameObject gift_popup;

	public GameObject crate_scene;

	public GameObject crate_obj;

	public RenderTexture crateTexture;

	public GameObject giftExplosion;

	public string hours_s;

	public string minutes_s;

	public string seconds_s;

	public bool ads_removed;

	public bool coins_doubled;

	public bool unlock_all;

	public GameObject[] iap_btns;
}

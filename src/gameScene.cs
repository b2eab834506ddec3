/*
 * Builds the scene at startup: buildScene creates an inactive root, adds the controllers and links
 * them to each other, and then calls buildMenus, buildWorlds and buildLevels before activating the
 * root. The small helpers all create a named GameObject under a given parent and differ only in
 * what they add or whether they hide it. The order matters: buildMenus fills ui.uiContainers, and
 * buildWorlds reads containers 1, 2 and 12 from it, while buildLevels attaches the bosses to the
 * ui. Several arrays line up by index across methods, such as the 79 tracks and level cards, the
 * robot previews and their parts labels, and the popups and their texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects of the game's scene, made in code: the menus, the game controller and its parts, the
/// robot, the world levels and the endless sectors. Art is left blank: sprites, sounds and meshes
/// are empty placeholders. Everything is built under an inactive root, which is shown at the end,
/// so every Awake and OnEnable runs with its fields filled, as when a scene loads.
/// </summary>
public class gameScene
{
    static GameObject make(string name, Transform parent)
    {
        // A new GameObject is active itself, but it only runs once every parent above it is
        // active, which the inactive root holds back.
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent);
        return obj;
    }
    static T make<T>(string name, Transform parent) where T : Component
    {
        // When T is RectTransform, AddComponent replaces the object's plain Transform, which is
        // how level lists and buttons get one here.
        return make(name, parent).AddComponent<T>();
    }
    static GameObject hidden(string name, Transform parent)
    {
        // Deactivated on its own object, so it stays hidden even after the root is shown, and its
        // components do not wake until something activates it.
        GameObject obj = make(name, parent);
        obj.SetActive(false);
        return obj;
    }
    static GameObject animated(string name, Transform parent, bool active)
    {
        // The Animator is added before activation is set, so a container made inactive here still
        // keeps its Animator for later.
        GameObject obj = make<Animator>(name, parent).gameObject;
        obj.SetActive(active);
        return obj;
    }
    static GameObject[] list(string name, int count, Transform parent, bool withAnimator)
    {
        GameObject[] objs = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Names take the index as a suffix; for example "header_btn_" with a count of 6 gives
            // header_btn_0 to header_btn_5.
            objs[i] = withAnimator ? animated(name + i, parent, true) : make(name + i, parent);
        }
        return objs;
    }
    static Text[] texts(string name, int count, Transform parent)
    {
        Text[] txts = new Text[count];
        for (int i = 0; i < count; i++)
        {
            // Each Text gets its own object, named with the index suffix in the same way as list.
            txts[i] = make<Text>(name + i, parent);
        }
        return txts;
    }
    static Sprite sprite(string name)
    {
        // Each call makes a new Sprite over a 4 x 4 area of Unity's built-in white texture, with
        // its pivot at the bottom-left corner.
        Sprite blank = Sprite.Create(Texture2D.whiteTexture, new Rect(0, 0, 4, 4), Vector2.zero);
        blank.name = name;
        return blank;
    }
    static T tagged<T>(string name, string tag, Transform parent) where T : Component
    {
        // Added before the tag is set; every tag passed in must exist in the project's tag list,
        // because assigning an unknown tag throws.
        T component = make<T>(name, parent);
        component.gameObject.tag = tag;
        return component;
    }

    /// <summary>
    /// With no argument, Unity calls this once after the first scene has loaded, so nothing has to
    /// be placed in the scene by hand.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    public static void buildScene()
    {
        GameObject scene = new GameObject("scene");
        // Deactivated before any component is added, so no Awake runs until the last line of this
        // method.
        scene.SetActive(false);
        Transform root = scene.transform;

        GameObject gcObj = make("gc", root);
        gameController gc = gcObj.AddComponent<gameController>();
        uiManager ui = make<uiManager>("ui", root);
        gc.ui = ui;
        // Linked both ways before activation, so each side can use the other in Awake or Start.
        ui.gc = gc;
        gc.mh = make("mh", root);
        // The sound, particle and progress controllers share one object with gameController.
        gc.sc = gcObj.AddComponent<soundController>();
        gc.pc = gcObj.AddComponent<particleController>();
        progressController pg = gcObj.AddComponent<progressController>();
        gc.pg = pg;
        // progressController reaches the UI through sm.
        pg.sm = ui;
        gc.lights = make<Animator>("lights", root);
        // Placed 6 units up and 8 units back from the root.
        make<shakeManager>("camera", root).transform.localPosition = new Vector3(0, 6, -8);

        // Sounds and particles.
        gc.sc.sounds = new AudioSource[42];
        // Every slot gets its own AudioSource, so no index in sounds is left null.
        for (int i = 0; i < 42; i++)
        {
            gc.sc.sounds[i] = make<AudioSource>("sound_" + i, gcObj.transform);
        }
        gc.sc.uiSounds = new AudioSource[] { make<AudioSource>("ui_sound_0", gcObj.transform), make<AudioSource>("ui_sound_1", gcObj.transform) };
        gc.sc.hammer = make<AudioSource>("hammer_sound", gcObj.transform);
        gc.sc.music = make<AudioSource>("music", gcObj.transform);
        gc.pc.explosions = new ParticleSystem[3];
        gc.pc.rockExplosions = new ParticleSystem[3];
        // Three normal and three rock explosions, filled in matching slots.
        for (int i = 0; i < 3; i++)
        {
            gc.pc.explosions[i] = make<ParticleSystem>("explosion_" + i, root);
            gc.pc.rockExplosions[i] = make<ParticleSystem>("rock_explosion_" + i, root);
        }

        // The robot, with its laser.
        charController robot = tagged<charController>("robot", "Player", root);
        robot.gameObject.AddComponent<BoxCollider>();
        // The robot moves its own transform, so the collider and the laser below move with it.
        robot.playerStrafeObject = robot.transform;
        gc.char_obj = robot;
        // The laser is a child of the robot, tagged bullet, and has its own collider.
        tagged<laserController>("laser", "bullet", robot.transform).gameObject.AddComponent<BoxCollider>();

        // The order matters: buildWorlds reads containers that buildMenus creates.
        buildMenus(ui, gc, pg);
        buildWorlds(ui, pg);
        buildLevels(ui, root);

        // Activating the root runs every pending Awake and OnEnable, including the ones that set
        // gameController.ggc and endlessController.elc.
        scene.SetActive(true);
    }

    static void buildMenus(uiManager ui, gameController gc, progressController pg)
    {
        Transform uiT = ui.transform;
        // Other code reaches these by position: 0 home, 3 game over, 4 game UI, 5 settings, 6
        // stats, 7 missions, 8 workshop, 11 pause, 12 endless select.
        string[] containers = { "home", "world_select", "level_select", "game_over", "game_ui", "settings", "stats", "missions", "workshop", "loading", "menu_bar", "pause", "endless_select" };
        ui.uiContainers = new GameObject[containers.Length];
        for (int i = 0; i < containers.Length; i++)
        {
            // Only home (0) and menu_bar (10) start visible.
            ui.uiContainers[i] = animated(containers[i], uiT, i == 0 || i == 10);
        }
        Transform home = ui.uiContainers[0].transform;
        Transform gameOver = ui.uiContainers[3].transform;
        Transform gameUI = ui.uiContainers[4].transform;
        Transform settings = ui.uiContainers[5].transform;
        Transform workshop = ui.uiContainers[8].transform;

        // Header and background.
        ui.titleAnim = make<Animator>("header", uiT);
        ui.header_title = make<Text>("header_title", ui.titleAnim.transform);
        ui.headerBtns = list("header_btn_", 6, ui.titleAnim.transform, true);
        // The stars counter sits inside header button 2.
        ui.world_stars_collected = make<Text>("stars_collected", ui.headerBtns[2].transform);
        ui.bgAnim = make<Animator>("background", uiT);
        ui.bgObject = ui.bgAnim.gameObject;
        // The background gets a CanvasGroup, which can fade or block the whole background as one.
        ui.bgCanvas = ui.bgObject.AddComponent<CanvasGroup>();
        ui.hitarea = hidden("hitarea", uiT);

        // Robot preview.
        ui.char_preview_scene = make("preview", uiT);
        pg.robotCam = make<Animator>("robot_cam", ui.char_preview_scene.transform);
        // The order of these five sets the order of pg.robots and, later, of pg.robot_parts_txt.
        string[] robots = { "robot", "toy", "pig", "cannon", "machine" };
        pg.robots = new GameObject[robots.Length];
        for (int i = 0; i < robots.Length; i++)
        {
            robotInfo info = make<robotInfo>("preview_" + robots[i], ui.char_preview_scene.transform);
            // Each preview's type is the same string as its name suffix, for example "pig" for
            // preview_pig.
            info.type = robots[i];
            info.anim = info.gameObject.AddComponent<Animator>();
            pg.robots[i] = info.gameObject;
        }

        // Home.
        ui.world_progress = make<Text>("progress", home);
        ui.endless_score = make<Text>("endless_highscore", home);
        ui.endless_rank = make<Text>("endless_rank", home);
        ui.upgrade_label = make("upgrade_label", home);
        // Slot 0 is the ready state and slot 1 the timer; the countdown label is a child of the
        // timer.
        ui.gift_objs = new GameObject[] { make("gift_ready", home), make("gift_timer", home) };
        ui.gift_time_label = make<Text>("gift_time", ui.gift_objs[1].transform);
        ui.gift_popup = animated("gift_popup", uiT, false);
        ui.notification_popup = animated("notification_popup", uiT, false);
        ui.crate_scene = hidden("crate_scene", uiT);
        ui.crate_obj = animated("gift_crate", ui.crate_scene.transform, true);
        ui.giftExplosion = hidden("gift_explosion", ui.crate_scene.transform);
        pg.pieces_obj = make("pieces", ui.crate_scene.transform);
        // A 512 x 512 render texture with a 16-bit depth buffer.
        ui.crateTexture = new RenderTexture(512, 512, 16);

        // Settings.
        ui.checkbox_sprites = new GameObject[6];
        // The position of each name here is its index in checkbox_sprites.
        string[] checkboxes = { "recording_check", "music_check", "sfx_check", "dpad_check", "drag_check", "performance_check" };
        for (int i = 0; i < checkboxes.Length; i++)
        {
            ui.checkbox_sprites[i] = make(checkboxes[i], settings);
        }
        // Five control objects go under the game UI container.
        ui.control_obj = list("control_", 5, gameUI, false);
        ui.slider = make<Slider>("drag_sensitivity", settings);
        // Slot 0 is the replay button and slot 1 the replay-off button.
        ui.replay_btns = new GameObject[] { make("replay_btn", gameOver), make("replay_off_btn", gameOver) };

        // Game, pause, energy and tutorial.
        ui.gameUI = make<Animator>("game_hud", gameUI);
        gc.score_txt = make<Text>("score", gameUI);
        gc.endlessBonusUI = hidden("endless_bonus", gameUI);
        pg.missionBanner = make<Animator>("mission_banner", gameUI);
        pg.mission_banner_txt = make<Text>("mission_banner_text", pg.missionBanner.transform);
        ui.bossUI = animated("boss_ui", gameUI, false);
        ui.countDown = animated("countdown", uiT, false);
        ui.energyPopup = animated("energy_popup", uiT, false);
        // Only the second button gets a RectTransform; the first keeps a plain Transform and holds
        // the price label.
        ui.energyPopupBtns = new GameObject[] { make("energy_coins_btn", ui.energyPopup.transform), make<RectTransform>("energy_ad_btn", ui.energyPopup.transform).gameObject };
        ui.coin_btn_label = make<Text>("energy_price", ui.energyPopupBtns[0].transform);
        ui.coins_available_label = make<Text>("energy_coins", ui.energyPopup.transform);
        // The tip text lives in the pause container (11) and starts on the first tip.
        gc.tip_txt = make<Text>("tip", ui.uiContainers[11].transform);
        gc.tip_txt.text = gc.tips[0];
        ui.tutPopup = animated("tutorial_popup", uiT, false);
        // This reuses the Animator that animated added, so stepAnimator and the popup share one
        // component.
        ui.stepAnimator = ui.tutPopup.GetComponent<Animator>();
        ui.stepContainers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The three tutorial steps start hidden inside the popup.
            ui.stepContainers[i] = hidden("tutorial_step_" + i, ui.tutPopup.transform);
        }
        ui.tutHelp = animated("tutorial_help", uiT, false);

        // Game over.
        ui.gameOverUI = make<Animator>("game_over_panel", gameOver);
        ui.shareBtn = make<Animator>("share_btn", gameOver);
        ui.level_nmb_text = make<Text>("go_level", gameOver);
        ui.go_score_txt = make<Text>("go_score", gameOver);
        ui.score_label = ui.go_score_txt.gameObject.AddComponent<RectTransform>();
        ui.new_hs = hidden("new_highscore", gameOver);
        ui.stars_anim = make<Animator>("go_stars", gameOver);
        // Index 0 is named star_empty and index 1 star_earned.
        ui.starSprites = new Sprite[] { sprite("star_empty"), sprite("star_earned") };
        ui.stars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // One Image per star, matching the three star triggers placed on each track.
            ui.stars[i] = make<Image>("go_star_" + i, ui.stars_anim.transform);
        }
        ui.next_lvl_btn = make("next_btn", gameOver);
        ui.nextBtn_icon = make<RectTransform>("next_icon", ui.next_lvl_btn.transform).gameObject;
        // The icon gets an Image; next_icon and locked_icon below are the two sprites it can show.
        ui.nextBtn_icon.AddComponent<Image>();
        ui.next_icon = sprite("next");
        ui.locked_icon = sprite("locked");
        ui.endless_go_ui = make("endless_go", gameOver);
        ui.world_go_ui = make("world_go", gameOver);
        pg.coins_earned = make<Text>("coins_earned", gameOver);
        pg.coins_double_btn = make("double_coins_btn", gameOver);
        pg.go_mission_txt = make<Text>("go_mission", gameOver);

        // Popups, purchases, missions, stats and workshop.
        string[] popups = { "message_popup", "error_popup", "shop", "part_popup", "coins_popup", "mode_popup" };
        pg.unlockPopups = new GameObject[popups.Length];
        pg.popup_txt = new Text[popups.Length];
        for (int i = 0; i < popups.Length; i++)
        {
            pg.unlockPopups[i] = animated(popups[i], uiT, false);
            pg.popup_txt[i] = make<Text>(popups[i] + "_text", pg.unlockPopups[i].transform);
        }
        // Only the message popup (0) gets a title as well as a text.
        pg.message_title = make<Text>("message_title", pg.unlockPopups[0].transform);
        // Popup 5 is mode_popup; its text uses a rich-text color tag on the mode name.
        pg.popup_txt[5].text = "YOU HAVE UNLOCKED A NEW GAME MODE:\n<color=\"#FF9E24FF\">ENDLESS MODE</color>!";
        // All six go inside the shop popup (2), each button followed by its bought state.
        string[] iaps = { "remove_ads_btn", "ads_removed", "coin_doubler_btn", "coins_doubled", "unlock_all_btn", "all_unlocked" };
        ui.iap_btns = new GameObject[iaps.Length];
        for (int i = 0; i < iaps.Length; i++)
        {
            ui.iap_btns[i] = make(iaps[i], pg.unlockPopups[2].transform);
        }
        // One text per mission type, so the count follows pg.mission_types.
        pg.mission_txt = texts("mission_", pg.mission_types.Length, ui.uiContainers[7].transform);
        pg.stats_txt = texts("stat_", 6, ui.uiContainers[6].transform);
        // Parts labels line up by index with the robots list above.
        pg.robot_parts_txt = new Text[robots.Length];
        for (int i = 0; i < robots.Length; i++)
        {
            pg.robot_parts_txt[i] = make<Text>("parts_" + robots[i], workshop);
        }
        // The upgrade panel starts hidden, with its level and price texts inside it.
        pg.upgradePanel = hidden("upgrade_panel", workshop);
        pg.upgrade_level_txt = make<Text>("upgrade_level", pg.upgradePanel.transform);
        pg.upgrade_price_txt = make<Text>("upgrade_price", pg.upgradePanel.transform);
    }

    static void buildWorlds(uiManager ui, progressController pg)
    {
        string[] titles = { "HANGAR", "FOREST", "HAUNTED HOUSE" };
        // Has one entry more than titles: world w owns the ids from firstLevel[w] up to
        // firstLevel[w + 1] - 1, so world 0 has 29 levels, world 1 has 25 (29 to 53) and world 2
        // has 25 (54 to 78).
        int[] firstLevel = { 0, 29, 54, 79 };
        int[] starsNeeded = { 0, 12, 50 };
        Transform worldSelect = ui.uiContainers[1].transform;
        ui.worldContainers = new worldInfo[titles.Length];
        ui.levelContainers = new GameObject[titles.Length];
        ui.level_scroll_containers = new RectTransform[titles.Length];
        // 79 is the last firstLevel entry, so every level_id has a slot.
        ui.levelInfoContainers = new levelInfo[79];
        for (int w = 0; w < titles.Length; w++)
        {
            worldInfo world = make<worldInfo>("world_" + w, worldSelect);
            world.world_nmb = w;
            world.world_title = titles[w];
            world.stars_needed = starsNeeded[w];
            // The lock object and texts are children of the world card.
            world.locked_obj = make("world_" + w + "_lock", world.transform);
            world.world_title_txt = make<Text>("world_" + w + "_title", world.transform);
            world.world_stars_txt = make<Text>("world_" + w + "_stars", world.transform);
            // Example: for w = 1 this is 54 - 29 = 25.
            world.levels = new levelInfo[firstLevel[w + 1] - firstLevel[w]];
            ui.worldContainers[w] = world;

            // One scrolling list of level cards per world.
            RectTransform levelList = make<RectTransform>("level_list_" + w, ui.uiContainers[2].transform);
            ui.level_scroll_containers[w] = levelList;
            ui.levelContainers[w] = levelList.gameObject;
            for (int i = 0; i < world.levels.Length; i++)
            {
                levelInfo level = make<levelInfo>("level_" + (firstLevel[w] + i), levelList);
                // level_id is global and level_nmb starts at 1 within its world; for example world
                // 1, i = 0 gives id 29 and number 1, and i = 24 gives id 53 and last_level.
                level.level_id = firstLevel[w] + i;
                level.level_nmb = i + 1;
                level.last_level = i == world.levels.Length - 1;
                world.levels[i] = level;
                ui.levelInfoContainers[level.level_id] = level;
            }
        }

        // Endless cards: one per world, and one still to come.
        string[] endless = { "HANGAR", "FOREST", "HAUNTED HOUSE", "COMING SOON" };
        ui.endlessWorldContainers = new endlessWorldInfo[endless.Length];
        for (int i = 0; i < endless.Length; i++)
        {
            string name = "endless_" + i;
            endlessWorldInfo card = make<endlessWorldInfo>(name, ui.uiContainers[12].transform);
            Transform t = card.transform;
            card.world_nmb = i;
            card.world_title = endless[i];
            // Card 3 borrows world 2 as its parent, so it shows the same stars_needed of 50.
            card.parent = ui.worldContainers[i < 3 ? i : 2];
            card.stars_needed = card.parent.stars_needed;
            ui.endlessWorldContainers[i] = card;
            card.ll = ui;
            card.pg = pg;
            // The stars-needed texts are made under locked_content, so they appear only when that
            // content is shown.
            card.locked_content = make(name + "_locked", t);
            card.unlocked_content = make(name + "_unlocked", t);
            card.world_nmb_txt = make<Text>(name + "_nmb", t);
            card.world_title_txt = make<Text>(name + "_title", t);
            card.world_score_txt = make<Text>(name + "_score", t);
            card.world_rank_txt = make<Text>(name + "_rank", t);
            card.stars_needed_label = make<Text>(name + "_stars_needed", card.locked_content.transform);
            card.stars_needed_info = make<Text>(name + "_unlock_info", card.locked_content.transform);
            card.bg_image = make<Image>(name + "_image", t);
            // The card itself gets the background Image, and bg_image is a separate child Image.
            card.background = card.gameObject.AddComponent<Image>();
            // There is one background sprite per card.
            card.bg_sprite = new Sprite[] { sprite(name + "_bg") };
        }
    }

    static void buildLevels(uiManager ui, Transform root)
    {
        // The level container also holds the ambient object and the tutorial controller.
        levelContainer levels = make<levelContainer>("levels", root);
        levels.ambient = make("ambient", levels.transform);
        levels.tut = levels.gameObject.AddComponent<tutorialController>();
        // 79 tracks, so the same level_id indexes both these tracks and levelInfoContainers.
        levels.levels = new GameObject[79];
        for (int i = 0; i < 79; i++)
        {
            // Every track starts hidden, so loadLevel decides which one shows.
            levels.levels[i] = hidden("track_" + i, levels.transform);
            // charController ends a world run as completed when the robot enters this trigger.
            tagged<BoxCollider>("finish", "finish", levels.levels[i].transform);
            for (int s = 0; s < 3; s++)
            {
                // Three star triggers per track feed the three star flags on the game-over screen.
                tagged<BoxCollider>("star_" + s, "star", levels.levels[i].transform);
            }
        }
        // Tracks 28, 53 and 78 are the last level of each world, firstLevel[w + 1] - 1.
        ui.boss1 = make<hangarBoss>("boss_hangar", levels.levels[28].transform);
        ui.boss2 = make<forestBossController>("boss_forest", levels.levels[53].transform);
        ui.boss3 = make<hhBoss>("boss_haunted_house", levels.levels[78].transform);
        // Each boss gets the Animator that bossController's pause, resume and kill play states on.
        ui.boss1.bossAnim = ui.boss1.gameObject.AddComponent<Animator>();
        ui.boss2.bossAnim = ui.boss2.gameObject.AddComponent<Animator>();
        ui.boss3.bossAnim = ui.boss3.gameObject.AddComponent<Animator>();

        // Of the 79 tracks, only track 3 gets the obstacle set here; each endless sector below
        // gets one too.
        buildObstacles(levels.levels[3].transform);

        endlessController endless = make<endlessController>("endless", root);
        endless.ambient = make("endless_ambient", endless.transform);
        // Three sectors, one per world, indexed as setupEndlessMode expects, and all start hidden.
        endless.sectors = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            endless.sectors[i] = hidden("sector_" + i, endless.transform);
            buildObstacles(endless.sectors[i].transform);
        }
    }

    static void buildObstacles(Transform level)
    {
        // Bat and ghost.
        batInfo bat = make<batInfo>("bat", level);
        bat.animations = bat.gameObject.AddComponent<Animation>();
        bat.bat_obj = make("bat_body", bat.transform);
        bat.batHit = bat.bat_obj.AddComponent<Animator>();
        bat.exp_pos = bat.bat_obj.transform;
        // The hit object is a child of the bat and points back to it through parent.
        make<batHit>("bat_hit", bat.transform).parent = bat;
        ghostInfo ghost = make<ghostInfo>("ghost", level);
        ghost.animations = ghost.gameObject.AddComponent<Animation>();
        ghost.ghostObj = make("ghost_body", ghost.transform);
        ghost.hitAnim = ghost.ghostObj.AddComponent<Animator>();
        ghost.ghost_pos = ghost.ghostObj.transform;
        ghost.shieldObj = make("ghost_shield", ghost.transform);
        // The ghost's hit object sits under its body rather than under the root, so it follows the
        // body.
        make<ghostHit>("ghost_hit", ghost.ghostObj.transform).parent = ghost;

        // Crate, with an energy pickup inside.
        crateInfo crate = make<crateInfo>("crate", level);
        crate.crateAnim = crate.gameObject.AddComponent<Animation>();
        crate.trigger = crate.gameObject.AddComponent<BoxCollider>();
        crate.rb = crate.gameObject.AddComponent<Rigidbody>();
        crate.crate_base = make("crate_base", crate.transform);
        crate.crate_hit = crate.crate_base.AddComponent<Animator>();
        crate.crate_destroyed = make("crate_parts", crate.transform);
        crate.crate_parts_hit = crate.crate_destroyed.AddComponent<Animator>();
        crate.smoke = make<ParticleSystem>("crate_smoke", crate.transform);
        crate.shadow = make("crate_shadow", crate.transform);
        crate.pickup = energy("crate_energy", crate.transform);
        // A free-standing energy pickup worth 1 energy.
        energy("energy", level);
        // Tagged coin with a value of 10, so charController adds 10 coins, or 20 with the doubler.
        energy("coin", level, "coin", 10);

        // Catapult with three stones, its start and stop colliders, and the plank it throws from.
        kpController katapult = make<kpController>("catapult", level);
        katapult.kpAnim = katapult.gameObject.AddComponent<Animation>();
        katapult.bcl = katapult.gameObject.AddComponent<BoxCollider>();
        // The catapult body is a child of the platform transform, so moving the platform carries
        // the body with it.
        katapult.platform = make("catapult_platform", katapult.transform).transform;
        katapult.katapult = make("catapult_body", katapult.platform);
        katapult.hitAnim = katapult.katapult.AddComponent<Animator>();
        katapult.ccl = katapult.katapult.AddComponent<BoxCollider>();
        katapult.shadow = make("catapult_shadow", katapult.transform);
        katapult.stenen = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            kpSteen stone = make<kpSteen>("stone_" + i, katapult.transform);
            stone.hitParticle = make("stone_" + i + "_hit", stone.transform);
            // The stones are stored as GameObjects in stenen, in order 0 to 2.
            katapult.stenen[i] = stone.gameObject;
        }
        string[] switches = { "start", "stop" };
        for (int i = 0; i < 2; i++)
        {
            // The start and stop colliders sit at the level root, not under the catapult, and
            // point back to it through parent.
            kpCollider kc = make<kpCollider>("catapult_" + switches[i], level);
            kc.type = switches[i];
            kc.parent = katapult;
        }
        // The plank is a tagged child collider of the catapult.
        tagged<BoxCollider>("catapult_plank", "plank", katapult.transform);

        // Mole and worm; Worm_2 is the enemy whose leaving makes the worm dive.
        molController mole = make<molController>("mole", level);
        mole.moveAnim = mole.gameObject.AddComponent<Animation>();
        // The mole's body gets its own Animation and Animator, separate from the movement
        // Animation on the mole itself.
        mole.molTransform = make("mole_body", mole.transform).transform;
        mole.molAnim = mole.molTransform.gameObject.AddComponent<Animation>();
        mole.hitAnim = mole.molTransform.gameObject.AddComponent<Animator>();
        mole.molParticles = make<ParticleSystem>("mole_dirt", mole.transform);
        mole.molSpawnParticles = make<ParticleSystem>("mole_spawn_dirt", mole.transform);
        make<molCollider>("mole_hit", mole.transform).parent = mole;
        wormController worm = make<wormController>("worm", level);
        // Three x positions for the worm: -2, 0 and 2.
        worm.worm_x = new float[] { -2, 0, 2 };
        worm.wormObject = make("worm_body", worm.transform);
        worm.centerTransform = worm.wormObject.transform;
        worm.wormAnim = worm.wormObject.AddComponent<Animation>();
        worm.hitAnim = worm.wormObject.AddComponent<Animator>();
        worm.warning = make<Animator>("worm_warning", worm.transform);
        worm.steen1 = make("worm_stone_1", worm.transform);
        worm.steen2 = make("worm_stone_2", worm.transform);
        worm.spawnParticle = make<ParticleSystem>("worm_spawn", worm.transform);
        worm.hideParticle = make<ParticleSystem>("worm_hide", worm.transform);
        worm.waterSpawnParticle = make<ParticleSystem>("worm_water_spawn", worm.transform);
        worm.waterHideParticle = make<ParticleSystem>("worm_water_hide", worm.transform);
        wormDive dive = make<wormDive>("worm_dive", level);
        // The dive trigger is a separate object at the level root, linked back to the worm.
        dive.parent = worm;
        dive.gameObject.AddComponent<BoxCollider>();
        // It is tagged enemy and placed at the level root, next to the dive trigger.
        tagged<BoxCollider>("Worm_2", "enemy", level);

        // Barrel, plank, rolling stone and falling tree.
        vatController barrel = make<vatController>("barrel", level);
        barrel.hitAnim = barrel.gameObject.AddComponent<Animation>();
        barrel.hitAnimator = barrel.gameObject.AddComponent<Animator>();
        barrel.vatObj = make("barrel_body", barrel.transform);
        barrel.bgObj = make("barrel_bg", barrel.transform);
        barrel.explosion = make<ParticleSystem>("barrel_explosion", barrel.transform);
        // The barrel's hit object is a child of its body and links back to the barrel.
        make<vatCollider>("barrel_hit", barrel.vatObj.transform).parent = barrel;
        plankController plank = make<plankController>("plank", level);
        plank.plankAnim = plank.gameObject.AddComponent<Animation>();
        plank.explosion = make<ParticleSystem>("plank_explosion", plank.transform);
        plank.colliders = new Collider[5];
        for (int i = 0; i < 5; i++)
        {
            // The plank has five colliders, each on its own child.
            plank.colliders[i] = make<BoxCollider>("plank_" + i, plank.transform);
        }
        steenRol rolling = make<steenRol>("rolling_stone", level);
        rolling.trigger = rolling.gameObject.AddComponent<BoxCollider>();
        rolling.anim = rolling.gameObject.AddComponent<Animation>();
        rolling.steenIdle = make("rolling_stone_idle", rolling.transform);
        // The rock's Rigidbody is on a child, and steenRigid is that same child object.
        rolling.rb = make<Rigidbody>("rolling_stone_rock", rolling.transform);
        rolling.steenRigid = rolling.rb.gameObject;
        // The push points along negative z, against the robot's forward run along positive z.
        rolling.pushPower = new Vector3(0, 0, -12);
        boomVal tree = make<boomVal>("tree", level);
        // The tree has a trigger and an Animation on one object.
        tree.trigger = tree.gameObject.AddComponent<BoxCollider>();
        tree.anim = tree.gameObject.AddComponent<Animation>();

        // TNT switches.
        tntSwitch tnt = make<tntSwitch>("tnt", level);
        tnt.switches = new SpriteRenderer[3];
        tnt.switchAnim = new Animator[3];
        tnt.triggers = new Collider[3];
        for (int i = 0; i < 3; i++)
        {
            // Each switch has a renderer, an Animator and a collider on one object, at the same
            // index in all three arrays.
            tnt.switches[i] = make<SpriteRenderer>("tnt_switch_" + i, tnt.transform);
            tnt.switchAnim[i] = tnt.switches[i].gameObject.AddComponent<Animator>();
            tnt.triggers[i] = tnt.switches[i].gameObject.AddComponent<BoxCollider>();
        }
        // Index 0 is named switch_off and index 1 switch_on.
        tnt.switchStates = new Sprite[] { sprite("switch_off"), sprite("switch_on") };
        // Five TNT objects, a rock, two spike Animations and six blast systems all sit under the
        // TNT object.
        tnt.tnt = list("tnt_", 5, tnt.transform, false);
        tnt.rock = make("tnt_rock", tnt.transform);
        tnt.spikes = new Animation[] { make<Animation>("tnt_spike_0", tnt.transform), make<Animation>("tnt_spike_1", tnt.transform) };
        tnt.explosion = new ParticleSystem[6];
        for (int i = 0; i < 6; i++)
        {
            tnt.explosion[i] = make<ParticleSystem>("tnt_blast_" + i, tnt.transform);
        }

        // Hammer: its head enters the zone on every swing.
        hammerShake zone = make<hammerShake>("hammer_zone", level);
        zone.gameObject.AddComponent<BoxCollider>();
        // hp holds the particle object, not the ParticleSystem component.
        zone.hp = make<ParticleSystem>("hammer_particles", zone.transform).gameObject;
        hammerController hammer = make<hammerController>("hammer", level);
        hammer.parent_anim = hammer.gameObject.AddComponent<Animation>();
        hammer.parent = zone;
        // The hammer head is tagged hammer_shake for the zone's trigger.
        tagged<BoxCollider>("hammer_head", "hammer_shake", hammer.transform);

        // Water and props.
        FacedWater water = make<FacedWater>("water", level);
        // Reading MeshFilter.mesh creates a mesh for this filter; the four vertices are the
        // corners of a unit square on the xz plane, and no triangles are set.
        water.gameObject.AddComponent<MeshFilter>().mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) };
        animController prop = make<animController>("prop", level);
        // The prop and the swinging log each get their own Animation.
        prop.animations = prop.gameObject.AddComponent<Animation>();
        swingingStam log = make<swingingStam>("swinging_log", level);
        log.parent_anim = log.gameObject.AddComponent<Animation>();
    }

    /// <summary>
    /// The defaults make an energy pickup worth 1; the coin call overrides both the tag and the
    /// value.
    /// </summary>
    static GameObject energy(string name, Transform parent, string tag = "energy", float value = 1)
    {
        energyInfo pickup = tagged<energyInfo>(name, tag, parent);
        pickup.value = value;
        pickup.energyAnim = pickup.gameObject.AddComponent<Animation>();
        pickup.trigger = pickup.gameObject.AddComponent<BoxCollider>();
        pickup.shadow = make(name + "_shadow", pickup.transform);
        // Returns the GameObject so the crate can store its pickup directly.
        return pickup.gameObject;
    }
}

/*
 * Exercises the level's obstacles, enemies, pickups and effects by starting a fresh game,
 * unlocking and playing level 3 through play, then stepping the Engine clock and firing triggers,
 * collisions and hit methods while asserting animations, active flags, score and counters. Each
 * test looks up its scene object by name through get, and several call gc.restartGame to check
 * that hit state returns to its starting values. shaken is true only while the shake object sits
 * away from its stored origin. Work passed to play as setup runs after the level list shows and
 * before the level is played, so delays and Random seeds changed there take effect at level start.
 */
using UnityEngine;
using Xunit;

public class ObstacleTests
{
    // Starts the game fresh, unlocks level 3 through its card and plays it for some seconds (setup runs before the level shows).
    static gameController play(System.Action setup = null, float run = 2)
    {
        // Wiping saved data keeps stars, scores and unlocks from earlier tests from changing what
        // the game starts with.
        PlayerPrefs.DeleteAll();
        uiManager ui = StartTests.startGame();
        ui.levelInfoContainers[3].unlockLevel();
        ui.showLevels(0);
        // The level list needs a second on the clock before setup runs, so scene objects looked up
        // in setup can be found.
        Engine.Run(1);
        setup?.Invoke();
        ui.levelInfoContainers[3].playLevel();
        // run defaults to two seconds, which covers the loading screen; the mole test passes 0 so
        // its own timing counts from the moment of play.
        Engine.Run(run);
        return ui.gc;
    }
    /// <summary>
    /// The named object must exist in the loaded scene; the component of type T is read from it
    /// directly.
    /// </summary>
    static T get<T>(string name) => Engine.Find(name).GetComponent<T>();
    static bool shaken => shakeManager.ssm.transform.localPosition != shakeManager.ssm.origin;

    [Fact]
    public void batResumesFlyHalfASecondAfterLastHitAndDiesOnce()
    {
        gameController gc = play();
        batInfo bat = get<batInfo>("bat");
        batHit hit = get<batHit>("bat_hit");
        // A 20 hit starts the hit clip and a screen shake at once, before any clock step.
        hit.hitBat(20);
        Assert.True(shaken);
        Assert.True(bat.animations.IsPlaying("hit"));
        // The second hit lands 0.3 s after the first; the bat is still in hit at 0.45 s and back
        // in fly at 0.55 s after it, so the half second counts from the last hit.
        Engine.Run(0.3f);
        hit.hitBat(20);
        Engine.Run(0.45f);
        Assert.True(bat.animations.IsPlaying("hit"));
        Engine.Run(0.1f);
        Assert.True(bat.animations.IsPlaying("fly"));
        // Three 20 hits give 60 damage, past the health of 50 that the bat is reset to, so this
        // hit kills it.
        hit.hitBat(20);
        Assert.False(bat.bat_obj.activeSelf);
        Assert.True(gc.sc.sounds[37].isPlaying && gc.pc.explosions[0].isPlaying);
        Assert.Equal(150, gc.score);
        Assert.Equal(1, gc.pg.enemies_destroyed);
        // A hit on the dead bat must add neither score nor a second kill.
        hit.hitBat(20);
        Assert.Equal(150, gc.score);
        Assert.Equal(1, gc.pg.enemies_destroyed);
    }

    [Fact]
    public void ghostShieldDependsOnTypeAndThreeHitsDestroyIt()
    {
        gameController gc = play();
        ghostInfo g = get<ghostInfo>("ghost");
        Assert.False(g.shieldObj.activeSelf);
        // Two hits of 50 leave the ghost up and the third destroys it, so 150 damage is needed for
        // the default type.
        get<ghostHit>("ghost_hit").hitGhost(50);
        get<ghostHit>("ghost_hit").hitGhost(50);
        Assert.True(g.ghostObj.activeSelf);
        get<ghostHit>("ghost_hit").hitGhost(50);
        Assert.False(g.ghostObj.activeSelf || Engine.Find("ghost_hit").activeInHierarchy);
        Assert.Equal(350, gc.score);
        Assert.Equal(1, gc.pg.enemies_destroyed);
        // restartGame reads type again: float brings back the shield with health 150 and throw
        // leaves it off.
        g.type = "float";
        gc.restartGame();
        Assert.True(g.shieldObj.activeSelf && g.ghostObj.activeSelf);
        Assert.Equal(150f, g.health);
        g.type = "throw";
        gc.restartGame();
        Assert.False(g.shieldObj.activeSelf);
    }

    [Fact]
    public void crateBreaksShowsPickupAndIsWholeWhenShownAgain()
    {
        gameController gc = play();
        crateInfo c = get<crateInfo>("crate");
        // 20 damage plays the hit clip but keeps the trigger; 30 more reach the crate's health of
        // 50 and break it.
        c.hitCrate(20);
        Assert.True(c.crateAnim.IsPlaying("hit"));
        Assert.True(c.trigger.enabled);
        c.hitCrate(30);
        Assert.False(c.trigger.enabled || c.crate_base.activeSelf || c.shadow.activeSelf);
        Assert.True(c.pickup.activeSelf && c.crate_destroyed.activeSelf);
        Assert.Equal(125, gc.score);
        Assert.Equal(1, gc.pg.crates_destroyed);
        // The broken crate shows for between 0.45 and 0.55 s before it hides.
        Engine.Run(0.45f);
        Assert.True(c.crate_destroyed.activeSelf);
        Engine.Run(0.1f);
        Assert.False(c.crate_destroyed.activeSelf);
        // restartGame rebuilds the crate: trigger, base and shadow back on, pickup hidden and
        // health again 50.
        gc.restartGame();
        Assert.True(c.trigger.enabled && c.crate_base.activeSelf && c.shadow.activeSelf);
        Assert.False(c.pickup.activeSelf);
        Assert.Equal(50, c.health);
    }

    [Fact]
    public void catapultTurnsThrowsEveryOtherPlankWhileActiveAndIsDestroyed()
    {
        gameController gc = play();
        kpController kp = get<kpController>("catapult");
        // Before the start switch the platform rotation's w is 0; after it |w| is 1, so the switch
        // turns the platform.
        Assert.Equal(0f, kp.platform.rotation.w, 3);
        get<kpCollider>("catapult_start").switchKatapult();
        Engine.Run(0.1f);
        Assert.True(kp.kpAnim.IsPlaying("shoot"));
        Assert.Equal(1f, System.Math.Abs(kp.platform.rotation.w), 3);
        Vector3 at = gc.char_obj.transform.position;
        // Three plank entries leave two stones active and stenen[2] off, as one throw on every
        // other entry gives.
        for (int i = 0; i < 3; i++) Engine.Enter("catapult", "catapult_plank");
        Assert.True(kp.stenen[0].activeSelf && kp.stenen[1].activeSelf);
        Assert.False(kp.stenen[2].activeSelf);
        // A stone that hits the robot is turned off and plays the first rock explosion.
        Engine.Collide("stone_1", "robot");
        Assert.False(kp.stenen[1].activeSelf);
        Assert.True(gc.pc.rockExplosions[0].isPlaying);
        Engine.Run(2);
        Assert.False(kp.stenen[0].activeSelf);
        // The stone left flying lands after two seconds where the robot stood before the throws,
        // shown by the second explosion's position.
        Assert.True(at == gc.pc.rockExplosions[1].transform.position);
        get<kpCollider>("catapult_stop").switchKatapult();
        Assert.False(kp.lookAtPlayer);
        Assert.True(kp.kpAnim.IsPlaying("idle"));
        // The first 50 hit scores nothing; the second, after endGame, destroys the catapult for
        // 300 and turns off its object and both colliders.
        kp.hitKatapult(50);
        Assert.Equal(0, gc.score);
        gc.char_obj.endGame();
        // Once the game has ended, plank entries throw no further stone.
        Engine.Enter("catapult", "catapult_plank");
        Engine.Enter("catapult", "catapult_plank");
        Assert.False(kp.stenen[2].activeSelf);
        kp.hitKatapult(50);
        Assert.Equal(300, gc.score);
        Assert.False(kp.katapult.activeSelf || kp.bcl.enabled || kp.ccl.enabled);
    }

    [Fact]
    public void moleSurfacesAtRandomDivesAndDiesFromBullets()
    {
        float t = 0;
        // Seeding 3, drawing the same range the mole uses for its wait, then seeding 3 again makes
        // the mole's own draw equal t.
        gameController gc = play(() => { Random.InitState(3); t = Random.Range(0.5f, 2.5f); Random.InitState(3); }, 0);
        molController m = get<molController>("mole");
        // Still moving at t − 0.05 s and spawning at t + 0.05 s, so the mole surfaces at t.
        Engine.Run(t - 0.05f);
        Assert.True(m.moveAnim.IsPlaying("move"));
        Engine.Run(0.1f);
        Assert.True(m.molAnim.IsPlaying("spawn"));
        Assert.False(m.moveAnim.IsPlaying("move"));
        // It stays up at t + 2.2 s and moves again by t + 2.35 s.
        Engine.Run(2.15f);
        Assert.False(m.moveAnim.IsPlaying("move"));
        Engine.Run(0.15f);
        Assert.True(m.moveAnim.IsPlaying("move"));
        // Each laser hit takes 25 of the mole's 125 health and adds 25 points: four hits give 100
        // points and 25 health left.
        for (int i = 0; i < 4; i++) Engine.Collide("mole", "laser");
        Assert.Equal(100, gc.score);
        Assert.Equal(4, gc.shots_hit);
        Assert.Equal(25, m.health);
        // The fifth hit kills it: 100 + 25 for the hit + 250 for the kill = 375.
        Engine.Collide("mole", "laser");
        Assert.Equal(375, gc.score);
        Assert.Equal(1, gc.pg.enemies_destroyed);
        Engine.Run(5);
        Assert.True(m.molAnim.IsPlaying("hide"));
        gc.restartGame();
        Assert.True(m.objectActive);
        Assert.Equal(125, m.health);
    }

    [Fact]
    public void wormSurfacesAfterDelayDivesOnEnemyExitAndDiesFromBullets()
    {
        wormController w = null;
        // delay is set before the level plays so the worm spawns within the two-second run.
        gameController gc = play(() => { w = get<wormController>("worm"); w.delay = 0.5f; });
        Assert.True(w.wormAnim.IsPlaying("spawn"));
        // An exit by the robot does not make the worm dive; only Worm_2 does.
        Engine.Exit("worm", "robot");
        Assert.False(w.wormDown);
        // The same seed-draw-reseed step makes r equal the worm's own random wait.
        Random.InitState(2);
        float r = Random.Range(0.75f, 1.5f);
        Random.InitState(2);
        Engine.Exit("worm", "Worm_2");
        Assert.True(w.wormDown);
        // The worm stays down through r + 1.45 s and is up by r + 1.55 s.
        Engine.Run(r + 1.45f);
        Assert.True(w.wormDown);
        Engine.Run(0.1f);
        Assert.False(w.wormDown);
        Engine.Exit("worm_dive", "Worm_2");
        Assert.True(w.wormDown);
        // Five laser hits leave it alive and the sixth kills it: 6 × 25 + 250 = 400 points.
        for (int i = 0; i < 5; i++) Engine.Collide("worm", "laser");
        Assert.True(w.wormObject.activeSelf);
        Engine.Collide("worm", "laser");
        Assert.Equal(6 * 25 + 250, gc.score);
        Assert.Equal(6, gc.shots_hit);
        Engine.Run(4);
        Assert.False(w.wormObject.activeSelf || w.objectActive);
    }

    [Fact]
    public void barrelHas200HealthAndExplodes()
    {
        gameController gc = play();
        vatController v = get<vatController>("barrel");
        Assert.Equal(200f, v.health);
        // 150 of 200 health plays the hit clip without the explosion sound; the last 50 destroy
        // the barrel for 250 points.
        get<vatCollider>("barrel_hit").hitVat(150);
        Assert.True(v.hitAnim.IsPlaying("hit") && v.vatObj.activeSelf);
        Assert.False(gc.sc.sounds[40].isPlaying);
        get<vatCollider>("barrel_hit").hitVat(50);
        Assert.False(v.vatObj.activeSelf || v.bgObj.activeSelf || Engine.Find("barrel_hit").activeInHierarchy);
        Assert.Equal(250, gc.score);
        Assert.True(gc.sc.sounds[40].isPlaying && v.explosion.isPlaying);
    }

    [Fact]
    public void plankRollingStoneAndTreeGoOffOnceAndResetWhenShownAgain()
    {
        gameController gc = play();
        plankController p = get<plankController>("plank");
        steenRol s = get<steenRol>("rolling_stone");
        boomVal b = get<boomVal>("tree");
        p.breekPlank();
        Assert.All(p.colliders, c => Assert.False(c.enabled));
        // The second call adds no push: velocity still equals pushPower once.
        s.laatSteenRollen();
        s.laatSteenRollen();
        Assert.Equal(s.pushPower, s.rb.velocity);
        Assert.False(s.trigger.enabled || s.steenIdle.activeSelf);
        // The tree shakes at once, is still by 0.3 s and shakes again by 0.4 s, so its fall shakes
        // twice.
        b.StartCoroutine(b.laatBoomVallen());
        Assert.False(b.trigger.enabled);
        Assert.True(gc.sc.sounds[15].isPlaying && shaken);
        Assert.False(gc.sc.sounds[35].isPlaying);
        Engine.Run(0.3f);
        Assert.False(shaken);
        Engine.Run(0.1f);
        Assert.True(shaken);
        // With ridder set, the next fall plays sounds[35], which the first fall did not.
        b.ridder = true;
        gc.restartGame();
        Assert.All(p.colliders, c => Assert.True(c.enabled));
        Assert.True(s.trigger.enabled && b.trigger.enabled && s.steenIdle.activeSelf);
        Assert.False(s.steenRigid.activeSelf);
        b.StartCoroutine(b.laatBoomVallen());
        Assert.True(gc.sc.sounds[35].isPlaying);
    }

    [Fact]
    public void tntSwitchesCycleAndRightOrWrongHitBlowUpTheRock()
    {
        gameController gc = play();
        tntSwitch t = get<tntSwitch>("tnt");
        // Only the correct trigger shows switchStates[1]; the other two show switchStates[0].
        for (int i = 0; i < 3; i++) Assert.Same(t.switchStates[i == t.correct_trigger ? 1 : 0], t.switches[i].sprite);
        // (correct + 1) % 3 is always a wrong index: for correct 2 it gives 0.
        t.StartCoroutine(t.hitTrigger((t.correct_trigger + 1) % 3));
        Assert.True(gc.sc.sounds[18].isPlaying && t.spikes[0].IsPlaying("fast"));
        Assert.False(t.spikes[1].IsPlaying("fast") || gc.sc.sounds[14].isPlaying);
        Assert.True(t.tnt[0].activeSelf);
        Assert.All(t.triggers, c => Assert.False(c.enabled));
        Engine.Run(0.1f);
        // The second spike speeds up 0.1 s after the first.
        Assert.True(t.spikes[1].IsPlaying("fast"));
        Engine.Run(1);
        Assert.False(t.rock.activeSelf || t.tnt[4].activeSelf);
        gc.restartGame();
        Assert.True(t.rock.activeSelf && t.triggers[0].enabled);
        // A correct hit hides the first spikes and skips tnt[0], and the rock is still gone within
        // a second.
        t.StartCoroutine(t.hitTrigger(t.correct_trigger));
        Assert.True(gc.sc.sounds[14].isPlaying && t.spikes[0].IsPlaying("hidden"));
        Assert.False(t.tnt[0].activeSelf);
        Engine.Run(1);
        Assert.False(t.rock.activeSelf);
    }

    [Fact]
    public void hammerShakesAndSoundsOnlyWithRobotInside()
    {
        hammerController h = null;
        gameController gc = play(() => { h = get<hammerController>("hammer"); h.delay = 0.4f; });
        hammerShake z = get<hammerShake>("hammer_zone");
        // Setting delay in setup starts the smash clip at 0.4 s into it.
        Assert.Equal(0.4f, h.parent_anim["smash"].time);
        Assert.True(h.parent_anim.IsPlaying("smash"));
        // A head entry without the robot in the zone neither shakes nor moves hp from x = −3.1.
        Engine.Enter("hammer_zone", "hammer_head");
        Assert.False(shaken);
        Assert.Equal(-3.1f, z.hp.transform.localPosition.x);
        Engine.Enter("hammer_zone", "robot");
        Engine.Enter("hammer_zone", "hammer_head");
        Assert.True(shaken);
        Assert.False(gc.sc.hammer.isPlaying);
        // With reverse set, the head entry plays the hammer sound and puts hp at x = +3.1.
        z.reverse = true;
        Engine.Enter("hammer_zone", "hammer_head");
        Assert.True(gc.sc.hammer.isPlaying);
        Assert.Equal(3.1f, z.hp.transform.localPosition.x);
        Engine.Exit("hammer_zone", "robot");
        // The wait lets the earlier shake end, so shaken tests only this entry.
        Engine.Run(0.2f);
        z.side = 1;
        Engine.Enter("hammer_zone", "hammer_head");
        Assert.False(shaken);
        Assert.Equal(-3.1f, z.hp.transform.localPosition.x);
    }

    [Fact]
    public void energyPickupIsCollectedOnceAndResetsWhenShownAgain()
    {
        gameController gc = play();
        energyInfo e = get<energyInfo>("energy");
        float energy = gc.char_obj.energy;
        // Entering twice adds value once, because the first entry turns the trigger off.
        Engine.Enter("robot", "energy");
        Engine.Enter("robot", "energy");
        Assert.Equal(energy + e.value, gc.char_obj.energy);
        Assert.False(e.trigger.enabled || e.shadow.activeSelf);
        Assert.True(e.energyAnim.IsPlaying("collect"));
        gc.restartGame();
        Assert.True(e.trigger.enabled && e.shadow.activeSelf && e.energyAnim.IsPlaying("idle"));
    }

    [Fact]
    public void waterVerticesFollowSineAndNoiseFromTheirBase()
    {
        Vector3[] b = null;
        FacedWater w = null;
        // Base vertices are read before the level plays, while the mesh is still unchanged.
        play(() => { w = get<FacedWater>("water"); b = w.GetComponent<MeshFilter>().mesh.vertices; });
        for (int f = 0; f < 2; f++)
        {
            Engine.Run(0.5f);
            Vector3[] v = w.GetComponent<MeshFilter>().mesh.vertices;
            for (int i = 0; i < b.Length; i++)
            {
                // Expected height: base y + 0.1 × sin(time + x + y + z) + PerlinNoise(x + 1, y +
                // sin(0.1 × time)); x stays at its base.
                float y = b[i].y + Mathf.Sin(Time.time + b[i].x + b[i].y + b[i].z) * 0.1f + Mathf.PerlinNoise(b[i].x + 1, b[i].y + Mathf.Sin(Time.time * 0.1f));
                Assert.Equal(y, v[i].y, 4);
                Assert.Equal(b[i].x, v[i].x);
            }
        }
    }

    [Fact]
    public void propsStartTheirClipAtDelayAndSpeed()
    {
        animController a = null;
        swingingStam s = null;
        play(() =>
        {
            a = get<animController>("prop");
            s = get<swingingStam>("swinging_log");
            // delay becomes the swing clip's start time and speed its playback speed, for both
            // prop types.
            a.delay = 0.5f; a.speed = 2; s.delay = 0.25f; s.speed = 3;
        });
        Assert.True(a.animations.IsPlaying("swing") && s.parent_anim.IsPlaying("swing"));
        Assert.Equal(0.5f, a.animations["swing"].time);
        Assert.Equal(2f, a.animations["swing"].speed);
        Assert.Equal(0.25f, s.parent_anim["swing"].time);
        Assert.Equal(3f, s.parent_anim["swing"].speed);
    }

    [Fact]
    public void cameraShakeMovesForItsTimeThenReturns()
    {
        play();
        Transform cam = shakeManager.ssm.transform;
        Vector3 origin = cam.localPosition;
        // Shake(0.5, 0.2) keeps x within 0.5 of origin and z fixed, is still running at 0.15 s and
        // is back at origin by 0.25 s.
        shakeManager.Shake(0.5f, 0.2f);
        Assert.True(shaken);
        Assert.InRange(cam.localPosition.x, origin.x - 0.5f, origin.x + 0.5f);
        Assert.Equal(origin.z, cam.localPosition.z);
        Engine.Run(0.15f);
        Assert.True(shaken);
        Engine.Run(0.1f);
        Assert.Equal(origin, cam.localPosition);
    }
}

/*
 * Scene tests for the stage-seven boss fight and the events around it: the start line that locks
 * the arena, the boss's entrance and each attack picked by actionType, its projectiles, damage and
 * death, the body-part animators, arena walls, countdown timer, camera shake and two mini-boss
 * trigger sequences. Each test builds a small scene with the base-class helpers, usually sets
 * timers or step fields directly to force a branch, then advances time with Engine.Step or
 * Engine.Run and checks positions, velocities, flags and how many "(Clone)" objects exist. The
 * static builders share no state, but Boss calls Shake itself, so every test built on Boss also
 * gets a camera shake and its come-back target.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Stage7Tests : SceneTest
{
    /// <summary>
    /// Builds count transforms named name0, name1 and so on, one unit apart on x at height 20, for
    /// use as spawn-point arrays; for example Points("SkyR", 3) gives x = 0, 1 and 2.
    /// </summary>
    static Transform[] Points(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Make(name + i, new Vector3(i, 20f, 0f)).transform).ToArray();
    }

    /// <summary>
    /// Both the come-back target and the camera sit at y = 3, the height the shake test expects the
    /// camera to return to; the target starts with startFollowCamera true so the fire-ball test can
    /// see it cleared.
    /// </summary>
    static CameraShakeForStage7 Shake()
    {
        GameObject target = Make("ComeBack", new Vector3(0f, 3f, 0f));
        Off<CameraShakeComeBack>(target).startFollowCamera = true;
        CameraShakeForStage7 shake = Make("Main Camera", new Vector3(0f, 3f, 0f)).AddComponent<CameraShakeForStage7>();
        shake.comeBackTarget = target;
        shake.smoothTimeY = 0.1f;
        return shake;
    }

    // The boss as the stage holds it, with a start line (off) and the camera shake it calls.
    static Boss7 Boss(float x = 0f, bool startLineOn = false)
    {
        // startLineOn is passed straight to the start line's isON; the idle and fire-ball tests
        // pass true.
        Off<Boss7StartLine>(Make("Boss7StartLine")).isON = startLineOn;
        Shake();
        GameObject go = Make("Boss7", new Vector3(x, 4f, 0f));
        // Zero gravity leaves the body's velocity as the boss script sets it, which the hover,
        // assault and laser tests compare exactly.
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 2f, 2f);
        Boss7 boss = go.AddComponent<Boss7>();
        boss.moveMagicGoPoint = Make("GoPoint").transform;
        boss.moveMagicBackHighPoint = Make("BackPoint").transform;
        boss.bossFireBallShootPoint = Make("ShootPoint").transform;
        // Parenting the shoot point to the boss makes it move with the boss.
        boss.bossFireBallShootPoint.SetParent(go.transform);
        // Each prefab field is filled by reflection from this list, so each name must match a
        // public field of Boss7 exactly; GetField returns null for an unknown name and the
        // SetValue call then throws. The same names, with "(Clone)" appended, are what the tests
        // count.
        foreach (string name in new[] { "BossRoar", "BossRoar_s", "assaultEffect", "roarForAssault", "bossFireBall", "bossFireBallEffect",
            "moveMagicGo", "moveMagicBack", "bossLaserR", "bossLaserL", "skyBlackScreenEffect", "electricBall", "thunder", "thunderEffect",
            "stoneColoumAttackL", "stoneColoumAttackR", "TsunamiSound", "BossDeath_s", "BossDeath_b", "finish_Music", "finishTheGame" })
            typeof(Boss7).GetField(name).SetValue(boss, Engine.Prefab(name));
        boss.skyBlackScreenEffectPoint = Make("BlackPoint").transform;
        boss.gravity = 2f;
        // The large action timer and HP are set here; tests that want the boss to choose an attack
        // or die lower them, as the idle and death tests do.
        boss.countActionTime = 1000f;
        boss.HP = 1000f;
        boss.roarHP = 100f;
        return boss;
    }

    /// <summary>
    /// Builds a named 20-unit-tall strip tagged PathPoint at height 4, the boss's height, so the
    /// boss crosses it whatever its y; used for step lines, assault walls and stop lines.
    /// </summary>
    static GameObject Line(string name, float x, float width = 1f)
    {
        GameObject go = Make(name, new Vector3(x, 4f, 0f), "PathPoint");
        Box<BoxCollider2D>(go, width, 20f);
        return go;
    }

    [Fact]
    public void StartLineSetsUpTheFightScrollsAfter24SecondsAndLocksTheArena()
    {
        // canPause starts true so the test can see the start line clear it.
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        state.canPause = true;
        CameraControllerState7 cam = Off<CameraControllerState7>(Make("Camera"));
        cam.isFollowing = true;
        AudioSource music = Make("BG").AddComponent<AudioSource>();
        music.gameObject.AddComponent<BG_music>();
        TimeOfStoneDown stones = Off<TimeOfStoneDown>(Make("Stones"));
        Stage7_LastTimer timer = Off<Stage7_LastTimer>(Make("Timer"));
        Canvas canvas = timer.gameObject.AddComponent<Canvas>();
        canvas.enabled = false;
        // The boss starts far off at x 200 with its renderer hidden, so the test can see the start
        // line move it and show it.
        GameObject bossGo = Make("Boss7", new Vector3(200f, 0f, 0f));
        bossGo.AddComponent<SpriteRenderer>().enabled = false;
        bossGo.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Boss7 boss = Off<Boss7>(bossGo);

        GameObject lineGo = Make("Boss7StartLine", new Vector3(50f, 0f, 0f));
        lineGo.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(lineGo, 1f, 20f);
        Boss7StartLine line = lineGo.AddComponent<Boss7StartLine>();
        line.boss7 = bossGo;
        line.srceenMoveSpeed = 2f;
        line.EyesBallYellow = new[] { Make("Eye0"), Make("Eye1"), Make("Eye2") };
        line.cameraLeftEnemiesKillerDelete = Make("Killer");
        line.openBossZoneWallL = Make("LeftBorder");
        line.openBossZoneWallR = Make("RightBorder");
        Boss7ZoneWall wallL = Off<Boss7ZoneWall>(line.openBossZoneWallL), wallR = Off<Boss7ZoneWall>(line.openBossZoneWallR);
        // With nothing at the line yet, one step must leave it off.
        Engine.Step();
        Assert.False(line.isON);

        P1(50f);
        Engine.Step();
        Engine.Step();
        // After the crossing the enemy killer is destroyed, camera follow gives way to
        // autoRunLeftFinalLine, the stage music stops, both zone walls are enabled and pausing is
        // turned off.
        Assert.True(line.cameraLeftEnemiesKillerDelete == null);
        Assert.False(cam.isFollowing);
        Assert.True(cam.autoRunLeftFinalLine);
        Assert.False(music.enabled);
        Assert.True(wallL.enabled && wallR.enabled);
        // The boss is placed at (81, 4), 31 units right of the line at x 50, and set to
        // isStartAction 1 with mainActionStatus 99, the state the entrance test starts from.
        Assert.Equal(new Vector3(81f, 4f, 0f), bossGo.transform.position);
        Assert.True(bossGo.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1, boss.isStartAction);
        Assert.Equal(99, boss.mainActionStatus);
        Assert.False(state.canPause);

        // Within 24 s the line switches on, the yellow eyeballs are sent down to y -100 and the
        // line moves left at srceenMoveSpeed 2, which shows as velocity x = -2.
        Engine.Run(24f);
        Assert.True(line.isON);
        Assert.Equal(-100f, line.EyesBallYellow[2].transform.position.y, 3);
        Assert.Equal(-2f, lineGo.GetComponent<Rigidbody2D>().velocity.x, 3);

        // A rightward boss velocity is set so the test can see the stop line zero it.
        bossGo.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 0f);
        // A BossLineStop 0.8 left of the moving line is reached by it; the stop is destroyed, the
        // boss is marked in its zone and halted, stones.countShootTime becomes 20, the last timer
        // and its canvas switch on and the line stops.
        GameObject stop = Make("BossLineStop", lineGo.transform.position + new Vector3(-0.8f, 0f, 0f), "PathPoint");
        Box<BoxCollider2D>(stop);
        Engine.Step();
        Engine.Step();
        Assert.True(stop == null);
        Assert.True(boss.bossZoneStay);
        Assert.Equal(Vector2.zero, bossGo.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(20f, stones.countShootTime);
        Assert.True(timer.isON && canvas.enabled);
        Assert.Equal(Vector2.zero, lineGo.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void InTwoPlayerGamesTheStartLineWaitsForThePartnerToBePastIt()
    {
        Off<CameraControllerState7>(Make("Camera"));
        Make("BG").AddComponent<AudioSource>().gameObject.AddComponent<BG_music>();
        GameObject bossGo = Make("Boss7");
        bossGo.AddComponent<SpriteRenderer>();
        Boss7 boss = Off<Boss7>(bossGo);
        GameObject lineGo = Make("Boss7StartLine", new Vector3(50f, 0f, 0f));
        Box<BoxCollider2D>(lineGo, 1f, 20f);
        Boss7StartLine line = lineGo.AddComponent<Boss7StartLine>();
        line.boss7 = bossGo;
        line.cameraLeftEnemiesKillerDelete = Make("Killer");
        line.openBossZoneWallL = Make("LeftBorder");
        line.openBossZoneWallR = Make("RightBorder");
        Off<Boss7ZoneWall>(line.openBossZoneWallL);
        Off<Boss7ZoneWall>(line.openBossZoneWallR);
        P1(50f);
        Player2P p2 = P2(10f);
        // With a second player at x 10, behind the line, the boss does not start.
        Engine.Run(0.1f);
        Assert.Equal(0, boss.isStartAction);

        // Moving the partner past the line to x 60 still leaves the boss unstarted after one step.
        p2.transform.position = new Vector3(60f, 0f, 0f);
        Engine.Step();
        Assert.Equal(0, boss.isStartAction);
        // With the partner's life at 0 and the partner on the line, 0.1 s is enough for the boss
        // to start.
        p2.life = 0;
        p2.transform.position = new Vector3(50f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.Equal(1, boss.isStartAction);
    }

    [Fact]
    public void BossEntranceDashesTurnsRoarsAndGetsReadyToFight()
    {
        Boss7 boss = Boss(0f);
        // isStartAction 1 and mainActionStatus 99 are the values the start line leaves on the
        // boss.
        boss.isStartAction = 1;
        boss.mainActionStatus = 99;
        boss.waterUP = Make("Water");
        WaterAttack water = Off<WaterAttack>(boss.waterUP);
        GameObject child = Make("BodyCollider");
        child.transform.SetParent(boss.transform);
        child.transform.localPosition = Vector3.zero;
        Box<BoxCollider2D>(child);
        child.AddComponent<Boss7BodyCollider>().boss7 = boss.gameObject;
        AudioSource bossMusic = Make("BossMusic").AddComponent<AudioSource>();
        bossMusic.gameObject.AddComponent<BossZone_Music>();
        // Boss music starts disabled so the test can see the entrance enable it.
        bossMusic.enabled = false;
        // The step lines sit at x 10 and 5, in the boss's path; each is expected to be destroyed
        // once it is used.
        GameObject stepOne = Line("StepOneLine", 10f);
        GameObject stepTwo = Line("StepTwoLine", 5f);

        // The boss first dashes right at 30.
        Engine.Run(0.1f);
        Assert.Equal(30f, boss.GetComponent<Rigidbody2D>().velocity.x);
        // By 0.5 s StepOneLine is gone, the boss faces left (negative scale x) and one tsunami
        // sound, one left stone column and at least one assault effect have spawned.
        Engine.Run(0.4f);
        Assert.True(stepOne == null);
        Assert.True(boss.transform.localScale.x < 0f);
        Assert.Equal(1, Count("TsunamiSound(Clone)"));
        Assert.Equal(1, Count("stoneColoumAttackL(Clone)"));
        Assert.True(Count("assaultEffect(Clone)") >= 1);

        // After StepTwoLine the boss music plays, the boss roars once, stops and moves on to
        // isStartAction 3.
        Engine.Run(2.5f);
        Assert.True(stepTwo == null);
        Assert.True(bossMusic.enabled);
        Assert.Equal(1, Count("BossRoar(Clone)"));
        Assert.Equal(3, boss.isStartAction);
        Assert.Equal(0f, boss.GetComponent<Rigidbody2D>().velocity.x);

        // The entrance fires one fire ball with three effects; 5 s later the boss is fighting:
        // isStartAction 0, tag EnemyAttack and isON, and 1.5 s after that the water attack turns
        // on.
        Engine.Run(5f);
        Assert.Equal(1, Count("bossFireBall(Clone)"));
        Assert.Equal(3, Count("bossFireBallEffect(Clone)"));
        Engine.Run(5f);
        Assert.Equal(0, boss.isStartAction);
        Assert.Equal("EnemyAttack", boss.tag);
        Assert.True(boss.isON);
        Engine.Run(1.5f);
        Assert.True(water.isON);
    }

    [Fact]
    public void IdleBossHoversUpAndDownAndPicksAnAttack()
    {
        // With the line on and isON set, the boss is idle with no attack chosen.
        Boss7 boss = Boss(0f, startLineOn: true);
        boss.isON = true;
        Engine.Run(0.1f);
        // The idle hover drifts left at 0.75 while rising at 2; 1.5 s later it is falling at 2 and
        // actionType is still 0.
        Assert.Equal(new Vector2(-0.75f, 2f), boss.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(1.5f);
        Assert.Equal(-2f, boss.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(0, boss.actionType);

        // Once in its zone, with a short action timer and a far-expired fire-ball timer, the boss
        // stops its drift and picks actionType 1, and fireBallStep moves off 0.
        boss.bossZoneStay = true;
        boss.countActionTime = 0.5f;
        boss.countFireBallTime = -100f;
        Engine.Run(3f);
        Assert.Equal(0f, boss.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, boss.actionType);
        Assert.NotEqual(0, boss.fireBallStep);
    }

    [Fact]
    public void FireBallAttackTeleportsUpAndBackThenShoots()
    {
        Boss7 boss = Boss(0f);
        boss.isON = true;
        boss.actionType = 1;
        boss.countFireBallTime = -1f;
        boss.bossZoneStay = true;
        Engine.Run(0.1f);
        // A moveMagicGo effect spawns at z -5; the boss is then parked at y 99 and, after 0.8 s
        // more, brought back to y 4 with a moveMagicBack effect.
        Assert.Equal(1, Count("moveMagicGo(Clone)"));
        Assert.Equal(-5f, GameObject.Find("moveMagicGo(Clone)").transform.position.z);
        Engine.Run(0.8f);
        Assert.Equal(99f, boss.transform.position.y);
        Engine.Run(0.8f);
        Assert.Equal(4f, boss.transform.position.y);
        Assert.Equal(1, Count("moveMagicBack(Clone)"));
        // The shot follows: hair status 2, one fire ball and three effects.
        Engine.Run(2.8f);
        Assert.Equal(2, boss.animationHairStatus);
        Assert.Equal(1, Count("bossFireBall(Clone)"));
        Assert.Equal(3, Count("bossFireBallEffect(Clone)"));

        // With Random seeded 0 the boss teleports to its other side after 6 s and fires again.
        Engine.Run(6f);
        Assert.True(boss.transform.localScale.x < 0f);
        Assert.Equal(-14f, boss.transform.position.x, 2);
    }

    [Fact]
    public void BossFireBallFollowsThenShootsAndBurstsOnTheGroundShakingTheCamera()
    {
        Boss7 boss = Boss(0f, startLineOn: true);
        // The boss script is disabled but its body keeps a leftward velocity of 0.75, so the ball
        // has a boss velocity to match.
        boss.enabled = false;
        boss.GetComponent<Rigidbody2D>().velocity = new Vector2(-0.75f, 0f);
        CameraShakeForStage7 shake = Object.FindObjectOfType<CameraShakeForStage7>();
        GameObject ball = Make("FireBall", new Vector3(0f, 4f, 0f));
        ball.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(ball, 0.5f, 0.5f);
        AudioSource audio = ball.AddComponent<AudioSource>();
        audio.enabled = false;
        Boss7FireBall fire = ball.AddComponent<Boss7FireBall>();
        fire.moveSpeed = 3f;
        fire.downSpeed = 4f;
        fire.fireBallBoom = Engine.Prefab("Boom");
        GameObject ground = Make("Ground", new Vector3(0f, -4f, 0f), "Solid");
        // trigger: false makes the ground a solid collider for the falling ball to hit.
        Box<BoxCollider2D>(ground, 100f, 1f, trigger: false);

        // For its first second the ball only matches the boss's -0.75 and stays silent.
        Engine.Run(1f);
        Assert.Equal(-0.75f, ball.GetComponent<Rigidbody2D>().velocity.x);
        Assert.False(audio.enabled);
        // Then its audio turns on and it shoots: down at downSpeed 4 and left at 0.75 + moveSpeed
        // 3 = 3.75.
        Engine.Run(0.6f);
        Assert.True(audio.enabled);
        Assert.Equal(new Vector2(-3.75f, -4f), ball.GetComponent<Rigidbody2D>().velocity);
        // On the ground at y -4 the ball is destroyed, one Boom spawns and the camera shakes at
        // 0.8 with the come-back target's follow cleared.
        Engine.Run(2.5f);
        Assert.True(ball == null);
        Assert.Equal(1, Count("Boom(Clone)"));
        Assert.True(shake.isShaking);
        Assert.Equal(0.8f, shake.shakeAmount);
        Assert.False(shake.comeBackTarget.GetComponent<CameraShakeComeBack>().startFollowCamera);
    }

    [Fact]
    public void AssaultChargesFromWallToWallThenStopsAtTheStopLine()
    {
        Boss7 boss = Boss(0f);
        boss.isON = true;
        boss.actionType = 2;
        // A far-expired assault timer lets the charge start at once.
        boss.countCanAssaultTime = -30f;
        boss.assaultAttackSpeed = 12f;
        // The right wall is at x 6, the left wall at -10 and the stop line at -5, all at the
        // boss's height.
        Line("AssaultWallR", 6f);
        Line("AssaultWallL", -10f);
        Line("AssaultStopLineL", -5f);
        // The boss roars once and first moves right at 6, half the assaultAttackSpeed of 12 set
        // above.
        Engine.Run(0.1f);
        Assert.Equal(1, Count("roarForAssault(Clone)"));
        Assert.Equal(6f, boss.GetComponent<Rigidbody2D>().velocity.x);
        // Past the right wall the status becomes 99 and it charges left at the full 12.
        Engine.Run(1f);
        Assert.Equal(99, boss.mainActionStatus);
        Assert.Equal(-12f, boss.GetComponent<Rigidbody2D>().velocity.x);
        // At the left wall the status returns to 0, the boss faces left, a right stone column
        // spawns and the camera shakes.
        Engine.Run(1.4f);
        Assert.Equal(0, boss.mainActionStatus);
        Assert.True(boss.transform.localScale.x < 0f);
        Assert.Equal(1, Count("stoneColoumAttackR(Clone)"));
        Assert.True(Object.FindObjectOfType<CameraShakeForStage7>().isShaking);
        // After 1.5 s more the assault is over: step and actionType back to 0 and the boss
        // stopped.
        Engine.Run(1.5f);
        Assert.Equal(0, boss.assaultAttackStep);
        Assert.Equal(0, boss.actionType);
        Assert.Equal(0f, boss.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void StoneColumnCreatorThrowsSixSpinningColumnsThatBulletsBreak()
    {
        // A boss at x 10, right of the creator at the origin, goes with the creator flipping to
        // scale x -1.
        Off<Boss7>(Make("Boss7", new Vector3(10f, 0f, 0f)));
        Player p1 = P1(-30f);
        // The template stone holds the column script, 10 HP and an animator child for the
        // ColoumType check.
        GameObject stone = Engine.Prefab("Stone");
        stone.tag = "Enemy";
        stone.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(stone);
        Boss7StoneColoumAttack column = stone.AddComponent<Boss7StoneColoumAttack>();
        column.HP = 10;
        column.jumpHeight = 6f;
        column.coloumDeath = Engine.Prefab("ColoumDeath");
        GameObject look = new GameObject("Look");
        look.transform.SetParent(stone.transform);
        look.AddComponent<Animator>();

        GameObject creatorGo = Make("Creator");
        Boss7StoneColoumAttackCreator creator = creatorGo.AddComponent<Boss7StoneColoumAttackCreator>();
        creator.stoneColoumAttack = stone;
        creator.deathTime = 0.5f;
        // 27 candidate angles, from 0 to 130 in steps of 5.
        creator.angles = Enumerable.Range(0, 27).Select(i => i * 5f).ToArray();
        // Within 0.2 s six columns are thrown, each moving and with ColoumType between 0 and 7;
        // after deathTime 0.5 the creator is gone.
        Engine.Run(0.2f);
        Assert.Equal(-1f, creatorGo.transform.localScale.x);
        Assert.Equal(6, Count("Stone(Clone)"));
        Boss7StoneColoumAttack first = Object.FindObjectOfType<Boss7StoneColoumAttack>();
        Assert.True(first.GetComponent<Rigidbody2D>().velocity.magnitude > 0f);
        Assert.InRange(first.GetComponentInChildren<Animator>().GetInteger("ColoumType"), 0, 7);
        Engine.Run(0.6f);
        Assert.True(creatorGo == null);

        // All columns are stopped so the bullet placed at the first column's position stays on it.
        foreach (Boss7StoneColoumAttack c in Object.FindObjectsOfType<Boss7StoneColoumAttack>())
            c.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GameObject bullet = Make("Bullet", first.transform.position + new Vector3(0f, 0f, 0f), "Bullet");
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(bullet, 0.1f, 0.1f);
        BulletState state = bullet.AddComponent<BulletState>();
        // BulletAtk 10 equals the column's HP of 10, and the test expects that single hit to break
        // the column, spawn a death effect and add to the player's score.
        state.BulletAtk = 10;
        state.bulletFinish = Engine.Prefab("Finish");
        Engine.Run(0.1f);
        Assert.True(first == null);
        Assert.True(Count("ColoumDeath(Clone)") >= 1);
        Assert.True(p1.score >= 1);
    }

    [Fact]
    public void TrackingLaserFollowsThePlayerAndFiresThreeTimes()
    {
        Boss7 boss = Boss(0f);
        boss.actionType = 3;
        // A far-expired laser timer starts the laser at once; countFollowPlayerTime 0.5 sets how
        // long the boss follows.
        boss.countLaserTime = -30f;
        boss.countFollowPlayerTime = 0.5f;
        P1(-5f, 10f);
        // While following, the boss rises at 4 and still drifts left at 0.75; after the 0.5 s
        // follow time it only drifts.
        Engine.Run(0.2f);
        Assert.Equal(new Vector2(-0.75f, 4f), boss.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.5f);
        Assert.Equal(-0.75f, boss.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(0f, boss.GetComponent<Rigidbody2D>().velocity.y);
        // The first right laser fires within 1.5 s, and three have fired 10 s later, when
        // laserStep and actionType are back to 0.
        Engine.Run(1.5f);
        Assert.Equal(1, Count("bossLaserR(Clone)"));
        Engine.Run(10f);
        Assert.Equal(3, Count("bossLaserR(Clone)"));
        Assert.Equal(0, boss.laserStep);
        Assert.Equal(0, boss.actionType);
    }

    [Fact]
    public void SkyFireRainsThirteenFireBallsFromAbove()
    {
        Boss7 boss = Boss(0f);
        boss.isON = true;
        boss.actionType = 4;
        boss.countSkyFireTime = -1f;
        // Sixteen sky points per side.
        boss.skyPointR = Points("SkyR", 16);
        boss.skyPointL = Points("SkyL", 16);
        // The attack opens with one roar and one black-sky effect, then parks the boss at y 99.
        Engine.Run(0.1f);
        Assert.Equal(1, Count("BossRoar(Clone)"));
        Assert.Equal(1, Count("skyBlackScreenEffect(Clone)"));
        Engine.Run(2.2f);
        Assert.Equal(99f, boss.transform.position.y);
        // Within 5.5 s 13 fire balls fall, the boss is back at y 4 with one moveMagicBack effect,
        // and actionType and skyFireStep are reset.
        Engine.Run(5.5f);
        Assert.Equal(13, Count("bossFireBall(Clone)"));
        Assert.Equal(4f, boss.transform.position.y);
        Assert.Equal(1, Count("moveMagicBack(Clone)"));
        Assert.Equal(0, boss.actionType);
        Assert.Equal(0, boss.skyFireStep);
    }

    [Fact]
    public void ElectricAttackSendsNineBallsAndSevenThunders()
    {
        Boss7 boss = Boss(0f);
        boss.isON = true;
        boss.actionType = 5;
        boss.countElectricBallTime = -1f;
        // Twenty ball points and six thunder points.
        boss.electricBallPoint = Points("Ball", 20);
        boss.thunderPoint = Points("Thunder", 6);
        // actionType is back to 0 within 2.7 s, yet balls and thunder keep coming: 40 s later
        // there are 9 electric balls and 7 thunder strikes, each with an effect.
        Engine.Run(2.7f);
        Assert.Equal(0, boss.actionType);
        Engine.Run(40f);
        Assert.Equal(9, Count("electricBall(Clone)"));
        Assert.Equal(7, Count("thunderEffect(Clone)"));
        Assert.Equal(7, Count("thunder(Clone)"));
    }

    [Fact]
    public void ElectricBallFallsAndTurnsRoundAtItsInterval()
    {
        GameObject go = Make("Ball");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Boss7ElectricBall ball = go.AddComponent<Boss7ElectricBall>();
        ball.startDownSpeed = 5f;
        ball.moveSpeed = 2f;
        ball.countChangeDirectionTime = 1f;
        // The ball falls at startDownSpeed 5 and moves sideways at moveSpeed 2, either way; after
        // countChangeDirectionTime 1 s its x velocity has flipped.
        Engine.Run(0.1f);
        Vector2 v = go.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-5f, v.y);
        Assert.Equal(2f, Mathf.Abs(v.x));
        Engine.Run(1f);
        Assert.Equal(-v.x, go.GetComponent<Rigidbody2D>().velocity.x);

        GameObject thunder = Make("Thunder");
        new GameObject("Look").transform.SetParent(thunder.transform);
        Animator look = thunder.transform.GetChild(0).gameObject.AddComponent<Animator>();
        // ThunderType starts at -1, out of range, so one step shows the script setting it to 0, 1
        // or 2.
        look.SetInteger("ThunderType", -1);
        thunder.AddComponent<Boss7_ThunderAnimation>();
        Engine.Step();
        Assert.InRange(look.GetInteger("ThunderType"), 0, 2);
    }

    [Fact]
    public void BulletsHurtTheBossThroughItsBodyUntilCrazyModeAndRoars()
    {
        Boss7 boss = Boss(0f);
        boss.isON = true;
        boss.HP = 100f;
        boss.roarHP = 10f;
        Player p1 = P1(-30f);
        // The body sits at x 20, away from the boss at x 0, so the bullets placed on it can hurt
        // the boss only through the body.
        GameObject body = Make("Body", new Vector3(20f, 4f, 0f));
        Box<BoxCollider2D>(body);
        body.AddComponent<Boss7BodyAnimation>().Boss7 = boss.gameObject;
        Engine.Step();
        // While the boss is on, the body is tagged Enemy; once it is off, the body becomes
        // EnemyAttack.
        Assert.Equal("Enemy", body.tag);

        // Six 10-damage bullets, 0.06 s apart so each one lands before the next.
        for (int shot = 0; shot < 6; shot++)
        {
            GameObject bullet = Make("Bullet", new Vector3(20f, 4f, 0f), "Bullet");
            bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
            Box<BoxCollider2D>(bullet, 0.1f, 0.1f);
            BulletState state = bullet.AddComponent<BulletState>();
            state.BulletAtk = 10;
            state.bulletFinish = Engine.Prefab("Finish");
            Engine.Run(0.06f);
        }
        // Each hit scores one point and spawns a roar, exactly one of them the large BossRoar; the
        // boss enters crazy mode, HP reads 590 and roarHP stays 10.
        Assert.Equal(6, p1.score);
        Assert.True(boss.crazyMode);
        Assert.Equal(590f, boss.HP);
        Assert.Equal(6, Count("BossRoar_s(Clone)") + Count("BossRoar(Clone)"));
        Assert.Equal(1, Count("BossRoar(Clone)"));
        Assert.Equal(10f, boss.roarHP);

        boss.isON = false;
        Engine.Step();
        Assert.Equal("EnemyAttack", body.tag);
    }

    [Fact]
    public void BossDeathBurstsThenFinishesTheStageAndFreesThePause()
    {
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        state.difficultyStatus = 1;
        Boss7 boss = Boss(0f);
        boss.deathEffectPoint = Points("Death", 9);
        // Nine death-effect points with a 0.01 s interval between bursts.
        boss.countDeathEffectTime = 0.01f;
        Stage7_LastTimer timer = Off<Stage7_LastTimer>(Make("Timer"));
        timer.isON = true;
        Canvas canvas = timer.gameObject.AddComponent<Canvas>();
        GameObject creator = Make("Creator", default(Vector3), "EnemyCreator");
        GameObject bossMusic = Make("BossMusic");
        bossMusic.AddComponent<BossZone_Music>();
        Player p1 = P1(-30f);
        Engine.Step();
        // HP 0 marks the boss dead, sets actionType 999 and turns off the last timer and its
        // canvas; one step later the EnemyCreator object is destroyed.
        boss.HP = 0f;
        Engine.Step();
        Assert.True(boss.isDeath);
        Assert.Equal(999, boss.actionType);
        Assert.False(timer.isON || canvas.enabled);
        Engine.Step();
        Assert.True(creator == null);

        // Within 2 s: 62 small bursts, one big burst and finish music; with difficulty 1 no
        // finishTheGame clone appears. The player is marked dead, pausing is allowed again and the
        // boss and its music are destroyed.
        Engine.Run(2f);
        Assert.Equal(62, Count("BossDeath_s(Clone)"));
        Assert.Equal(1, Count("BossDeath_b(Clone)"));
        Assert.Equal(1, Count("finish_Music(Clone)"));
        Assert.Equal(0, Count("finishTheGame(Clone)"));
        Assert.True(p1.isDeath);
        Assert.True(state.canPause);
        Assert.True(boss == null && bossMusic == null);
    }

    [Fact]
    public void BodyPartsCopyTheBossStatusesIntoTheirAnimators()
    {
        Boss7 boss = Boss(0f);
        boss.animationBodyStatus = 1;
        boss.animationHairStatus = 2;
        boss.animationHandStatus = 3;
        boss.mainActionStatus = 99;
        // Parents a new part under the boss, adds script T and sets its public field named Boss7
        // by reflection, so each part type must have a field of exactly that name; the animator is
        // what the part writes to.
        Animator Part<T>(string name) where T : MonoBehaviour
        {
            GameObject part = Make(name);
            part.transform.SetParent(boss.transform);
            T script = part.AddComponent<T>();
            typeof(T).GetField("Boss7").SetValue(script, boss.gameObject);
            return part.AddComponent<Animator>();
        }
        Animator body = Part<Boss7BodyAnimation>("Body"), hair = Part<Boss7HairAnimation>("Hair");
        Animator left = Part<Boss7LeftHandAnimation>("Left"), right = Part<Boss7RightHandAnimation>("Right");
        Animator tail = Part<Boss7TailAnimation>("Tail");
        // One step copies body status 1, hair 2 and hand 3 to the matching animators,
        // mainActionStatus 99 to every CancelAnimation, and 99 to the tail's MainActionStatus.
        Engine.Step();
        Assert.Equal(1, body.GetInteger("ActionStatus"));
        Assert.Equal(2, hair.GetInteger("ActionStatus"));
        Assert.Equal(3, left.GetInteger("ActionStatus"));
        Assert.Equal(3, right.GetInteger("ActionStatus"));
        Assert.All(new[] { body, hair, left, right, tail }, a => Assert.Equal(99, a.GetInteger("CancelAnimation")));
        Assert.Equal(99, tail.GetInteger("MainActionStatus"));
    }

    [Fact]
    public void ArenaBordersPushBothPlayersBackIntoTheArena()
    {
        Player p1 = P1(0f);
        Player2P p2 = P2(0f);
        GameObject left = Make("LeftBorder");
        left.AddComponent<Rigidbody2D>().gravityScale = 0f;
        // A 2-wide LeftBorder at x 0.
        Box<BoxCollider2D>(left, 2f, 20f);
        left.AddComponent<Boss7ZoneWall>();
        // Within 0.1 s both players are pushed right to x 0.4.
        Engine.Run(0.1f);
        Assert.Equal(0.4f, p1.transform.position.x, 3);
        Assert.Equal(0.4f, p2.transform.position.x, 3);

        // Renamed to RightBorder, the same wall pushes both players left to x -0.6 within 0.2 s,
        // so the push direction follows the object's name.
        left.name = "RightBorder";
        Engine.Run(0.2f);
        Assert.Equal(-0.6f, p1.transform.position.x, 3);
        Assert.Equal(-0.6f, p2.transform.position.x, 3);
    }

    [Fact]
    public void BossCountdownShowsTwoDigitsRollsOverAndEnds()
    {
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        state.difficultyStatus = 2;
        GameObject go = Make("Timer");
        go.AddComponent<Canvas>();
        Stage7_LastTimer timer = go.AddComponent<Stage7_LastTimer>();
        timer.min = Make("Min");
        timer.sec = Make("Sec");
        Text min = timer.min.AddComponent<Text>(), sec = timer.sec.AddComponent<Text>();
        timer.minCount = 0;
        timer.secCount = 1;
        // With difficulty 2, minCount 0 and secCount 1, one step shows "02" and "01", both padded
        // to two digits.
        Engine.Step();
        Assert.Equal("02", min.text);
        Assert.Equal("01", sec.text);

        timer.isON = true;
        // After 2.1 s of running the display reads 01:59, so the seconds have rolled over into a
        // lower minute.
        Engine.Run(2.1f);
        Assert.Equal("01", min.text);
        Assert.Equal("59", sec.text);
        // With both counts at 0 the timer destroys itself within 1.1 s.
        timer.minCount = 0;
        timer.secCount = 0;
        Engine.Run(1.1f);
        Assert.True(go == null);
    }

    [Fact]
    public void CameraShakeJoltsTheCameraThenSnapsBackToItsTarget()
    {
        CameraShakeForStage7 shake = Shake();
        Engine.Step();
        // 0.2 s after the call the camera is shaking and off y 3; by 0.6 s it has stopped and is
        // back at 3, the height of its come-back target.
        shake.ShakeCameraFunction(0.7f, 0.5f);
        Engine.Run(0.2f);
        Assert.True(shake.isShaking);
        Assert.NotEqual(3f, shake.transform.position.y);
        Engine.Run(0.4f);
        Assert.False(shake.isShaking);
        Assert.Equal(3f, shake.transform.position.y);
    }

    /// <summary>
    /// Builds a named object that carries a T and returns the GameObject, so trigger arrays can
    /// hold it while the tests read the component's isON.
    /// </summary>
    static GameObject Stone<T>(string name) where T : Behaviour
    {
        GameObject go = Make(name);
        Off<T>(go);
        return go;
    }

    [Fact]
    public void MiniBoss1EventSendsEyeballWavesStonesAndWeapons()
    {
        Player p1 = P1(0f);
        CameraControllerState7 cam = Off<CameraControllerState7>(Make("Camera"));
        cam.isFollowing = true;
        GameObject creator = Make("Creator", new Vector3(0f, 50f, 0f), "EnemyCreator");
        AlienRunnerCreator runner = Off<AlienRunnerCreator>(creator);
        runner.isON = true;
        GameObject hidden = Make("Hidden");
        hidden.SetActive(false);

        // actionStatus 16 and countNextCreateTime 2 set where the event starts and how often it
        // spawns.
        GameObject go = Make("MiniBoss1Trigger");
        Box<BoxCollider2D>(go);
        s7_MiniBoss1_StartTrigger trigger = go.AddComponent<s7_MiniBoss1_StartTrigger>();
        trigger.actionStatus = 16;
        trigger.countNextCreateTime = 2f;
        trigger.eyesBallMonster_Yellow = Engine.Prefab("Yellow");
        trigger.createEyesBallMonsterPoint = Points("Point", 7);
        trigger.fallingDownStoneAttack = Enumerable.Range(0, 15).Select(i => Stone<StoneDownAttack>("Falling" + i)).ToArray();
        trigger.lastStoneDown = Enumerable.Range(0, 6).Select(i => Stone<StoneDown>("Last" + i)).ToArray();
        trigger.weaponSupport = new[] { Engine.Prefab("WeaponA"), Engine.Prefab("WeaponB") };
        trigger.activeList = new[] { hidden };
        // One step switches the trigger on, stops the camera following, activates every object in
        // activeList and turns off the runner creator.
        Engine.Step();
        Assert.True(trigger.isON);
        Assert.False(cam.isFollowing);
        Assert.True(hidden.activeSelf);
        Assert.False(runner.isON);

        // Yellow eyeballs come in waves: 2 by 3.1 s and 6 by 9.1 s, when the falling stones have
        // started and one WeaponA has dropped; by 21.1 s there are 9, every falling stone is on,
        // two WeaponA have dropped and the last stones are still off.
        Engine.Run(3.1f);
        Assert.Equal(2, Count("Yellow(Clone)"));
        Engine.Run(6f);
        Assert.Equal(6, Count("Yellow(Clone)"));
        Assert.True(trigger.fallingDownStoneAttack[1].GetComponent<StoneDownAttack>().isON);
        Assert.Equal(1, Count("WeaponA(Clone)"));
        Engine.Run(12f);
        Assert.Equal(9, Count("Yellow(Clone)"));
        Assert.True(trigger.fallingDownStoneAttack.All(s => s.GetComponent<StoneDownAttack>().isON));
        Assert.Equal(2, Count("WeaponA(Clone)"));
        Assert.False(trigger.lastStoneDown[0].GetComponent<StoneDown>().isON);

        // Adding 90 to countNextCreateDelay moves the event on, so the ending follows within the
        // runs below.
        trigger.countNextCreateDelay += 90f;
        Engine.Run(2.2f);
        // The camera follows again, then the last stones turn on, and then the trigger destroys
        // itself and turns the runner creator back on.
        Assert.True(cam.isFollowing);
        Engine.Run(2.3f);
        Assert.True(trigger.lastStoneDown.All(s => s.GetComponent<StoneDown>().isON));
        Engine.Run(0.6f);
        Assert.True(go == null);
        Assert.True(runner.isON);
    }

    [Fact]
    public void MiniBoss1EventWithTwoPlayersReactivatesTheCreatorsItSwitchedOff()
    {
        P1(0f);
        P2(5f);
        GameObject creator = Make("Creator", new Vector3(0f, 50f, 0f), "EnemyCreator");
        Off<AlienRunnerCreator>(creator).isON = true;
        GameObject go = Make("MiniBoss1Trigger");
        Box<BoxCollider2D>(go);
        s7_MiniBoss1_StartTrigger trigger = go.AddComponent<s7_MiniBoss1_StartTrigger>();
        trigger.actionStatus = 1;
        trigger.countNextCreateTime = 2f;
        trigger.lastStoneDown = Enumerable.Range(0, 6).Select(i => Stone<StoneDown>("Last" + i)).ToArray();
        trigger.activeList = new GameObject[0];
        // With two players the creator is deactivated rather than just switched off; when the
        // trigger ends, 3.7 s later, the creator is active again with isON true.
        Engine.Step();
        Assert.True(trigger.isON);
        Assert.False(creator.activeSelf);
        Engine.Run(3.7f);
        Assert.True(go == null);
        Assert.True(creator.activeSelf);
        Assert.True(creator.GetComponent<AlienRunnerCreator>().isON);
    }

    [Fact]
    public void MiniBoss2EventSendsBlueEyeballsStonesAndTheMiniBoss()
    {
        P1(0f);
        GameObject creator = Make("Creator", new Vector3(0f, 50f, 0f), "EnemyCreator");
        Off<AlienRunnerCreator>(creator);
        GameObject go = Make("MiniBoss2Trigger");
        Box<BoxCollider2D>(go);
        s7_MiniBoss2_StartTrigger trigger = go.AddComponent<s7_MiniBoss2_StartTrigger>();
        // actionStatus 8 and countNextCreateTime 1 set where the event starts and how often it
        // spawns.
        trigger.actionStatus = 8;
        trigger.countNextCreateTime = 1f;
        trigger.eyesBallMonster_Blue = Engine.Prefab("Blue");
        trigger.eyesBallMiniBoss = Engine.Prefab("MiniBoss");
        trigger.eyesBallMiniBossSound = Engine.Prefab("MiniBossSound");
        trigger.createEyesBallMonsterPoint = Points("Point", 13);
        trigger.fallingDownStoneAttack = Enumerable.Range(0, 6).Select(i => Stone<StoneDownAttack>("Falling" + i)).ToArray();
        trigger.lastStoneDown = new[] { Stone<StoneDown>("Last") };
        trigger.activeList = new GameObject[0];
        // Here the creator is destroyed; one blue eyeball has come by 1.6 s, every falling stone
        // is on by 3.6 s, and there are four blue eyeballs by 4.1 s.
        Engine.Run(1.6f);
        Assert.True(creator == null);
        Assert.Equal(1, Count("Blue(Clone)"));
        Engine.Run(2f);
        Assert.True(trigger.fallingDownStoneAttack.All(s => s.GetComponent<StoneDownAttack>().isON));
        Engine.Run(0.5f);
        Assert.Equal(4, Count("Blue(Clone)"));

        // Pushing the delay 90 ahead yields three more blue eyeballs in a single step.
        trigger.countNextCreateDelay += 90f;
        Engine.Step();
        Assert.Equal(7, Count("Blue(Clone)"));
        // A second push brings the mini boss, its sound and the last stone, and the trigger is
        // gone 0.6 s later.
        trigger.countNextCreateDelay += 90f;
        Engine.Run(1.6f);
        Assert.Equal(1, Count("MiniBossSound(Clone)"));
        Assert.Equal(1, Count("MiniBoss(Clone)"));
        Assert.True(trigger.lastStoneDown[0].GetComponent<StoneDown>().isON);
        Engine.Run(0.6f);
        Assert.True(go == null);
    }
}

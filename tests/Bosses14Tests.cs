/*
 * Xunit tests for four boss stages, each building a small scene from the helpers at the top and
 * driving the engine with `Engine.Step` or `Engine.Run`. The tests then check what appeared or
 * vanished (by counting `(Clone)` names), positions, velocities, HP and player score. `MakeBoss3`
 * and `MakeBoss4` store what they build in the instance fields `boss3`/`zone3` and
 * `boss4`/`zone4`/`bg4`/`zoneMusic`, so a test must call the builder before reading those fields.
 * Tests that depend on difficulty or pause call `State` first, while others run with no game-state
 * object in the scene. Many tests end by asserting that `Engine.Errors` is empty, so an error
 * logged during any step fails them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Bosses14Tests : SceneTest
{
    /// <summary>
    /// Builds the game-state object with the given difficulty and selection. Its fields are plain
    /// settable, so tests change `canPause` or `isStop` on the returned instance mid-run.
    /// </summary>
    static DontDestroyPlayerSelected State(int diff, int sel = 0)
    {
        var s = Make("GameState").AddComponent<DontDestroyPlayerSelected>();
        s.difficultyStatus = diff;
        s.selected = sel;
        return s;
    }

    static Player Player1(Vector3 at)
    {
        // The player is tagged `Player` and has zero gravity, so it stays where placed unless a
        // test moves it. Its life is 3, and tests read `score` and `isDeath` from it.
        GameObject go = Make("Player", at, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        Player p = go.AddComponent<Player>();
        p.life = 3;
        return p;
    }

    static Player2P Player2(Vector3 at)
    {
        // Unlike `Player1`, this one gets no collider; tests only use it for its `spWeaponState`.
        GameObject go = Make("Player2P", at, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Player2P p = go.AddComponent<Player2P>();
        p.life = 3;
        return p;
    }

    // A player's bullet, still, at the given place; its state gives the damage.
    static GameObject Shot(Vector3 at, int atk, bool twoP = false)
    {
        // The tag decides whose bullet it is: `Bullet2P` with a `BulletState2P`, otherwise
        // `Bullet` with a `BulletState`. `BulletAtk` is the damage, so one `Shot` placed on a
        // target's position is one hit of `atk`.
        GameObject go = Make("Shot", at, twoP ? "Bullet2P" : "Bullet");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        if (twoP) { var s = go.AddComponent<BulletState2P>(); s.BulletAtk = atk; s.bulletFinish = Engine.Prefab("Spark"); }
        else { var s = go.AddComponent<BulletState>(); s.BulletAtk = atk; s.bulletFinish = Engine.Prefab("Spark"); }
        return go;
    }

    /// <summary>
    /// Compares by distance with a 0.001 tolerance, because positions and velocities built from
    /// repeated float steps rarely match exactly.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

    static Transform Point(float x, float y) { return Make("Point", new Vector3(x, y)).transform; }

    static AudioSource Music()
    {
        GameObject go = Make("BG_music");
        AudioSource audio = go.AddComponent<AudioSource>();
        go.AddComponent<BG_music>();
        return audio;
    }

    /// <summary>
    /// Matches names exactly, so clones are looked up as `"Name(Clone)"`. The order of
    /// `FindObjectsOfType` is not fixed, so callers compare a single position or sort the result
    /// first.
    /// </summary>
    static Vector3[] At(string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.position).ToArray(); }
    /// <summary>
    /// Rounds Z rotations to whole degrees and sorts them. `eulerAngles` reports 0..360, so a -30°
    /// bomb reads as 330 (see the triple-bomb test).
    /// </summary>
    static float[] AnglesZ(string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => (float)System.Math.Round(t.eulerAngles.z)).OrderBy(z => z).ToArray(); }

    // ---- Boss 1 ----

    [Fact]
    public void Boss1CoreTakesItsDifficultyHPThenDiesAndClearsTheStage()
    {
        State(0);
        Player p = Player1(new Vector3(-8f, 0f));
        AudioSource bg = Music();
        // The core is parented under the group, and the test expects the whole group to be gone
        // once the core dies.
        GameObject group = Make("BossGroup");
        GameObject core = Make("Boss", Vector3.zero, "Enemy");
        core.transform.SetParent(group.transform);
        Box<BoxCollider2D>(core, 2f, 2f);
        Boss boss = core.AddComponent<Boss>();
        boss.BossGroup = group;
        boss.BossDeathHaveSound = Engine.Prefab("BigBoom");
        boss.BossDeathNoSound = Engine.Prefab("Boom");
        boss.state1_Finish = Engine.Prefab("State1_Finish");
        boss.DeathEffectP0 = Point(0f, 0f); boss.DeathEffectP1 = Point(1f, 1f); boss.DeathEffectP2 = Point(-1f, 1f);
        boss.DeathEffectP3 = Point(1f, -1f); boss.DeathEffectP4 = Point(-1f, -1f);
        // An unrelated `Enemy` far away and a `WallRight` are added only to check that the boss
        // death removes both.
        GameObject gunner = Make("Gunner", new Vector3(20f, 0f), "Enemy");
        GameObject wall = Make("WallRight");
        wall.AddComponent<WallRight>();
        Engine.Step();

        // At difficulty 0, 274 damage must not kill the core while one more point does, which pins
        // its HP to 275. Each hit is worth 5 score.
        Shot(Vector3.zero, 274);
        Engine.Run(0.1f);
        Assert.True(group != null);
        Assert.Equal(5, p.score);

        Shot(Vector3.zero, 1);
        Engine.Step();
        Assert.True(group == null && core == null && gunner == null && wall == null);
        // Five death-effect points give one big boom with sound plus four silent ones.
        Assert.Equal(1, Count("BigBoom(Clone)"));
        Assert.Equal(4, Count("Boom(Clone)"));
        Assert.Equal(new[] { Vector3.zero }, At("State1_Finish(Clone)"));
        Assert.True(p.isDeath);
        Assert.Equal(0f, bg.volume);
        // Two hits at 5 each plus the 23000 kill award.
        Assert.Equal(5 + 5 + 23000, p.score);
        // Running on must not add a second big boom, so the death sequence fires only once.
        Engine.Run(0.1f);
        Assert.Equal(1, Count("BigBoom(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    static LeftGun Left(float[] angles)
    {
        GameObject go = Make("LeftGun", new Vector3(-3f, 0f), "Enemy");
        Box<BoxCollider2D>(go);
        LeftGun g = go.AddComponent<LeftGun>();
        g.EnemyDeath = Engine.Prefab("LeftDeath");
        g.EnemyBullet = Engine.Prefab("LeftShell");
        g.shootAngles = angles;
        return g;
    }

    static RightGun Right(float[] angles)
    {
        GameObject go = Make("RightGun", new Vector3(3f, 0f), "Enemy");
        Box<BoxCollider2D>(go);
        RightGun g = go.AddComponent<RightGun>();
        g.EnemyDeath = Engine.Prefab("RightDeath");
        g.EnemyBullet = Engine.Prefab("RightShell");
        g.shootAngles = angles;
        return g;
    }

    /// <summary>
    /// Seven candidate angles. Shells are checked only for having one of these, since the pick is
    /// random.
    /// </summary>
    static readonly float[] GunAngles = { 10f, 20f, 30f, 40f, 50f, 60f, 70f };

    [Fact]
    public void Boss1GunsShootAtRandomAnglesAndTheLeftOneRagesWhenTheRightDies()
    {
        State(0);
        Player p = Player1(new Vector3(0f, -5f));
        LeftGun left = Left(GunAngles);
        RightGun right = Right(GunAngles);
        // By 2.1 s only the left gun has fired, and by 5.2 s the right has fired once and the left
        // twice. The two guns therefore start on different schedules.
        Engine.Run(2.1f);
        Assert.Equal(1, Count("LeftShell(Clone)"));
        Assert.Contains(AnglesZ("LeftShell(Clone)")[0], GunAngles);
        Assert.Equal(0, Count("RightShell(Clone)"));
        Engine.Run(3.1f);
        Assert.Equal(1, Count("RightShell(Clone)"));
        Assert.Equal(2, Count("LeftShell(Clone)"));

        // 150 damage kills the right gun at difficulty 0. The 3002 score covers both the hit and
        // the kill award.
        Shot(right.transform.position, 150);
        Engine.Step();
        Assert.True(right == null);
        Assert.Equal(1, Count("RightDeath(Clone)"));
        Assert.Equal(3002, p.score);
        int before = Count("LeftShell(Clone)");
        // Once the right gun is gone, the left one fires four shells in 4 s, faster than its
        // earlier pace.
        Engine.Run(4f);
        Assert.Equal(before + 4, Count("LeftShell(Clone)"));

        // 199 damage is not enough for the left gun at difficulty 0, so it survives.
        Shot(left.transform.position, 199);
        Engine.Step();
        Assert.True(left != null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RightGunRagesWithTwoShotsAnEighthOfItsIntervalApart()
    {
        State(3);
        LeftGun left = Left(GunAngles);
        Right(GunAngles);
        Engine.Step();
        Shot(left.transform.position, 420);
        Engine.Step();
        Assert.True(left == null);
        // The run lasts four eighths of the 3.5 s interval the test assumes (3.5 / 8 × 4 = 1.75
        // s), plus 0.05 s of margin. Within that span the raging right gun is expected to emit 8
        // shells.
        Engine.Run(3.5f / 8f * 4f + 0.05f);
        Assert.Equal(8, Count("RightShell(Clone)"));
    }

    [Fact]
    public void Boss1GunShellIsThrownAlongItsRotationFallsAndBurstsOnAPlatform()
    {
        GameObject boom = Engine.Prefab("ShellBoom");
        // The burst prefab carries its own 0.5 s lifetime, and the end of the test checks that it
        // is gone after that time.
        boom.AddComponent<Boss1BulletBoom>().Boom_TimeOfDeath = 0.5f;
        GameObject shell = Make("Shell");
        // Rotated -90°, the shell's local up points along +X, which is why it travels right.
        shell.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        Rigidbody2D body = shell.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        Box<CircleCollider2D>(shell);
        Boss1GunBullet s = shell.AddComponent<Boss1GunBullet>();
        s.bulletBoom = boom; s.BulletSpeed = 5f; s.BulletSpinningSpeed = 90f; s.gravity = 1f;
        Box<BoxCollider2D>(Make("Platform", new Vector3(0f, -3f), "OneWay"), 40f, 0.2f, false);

        // After one step x = 0.1, which is speed 5 × 0.02 s. Y falls by 0.02 and then by a further
        // 0.04 (0 → -0.02 → -0.06), because gravity 1 lowers the vertical speed by 1 per step. The
        // spin is the negative of `BulletSpinningSpeed`.
        Engine.Step();
        Assert.Equal(-90f, body.angularVelocity);
        Near(new Vector3(0.1f, -0.02f), shell.transform.position);
        Engine.Step();
        Near(new Vector3(0.2f, -0.06f), shell.transform.position);
        Engine.Run(0.5f);
        Assert.True(shell == null);
        Assert.Equal(1, Count("ShellBoom(Clone)"));
        // The platform top is at about -2.9, so the burst is expected just above it rather than at
        // the shell's last free-fall spot.
        Assert.InRange(At("ShellBoom(Clone)")[0].y, -2.8f, -2.3f);
        Engine.Run(0.5f);
        Assert.Equal(0, Count("ShellBoom(Clone)"));
    }

    [Fact]
    public void GunShellHangsWhileTheGameIsStoppedAndVanishesOnABulletKiller()
    {
        DontDestroyPlayerSelected state = State(0);
        // With both `canPause` and `isStop` set, the shell must not move at all. Clearing `isStop`
        // resumes motion from rest, so one step drops it by exactly 0.02.
        state.canPause = true;
        state.isStop = true;
        GameObject shell = Make("Shell");
        shell.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<CircleCollider2D>(shell);
        Boss1GunBullet s = shell.AddComponent<Boss1GunBullet>();
        s.gravity = 1f;
        s.bulletBoom = Engine.Prefab("ShellBoom");
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, shell.transform.position);
        state.isStop = false;
        Engine.Step();
        Assert.Equal(-0.02f, shell.transform.position.y, 4);
        // Unlike a platform, a `BulletKiller` overlap removes the shell without spawning the
        // burst.
        Box<BoxCollider2D>(Make("Killer", Vector3.zero, "BulletKiller"), 5f, 5f, false);
        Engine.Step();
        Assert.True(shell == null);
        Assert.Equal(0, Count("ShellBoom(Clone)"));
    }

    /// <summary>
    /// The creator sits at (0, 5) with a collider, so an object placed on the same spot overlaps
    /// it; `every` is the drop interval in seconds.
    /// </summary>
    static AttackBoss1WeaponCreator LCreator(float every)
    {
        GameObject go = Make("WeaponCreator", new Vector3(0f, 5f));
        Box<BoxCollider2D>(go);
        var c = go.AddComponent<AttackBoss1WeaponCreator>();
        c.countCreateWeaponTime = every;
        c.weaponL = Engine.Prefab("L"); c.weaponYellowL = Engine.Prefab("YellowL"); c.weaponBlueL = Engine.Prefab("BlueL");
        c.weaponGreenL = Engine.Prefab("GreenL"); c.weaponPurpleL = Engine.Prefab("PurpleL");
        return c;
    }

    [Fact]
    public void Boss1WeaponCreatorStartsOnState1FinalAndDropsLPlusYellowUntilTheBossGoes()
    {
        State(0);
        Player1(new Vector3(-8f, 0f));
        GameObject boss = Make("Boss");
        boss.AddComponent<Boss>();
        var creator = LCreator(3f);
        // For the first second nothing is expected to drop. The `State1_Final` object then appears
        // on top of the creator, and drops start 3 s later.
        Engine.Run(1f);
        Box<BoxCollider2D>(Make("State1_Final", new Vector3(0f, 5f)));
        Engine.Run(2.9f);
        Assert.Equal(0, Count("L(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(1, Count("L(Clone)"));
        // Without a special weapon on the player, each drop is a plain L plus a yellow L, both at
        // the creator's position.
        Assert.Equal(new[] { new Vector3(0f, 5f) }, At("YellowL(Clone)"));
        // Destroying the boss object makes the creator remove itself within 0.1 s.
        Object.Destroy(boss);
        Engine.Run(0.1f);
        Assert.True(creator == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SpecialWeaponHolderGetsBlueGreenAndPurpleDropsNeverYellow()
    {
        State(0);
        Make("Boss").AddComponent<Boss>();
        Player1(Vector3.zero).spWeaponState = true;
        // `isON` is forced here instead of waiting for `State1_Final`. A 0.1 s interval over 6 s
        // gives roughly sixty drops, enough to check the colour weights.
        LCreator(0.1f).isON = true;
        Engine.Run(6f);
        int blue = Count("BlueL(Clone)"), green = Count("GreenL(Clone)"), purple = Count("PurpleL(Clone)");
        Assert.Equal(0, Count("YellowL(Clone)"));
        Assert.Equal(Count("L(Clone)"), blue + green + purple);
        // Every L comes paired with exactly one coloured variant and yellow never appears. The
        // inequalities assume blue is picked more than twice as often as purple and green more
        // often than purple; they are statistical over about sixty random picks.
        Assert.True(purple > 0 && blue > 2 * purple && green > purple);
    }

    [Fact]
    public void Stage3And4CreatorsDropEvery12SecondsOnceOnWhatever2PHolds()
    {
        GameObject boss3 = Make("Boss3");
        Boss3 b = boss3.AddComponent<Boss3>();
        // The Boss3 fields are set only so that it can run alongside the creators, and its finish
        // counter of 1000 keeps it from finishing during the test.
        b.HP = 100f; b.bullet2_ShootPosition = boss3.transform; b.countFinishTime = 1000f;
        var s = Make("WeaponSCreator").AddComponent<WeaponSCreator>();
        // With a counter of 11.5 and a 12 s period, the first drop is due 0.5 s in. That explains
        // the nothing-at-0.45 and one-at-0.55 checks. The F creator never has `isON` set, yet it
        // is expected to drop as well.
        s.isON = true; s.countCreateWeaponTime = 11.5f;
        s.weaponS = Engine.Prefab("S"); s.weaponYellowS = Engine.Prefab("YellowS"); s.weaponBlueS = Engine.Prefab("BlueS");
        s.weaponGreenS = Engine.Prefab("GreenS"); s.weaponPurpleS = Engine.Prefab("PurpleS");
        var f = Make("WeaponFCreator").AddComponent<WeaponFCreator>();
        f.countCreateWeaponTime = 11.5f;
        f.weaponF = Engine.Prefab("F"); f.weaponYellowF = Engine.Prefab("YellowF"); f.weaponBlueF = Engine.Prefab("BlueF");
        f.weaponGreenF = Engine.Prefab("GreenF"); f.weaponPurpleF = Engine.Prefab("PurpleF");
        Engine.Run(0.45f);
        Assert.Equal(0, Count("S(Clone)") + Count("F(Clone)"));
        Engine.Run(0.1f);
        Assert.Equal(1, Count("YellowS(Clone)"));
        Assert.Equal(1, Count("YellowF(Clone)"));
        // From here the boss is gone and player 2 holds the special weapon. After 12.1 s each
        // creator has dropped a second time, but the yellow total stays at 2, so the second drops
        // are not yellow.
        Object.Destroy(boss3);
        Player1(Vector3.zero);
        Player2(Vector3.zero).spWeaponState = true;
        Engine.Run(12.1f);
        Assert.Equal(2, Count("S(Clone)"));
        Assert.Equal(2, Count("F(Clone)"));
        Assert.Equal(2, Count("YellowS(Clone)") + Count("YellowF(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BridgeBlowsUpAtItsThreePointsJustOver04SecondsAfterAPlayerSteppedOn()
    {
        GameObject bridge = Make("Bridge");
        Box<BoxCollider2D>(bridge, 6f, 0.5f);
        Bridge b = bridge.AddComponent<Bridge>();
        b.boom = Engine.Prefab("BridgeBoom");
        b.boomPoint01 = Point(-2f, 0f); b.boomPoint02 = Point(0f, 0f); b.boomPoint03 = Point(2f, 0f);
        Player p = Player1(new Vector3(0f, 5f));
        Engine.Run(1f);
        // The player is moved onto the bridge's top edge after 1 s. The three booms must not exist
        // at 0.38 s, but must exist, together with the bridge being gone, by 0.44 s.
        p.transform.position = new Vector3(1f, 0.5f);
        Engine.Run(0.38f);
        Assert.Equal(0, Count("BridgeBoom(Clone)"));
        Engine.Run(0.06f);
        Assert.True(bridge == null);
        Assert.Equal(new[] { -2f, 0f, 2f }, At("BridgeBoom(Clone)").Select(v => v.x).OrderBy(x => x));
    }
    // ---- Boss 2 ----

    static HandSPR Hand(int startPoint)
    {
        GameObject go = Make("HandSPR");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        // The hand starts rising at 1 unit/s. The Boss2 test checks that this velocity is zeroed
        // before the hand shoots.
        go.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 1f);
        Box<CircleCollider2D>(go);
        HandSPR h = go.AddComponent<HandSPR>();
        h.HP = 99;
        h.handDeath = Engine.Prefab("HandDeath");
        h.handBullet = Engine.Prefab("HandShot");
        h.angles = new[] { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f };
        // Seven path points at x = -6, -4, … 6 and y = 4. `startPoint` selects one, so index 2 is
        // (-2, 4).
        h.pathOfPoint = Enumerable.Range(0, 7).Select(i => Point(i * 2f - 6f, 4f)).ToArray();
        h.handMoveSpeed = 5f;
        h.pointDone = 0.1f;
        h.countFinishLoopPoint = startPoint;
        return h;
    }

    [Fact]
    public void Boss2HandWakesWithBoss2GoesToItsPointShoots8WaysAndCanBeShotDown()
    {
        State(0);
        Player p = Player1(new Vector3(0f, -8f));
        HandSPR hand = Hand(2);
        Rigidbody2D body = hand.GetComponent<Rigidbody2D>();
        Engine.Run(0.5f);
        Assert.Equal("Untagged", hand.tag);
        Boss2 boss = Make("Boss2").AddComponent<Boss2>();
        // The disabled Boss2 only has to exist. One step later the hand has switched from
        // `Untagged` to `Enemy`.
        boss.enabled = false;
        boss.HP = 100;
        Engine.Step();
        Assert.Equal("Enemy", hand.tag);
        // At 2.5 s the hand has stopped and has not shot yet. By 3.5 s it sits within 0.1 of (-2,
        // 4) and has fired once along each of the eight angles.
        Engine.Run(2f);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0, Count("HandShot(Clone)"));
        Engine.Run(1f);
        Assert.InRange(Vector3.Distance(new Vector3(-2f, 4f), hand.transform.position), 0f, 0.1f);
        Assert.Equal(new[] { 0f, 45f, 90f, 135f, 180f, 225f, 270f, 315f }, AnglesZ("HandShot(Clone)"));
        // No second volley comes within the next 3.6 s, but one does within the following 2 s,
        // giving 16 shots.
        Engine.Run(3.6f);
        Assert.Equal(8, Count("HandShot(Clone)"));
        Engine.Run(2f);
        Assert.Equal(16, Count("HandShot(Clone)"));

        // HP is 1 after 19 damage, so the hand's HP at that point is 20, not the 99 set in `Hand`.
        // The scores are 5 per hit plus 1000 for the kill: 5 + 5 + 1000 = 1010.
        Shot(hand.transform.position, 19);
        Engine.Step();
        Assert.Equal(1, hand.HP);
        Assert.Equal(5, p.score);
        Shot(hand.transform.position, 1);
        Engine.Step();
        Assert.True(hand == null);
        Assert.Equal(1, Count("HandDeath(Clone)"));
        Assert.Equal(1010, p.score);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HandTakesNoHitsBeforeBoss2AndDiesWithoutScoreWithBoss2()
    {
        Player p = Player1(new Vector3(0f, -8f));
        HandSPR hand = Hand(0);
        // Before Boss2 exists, the hand takes no damage. With no game-state object in this scene,
        // the appearance of Boss2 destroys the hand with its death effect and adds no score.
        Shot(Vector3.zero, 50);
        Engine.Run(0.1f);
        Assert.Equal(99, hand.HP);
        Make("Boss2").AddComponent<Boss2>().enabled = false;
        Engine.Step();
        Assert.True(hand == null);
        Assert.Equal(1, Count("HandDeath(Clone)"));
        Assert.Equal(0, p.score);
    }

    [Fact]
    public void HandSwingRisesFor2SecondsThenZigZagsAndSwitchesSideEachCycle()
    {
        GameObject go = Make("HandTest");
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        Box<CircleCollider2D>(go);
        HandTest h = go.AddComponent<HandTest>();
        h.handStart = Point(0f, 0f);
        h.handDistance = 1f;
        h.handStartMoveSpeed = 0.1f;
        h.changeDirectionTime = 1f;
        h.moveX_Speed = 1f;
        h.moveY_Speed = 0.1f;
        h.handLeftNow = true;
        // The hand rises for just under 2 s and is still moving up. Shortly after 2 s its velocity
        // is zero. It then zigzags with negative X (left side) and Y flipping from up to down, and
        // within another 0.5 s its side flags swap to right.
        Engine.Run(1.9f);
        Assert.True(go.transform.position.y > 1f && body.velocity.y > 0f);
        Engine.Run(0.12f);
        Assert.Equal(Vector2.zero, body.velocity);
        Engine.Run(0.4f);
        Assert.True(body.velocity.x < 0f && body.velocity.y > 0f);
        Engine.Run(0.2f);
        Assert.True(body.velocity.x < 0f && body.velocity.y < 0f);
        Assert.True(h.handLeftNow);
        Engine.Run(0.5f);
        Assert.True(h.handRightNow && !h.handLeftNow);
    }

    [Fact]
    public void LaserChargeFadesInSpinsShrinksAndGoesAt28SecondsThenTheBeamTiltsByBoss2Scan()
    {
        GameObject ready = Make("LaserReady");
        SpriteRenderer sprite = ready.AddComponent<SpriteRenderer>();
        ready.AddComponent<LaserReady>().scaleSpeed = 1f;
        // Per step, alpha rises by 0.03 and Z turns by -40° (read as 320). Scale shrinks by 0.02
        // and then by 0.04, so the shrink speeds up.
        Engine.Step();
        Assert.Equal(0.03f, sprite.color.a, 4);
        Assert.Equal(320f, ready.transform.eulerAngles.z, 1);
        Assert.Equal(0.98f, ready.transform.localScale.x, 4);
        Engine.Step();
        Assert.Equal(0.06f, sprite.color.a, 4);
        Assert.Equal(0.94f, ready.transform.localScale.x, 4);
        Engine.Run(1f);
        // After about 1.04 s, alpha sits between 0.8 and 0.831 instead of following 0.03 per step.
        Assert.InRange(sprite.color.a, 0.8f, 0.831f);
        // The charge still exists at 2.74 s and is gone by 2.84 s.
        Engine.Run(1.7f);
        Assert.True(ready != null);
        Engine.Run(0.1f);
        Assert.True(ready == null);

        Boss2 boss = Make("Boss2").AddComponent<Boss2>();
        boss.enabled = false;
        // With Boss2 scanning in this mode, the beam is expected to tilt to X 45° and Y 315°. It
        // starts at alpha 0.8, grows by 0.02 per step, and lasts between 2.92 and 3.02 s.
        boss.ScanInLeft02 = true;
        GameObject beam = Make("LaserFinish");
        SpriteRenderer beamSprite = beam.AddComponent<SpriteRenderer>();
        beam.AddComponent<LaserFinish>().scaleSpeed = 1f;
        Engine.Step();
        Assert.Equal(0.8f, beamSprite.color.a);
        Assert.Equal(1.02f, beam.transform.localScale.x, 4);
        Assert.Equal(45f, beam.transform.eulerAngles.x, 1);
        Assert.Equal(315f, beam.transform.eulerAngles.y, 1);
        Engine.Run(2.9f);
        Assert.True(beam != null);
        Engine.Run(0.1f);
        Assert.True(beam == null);
    }

    // ---- Boss 3 ----

    [Fact]
    public void Boss3EntranceSpawnsTheBossWhenTheCameraArrivesAndStopsPausing()
    {
        DontDestroyPlayerSelected state = State(0);
        state.canPause = true;
        // The entrance and the camera each carry a collider. At x = 0 they do not touch, but with
        // the camera moved to x = 8 they overlap and the boss is spawned at `Boss3CreatePosition`.
        GameObject start = Make("Boss3Start", new Vector3(10f, 0f));
        Box<BoxCollider2D>(start);
        Boss3Start s = start.AddComponent<Boss3Start>();
        s.Boss3 = Engine.Prefab("Boss3");
        s.Boss3CreatePosition = Point(12f, 3f);
        GameObject cam = Make("Main Camera", Vector3.zero, "MainCamera");
        cam.AddComponent<Camera>();
        Box<BoxCollider2D>(cam, 4f, 4f);
        Engine.Run(0.5f);
        Assert.Equal(0, Count("Boss3(Clone)"));
        cam.transform.position = new Vector3(8f, 0f);
        Engine.Step();
        // Spawning turns pausing off and removes the entrance itself.
        Assert.False(state.canPause);
        Assert.Equal(new[] { new Vector3(12f, 3f) }, At("Boss3(Clone)"));
        Assert.True(start == null);
    }

    Boss3 boss3;
    GameObject zone3;

    Boss3 MakeBoss3(float hp)
    {
        // The object is named like a spawned clone. The Animator goes on a child, so tests read it
        // through `GetComponentInChildren`.
        GameObject go = Make("Boss3(Clone)");
        Animator anim = Make("Body").AddComponent<Animator>();
        anim.transform.SetParent(go.transform);
        boss3 = go.AddComponent<Boss3>();
        boss3.HP = hp;
        boss3.Finish_Music = Engine.Prefab("FinishMusic");
        boss3.Boss3_Bullet = Engine.Prefab("B3Shot");
        boss3.Boss3_Bullet2 = Engine.Prefab("B3Shot2");
        boss3.Boss3_Death = Engine.Prefab("B3Death");
        boss3.attackLeftPosition = Point(-1f, 0f);
        boss3.attackRightPosition = Point(1f, 0f);
        boss3.bullet2_ShootPosition = Point(0f, 1f);
        // Seven teleport points at x = -9, -6, … 9 and y = 2.
        boss3.Boss3_Position = Enumerable.Range(0, 7).Select(i => Point(i * 3f - 9f, 2f)).ToArray();
        // Every phase timer is 0.5 s, so a full cycle fits well inside the 5 s loop of the cycle
        // test.
        boss3.countFinishTime = boss3.countComeTime = boss3.countStandTime = boss3.countOpenTime = 0.5f;
        boss3.countChangeOpenTime = boss3.countCloseTime = boss3.countChangeCloseTime = 0.5f;
        // The attack zone is far below the boss and has its own 2×2 collider, so shots placed on
        // it hit only the zone.
        zone3 = Make("Boss3AttackZone", new Vector3(0f, -20f));
        Box<BoxCollider2D>(zone3, 2f, 2f);
        zone3.AddComponent<Boss3AttackZone>();
        return boss3;
    }

    [Fact]
    public void Boss3GoesThroughComeStandOpenShootCloseAndTeleports()
    {
        Boss3 b = MakeBoss3(100f);
        Animator anim = b.GetComponentInChildren<Animator>();
        var statuses = new System.Collections.Generic.List<int> { 0 };
        string zoneTagAtShots = null;
        // Records each change of the `Status` animator integer until it returns to 0 after a full
        // pass, with a 5 s cap. It also notes the zone tag the first time status 5 is seen.
        while (Time.time < 5f)
        {
            Engine.Step();
            int status = anim.GetInteger("Status");
            if (status != statuses.Last()) statuses.Add(status);
            if (status == 5 && zoneTagAtShots == null) zoneTagAtShots = zone3.tag;
            if (status == 0 && statuses.Count > 7) break;
        }
        // The full cycle must be 0 through 6 and back to 0. The zone is an `Enemy` only during
        // status 5 and `Untagged` afterwards.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 0 }, statuses);
        Assert.Equal("Enemy", zoneTagAtShots);
        Assert.Equal("Untagged", zone3.tag);
        Assert.Equal(6, Count("B3Shot(Clone)"));
        Assert.Equal(2, Count("B3Shot2(Clone)"));
        // After the cycle the boss stands exactly on one of the seven teleport points.
        Assert.Contains(b.transform.position, b.Boss3_Position.Select(t => t.position));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Boss3HitBoxHalvesItIntoCrazyModeThenKillsItAndClearsTheZone()
    {
        Player p = Player1(new Vector3(0f, -8f));
        AudioSource bg = Music();
        Boss3 b = MakeBoss3(100f);
        GameObject box = Make("WeaponBox", new Vector3(5f, 5f), "WeaponBox");
        GameObject border = Make("Border", new Vector3(9f, 0f), "Border");
        GameObject first = Shot(zone3.transform.position, 60);
        Engine.Step();
        // The first shot is removed at once so that it cannot keep touching the zone. The expected
        // HP of 90 after 60 damage and the score of 3 describe how a zone hit counts.
        Object.Destroy(first);
        Assert.Equal(90f, b.HP);
        Assert.Equal(3, p.score);
        Engine.Run(2.1f);
        Assert.Equal(5, Count("B3Shot2(Clone)"));
        // The second shot is offset by 1 and still inside the 2×2 zone. It must kill the boss and
        // also remove every `WeaponBox` and `Border` object.
        Shot(zone3.transform.position + Vector3.right, 90);
        Engine.Step();
        Assert.True(b == null && box == null && border == null);
        Assert.Equal(1, Count("B3Death(Clone)"));
        Assert.Equal(1, Count("FinishMusic(Clone)"));
        // Two zone hits at 3 each plus the 35000 kill award.
        Assert.Equal(6 + 35000, p.score);
        Assert.True(p.isDeath);
        Assert.Equal(0f, bg.volume);
    }

    [Fact]
    public void Boss3ShotFliesAwayDropsThenDashesAtThePlayer()
    {
        State(0);
        Player p = Player1(new Vector3(6f, -3f));
        GameObject boss = Make("Boss3");
        Boss3 b = boss.AddComponent<Boss3>();
        // A Boss3 is present with the shot, with its finish counter set high so that it never
        // finishes.
        b.HP = 100f; b.bullet2_ShootPosition = boss.transform; b.countFinishTime = 1000f;
        GameObject shot = Make("B3Shot", new Vector3(1f, 0f));
        Rigidbody2D body = shot.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        Box<CapsuleCollider2D>(shot);
        Boss3_Bullet s = shot.AddComponent<Boss3_Bullet>();
        s.bulletDeath = Engine.Prefab("B3ShotDeath");
        s.moveSpeed = 2f;
        Engine.Step();
        // The shot first flies away from the boss (+X at speed 2) with HP 2. After about 0.88 s it
        // turns straight down.
        Assert.Equal(new Vector2(2f, 0f), body.velocity);
        Assert.Equal(2, s.HP);
        Engine.Run(0.86f);
        Assert.Equal(new Vector2(0f, -2f), body.velocity);
        Engine.Run(1.6f);
        // About 1.6 s later it dashes at speed 2 along +X at roughly the player's height of -3,
        // and it keeps that course.
        Assert.Equal(new Vector2(2f, 0f), body.velocity);
        Assert.InRange(shot.transform.position.y, -3.1f, -2.9f);
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(2f, 0f), body.velocity);

        // Two damage matches its HP of 2, so one shot destroys it: 1 for the hit plus 5 for the
        // kill.
        Shot(shot.transform.position, 2);
        Engine.Step();
        Assert.True(shot == null);
        Assert.Equal(1, Count("B3ShotDeath(Clone)"));
        Assert.Equal(1 + 5, p.score);
        Assert.Empty(Engine.Errors);
    }
    // ---- Boss 4 ----

    Boss4 boss4;
    GameObject zone4;
    AudioSource bg4, zoneMusic;

    // The boss-4 zone: floor, walls, corner markers, the music, WallRight, and the boss with its sensors and hit box.
    Boss4 MakeBoss4(float hp)
    {
        // The layer masks built from these layers are what the boss's ground and wall sensors test
        // against.
        int groundLayer = LayerMask.NameToLayer("Ground"), wallLayer = LayerMask.NameToLayer("Wall");
        GameObject floor = Make("Floor", new Vector3(0f, -2f), "Solid");
        floor.layer = groundLayer;
        // The floor is 20 wide and 2 tall around y = -2, so its top is y = -1. The 1×2 boss
        // capsule centred at the origin therefore rests on it.
        Box<BoxCollider2D>(floor, 20f, 2f, false);
        // Walls at x = ±7 with width 2 have inner faces at x = ±6, which bound the boss in the
        // running test.
        foreach (float x in new[] { -7f, 7f })
        {
            GameObject wall = Make("Wall", new Vector3(x, 2f), "Solid");
            wall.layer = wallLayer;
            Box<BoxCollider2D>(wall, 2f, 6f, false);
        }
        Make("GroundL", new Vector3(-6f, -1f)).AddComponent<GroundL>();
        Make("GroundR", new Vector3(6f, -1f)).AddComponent<GroundR>();
        bg4 = Music();
        GameObject zm = Make("BossZone_Music");
        zoneMusic = zm.AddComponent<AudioSource>();
        zm.AddComponent<BossZone_Music>();
        Make("WallRight", new Vector3(9f, 0f)).AddComponent<WallRight>();

        GameObject go = Make("Boss4");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<CapsuleCollider2D>().size = new Vector2(1f, 2f);
        boss4 = go.AddComponent<Boss4>();
        // Local helper that adds a named child at a local offset, so sensors and the shoot point
        // move and flip with the boss.
        Transform Child(string name, float x, float y) { Transform t = Make(name).transform; t.SetParent(go.transform); t.localPosition = new Vector3(x, y); return t; }
        Child("Body", 0f, 0f).gameObject.AddComponent<Animator>();
        boss4.shootPoint = Child("ShootPoint", -0.6f, 0f);
        boss4.groundSensor = Child("GroundSensor", 0f, -1f);
        // The boss fields take colliders directly. A 1.2-wide ground strip sits under the feet and
        // a small wall probe sits 0.6 in front on the shooting side.
        boss4.groundLRSensor = Box<BoxCollider2D>(Child("GroundLRSensor", 0f, -1f).gameObject, 1.2f, 0.2f, false);
        boss4.wallSensor = Box<BoxCollider2D>(Child("WallSensor", -0.6f, 0f).gameObject, 0.1f, 0.1f, false);
        boss4.wall = 1 << wallLayer;
        boss4.ground = 1 << groundLayer;
        boss4.BossDeath = Engine.Prefab("B4Death");
        boss4.Finish_Music = Engine.Prefab("FinishMusic");
        boss4.Bullet = Engine.Prefab("B4Shot");
        boss4.HP = hp;
        boss4.moveSpeed = 3f; boss4.jumpHeight = 5f; boss4.gravity = 1f;
        boss4.countActionTime = 0.5f; boss4.countJumpTime = 1f; boss4.countRunTime = 1f; boss4.countAttackTime = 0.3f;
        // The attack zone is a child with its own 1×2 box. Shots placed on the boss's position hit
        // this zone.
        zone4 = Make("Boss4AttackZone");
        zone4.transform.SetParent(go.transform);
        Box<BoxCollider2D>(zone4, 1f, 2f);
        zone4.AddComponent<Boss4AttackZone>();
        return boss4;
    }

    [Fact]
    public void Boss4RunsJumpsAndShootsOnceOnThenDiesOfZoneHitsAndClearsTheZone()
    {
        Player p = Player1(new Vector3(0f, 8f));
        Boss4 b = MakeBoss4(100f);
        Animator anim = b.GetComponentInChildren<Animator>();
        GameObject eShot = Make("EShot", new Vector3(3f, 5f), "E_Bullet");
        GameObject border = Make("Border", new Vector3(9f, 5f), "Border");
        // For the first second, before `isON`, the zone is `Untagged` and the boss does not move.
        Engine.Run(1f);
        Assert.Equal("Untagged", zone4.tag);
        Assert.Equal(Vector3.zero, b.transform.position);
        b.isON = true;
        var actions = new System.Collections.Generic.HashSet<int>();
        float lowest = 0f, highest = 0f;
        // 500 steps with the boss on. Every action state seen is recorded, along with the lowest X
        // and the highest Y, to prove it ran left past -2 and jumped above 0.3.
        for (int i = 0; i < 500; i++)
        {
            Engine.Step();
            actions.Add(anim.GetInteger("ActionStatus"));
            lowest = Mathf.Min(lowest, b.transform.position.x);
            highest = Mathf.Max(highest, b.transform.position.y);
        }
        Assert.Equal("Enemy", zone4.tag);
        Assert.True(anim.GetBool("isON"));
        // All four action states 0 to 3 must appear, and the boss must end inside the walls and
        // near the floor.
        Assert.Equal(new[] { 0, 1, 2, 3 }, actions.OrderBy(a => a));
        Assert.True(Count("B4Shot(Clone)") > 0);
        Assert.True(lowest < -2f && highest > 0.3f);
        Assert.InRange(b.transform.position.x, -6f, 6f);
        Assert.InRange(b.transform.position.y, -0.2f, 3f);

        // A single 100-damage hit kills a 100-HP boss. The kill also removes `E_Bullet`, `Border`
        // and `WallRight` objects, and mutes both music sources. The score is 10 for the hit plus
        // 20000.
        Shot(b.transform.position, 100);
        Engine.Step();
        Assert.True(b == null && eShot == null && border == null);
        Assert.Equal(0, Count("WallRight"));
        Assert.Equal(1, Count("B4Death(Clone)"));
        Assert.Equal(1, Count("FinishMusic(Clone)"));
        Assert.Equal(10 + 20000, p.score);
        Assert.True(p.isDeath);
        Assert.Equal(0f, bg4.volume);
        Assert.Equal(0f, zoneMusic.volume);
        Assert.Empty(Engine.Errors);
    }
    [Fact]
    public void Boss4TurnsOnceAtAWallAndGoesCrazyBelow30PercentHP()
    {
        State(2);
        // At difficulty 2, HP is expected to be 1050 regardless of the 0 passed in: 420 damage
        // leaves 630, and 316 more leaves 314. That is under 30% of 1050 (315), so crazy mode
        // starts.
        Boss4 b = MakeBoss4(0f);
        Animator anim = b.GetComponentInChildren<Animator>();
        // Placed 0.5 from the left wall's face, the boss turns within 0.1 s. The turn shows as
        // scale X -1 and a speed of -4.8, and it must not turn back afterwards.
        b.transform.position = new Vector3(-5.5f, 0f);
        b.isON = true;
        Engine.Run(0.1f);
        Assert.Equal(-1f, b.transform.localScale.x);
        Assert.Equal(-4.8f, b.moveSpeed);
        Assert.Equal(2, anim.GetInteger("HPstatus"));
        Shot(b.transform.position, 420);
        Engine.Step();
        Assert.Equal(630f, b.HP);
        Assert.Equal(-1f, b.transform.localScale.x);
        Assert.Equal(1, anim.GetInteger("HPstatus"));
        Assert.False(b.crazyMode);
        Shot(b.transform.position, 316);
        Engine.Step();
        Assert.Equal(0, anim.GetInteger("HPstatus"));
        Assert.True(b.crazyMode);
        // Crazy mode doubles the speed to -9.6, lowers the jump height to 3 and drops the action
        // timer to -0.1.
        Assert.Equal(-9.6f, b.moveSpeed);
        Assert.Equal(3f, b.jumpHeight);
        Assert.Equal(-0.1f, b.countActionTime, 4);
    }

    [Fact]
    public void Boss4BulletIsThrownAwayFromTheBossFallsSlidesOnTheFloorAndGoesWithTheBoss()
    {
        Boss4 b = MakeBoss4(100f);
        // Placed right of the boss, the bullet is thrown away from it along +X at speed 2.
        GameObject shot = Make("B4Shot", new Vector3(1f, 0f), "E_Bullet");
        Rigidbody2D body = shot.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        Box<CapsuleCollider2D>(shot);
        Boss4Bullet s = shot.AddComponent<Boss4Bullet>();
        s.moveSpeed = 2f; s.jumpHeight = 3f; s.gravity = 5f;
        Engine.Step();
        // Vertical speed starts at 3 and loses gravity 5 × 0.02 = 0.1 each step, giving 2.9 and
        // then 2.7.
        Near(new Vector2(2f, 2.9f), body.velocity);
        Engine.Step();
        Near(new Vector2(2f, 2.7f), body.velocity);
        Engine.Run(1.5f);
        // After landing on the floor, it keeps sliding at (2, 0) and its height no longer changes.
        Near(new Vector2(2f, 0f), body.velocity);
        Assert.InRange(shot.transform.position.y, -0.7f, -0.4f);
        float y = shot.transform.position.y;
        Engine.Run(0.3f);
        Assert.Equal(y, shot.transform.position.y);
        // Setting the boss HP to 0 removes the bullet within one step.
        b.HP = 0f;
        Engine.Step();
        Assert.True(shot == null);
        Assert.Empty(Engine.Errors);
    }

    static GameObject Bomb()
    {
        // Made from a prefab so that a bomb-start object can emit copies of it. HP 3 and speed 1
        // are the inputs for the bomb tests.
        GameObject bomb = Engine.Prefab("Bomb");
        bomb.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<CircleCollider2D>(bomb);
        SecondBoss4_Bullet b = bomb.AddComponent<SecondBoss4_Bullet>();
        b.bulletDeath = Engine.Prefab("BombDeath");
        b.HP = 3;
        b.moveSpeed = 1f;
        return bomb;
    }

    Boss4Second MakeSecond(GameObject bossBullet)
    {
        GameObject go = Make("Boss4Second", new Vector3(0f, 4f), "Enemy");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Boss4Second s = go.AddComponent<Boss4Second>();
        // The circle collider doubles as the point sensor that detects reaching `PointL` or
        // `PointR`.
        s.pointSensor = Box<CircleCollider2D>(go);
        Make("Wings").AddComponent<Animator>().transform.SetParent(go.transform);
        s.BossDeath = Engine.Prefab("B4SDeath");
        s.BossBullet = bossBullet;
        s.PointL = Point(-3f, 4f);
        s.PointR = Point(3f, 4f);
        s.moveSpeed = 2f; s.HP = 100f; s.countActionTime = 0.5f; s.countAttackTime = 0.3f;
        // Starts on and headed left toward `PointL` at (-3, 4).
        s.isLeft = true;
        s.isON = true;
        return s;
    }

    [Fact]
    public void Boss4SecondShuttlesToAPointDroppingBombsPauses3SecondsAndComesBack()
    {
        Player p = Player1(new Vector3(0f, 8f));
        MakeBoss4(100f);
        Boss4Second s = MakeSecond(Engine.Prefab("BombStart"));
        Rigidbody2D body = s.GetComponent<Rigidbody2D>();
        // Waits for the 0.5 s action timer, then moves left at speed 2 and drops one bomb at once.
        Engine.Run(0.4f);
        Assert.Equal(Vector2.zero, body.velocity);
        Engine.Run(0.6f);
        Assert.Equal(new Vector2(-2f, 0f), body.velocity);
        Assert.Equal(1, Count("BombStart(Clone)"));
        // Distance 2.5 at speed 2 takes 1.25 s, so by 2 s it has stopped at x ≈ -2.5. Its flags
        // now point right, and four bombs fell on the way.
        Engine.Run(1f);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(-2.5f, s.transform.position.x, 1);
        Assert.True(s.isRight && !s.isLeft);
        int bombs = Count("BombStart(Clone)");
        Assert.Equal(4, bombs);
        // It pauses about 3 s. It then heads right at speed 2 and drops no new bomb in the first
        // 0.3 s.
        Engine.Run(3.2f);
        Assert.Equal(Vector2.zero, body.velocity);
        Engine.Run(0.3f);
        Assert.Equal(new Vector2(2f, 0f), body.velocity);
        Assert.Equal(bombs, Count("BombStart(Clone)"));
        // Crossing from -2.5 to 2.5 takes 2.5 s at speed 2, so after 2.6 s it sits at x ≈ 2.5
        // facing left. It pauses again before setting off leftward.
        Engine.Run(2.6f);
        Assert.Equal(2.5f, s.transform.position.x, 1);
        Assert.True(s.isLeft && !s.isRight);
        Engine.Run(2.8f);
        Assert.Equal(2.5f, s.transform.position.x, 1);
        Assert.Equal(Vector2.zero, body.velocity);
        Engine.Run(0.4f);
        Assert.Equal(new Vector2(-2f, 0f), body.velocity);

        // 100 damage kills it outright: 3 for the hit plus 50000.
        Shot(s.transform.position, 100);
        Engine.Step();
        Assert.True(s == null);
        Assert.Equal(1, Count("B4SDeath(Clone)"));
        Assert.Equal(3 + 50000, p.score);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Boss4SecondRagesBelowHalfHPWithTripleBombsAndGoesWithBoss4()
    {
        Player p = Player1(new Vector3(0f, 8f));
        Boss4 b = MakeBoss4(100f);
        GameObject start = Engine.Prefab("BombStart");
        SecondBoss4_BulletStart bs = start.AddComponent<SecondBoss4_BulletStart>();
        // This bomb start emits quickly (0.1 s) and carries two extra angles, ±30°.
        bs.deathTime = 0.1f; bs.bullet = Bomb(); bs.angles = new[] { 30f, -30f };
        Boss4Second s = MakeSecond(start);
        // One 51-damage hit must leave HP at 99, switch on crazy mode, set the action timer to
        // -0.5 and the HP status to 0.
        Shot(s.transform.position, 51);
        Engine.Step();
        Assert.Equal(99f, s.HP);
        Assert.True(s.crazyMode);
        Assert.Equal(-0.5f, s.countActionTime);
        Assert.Equal(0, s.GetComponentInChildren<Animator>().GetInteger("HPstatus"));
        Engine.Run(1.2f);
        // Within 1.2 s three bomb starts yield 9 bombs, three at each of 0°, 30° and 330°.
        Assert.Equal(3 * 3, Count("Bomb(Clone)"));
        Assert.Equal(new[] { 0f, 0f, 0f, 30f, 30f, 30f, 330f, 330f, 330f }, AnglesZ("Bomb(Clone)"));
        // When the main boss's HP reaches 0, this form dies with it, and the score award is 20000
        // instead of 50000.
        b.HP = 0f;
        Engine.Step();
        Assert.True(s == null);
        Assert.Equal(1, Count("B4SDeath(Clone)"));
        Assert.Equal(3 + 20000, p.score);
    }

    [Fact]
    public void SecondFormBombStartEmitsOneBombPushedAlongItsLocalDownThatCanBeShot()
    {
        State(1);
        Player p = Player1(new Vector3(0f, 8f));
        GameObject start = Make("BombStart");
        // Rotated 90°, the bomb start's local down points along +X, the direction the bomb is then
        // pushed.
        start.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        SecondBoss4_BulletStart s = start.AddComponent<SecondBoss4_BulletStart>();
        s.deathTime = 0.5f; s.bullet = Bomb(); s.angles = new[] { 30f, -30f };
        // Nothing is emitted before 0.5 s. After it, the start is gone, and at difficulty 1
        // exactly one bomb exists at 90°.
        Engine.Run(0.45f);
        Assert.Equal(0, Count("Bomb(Clone)"));
        Engine.Run(0.1f);
        Assert.True(start == null);
        Assert.Equal(new[] { 90f }, AnglesZ("Bomb(Clone)"));
        Engine.Step();
        Rigidbody2D body = Object.FindObjectOfType<SecondBoss4_Bullet>().GetComponent<Rigidbody2D>();
        // The bomb's velocity is (5, 0), along the start's local down.
        Near(new Vector2(5f, 0f), body.velocity);
        // A 3-damage hit does not destroy it; a further 1-damage hit 0.1 to the right does. Score:
        // 1 + 1 for the hits plus 10.
        Shot(body.transform.position, 3);
        Engine.Step();
        Assert.Equal(0, Count("BombDeath(Clone)"));
        Shot(body.transform.position + Vector3.right * 0.1f, 1);
        Engine.Step();
        Assert.True(body == null);
        Assert.Equal(1, Count("BombDeath(Clone)"));
        Assert.Equal(1 + 1 + 10, p.score);
    }

    [Fact]
    public void Boss4ZoneTintGoesFromPurpleToGreenWithinTheFirstSecondOnceOn()
    {
        GameObject zone = Make("Boss4Zone");
        SpriteRenderer sprite = zone.AddComponent<SpriteRenderer>();
        Boss4ZoneGreenToPurple tint = zone.AddComponent<Boss4ZoneGreenToPurple>();
        // Until `isON`, the sprite stays white.
        Engine.Run(0.2f);
        Assert.Equal(Color.white, sprite.color);
        tint.isON = true;
        Engine.Run(0.3f);
        // The expected channel values are far above 1, matching `colorGreen` being given in 0..255
        // terms. After another second the colour equals `colorGreen` exactly.
        Assert.Equal(154f, sprite.color.r, 2);
        Assert.Equal(50.4f, sprite.color.g, 2);
        Engine.Run(1f);
        Assert.Equal(tint.colorGreen, sprite.color);
    }
}

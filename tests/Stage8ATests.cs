/*
 * Drives Stage 8 scripts in a simulated scene: two war zones, camera follow triggers, the mini
 * boss with its selection and attack balls, the final arena entry and Boss 8's skills. Each test
 * builds bare GameObjects, wires the public fields a script reads, advances time with Engine.Step
 * or Engine.Run, and then checks clones by name and position, velocities, tags, flags and scores.
 * Fill gives every still-null prefab or point slot a named placeholder, so At, Clones and Count
 * can find spawned clones by name. Boss assembles a Boss8 with its floor, stop line and auras for
 * the skill tests.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its fixture from scratch. Tests that loop over cases call Engine.Reset at the
/// top of each pass, so the previous case's objects are gone before anything is counted.
/// </summary>
public class Stage8ATests : SceneTest
{
    /// <summary>
    /// Lays out count empty objects named name0, name1 and so on, two units apart along x at height
    /// y, and returns their transforms. For example, Points("shootPoint", 9, 5f) places shootPoint0
    /// at (0, 5) through shootPoint8 at (16, 5), so At can tell the points apart.
    /// </summary>
    static Transform[] Points(string name, int count, float y = 0f)
    {
        return Enumerable.Range(0, count).Select(i => Make(name + i, new Vector3(i * 2f, y, 0f)).transform).ToArray();
    }

    // Empty prefab and point slots get a prefab or point named after the field.
    static T Fill<T>(T c) where T : Component
    {
        // Every slot reached raises y by 3 before anything is made, whatever the slot's type.
        // Transform slots filled in one call therefore get distinct heights starting at 43, and
        // their clones do not sit on points of another field.
        float y = 40f;
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Slots the test assigned before calling Fill keep their values. That is why tests set
            // weaponBox, openNextTrigger and similar fields first.
            if (f.GetValue(c) != null) continue;
            y += 3f;
            // A prefab takes the field's name, so its clones carry that name plus "(Clone)".
            // GameObject arrays get seven prefabs suffixed 0 to 6, which the Clones helper adds
            // up, and Transform arrays get sixteen points.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Engine.Prefab(f.Name));
            else if (f.FieldType == typeof(GameObject[])) f.SetValue(c, Enumerable.Range(0, 7).Select(i => Engine.Prefab(f.Name + i)).ToArray());
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Make(f.Name, new Vector3(0f, y, 0f)).transform);
            else if (f.FieldType == typeof(Transform[])) f.SetValue(c, Points(f.Name, 16, y));
        }
        return c;
    }

    static int At(string name, Transform point)
    {
        // Counts every Transform in the scene that has exactly this name and sits at the point's
        // position. Unity's Vector3 equality allows a tiny tolerance, so a clone spawned at a
        // point still matches after float rounding, but one that has moved away no longer counts.
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == name && t.position == point.position);
    }

    static float Angle(GameObject go)
    {
        // eulerAngles.z comes back between 0 and 360. Folding values over 180 down by 360 turns
        // 359.8 into -0.2, so callers can compare small tilts in either direction with Mathf.Abs.
        float z = go.transform.eulerAngles.z;
        return z > 180f ? z - 360f : z;
    }

    static string Eyes(Transform[] points)
    {
        // Builds one character for each of the first five points. It is "B" when exactly one
        // blue-eye clone stands there, otherwise "Y" when exactly one yellow-eye clone does,
        // otherwise "-". "YYBBB" therefore means points 0 and 1 hold a yellow eye and points 2 to
        // 4 a blue one.
        return string.Concat(points.Take(5).Select(p => At("monsterEyesBlue(Clone)", p) == 1 ? "B" : At("monsterEyesYellow(Clone)", p) == 1 ? "Y" : "-"));
    }

    static CameraControllerState8 Cam() { return Off<CameraControllerState8>(Make("Camera")); }

    /// <summary>
    /// The shake component sits on an object named "Main Camera" and gets a separate ComeBack
    /// target carrying CameraShakeComeBack. Tests read isShaking, isShakingX, shakeAmount and
    /// shakeTimer from it.
    /// </summary>
    static CameraShakeForStage8 Shake()
    {
        GameObject target = Make("ComeBack");
        Off<CameraShakeComeBack>(target);
        CameraShakeForStage8 shake = Off<CameraShakeForStage8>(Make("Main Camera"));
        shake.comeBackTarget = target;
        return shake;
    }

    /// <summary>
    /// A 0.2 by 0.2 box tagged "Bullet" with BulletState. atk defaults to 10, and tests trace
    /// damage from it; for example, a 30-point bullet takes the mini boss from 1000 HP to 970.
    /// </summary>
    static GameObject Bullet(Vector3 position, int atk = 10)
    {
        GameObject go = Make("Bullet", position, "Bullet");
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        BulletState state = Off<BulletState>(go);
        state.BulletAtk = atk;
        state.bulletFinish = Engine.Prefab("bulletFinish");
        return go;
    }

    /// <summary>
    /// Placed at x = 50, away from the balls near the origin, with gravity off so it stays put
    /// unless a test gives it a velocity. isON is already true.
    /// </summary>
    static S8_MiniBoss MiniBoss(float hp = 1000f)
    {
        GameObject go = Make("S8_MiniBoss", new Vector3(50f, 0f, 0f));
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        S8_MiniBoss boss = Off<S8_MiniBoss>(go);
        boss.HP = hp;
        boss.isON = true;
        return boss;
    }

    static WeaponBox[] WeaponBoxes(int count)
    {
        // The boxes wait at x = -50, outside the zone, so the test can check that the zone moves
        // each box to its spawn point when it launches it.
        return Enumerable.Range(0, count).Select(i => Off<WeaponBox>(Make("weaponBox" + i, new Vector3(-50f, 0f, 0f)))).ToArray();
    }

    /// <summary>
    /// Times are given per Run call; cumulatively they are 2.1, 11.3, 32.5, 77.7, 80.8 and 94.0
    /// seconds after the zone starts. Each checkpoint checks the wave for that stretch and that the
    /// boxes launch one by one in index order.
    /// </summary>
    [Fact]
    public void ElevatorZoneRunsItsWavesThenReopensTheWay()
    {
        CameraControllerState8 cam = Cam();
        // Follow-left is on beforehand, so the test can see the zone switch it off on entry and
        // back on when the zone ends.
        cam.isFollowingL = true;
        GameObject go = Make("WarZone01", new Vector3(10f, 0f, 0f));
        Box<BoxCollider2D>(go, 2f, 10f);
        Stage8_WarZone01 zone = go.AddComponent<Stage8_WarZone01>();
        WeaponBox[] boxes = WeaponBoxes(6);
        zone.weaponBox = boxes.Select(b => b.gameObject).ToArray();
        zone.boss8_InStage01 = Make("Boss8_InStage01");
        Boss8_InStage01 cameo = Off<Boss8_InStage01>(zone.boss8_InStage01);
        BoxCollider2D next = Box<BoxCollider2D>(Make("NextTrigger"), 1f, 1f, false);
        // The next trigger starts disabled. At the end the zone must have enabled it and made it a
        // trigger.
        next.enabled = false;
        zone.openNextTrigger = new[] { next };
        Fill(zone);
        // Short spawn timers keep the whole sequence under a hundred simulated seconds.
        zone.countCreatorMonsterTime = 2f;
        zone.countCreateLTime = 4f;
        zone.countCreateRTime = 4f;
        P1(10f);

        Engine.Step();
        Engine.Step();
        // Once started, the zone disables its own box so it cannot start twice. It places the
        // cameo boss at createPointR[2] and the first weapon box at createPointL[1].
        Assert.True(zone.isON);
        Assert.False(go.GetComponent<BoxCollider2D>().enabled);
        Assert.False(cam.isFollowingL);
        Assert.True(cameo.isON);
        Assert.Equal(zone.createPointR[2].position, cameo.transform.position);
        Assert.True(boxes[0].startFLY);
        Assert.Equal(zone.createPointL[1].position, boxes[0].transform.position);

        Engine.Run(2.1f);
        Assert.True(boxes[1].startFLY);
        Engine.Run(9.2f);
        // After the second stretch there are three worms on the left point and one snail on the
        // right. The third stretch mirrors this, with the snail on the left and the worms on the
        // right.
        Assert.Equal(3, At("worm(Clone)", zone.createPointL[0]));
        Assert.Equal(1, At("snail(Clone)", zone.createPointR[1]));
        Assert.True(boxes[2].startFLY);
        Engine.Run(21.2f);
        Assert.Equal(1, At("snail(Clone)", zone.createPointL[1]));
        Assert.Equal(3, At("worm(Clone)", zone.createPointR[0]));
        Assert.True(boxes[3].startFLY && !boxes[4].startFLY);
        Engine.Run(45.2f);
        // The Eyes strings record which eye colour landed on each of the first five points per
        // side after the long eye wave.
        Assert.Equal("YYBBB", Eyes(zone.createPointL));
        Assert.Equal("YYYYB", Eyes(zone.createPointR));
        Assert.True(boxes[4].startFLY);
        Engine.Run(3.1f);
        Assert.Equal(2, At("snail(Clone)", zone.createPointL[1]));
        Assert.Equal(2, At("snail(Clone)", zone.createPointR[1]));
        Assert.True(boxes[5].startFLY);

        Engine.Run(13.2f);
        Assert.Equal(1, At("monsterEyesBlue(Clone)", zone.createPointCenter));
        // Unity's == returns true for a destroyed object, so zone == null confirms the zone
        // removed itself after its last wave.
        Assert.True(zone == null);
        Assert.True(next.enabled && next.isTrigger);
        Assert.True(cam.isFollowingL);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// With one-second spawns, by 1.1 s the first slime is at createPointT[0] and box 0 flies from
    /// createWeaponBoxPoint[2] at speed 6.5. After 88 more seconds the zone is gone and the next
    /// trigger is open. The totals are 7 slimes, 8 demons, 9 yellow and 6 blue eyes, with 4 of the
    /// demons on createPointR[2]. Follow-right stays off afterwards.
    /// </summary>
    [Fact]
    public void SecondWarZoneRunsItsWavesAndOpensTheNextTriggers()
    {
        CameraControllerState8 cam = Cam();
        cam.isFollowingR = true;
        GameObject go = Make("WarZone02", new Vector3(10f, 0f, 0f));
        Box<BoxCollider2D>(go, 2f, 10f);
        Stage8_WarZone02 zone = go.AddComponent<Stage8_WarZone02>();
        WeaponBox[] boxes = WeaponBoxes(7);
        zone.weaponBox = boxes.Select(b => b.gameObject).ToArray();
        BoxCollider2D next = Box<BoxCollider2D>(Make("NextTrigger"), 1f, 1f, false);
        next.enabled = false;
        zone.openNextTrigger = new[] { next };
        Fill(zone);
        zone.countCreatorMonsterTime = 1f;
        P1(10f);

        Engine.Run(1.1f);
        Assert.False(cam.isFollowingR);
        Assert.Equal(1, At("slime(Clone)", zone.createPointT[0]));
        Assert.True(boxes[0].startFLY);
        Assert.Equal(6.5f, boxes[0].boxMoveSpeed);
        Assert.Equal(zone.createWeaponBoxPoint[2].position, boxes[0].transform.position);

        Engine.Run(88f);
        Assert.True(zone == null);
        Assert.True(next.enabled && next.isTrigger);
        Assert.All(boxes, b => Assert.True(b.startFLY && b.boxMoveSpeed == 6.5f));
        Assert.Equal(7, Count("slime(Clone)"));
        Assert.Equal(8, Count("demon(Clone)"));
        Assert.Equal(9, Count("monsterEyesYellow(Clone)"));
        Assert.Equal(6, Count("monsterEyesBlue(Clone)"));
        Assert.Equal(4, At("demon(Clone)", zone.createPointR[2]));
        Assert.False(cam.isFollowingR);
    }

    /// <summary>
    /// A 1 by 1 box at the given x on the ground line. The camera tests expect each tagged marker
    /// to be destroyed once it takes effect.
    /// </summary>
    static GameObject Marker(string name, string tag, float x)
    {
        GameObject go = Make(name, new Vector3(x, 0f, 0f), tag);
        Box<BoxCollider2D>(go, 1f, 1f, false);
        return go;
    }

    /// <summary>
    /// Kinematic, so physics does not push it. It starts at x = -20, the player's starting x, and
    /// the tests expect it to track the player's position.
    /// </summary>
    static S8_CameraChange Follower(string name)
    {
        GameObject go = Make(name, new Vector3(-20f, 0f, 0f));
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        return go.AddComponent<S8_CameraChange>();
    }

    /// <summary>
    /// Teleports the component's object, then steps two frames. The assertions after each call rely
    /// on both frames having run.
    /// </summary>
    static void MoveTo(Component c, float x)
    {
        c.transform.position = new Vector3(x, 0f, 0f);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>
    /// Markers lie along x: ON_L at 10, ON_R at 20, FollowY_ON_D at 30, FollowX_OFF_Step2 at 40 and
    /// FollowY_OFF at 50. Walking through them turns the flags on in turn and consumes each marker.
    /// </summary>
    [Fact]
    public void CameraTriggerFollowsThePlayerAndSwitchesFollowFlags()
    {
        CameraControllerState8 cam = Cam();
        Player p = P1(-20f);
        S8_CameraChange trigger = Follower("ChangeCameraTrigger(FollowPlayer)");
        GameObject onL = Marker("FollowX_ON_L", "CameraFollowX", 10f), onR = Marker("FollowX_ON_R", "CameraFollowX", 20f);
        GameObject down = Marker("FollowY_ON_D", "CameraFollowY", 30f), step2 = Marker("FollowX_OFF_Step2", "CameraFollowX", 40f);
        GameObject yOff = Marker("FollowY_OFF", "CameraFollowY", 50f);

        MoveTo(p, 10f);
        Assert.Equal(p.transform.position, trigger.transform.position);
        Assert.True(cam.isFollowingL && onL == null);
        MoveTo(p, 20f);
        Assert.True(cam.isFollowingR && onR == null);
        MoveTo(p, 30f);
        Assert.True(cam.isFollowingYD && down == null);

        MoveTo(p, 40f);
        // On the first visit the Step2 marker leaves both X flags on and survives. It switches
        // them off and is consumed only after forStage8UsePositionPoint is 1 and the player comes
        // back to it.
        Assert.True(cam.isFollowingL && cam.isFollowingR && step2 != null);
        MoveTo(p, 35f);
        p.forStage8UsePositionPoint = 1;
        MoveTo(p, 40f);
        Assert.False(cam.isFollowingL || cam.isFollowingR);
        Assert.True(step2 == null);
        MoveTo(p, 50f);
        Assert.False(cam.isFollowingYD);
        Assert.True(yOff == null);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// p1 reaches the marker at x = 10 while p2 is still at -25, so p1 is not the leftmost player
    /// and nothing switches. Only when p2 reaches 9.8, left of p1, does follow-left come on and the
    /// marker go.
    /// </summary>
    [Fact]
    public void InTwoPlayerGamesOnlyTheLeftMostPlayerSwitchesFollowLeft()
    {
        CameraControllerState8 cam = Cam();
        Player p1 = P1(-20f);
        Player2P p2 = P2(-25f);
        Follower("ChangeCameraTrigger(FollowPlayer)");
        Follower("ChangeCameraTrigger(FollowPlayer)2P");
        GameObject onL = Marker("FollowX_ON_L", "CameraFollowX", 10f);

        MoveTo(p1, 10f);
        Assert.False(cam.isFollowingL);
        Assert.True(onL != null);
        MoveTo(p2, 9.8f);
        Assert.True(cam.isFollowingL);
        Assert.True(onL == null);
    }

    /// <summary>
    /// Each half has gravity off, a sprite, a 2 by 2 box and moveSpeed 5. The test gives only the
    /// top half the boss reference.
    /// </summary>
    static S8_MiniBossStart Half(string name, float y)
    {
        GameObject go = Make(name, new Vector3(0f, y, 0f));
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<SpriteRenderer>();
        Box<BoxCollider2D>(go, 2f, 2f);
        S8_MiniBossStart half = go.AddComponent<S8_MiniBossStart>();
        half.moveSpeed = 5f;
        return half;
    }

    /// <summary>
    /// The halves start 10 units apart, at y = 5 and -5. After 0.5 s they have moved toward each
    /// other but not met. By 1.1 s both are destroyed, the boss is on with its sprite shown and its
    /// capsule enabled as a trigger, and one start sound has played.
    /// </summary>
    [Fact]
    public void MiniBossHalvesMeetAndStartItWhileCreatorsSpawnDemons()
    {
        Make("S8_MiniBallBA5_PointUP");
        Make("S8_MiniBallBA5_PointDown");
        GameObject bossGo = Make("S8_MiniBoss", new Vector3(50f, 0f, 0f));
        bossGo.AddComponent<Rigidbody2D>().gravityScale = 0f;
        SpriteRenderer sprite = bossGo.AddComponent<SpriteRenderer>();
        sprite.enabled = false;
        CapsuleCollider2D capsule = bossGo.AddComponent<CapsuleCollider2D>();
        capsule.enabled = false;
        S8_MiniBoss boss = bossGo.AddComponent<S8_MiniBoss>();
        boss.HP = 1000f;
        // A 1000 s ball-select timer keeps the boss from picking attacks during this test.
        boss.countSelectBallTime = 1000f;
        boss.soundEffectForStart = Engine.Prefab("startSound");
        S8_MiniBossStart top = Half("S8_MiniBossTop", 5f), under = Half("S8_MiniBossUnder", -5f);
        top.s8_MiniBoss = bossGo;
        S8_MiniBossDemonCreator creator = Make("DemonCreator", new Vector3(-30f, 2f, 0f)).AddComponent<S8_MiniBossDemonCreator>();
        creator.demon = Engine.Prefab("demon");
        // At one demon per 0.5 s, 1.1 s of running yields two demons at the creator's own
        // position.
        creator.countCreateTime = 0.5f;
        top.isON = under.isON = creator.isON = true;

        Engine.Run(0.5f);
        Assert.True(top.transform.position.y < 5f && under.transform.position.y > -5f);
        Assert.False(boss.isON);
        Engine.Run(0.6f);
        Assert.True(top == null && under == null);
        Assert.True(boss.isON && sprite.enabled && capsule.enabled && capsule.isTrigger);
        Assert.Equal(1, Count("startSound(Clone)"));
        Assert.Equal(2, At("demon(Clone)", creator.transform));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// The attack zone passes bullet damage to the boss it references and pays the player. One
    /// 30-point bullet takes HP from 1000 to 970 and the score to 2. Its capsule is closed for ball
    /// attack statuses 3, 4, 5, 7 and 8, open for 1 and 6, and closed again once isDeath is set.
    /// </summary>
    [Fact]
    public void MiniBossHurtBoxTakesBulletDamageAndClosesInSomeAttacks()
    {
        S8_MiniBoss boss = MiniBoss();
        boss.ballAttackStatus = 1;
        GameObject go = Make("AttackZone", Vector3.zero, "Enemy");
        CapsuleCollider2D capsule = go.AddComponent<CapsuleCollider2D>();
        go.AddComponent<S8_MiniBossAttackZone>().s8_MiniBoss = boss.gameObject;
        Player p = P1(-10f);
        Bullet(Vector3.zero, 30);

        Engine.Step();
        Assert.Equal(970f, boss.HP);
        Assert.Equal(2, p.score);
        Assert.True(capsule.enabled && capsule.isTrigger);
        foreach (int status in new[] { 3, 4, 5, 7, 8 })
        {
            boss.ballAttackStatus = status;
            Engine.Step();
            Assert.False(capsule.enabled);
        }
        boss.ballAttackStatus = 6;
        Engine.Step();
        Assert.True(capsule.enabled);
        boss.isDeath = true;
        Engine.Step();
        Assert.False(capsule.enabled);
    }

    [Fact]
    public void ShootingASelectionBallPicksItsAttack()
    {
        // Runs once for each status in {1, 3, 4, 6, 8}, resetting the scene each pass. Eight
        // selection balls of types S8_MiniBossBallType1 to 8 are built, each with HP 1 and a
        // shared ballDeath prefab.
        foreach (int k in new[] { 1, 3, 4, 6, 8 })
        {
            Engine.Reset();
            S8_MiniBoss boss = MiniBoss();
            GameObject[] balls = Enumerable.Range(1, 8).Select(i =>
            {
                GameObject go = Make("Ball" + i, new Vector3(i * 3f, 0f, 0f));
                go.AddComponent<CircleCollider2D>().isTrigger = true;
                go.AddComponent<Bulletkiller>();
                GameObject sprite = Make("Sprite");
                sprite.transform.SetParent(go.transform);
                sprite.AddComponent<Animator>();
                // The ball types are looked up by name in the assembly that holds S8_MiniBoss, and
                // their HP and death fields are set by reflection.
                Component ball = go.AddComponent(typeof(S8_MiniBoss).Assembly.GetType("S8_MiniBossBallType" + i));
                ball.GetType().GetField("HP").SetValue(ball, 1);
                ball.GetType().GetField("ballDeath").SetValue(ball, Engine.Prefab("ballDeath"));
                ball.GetType().GetField("ballDeathEffectPoint").SetValue(ball, go.transform);
                return go;
            }).ToArray();
            GameObject picked = balls[k - 1];

            Engine.Step();
            // The expected tilt is (k*45 - 30) mod 360: ball 1 sits at 15 degrees, ball 4 at 150
            // and ball 8 at 330.
            Assert.Equal((k * 45 - 30) % 360, picked.transform.eulerAngles.z, 2);
            Engine.Run(0.5f);
            // During the first half second a bullet fired at the ball is destroyed, and the ball
            // stays Untagged.
            GameObject early = Bullet(picked.transform.position);
            Engine.Step();
            Assert.True(early == null);
            Assert.Equal("Untagged", picked.tag);

            // After another half second the ball is tagged Enemy with its Bulletkiller disabled,
            // so the next bullet hits. The picked ball then sets Selected and shuts its collider,
            // and the other seven balls die at once.
            Engine.Run(0.5f);
            Assert.Equal("Enemy", picked.tag);
            Assert.False(picked.GetComponent<Bulletkiller>().enabled);
            Bullet(picked.transform.position);
            Engine.Step();
            Engine.Step();
            Assert.True(picked.GetComponentInChildren<Animator>().GetBool("Selected"));
            Assert.False(picked.GetComponent<CircleCollider2D>().enabled);
            Assert.Equal(7, Count("ballDeath(Clone)"));

            // Three seconds later the boss holds attack status k, and the picked ball is gone,
            // leaving the eighth death effect.
            Engine.Run(3f);
            Assert.Equal(k, boss.ballAttackStatus);
            Assert.True(picked == null);
            Assert.Equal(8, Count("ballDeath(Clone)"));
            Assert.Empty(Engine.Errors);
        }
    }

    /// <summary>
    /// A body with gravity off, a default box and a child "Sprite" carrying the Animator that tests
    /// read parameters from. The tag defaults to Enemy.
    /// </summary>
    static GameObject BallBody(string name, float x, float y = 0f, string tag = "Enemy")
    {
        GameObject go = Make(name, new Vector3(x, y, 0f), tag);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        GameObject sprite = Make("Sprite");
        sprite.transform.SetParent(go.transform);
        sprite.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// A camera is placed so the ball can leave its view. In its first frame the ball moves to z =
    /// -1 and tilts 0.2 degrees. By 2.5 s it rolls at (-5, 0), matching moveSpeed, with
    /// ActionStatus 1, and by 5 s it has been destroyed. The separate shot ball dies to one
    /// 10-point bullet against HP 10, giving the player 3.
    /// </summary>
    [Fact]
    public void SpinningBallWaitsRollsLeftAndLeavesTheView()
    {
        Make("Main Camera", new Vector3(0f, 0f, -10f), "MainCamera").AddComponent<Camera>();
        MiniBoss();
        Player p = P1(-20f, 20f);
        GameObject go = BallBody("BallType01EX", 3f);
        go.AddComponent<SpriteRenderer>();
        S8_MiniBossBallAttackType01EX ball = go.AddComponent<S8_MiniBossBallAttackType01EX>();
        ball.HP = 100;
        ball.moveSpeed = 5f;
        S8_MiniBossBallAttackType01EX shot = BallBody("ShotBall", 3f, 3f).AddComponent<S8_MiniBossBallAttackType01EX>();
        shot.HP = 10;
        shot.ballDeath = Engine.Prefab("ballDeath");
        Bullet(shot.transform.position);

        Engine.Step();
        Assert.Equal(-1f, go.transform.position.z);
        Assert.Equal(0.2f, Mathf.Abs(Angle(go)), 3);
        Engine.Step();
        Assert.True(shot == null);
        Assert.Equal(1, Count("ballDeath(Clone)"));
        Assert.Equal(3, p.score);

        Engine.Run(2.5f);
        Assert.Equal(new Vector2(-5f, 0f), go.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, go.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        Engine.Run(2.5f);
        Assert.True(go == null);
    }

    /// <summary>
    /// The turret copies the boss's (0, 2) velocity. Nothing fires in the first 3 s. The first shot
    /// comes by 3.6 s with ActionStatus 1, and by 4.7 s all three shots (shootBallTime) are out and
    /// the turret has removed itself.
    /// </summary>
    [Fact]
    public void TurretRidesWithTheMiniBossFiresItsShotsThenGoes()
    {
        S8_MiniBoss boss = MiniBoss();
        boss.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 2f);
        GameObject go = BallBody("BallType02EX", 0f);
        S8_MiniBossBallAttackType02EX turret = go.AddComponent<S8_MiniBossBallAttackType02EX>();
        turret.ballType02 = Engine.Prefab("ballType02");
        turret.countShootTime = 0.5f;
        turret.shootBallTime = 3;

        Engine.Run(3f);
        Assert.Equal(new Vector2(0f, 2f), go.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0, Count("ballType02(Clone)"));
        Engine.Run(0.6f);
        Assert.Equal(1, go.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        Assert.Equal(1, Count("ballType02(Clone)"));
        Engine.Run(1.1f);
        Assert.Equal(3, Count("ballType02(Clone)"));
        Assert.True(go == null);
    }

    /// <summary>
    /// With the boss in crazy mode, the ball waits and then runs at (-9, 0) although moveSpeed is
    /// 4; the switch happens between 0.45 and 0.55 s. When the parent ball's HP reaches 0, the
    /// child dies on the next frame with one death effect.
    /// </summary>
    [Fact]
    public void ChildBallRunsLeftAndDiesWithItsParent()
    {
        MiniBoss().crazyMode = true;
        S8_MiniBossBallAttackType03EX parent = Off<S8_MiniBossBallAttackType03EX>(Make("BallType03EX"));
        parent.HP = 5;
        GameObject go = BallBody("BallType03", 0f);
        S8_MiniBossBallAttackType03 ball = go.AddComponent<S8_MiniBossBallAttackType03>();
        ball.moveSpeed = 4f;
        ball.countStartToRunTime = 1f;
        ball.ballDeath = Engine.Prefab("ballDeath");

        Engine.Run(0.45f);
        Assert.Equal(Vector2.zero, go.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.1f);
        Assert.Equal(new Vector2(-9f, 0f), go.GetComponent<Rigidbody2D>().velocity);
        parent.HP = 0;
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(1, Count("ballDeath(Clone)"));
    }

    /// <summary>
    /// The splitter spawns its four children at its own position between 1.3 and 1.5 s, becomes an
    /// Enemy and charges at (-3, 0). It has HP 20: the first 10-point bullet leaves 10 and pays 1.
    /// The killing bullet pays p 151 more, to 152, and p2 150, so the death reward reaches both
    /// players.
    /// </summary>
    [Fact]
    public void SplitterSpawnsFourChildrenThenChargesAndPaysOnDeath()
    {
        MiniBoss();
        Player p = P1(-20f, 20f);
        Player2P p2 = P2(-25f, 20f);
        GameObject go = BallBody("BallType04EX", 0f, 0f, "Untagged");
        S8_MiniBossBallAttackType04EX ball = Fill(go.AddComponent<S8_MiniBossBallAttackType04EX>());
        ball.HP = 20;
        ball.moveSpeed = 3f;
        ball.countStartMoveTime = 1f;

        Engine.Run(1.3f);
        Assert.Equal(0, Count("ballTypeUp1(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "ballTypeUp1", "ballTypeUp2", "ballTypeDown1", "ballTypeDown2" }.Select(n => At(n + "(Clone)", go.transform)));
        Assert.Equal("Enemy", go.tag);
        Assert.Equal(1, go.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        Engine.Run(1f);
        Assert.Equal(new Vector2(-3f, 0f), go.GetComponent<Rigidbody2D>().velocity);

        Bullet(go.transform.position);
        Engine.Step();
        Assert.Equal(10, ball.HP);
        Assert.Equal(1, p.score);
        Bullet(go.transform.position);
        Engine.Step();
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(1, Count("ballDeath(Clone)"));
        Assert.Equal(152, p.score);
        Assert.Equal(150, p2.score);
    }

    /// <summary>
    /// Velocity x is -1 at 1 s and -2 at 2.1 s. By then four shots exist, and 0.8 s later there are
    /// thirteen, with each of the nine shoot points having fired at least once. With HP 2 and
    /// 1-point bullets, the first hit pays 1 and the kill 101, for a score of 102.
    /// </summary>
    [Fact]
    public void SprayerSlowsDownThenBurstsFromEveryPoint()
    {
        MiniBoss();
        Player p = P1(-20f, 20f);
        GameObject go = BallBody("BallType06EX", 0f);
        S8_MiniBossBallAttackType06EX ball = go.AddComponent<S8_MiniBossBallAttackType06EX>();
        ball.HP = 2;
        ball.moveSpeed = 2f;
        ball.countShootTime = 0.5f;
        ball.ballType06 = Engine.Prefab("ballType06");
        ball.ballDeath = Engine.Prefab("ballDeath");
        // Nine points at y = 5, two units apart, from x = 0 to 16.
        ball.shootPoint = Points("shootPoint", 9, 5f);

        Engine.Run(1f);
        Assert.Equal(-1f, go.GetComponent<Rigidbody2D>().velocity.x, 2);
        Engine.Run(1.1f);
        Assert.Equal(-2f, go.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(4, Count("ballType06(Clone)"));
        Engine.Run(0.8f);
        Assert.Equal(13, Count("ballType06(Clone)"));
        Assert.All(ball.shootPoint, point => Assert.True(At("ballType06(Clone)", point) >= 1));

        Bullet(go.transform.position, 1);
        Engine.Step();
        Assert.Equal(1, p.score);
        Bullet(go.transform.position, 1);
        Engine.Step();
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(102, p.score);
    }

    /// <summary>
    /// The first frame tilts the ball 2.5 degrees. Over the next fifty frames the tilt stays within
    /// 27.5 degrees either way while y swings by more than 0.1, and x ends between -3.32 and -2.9.
    /// Two 1-point hits kill it, for a total score of 7.
    /// </summary>
    [Fact]
    public void WeavingBallDriftsLeftAlongItsSwingingHeading()
    {
        MiniBoss();
        Player p = P1(-20f, 20f);
        GameObject go = Make("BallType07", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(go);
        S8_MiniBossBallAttackType07 ball = go.AddComponent<S8_MiniBossBallAttackType07>();
        ball.HP = 2;
        ball.ballDeath = Engine.Prefab("ballDeath");

        Engine.Step();
        Assert.Equal(2.5f, Mathf.Abs(Angle(go)), 3);
        float low = 0f, high = 0f;
        for (int i = 0; i < 50; i++)
        {
            Engine.Step();
            low = Mathf.Min(low, go.transform.position.y);
            high = Mathf.Max(high, go.transform.position.y);
            Assert.True(Mathf.Abs(Angle(go)) <= 27.5f);
        }
        Assert.InRange(go.transform.position.x, -3.32f, -2.9f);
        Assert.True(high - low > 0.1f);

        Bullet(go.transform.position, 1);
        Engine.Step();
        Bullet(go.transform.position, 1);
        Engine.Step();
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(7, p.score);
    }

    /// <summary>
    /// Fill supplies the ball's prefabs and points. countWaitTime sets how long it charges, so a
    /// long wait keeps the second ball idle.
    /// </summary>
    static S8_MiniBossBallAttackType08 Ball08(float x, float wait)
    {
        GameObject go = BallBody("BallType08", x);
        S8_MiniBossBallAttackType08 ball = Fill(go.AddComponent<S8_MiniBossBallAttackType08>());
        ball.HP = 50;
        ball.countWaitTime = wait;
        return ball;
    }

    /// <summary>
    /// The ball rotated 30 degrees charges and shows its effect at 1.1 s. By 1.6 s it has fired a
    /// laser with the same 30-degree heading, and by 2.6 s it has left without paying the player.
    /// The idle ball dies with the boss: setting boss HP to 0 destroys it within one frame, with
    /// one death effect and 100 points.
    /// </summary>
    [Fact]
    public void LaserBallChargesFiresAndGoes()
    {
        S8_MiniBoss boss = MiniBoss();
        Player p = P1(-20f, 20f);
        S8_MiniBossBallAttackType08 ball = Ball08(0f, 1f), other = Ball08(5f, 1000f);
        ball.transform.rotation = Quaternion.Euler(0f, 0f, 30f);

        Engine.Run(1.1f);
        Assert.Equal(1, ball.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        Assert.Equal(1, At("ballType8_Effect(Clone)", ball.transform));
        Assert.Equal(0, Count("ballType8_Laser(Clone)"));
        Engine.Run(0.5f);
        Assert.Equal(1, At("ballType8_Laser(Clone)", ball.transform));
        Assert.Equal(30f, GameObject.Find("ballType8_Laser(Clone)").transform.eulerAngles.z, 3);
        Engine.Run(1f);
        Assert.True(ball == null);
        Assert.Equal(0, p.score);

        boss.HP = 0f;
        Engine.Step();
        Assert.True(other == null);
        Assert.Equal(1, Count("ballDeath(Clone)"));
        Assert.Equal(100, p.score);
    }

    /// <summary>
    /// Each frame the ball takes the boss's velocity. After Run(1f) at (1, -2), its x is 0.98, and
    /// a change to the boss's velocity shows up on the ball after a single step.
    /// </summary>
    [Fact]
    public void RidingBallCopiesTheMiniBossVelocityEveryFrame()
    {
        Rigidbody2D bossBody = MiniBoss().GetComponent<Rigidbody2D>();
        bossBody.velocity = new Vector2(1f, -2f);
        GameObject go = Make("Ball");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<S8_MiniBossBallFollowBossSpeed>();

        Engine.Run(1f);
        Assert.Equal(new Vector2(1f, -2f), go.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0.98f, go.transform.position.x, 3);
        bossBody.velocity = new Vector2(3f, 0f);
        Engine.Step();
        Assert.Equal(new Vector2(3f, 0f), go.GetComponent<Rigidbody2D>().velocity);
    }

    /// <summary>
    /// The checks fall at 0.1, 2.6, 6.6, 9.7 and 14.7 s. First the zone starts and blocks pausing
    /// and follow-right. Then the final line goes, no appearance clone exists and 8 to 11 effects
    /// remain, while the music fades and the camera drops. Next the camera shakes at 0.2 around y =
    /// -10.6. After that the stone and the PowerUP item go, follow-down starts, the arena activates
    /// and the last zone point moves to the camera's x at y 3, z 10. Finally the old part is
    /// removed.
    /// </summary>
    [Fact]
    public void FinalArenaBringsTheBossInAndOpensTheArena()
    {
        CameraControllerState8 cam = Cam();
        AudioSource music = Make("BG").AddComponent<AudioSource>();
        Off<BG_music>(music.gameObject);
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        state.canPause = true;
        GameObject line = Make("Boss8_FinalLine", new Vector3(0f, -5f, 0f));
        Box<BoxCollider2D>(line, 10f, 1f, false);
        GameObject powerUp = Make("Item", new Vector3(-30f, 0f, 0f), "PowerUP");
        GameObject appearance = Engine.Prefab("Boss8_Appearance");
        appearance.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(appearance, 2f, 2f);
        Boss8_Appearance arrival = appearance.AddComponent<Boss8_Appearance>();
        arrival.isON = true;
        arrival.moveSpeed = 10f;
        arrival.appearanceEffect = Engine.Prefab("appearanceEffect");
        GameObject go = Make("WarZone06", new Vector3(20f, 0f, 0f));
        Box<BoxCollider2D>(go, 2f, 10f);
        Stage8_WarZone06 zone = go.AddComponent<Stage8_WarZone06>();
        zone.cameraShake = Shake();
        zone.boss8_Appearance = appearance;
        zone.boss8_AppearancePoint = Make("AppearancePoint", new Vector3(0f, 10f, 0f)).transform;
        zone.countNextStatusTime = 1f;
        GameObject stone = Make("FlyStone");
        stone.AddComponent<S8_FlyStone_Place>();
        zone.placeDestroyList = new[] { stone };
        zone.lastBossZonePositionMove = Make("LastZone", new Vector3(0f, 3f, 0f)).transform;
        GameObject arena = Make("Arena"), oldPart = Make("OldPart");
        arena.SetActive(false);
        zone.activeList = new[] { arena };
        zone.deletePartALL = new[] { oldPart };
        P1(20f);

        Engine.Run(0.1f);
        Assert.True(zone.isON);
        Assert.False(state.canPause || cam.isFollowingR);
        Engine.Run(2.5f);
        Assert.True(line == null);
        Assert.Equal(0, Count("Boss8_Appearance(Clone)"));
        Assert.InRange(Count("appearanceEffect(Clone)"), 8, 11);
        Assert.True(music.volume < 1f && cam.transform.position.y < -2f);
        Engine.Run(4f);
        Assert.True(zone.cameraShake.isShakingX);
        Assert.Equal(0.2f, zone.cameraShake.shakeAmount);
        Assert.InRange(cam.transform.position.y, -10.8f, -10.4f);
        Engine.Run(3.1f);
        Assert.True(stone == null && powerUp == null);
        Assert.True(cam.isFollowingYD);
        Assert.True(arena.activeSelf);
        Assert.Equal(new Vector3(cam.transform.position.x, 3f, 10f), zone.lastBossZonePositionMove.position);
        Engine.Run(5f);
        Assert.True(oldPart == null);
    }

    /// <summary>
    /// Both parts start disabled, so the boss tests can see rage mode switch them on.
    /// </summary>
    static GameObject Aura(string name)
    {
        GameObject go = Make(name);
        go.AddComponent<SpriteRenderer>().enabled = false;
        go.AddComponent<Animator>().enabled = false;
        return go;
    }

    // Boss 8 as the arena holds it: a floor below it and a sleeping laser-column point.
    static Boss8 Boss()
    {
        Box<BoxCollider2D>(Make("ZoneSolidPlace", new Vector3(0f, -3f, 0f), "Solid"), 100f, 1f, false);
        Box<BoxCollider2D>(Make("SuperJumpStopLine", new Vector3(0f, 10f, 0f)), 100f, 1f, false);
        GameObject go = Make("Boss8", Vector3.zero, "EnemyAttack");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 2f, 2f);
        GameObject body = Make("Body");
        body.transform.SetParent(go.transform);
        body.AddComponent<Animator>();
        Boss8 boss = go.AddComponent<Boss8>();
        boss.cameraShake = Shake();
        boss.BG_MusicChange_OFF = Make("BossMusic").AddComponent<AudioSource>();
        boss.Boss8_Effect = Aura("Effect");
        boss.Boss8_EffectEX = Aura("EffectEX");
        boss.bigLaserColoumTurnON = Off<Boss8_Skill6_BigLaserColoumShootPoint>(Make("ColumnShootPoint"));
        // Five falling points at y = 6 and forty-four curse points at y = 20 are set before Fill,
        // so Fill does not replace them with sixteen-point rows.
        boss.superJumpFallingPoint = Points("FallingPoint", 5, 6f);
        boss.curseCreatePoint = Points("CursePoint", 44, 20f);
        Fill(boss);
        boss.HP = 10000f;
        // Both timers at 1000 s keep the boss from acting until a test shortens them.
        boss.countActionTime = 1000f;
        boss.countJumpedAction01Time = 1000f;
        return boss;
    }

    static void Grounded(Boss8 boss, int status)
    {
        // The step runs first, so anything the boss sets on its first frame, such as its
        // difficulty HP, is already applied before the test forces it awake, on the ground, in the
        // given action.
        Engine.Step();
        boss.isON = true;
        boss.jumped = false;
        boss.actionStatus = status;
    }

    [Fact]
    public void BossEightHitPointsRageModesAndDeath()
    {
        // Each case resets the scene. After the first frame HP is 30000 at difficulty 3, 20000 at
        // 2 and 13000 at 1. With selected = 1 it is 45000 at 3, 28000 at 2 and 18000 at 0. The
        // last case, difficulty 2 with selected 1, supplies the boss for the rest of the test.
        foreach (var (difficulty, selected, hp) in new[] { (3, 0, 30000f), (3, 1, 45000f), (2, 0, 20000f), (1, 0, 13000f), (0, 1, 18000f), (2, 1, 28000f) })
        {
            Engine.Reset();
            DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
            state.difficultyStatus = difficulty;
            state.selected = selected;
            Boss8 made = Boss();
            Engine.Step();
            Assert.Equal(hp, made.HP);
        }
        Boss8 boss = Object.FindObjectOfType<Boss8>();
        P1(-10f);
        boss.countDeathEffectTime = 0.1f;
        boss.countDE_Time = 3;
        Engine.Step();
        Assert.Equal(28000f, boss.HP);
        // 1400 is 5 percent of the 28000 HP.
        Assert.Equal(1400f, boss.curseShieldHP);

        // Dropping to 13000, under half of 28000, switches crazy mode on and raises HP to 14500.
        // It also disables the boss music source and shows the first aura, with one sound effect.
        boss.HP = 13000f;
        Engine.Step();
        Assert.True(boss.crazyMode);
        Assert.Equal(14500f, boss.HP);
        Assert.False(boss.BG_MusicChange_OFF.enabled);
        Assert.True(boss.Boss8_Effect.GetComponent<SpriteRenderer>().enabled && boss.Boss8_Effect.GetComponent<Animator>().enabled);
        Assert.Equal(1, Count("boss8_SoundEffect4(Clone)"));
        // A further drop to 2000 raises HP to 2250 and produces one curse cancel effect.
        boss.HP = 2000f;
        Engine.Step();
        Assert.Equal(2250f, boss.HP);
        Assert.Equal(1, Count("curseCancalEffect(Clone)"));

        // At 0 HP the body's isDeath is set. With countDeathEffectTime 0.1 and countDE_Time 3,
        // half a second later the boss is gone. It leaves six small death effects, one big one, a
        // second sound effect and a finish clone.
        boss.HP = 0f;
        Engine.Step();
        Assert.True(boss.GetComponentInChildren<Animator>().GetBool("isDeath"));
        Engine.Run(0.5f);
        Assert.True(boss == null);
        Assert.Equal(6, Count("boss8_Death(Clone)"));
        Assert.Equal(1, Count("boss8_DeathBig(Clone)"));
        Assert.Equal(2, Count("boss8_SoundEffect4(Clone)"));
        Assert.Equal(1, Count("finish(Clone)"));
    }

    /// <summary>
    /// With countActionTime still at 1000, the boss starts with a super jump. It rises at (0, 20),
    /// then lands on superJumpFallingPoint[superJumpPosition] with an effect there. Next it moves
    /// to action 2 with four superJumpBalls, none on the landing point. It then enters status 99
    /// with shake 2.2, and finally returns to action 0 with localScale.x 1.
    /// </summary>
    [Fact]
    public void BossEightSuperJumpIdleAndJumpAttack()
    {
        Boss8 boss = Boss();
        P1(-10f);
        boss.isON = true;
        boss.superJumpSpeed = 20f;
        boss.countJumpedAction01Time = 0.2f;
        boss.countJumpedAction02Time = 0.3f;
        boss.countJumpedAction03Time = 0.3f;
        boss.gravity = 10f;
        boss.jumpAttackMoveSpeed = 2f;
        boss.jumpAttackJumpHeight = 5f;

        Engine.Run(0.25f);
        Assert.Equal(new Vector2(0f, 20f), boss.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.45f);
        Assert.Equal(1, boss.actionStatus);
        Transform fall = boss.superJumpFallingPoint[boss.superJumpPosition];
        Assert.Equal(fall.position, boss.transform.position);
        Assert.Equal(1, At("superJumpDownEffect(Clone)", fall));
        Engine.Run(0.35f);
        Assert.Equal(2, boss.actionStatus);
        Assert.Equal(4, Count("superJumpBall(Clone)"));
        Assert.Equal(0, At("superJumpBall(Clone)", fall));
        Engine.Run(0.45f);
        Assert.Equal(99, boss.actionStatus);
        Assert.False(boss.jumped);
        Assert.Equal(2.2f, boss.cameraShake.shakeAmount);
        Engine.Run(0.35f);
        Assert.Equal(0, boss.actionStatus);
        Assert.Equal(1f, boss.transform.localScale.x);

        // Forcing action 4 while airborne starts a jump attack with x velocity -4
        // (jumpAttackMoveSpeed is 2). Half a second later it is in status 99 with shake 0.4.
        boss.actionStatus = 4;
        boss.jumped = true;
        Engine.Step();
        Assert.Equal(-4f, boss.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(0.5f);
        Assert.Equal(99, boss.actionStatus);
        Assert.Equal(0.4f, boss.cameraShake.shakeAmount);

        // A shortened countActionTime lets the boss pick a new action on its own within 0.45 s.
        boss.countActionTime = 0.1f;
        Engine.Run(0.45f);
        Assert.True(boss.actionStatus != 0 || boss.jumped);
    }

    [Fact]
    public void BossEightSwordVolleyFiresNineSwordsThenRests()
    {
        // At 0.1 s per sword, nine swords are out after 1.1 s, one on each of the first nine shoot
        // points. After another second the Animator's SwordStep is 1, and 3.1 s later the boss is
        // idle without having fired any more.
        Boss8 boss = Boss();
        P1(-10f);
        boss.countSwordShootTime = 0.1f;
        boss.countSwordActionTime = 2f;
        Grounded(boss, 1);

        Engine.Run(1.1f);
        Assert.Equal(9, Count("swordBullet(Clone)"));
        Assert.All(boss.swordShootPoint.Take(9), point => Assert.Equal(1, At("swordBullet(Clone)", point)));
        Engine.Run(1f);
        Assert.Equal(1, boss.GetComponentInChildren<Animator>().GetInteger("SwordStep"));
        Engine.Run(3.1f);
        Assert.Equal(0, boss.actionStatus);
        Assert.Equal(9, Count("swordBullet(Clone)"));
    }

    [Fact]
    public void BossEightSuperBallFiresOneBallThenIdles()
    {
        // The ready effect appears on the next frame. No ball exists at 1.1 s, one stands at
        // superBallShootPoint[0] by 1.3 s, and the boss is idle by 3.6 s.
        Boss8 boss = Boss();
        P1(-10f);
        boss.countSuperBallShootTime = 0.5f;
        Grounded(boss, 2);

        Engine.Step();
        Assert.Equal(1, At("superBallReadyEffect(Clone)", boss.superBallReadyEffectPoint));
        Engine.Run(1.1f);
        Assert.Equal(0, Count("superBall(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(1, At("superBall(Clone)", boss.superBallShootPoint[0]));
        Engine.Run(2.3f);
        Assert.Equal(0, boss.actionStatus);
    }

    /// <summary>
    /// Adds up the clones of name0 to name(count-1), matching the numbered prefabs Fill creates for
    /// GameObject array fields.
    /// </summary>
    static int Clones(string name, int count) { return Enumerable.Range(0, count).Sum(i => Count(name + i + "(Clone)")); }

    [Fact]
    public void BossEightBigLaserSkillFiresRowsAndColumns()
    {
        // In action 3 the boss drifts at (-0.8, 0) and removes the fly stone at once. By 1.1 s it
        // is above y = 99, with eight stay-place clones and one sound. By 4.6 s the column shooter
        // is on and the row lasers number six, four of them on the first eight row points. By 11.6
        // s it is back below y = 1 with four landing clones and is idle.
        Boss8 boss = Boss();
        P1(-10f);
        boss.countBigLaserShootTime = 0.2f;
        boss.countBigLaser_Time = 8;
        GameObject stone = Make("FlyStone");
        stone.AddComponent<S8_FlyStone_Place>();
        Grounded(boss, 3);

        Engine.Step();
        Assert.Equal(new Vector2(-0.8f, 0f), boss.GetComponent<Rigidbody2D>().velocity);
        Assert.True(stone == null);
        Engine.Run(1.1f);
        Assert.True(boss.transform.position.y > 99f);
        Assert.Equal(8, Clones("stayPlaceForBigLaserSkill", 4));
        Assert.Equal(1, Count("boss8_SoundEffect3(Clone)"));
        Engine.Run(3.5f);
        Assert.True(boss.bigLaserColoumTurnON.isON);
        Assert.Equal(4, boss.bisLaserListShootPoint.Take(8).Sum(p => At("bigLaserList(Clone)", p)));
        Assert.Equal(6, Count("bigLaserList(Clone)"));
        Engine.Run(7f);
        Assert.True(boss.transform.position.y < 1f);
        Assert.Equal(4, Clones("stayPlaceForNormal", 2));
        Assert.Equal(0, boss.actionStatus);
    }

    [Fact]
    public void BigLaserColumnMarkerGoesAfterTheLivingPlayer()
    {
        Boss8 boss = Boss();
        // With the first player's life at 0, the marker holds at x = -10 at first and later stands
        // at the second player's x = 20, having fired at least one column.
        P1(-10f).life = 0;
        P2(20f);
        Boss8_Skill6_BigLaserColoumShootPoint marker = boss.bigLaserColoumTurnON;
        marker.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
        marker.boss8_BigLaserColoumShootPointEffect = Engine.Prefab("PointEffect");
        marker.boss8_BigLaserColoum = Engine.Prefab("LaserColoum");
        marker.countEffectTime = 0.1f;
        marker.countEffect_Time = 1;
        marker.enabled = true;
        boss.countBigLaserShootTime = 0.2f;
        boss.countBigLaser_Time = 8;
        Grounded(boss, 3);
        Engine.Run(1f);
        Assert.Equal(-10f, marker.transform.position.x);
        Engine.Run(4f);
        Assert.True(Count("LaserColoum(Clone)") >= 1);
        Assert.Equal(20f, marker.transform.position.x);
    }

    [Fact]
    public void LaserRowWarningDriftsToThePlayerAndFires()
    {
        // The warning at (5, 2) sets localScale.x to -1 toward the player at (-10, -3) and moves
        // down at upAndDownMoveSpeed. It reaches status 1 after 1 s, and a bullet does not change
        // that. Between 3.1 and 3.3 s it becomes EnemyAttack in status 2, closes its capsule and
        // switches on the row shot and its audio. It is destroyed by 9.7 s.
        Off<Boss8>(Make("Boss8"));
        Make("MainCamera");
        P1(-10f, -3f);
        GameObject shot = Make("ListShoot");
        Boss8_Skill7_BigLaserListShoot shoot = Off<Boss8_Skill7_BigLaserListShoot>(shot);
        shot.AddComponent<AudioSource>().enabled = false;
        GameObject go = Make("BigLaserList", new Vector3(5f, 2f, 0f), "Enemy");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        CapsuleCollider2D capsule = go.AddComponent<CapsuleCollider2D>();
        capsule.isTrigger = true;
        Boss8_Skill7_BigLaserListShootReady ready = go.AddComponent<Boss8_Skill7_BigLaserListShootReady>();
        ready.upAndDownMoveSpeed = 1f;
        ready.countNextActionStatusTime = 1f;
        ready.bigLaserListShootON = shot;

        Engine.Step();
        Assert.Equal(-1f, go.transform.localScale.x);
        Assert.Equal(new Vector2(0f, -1f), go.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(1f);
        Assert.Equal(1, ready.actionStatus);
        Bullet(go.transform.position);
        Engine.Run(2.1f);
        Assert.Equal(1, ready.actionStatus);
        Engine.Run(0.2f);
        Assert.Equal(2, ready.actionStatus);
        Assert.Equal("EnemyAttack", go.tag);
        Assert.False(capsule.enabled);
        Assert.True(shoot.isON && shot.GetComponent<AudioSource>().enabled);
        Engine.Run(6.4f);
        Assert.True(go == null);
    }

    [Fact]
    public void LaserColumnWarmsUpBeamsAndGoes()
    {
        // In crazy mode the column moves to z = -5 and starts a camera shake with a 6.8 s timer.
        // It warms up to ActionStatus 1 by 0.45 s, beams at 2 by 6.95 s and is gone about half a
        // second later.
        CameraShakeForStage8 shake = Shake();
        Off<Boss8>(Make("Boss8")).crazyMode = true;
        GameObject go = BallBody("Column", 1f);
        go.AddComponent<Boss8_Skill6_BigLaserColoum>();

        Engine.Step();
        Assert.Equal(-5f, go.transform.position.z);
        Assert.True(shake.isShaking);
        Assert.Equal(6.8f, shake.shakeTimer);
        Engine.Run(0.45f);
        Assert.Equal(1, go.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        Engine.Run(6.5f);
        Assert.Equal(2, go.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        Engine.Run(0.55f);
        Assert.True(go == null);
    }

    [Fact]
    public void BossEightImpactDashTurnsAtTheWall()
    {
        // The dash waits 0.5 s at rest, then moves left at about -7.5 with six impact effects and
        // a wind laser at windLaserCreatePointR[0]. After reaching the wall at -8, its
        // localScale.x is -1 and it is airborne in action 4 again, with impactStep and
        // impactMoveSpeed back to 0 and 5.
        Boss8 boss = Boss();
        P1(-30f);
        boss.countImpactNextActionTime = 0.5f;
        boss.impactMoveSpeed = 5f;
        boss.countImpactAndWindLaserTime = 0.3f;
        Box<BoxCollider2D>(Make("ImpactStopWallL", new Vector3(-8f, 0f, 0f)), 1f, 10f, false);
        Grounded(boss, 4);

        Engine.Run(0.5f);
        Assert.Equal(Vector2.zero, boss.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.5f);
        Assert.InRange(boss.GetComponent<Rigidbody2D>().velocity.x, -7.6f, -7.3f);
        Assert.Equal(6, Clones("ImpactEffectAfterSuperJump", 2));
        Assert.Equal(1, At("windLaser(Clone)", boss.windLaserCreatePointR[0]));
        Engine.Run(1f);
        Assert.Equal(-1f, boss.transform.localScale.x);
        Assert.True(boss.jumped);
        Assert.Equal(4, boss.actionStatus);
        Assert.Equal(0, boss.impactStep);
        Assert.Equal(5f, boss.impactMoveSpeed);
    }

    [Fact]
    public void BossEightKeepsItsFinalPhaseImpactSpeedUpAfterTheWall()
    {
        Boss8 boss = Boss();
        P1(-30f);
        boss.countImpactNextActionTime = 0.5f;
        boss.impactMoveSpeed = 5f;
        Box<BoxCollider2D>(Make("ImpactStopWallL", new Vector3(-8f, 0f, 0f)), 1f, 10f, false);
        Engine.Step();
        // Two drops, to 4000 and then 500, raise impactMoveSpeed to 15. The dash then goes faster
        // than 15 leftward, and after the wall the speed stays at 15 instead of returning to 5.
        boss.HP = 4000f;
        Engine.Step();
        boss.HP = 500f;
        Engine.Step();
        Assert.Equal(15f, boss.impactMoveSpeed);
        Grounded(boss, 4);

        Engine.Run(0.7f);
        Assert.True(boss.GetComponent<Rigidbody2D>().velocity.x < -15f);
        Engine.Run(0.8f);
        Assert.Equal(-1f, boss.transform.localScale.x);
        Assert.Equal(0, boss.impactStep);
        Assert.Equal(15f, boss.impactMoveSpeed);
    }

    [Fact]
    public void BossEightWindLaserJumpFiresWindLasers()
    {
        Boss8 boss = Boss();
        P1(-5f);
        // The jump starts at (-10, 10) with one sound. By 0.7 s windLaserStep is 2 and the boss is
        // left of -5 and above 2. By 1.7 s it has landed with shake 1.2 and eight to twelve wind
        // lasers exist. Each has played its sound by 3.7 s, and all are gone by 4.0 s.
        Boss8_WindLaserAfterJump laser = boss.windLaser.AddComponent<Boss8_WindLaserAfterJump>();
        laser.windLaserSound = Engine.Prefab("windLaserSound");
        boss.windJumpMoveSpeed = 10f;
        boss.windJumpHeight = 10f;
        boss.gravity = 1f;
        boss.countWindLaserNextActionTime = 1f;
        boss.countWindLaser_Time = 1;
        // The boss is grounded in action 0 and stepped once more, then the wind jump action is
        // forced while airborne.
        Grounded(boss, 0);
        Engine.Step();
        boss.jumped = true;
        boss.actionStatus = 5;

        Engine.Step();
        Assert.Equal(1, Count("boss8_SoundEffect2(Clone)"));
        Assert.Equal(new Vector2(-10f, 10f), boss.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.7f);
        Assert.Equal(2, boss.windLaserStep);
        Assert.True(boss.transform.position.x < -5f && boss.transform.position.y > 2f);
        Engine.Run(1f);
        Assert.False(boss.jumped);
        Assert.Equal(0, boss.actionStatus);
        Assert.Equal(1.2f, boss.cameraShake.shakeAmount);
        int lasers = Count("windLaser(Clone)");
        Assert.InRange(lasers, 8, 12);
        Engine.Run(2f);
        Assert.Equal(lasers, Count("windLaserSound(Clone)"));
        Engine.Run(0.3f);
        Assert.Equal(0, Count("windLaser(Clone)"));
    }

    [Fact]
    public void BossEightWaterHoleDropsStayZonesAndHoles()
    {
        // The existing stay zone is removed at once. By 1.1 s the boss is above y = 99 with eight
        // stay places, by 2.7 s three stay zones exist, and by 3.3 s two water holes stand on
        // their points. By 13.6 s it is back down with four landing clones and no stay zones, and
        // is idle.
        Boss8 boss = Boss();
        P1(-10f);
        boss.boss8_StayZone.AddComponent<Boss8_StayZone>().deathTime = 100f;
        boss.countWaterHoleNextActionTime = 0.3f;
        boss.countWaterHole_Time = 2;
        GameObject old = Make("OldStayZone");
        old.AddComponent<Boss8_StayZone>().deathTime = 100f;
        Grounded(boss, 5);

        Engine.Step();
        Assert.True(old == null);
        Engine.Run(1.1f);
        Assert.True(boss.transform.position.y > 99f);
        Assert.Equal(8, Clones("waterHoleStayPlace", 4));
        Engine.Run(1.6f);
        Assert.Equal(3, Count("boss8_StayZone(Clone)"));
        Engine.Run(0.6f);
        Assert.Equal(2, Enumerable.Range(0, 4).Sum(k => At("waterHole" + k + "(Clone)", boss.waterHoleCreatePoint[k])));
        Engine.Run(10.3f);
        Assert.True(boss.transform.position.y < 1f);
        Assert.Equal(4, Clones("stayPlaceForNormal", 2));
        Assert.Equal(0, Count("boss8_StayZone(Clone)"));
        Assert.Equal(0, boss.actionStatus);
    }

    // Crazy mode by the boss's own rule (HP under half), then the next pick comes 0.6 s later.
    static void Crazy(Boss8 boss)
    {
        Grounded(boss, 0);
        // HP 4000 triggers crazy mode on the next step. A 0.6 s action timer and a 0.65 s run then
        // let the boss make its next pick.
        boss.HP = 4000f;
        Engine.Step();
        boss.countActionTime = 0.6f;
        Engine.Run(0.65f);
    }

    [Fact]
    public void BossEightLightningWheelThunderThenDash()
    {
        // With the lightning cooldown shorter than the curse cooldown, the crazy-mode pick is
        // action 6. By 2.05 s the camera shakes sideways at 0.3, six stay places exist and the
        // boss is untagged. By 5.05 s the wheel and a big worm stand on their points, and the
        // wheel turns 4 degrees per step with its z angle equal to rotate. By 12.35 s there are 3
        // thunders, 2 shocks and 2 big worms. By 24.55 s the wheel is gone and the boss is
        // EnemyAttack again, in action 4.
        Boss8 boss = Boss();
        P1(-10f);
        Boss8_EXSkill_Lightning wheel = boss.LightningMain.AddComponent<Boss8_EXSkill_Lightning>();
        wheel.countNextActionTime = 11f;
        wheel.lightning = Enumerable.Range(0, 8).Select(i =>
        {
            GameObject bolt = Make("Bolt" + i);
            bolt.AddComponent<AudioSource>().enabled = false;
            bolt.AddComponent<SpriteRenderer>().enabled = false;
            bolt.AddComponent<Animator>().enabled = false;
            Box<BoxCollider2D>(bolt, 1f, 1f, false).enabled = false;
            bolt.transform.SetParent(boss.LightningMain.transform);
            return bolt;
        }).ToArray();
        boss.countLightningSkillCD_Time = 0.5f;
        boss.countCurseSkillCD_Time = 1000f;
        boss.countLightningNextActionTime = 0.3f;
        Crazy(boss);
        Assert.Equal(6, boss.actionStatus);

        Engine.Run(2.05f);
        Assert.True(boss.cameraShake.isShakingX);
        Assert.Equal(0.3f, boss.cameraShake.shakeAmount);
        Assert.Equal(6, Clones("stayPlaceForLightningSkill", 4));
        Assert.Equal("Untagged", boss.tag);
        Engine.Run(3f);
        Assert.Equal(1, At("LightningMain(Clone)", boss.LightningMainCreatePoint[0]));
        Assert.Equal(1, At("bigWorm(Clone)", boss.bigWormCreatePoint[1]));
        Boss8_EXSkill_Lightning main = Object.FindObjectOfType<Boss8_EXSkill_Lightning>();
        float rotate = main.rotate;
        Engine.Step();
        Assert.Equal(4f, Mathf.Abs(main.rotate - rotate));
        Assert.Equal(main.rotate, Angle(main.gameObject), 2);
        Engine.Run(7.3f);
        Assert.Equal(4, boss.lightningStep);
        Assert.Equal(new[] { 3, 2, 2 }, new[] { "thunder", "electricShock", "bigWorm" }.Select(n => Count(n + "(Clone)")));

        Engine.Run(5f);
        // By 17.35 s every bolt collider is an enabled trigger and every bolt Animator is at
        // ActionStatus 1.
        Assert.All(main.GetComponentsInChildren<BoxCollider2D>(), c => Assert.True(c.enabled && c.isTrigger));
        Assert.All(main.GetComponentsInChildren<Animator>(), a => Assert.Equal(1, a.GetInteger("ActionStatus")));
        Engine.Run(4f);
        Assert.True(Count("thunder(Clone)") > 4);
        Assert.Equal(1, Count("boss8_SoundEffect5(Clone)"));
        Engine.Run(3.2f);
        Assert.True(main == null);
        Assert.Equal(4, Clones("stayPlaceForNormal", 2));
        Assert.Equal("EnemyAttack", boss.tag);
        Assert.Equal(4, boss.actionStatus);
    }

    [Fact]
    public void BossEightCurseShieldChopsAndDestroyLasers()
    {
        // At difficulty 3, with the curse cooldown shortest, the pick is action 7. HP goes from
        // 4000 to 7000, the shake is 0.8 and one sound plays. The normal aura goes off and the EX
        // aura comes on at ActionStatus 1, with six half-scale stay zones. By 1.1 s the column
        // shooter is on, the boss rises at 0.1 and the stay zones have expired. By 2.6 s eight
        // chops exist, and by 3.7 s sixteen destroy lasers with shake 0.6, and every PowerUp is
        // removed.
        Make("State").AddComponent<DontDestroyPlayerSelected>().difficultyStatus = 3;
        Boss8 boss = Boss();
        P1(-10f);
        // A one-second deathTime lets the stay zones expire before the 1.1 s check.
        boss.boss8_StayZone.AddComponent<Boss8_StayZone>().deathTime = 1f;
        GameObject beam = Make("Beam");
        beam.AddComponent<Animator>();
        beam.transform.SetParent(boss.destroyLaser.transform);
        boss.destroyLaser.AddComponent<Boss8_DestoryLaser>();
        boss.Boss8_EffectEX.AddComponent<Boss8_Effect>().boss8 = boss.gameObject;
        Off<PowerUp>(Make("PowerUp1"));
        Off<PowerUp>(Make("PowerUp2"));
        Engine.Step();
        boss.countLightningSkillCD_Time = 1000f;
        boss.countCurseSkillCD_Time = 0.5f;
        boss.countCurseShieldAttackTime = 2f;
        boss.countCurseShiedAttackDEF_Time = 1f;
        boss.countCurseNextActionTime = 0.2f;
        boss.countCurse_Time = 2;
        Crazy(boss);

        Assert.Equal(7, boss.actionStatus);
        Assert.Equal(7000f, boss.HP);
        Assert.Equal(0.8f, boss.cameraShake.shakeAmount);
        Assert.Equal(1, Count("boss8_SoundEffect6(Clone)"));
        Assert.False(boss.Boss8_Effect.GetComponent<SpriteRenderer>().enabled);
        Assert.True(boss.Boss8_EffectEX.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1, boss.Boss8_EffectEX.GetComponent<Animator>().GetInteger("ActionStatus"));
        Assert.Equal(6, Count("boss8_StayZone(Clone)"));
        Assert.Equal(0.5f, GameObject.Find("boss8_StayZone(Clone)").transform.localScale.x);
        Engine.Run(1.1f);
        Assert.True(boss.bigLaserColoumTurnON.isON);
        Assert.Equal(0.1f, boss.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(0, Count("boss8_StayZone(Clone)"));
        Engine.Run(1.5f);
        Assert.Equal(8, Count("curseChop(Clone)"));
        Engine.Run(1.1f);
        Assert.Equal(16, Count("destroyLaser(Clone)"));
        Assert.Equal(0.6f, boss.cameraShake.shakeAmount);
        Assert.Empty(Object.FindObjectsOfType<PowerUp>());
        Engine.Run(0.5f);
        Assert.Equal(1, GameObject.Find("destroyLaser(Clone)").GetComponentInChildren<Animator>().GetInteger("ActionStatus"));

        // After seven more seconds the curse has ended: curseStep is back to 0, the auras are
        // reset, and the boss is airborne in action 2 with four super jump balls.
        Engine.Run(7f);
        Assert.Equal(2, boss.actionStatus);
        Assert.Equal(4, Count("superJumpBall(Clone)"));
        Assert.True(boss.jumped);
        Assert.Equal(0, boss.curseStep);
        Assert.True(boss.Boss8_Effect.GetComponent<SpriteRenderer>().enabled);
        Assert.False(boss.Boss8_EffectEX.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, boss.Boss8_EffectEX.GetComponent<Animator>().GetInteger("ActionStatus"));
    }
}

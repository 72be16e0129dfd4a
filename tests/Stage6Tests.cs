/*
 * Stage-6 gameplay components are checked by building small scenes in code, advancing the engine
 * by steps or seconds, and asserting on positions, velocities, tags, animator parameters, scores
 * and counts of spawned clones. The base constructor resets the engine before every test, and
 * Dispose then fails the test if the engine logged any error. Helpers create players, cameras,
 * bosses and hit zones with only the fields each test reads. Tests that depend on random choices
 * call SeedFor just before the frame that draws, so that the seeded draws are the ones the boss
 * consumes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stage 6: cameras, mini-bosses 1 and 2, boss 6 and the final boss's two forms.
public class Stage6Tests : SceneTest, System.IDisposable
{
    /// <summary>
    /// xUnit calls Dispose after each test on an IDisposable test class. A test that expects an
    /// error therefore has to clear Engine.Errors itself, as the Boss6 hit-box test does after
    /// provoking a NullReferenceException.
    /// </summary>
    public void Dispose() { Assert.Empty(Engine.Errors); }
    /// <summary>
    /// z defaults to 0, so positions compared with a camera have to pass its -10 depth explicitly.
    /// </summary>
    static Vector3 V(float x, float y, float z = 0f) { return new Vector3(x, y, z); }
    /// <summary>
    /// Clones finds copies of the returned object by the name plus "(Clone)", which Unity appends
    /// when it instantiates a copy.
    /// </summary>
    static GameObject Pf(string name) { return Engine.Prefab(name); }
    static void Step(int n = 1) { for (int i = 0; i < n; i++) Engine.Step(); }
    static void Run(float seconds) { Engine.Run(seconds); }
    /// <summary>
    /// Count searches FindObjectsOfType, which returns only active objects, so an object that has
    /// been deactivated also passes as gone.
    /// </summary>
    static void Gone(params string[] names) { Assert.All(names, n => Assert.Equal(0, Count(n))); }
    static int Clones(string name) { return Count(name + "(Clone)"); }
    static Rigidbody2D RB(Component c) { return c.GetComponent<Rigidbody2D>(); }
    static Animator Anim(string name) { return GameObject.Find(name).GetComponent<Animator>(); }
    /// <summary>
    /// Music switches are observed through the enabled flag of the AudioSource that Music creates,
    /// not through playback.
    /// </summary>
    static bool On(GameObject go) { return go.GetComponent<AudioSource>().enabled; }

    /// <summary>
    /// The Player tag makes Make attach KeepLives, which puts back the life set here after the
    /// player's Start. Without a collider the player raises no trigger contacts, so tests that need
    /// the player to cross a line pass collider as true.
    /// </summary>
    static T Player<T>(string name, Vector3 pos, bool collider) where T : Component
    {
        GameObject go = Make(name, pos, "Player");
        Body(go);
        if (collider) Box<BoxCollider2D>(go);
        return go.AddComponent<T>();
    }
    /// <summary>
    /// Takes a Vector3, unlike the base P1 that takes floats, so both overloads exist; every call
    /// in this class passes a Vector3 and gets 3 lives instead of 5.
    /// </summary>
    static Player P1(Vector3 pos, bool collider = false) { Player p = Player<Player>("Player", pos, collider); p.life = 3; return p; }
    static Player2P P2(Vector3 pos, bool collider = false) { Player2P p = Player<Player2P>("Player2P", pos, collider); p.life = 3; return p; }

    // The stage-6 camera; its Start needs an s6_FinalLine in the scene.
    static CameraControllerState6 Cam(Vector3 pos)
    {
        // The FinalLine is created only when the scene has none, so a test that builds its own
        // s6_FinalLine keeps it. The default line at x 50 is the scroll target asserted at the end
        // of the first camera test.
        if (Object.FindObjectOfType<s6_FinalLine>() == null) Make("FinalLine", V(50, 0)).AddComponent<s6_FinalLine>();
        var cam = Make("Main Camera", pos, "MainCamera").AddComponent<CameraControllerState6>();
        // A 30 by 20 solid box that is disabled straight away, so it never collides while still
        // filling the camera's field.
        cam.cameraBounds = Box<BoxCollider2D>(Make("CameraBounds"), 30f, 20f, false);
        cam.cameraBounds.enabled = false;
        return cam;
    }

    // A player's shot with the weapon-state component of its tag, overlapping what it hits.
    static GameObject Shot(string tag, int atk, Vector3 pos)
    {
        // The tag chooses the weapon-state component. Any other tag, such as BOOM2P, gets only a
        // body and a trigger box and no state at all.
        GameObject go = Make("Shot", pos, tag);
        Body(go);
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        if (tag == "Bullet") { var s = go.AddComponent<BulletState>(); s.BulletAtk = atk; s.bulletFinish = Pf("ShotFinish"); }
        if (tag == "Bullet2P") { var s = go.AddComponent<BulletState2P>(); s.BulletAtk = atk; s.bulletFinish = Pf("ShotFinish"); }
        return go;
    }

    /// <summary>
    /// SetParent keeps the world position by default, so the point stays where it was placed after
    /// being parented.
    /// </summary>
    static Transform Point(string name, Vector3 pos, Transform parent = null)
    {
        Transform t = Make(name, pos).transform;
        if (parent != null) t.SetParent(parent);
        return t;
    }

    /// <summary>
    /// Gravity scale 0 keeps objects still unless the component under test moves them or applies
    /// its own gravity.
    /// </summary>
    static Rigidbody2D Body(GameObject go) { var rb = go.AddComponent<Rigidbody2D>(); rb.gravityScale = 0f; return rb; }

    /// <summary>
    /// The child starts at the parent's position. The Animator is optional because Anim looks one
    /// up by object name.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool animator = true)
    {
        GameObject go = Make(name, parent.transform.position);
        go.transform.SetParent(parent.transform);
        if (animator) go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// The enabled flag is the starting state that the code under test is expected to flip.
    /// </summary>
    static GameObject Music<T>(string name, bool on) where T : Component
    {
        GameObject go = Make(name);
        go.AddComponent<AudioSource>().enabled = on;
        go.AddComponent<T>();
        return go;
    }

    static BlackColorUse Fade()
    {
        GameObject go = Make("BlackColor");
        go.AddComponent<SpriteRenderer>();
        var fade = go.AddComponent<BlackColorUse>();
        // isStopChange starts true, so the fade does nothing until a cut scene sets goBlack or
        // goWhite.
        fade.changeSpeed = 1f; fade.isStopChange = true;
        return fade;
    }

    // A boss or holder written elsewhere, whose own logic is not under test here.
    static T Still<T>(string name) where T : MonoBehaviour { T c = Make(name).AddComponent<T>(); c.enabled = false; return c; }

    /// <summary>
    /// Bosses scale their HP by these values in later tests: State(1, 1) takes MiniBoss2 from 1000
    /// to 900, form 1 from 300 to 600 and form 2 from 3000 to 4500.
    /// </summary>
    static DontDestroyPlayerSelected State(int difficulty, int selected)
    {
        var s = Make("GameState").AddComponent<DontDestroyPlayerSelected>();
        s.difficultyStatus = difficulty; s.selected = selected;
        return s;
    }


    /// <summary>
    /// Following is one way while isY_UPandDown is off. The camera moves right and up to (3, 2) but
    /// stays there when the player drops back to (1, -1), and it only comes down to y -1 once the
    /// flag is set.
    /// </summary>
    [Fact]
    public void Camera6FollowsRightAndUpThenAutoScrolls()
    {
        var p = P1(Vector3.zero);
        var cam = Cam(V(0, 0, -10));
        cam.isFollowing = cam.isFollowingY = true;
        Step();
        p.transform.position = V(3, 2);
        Step();
        Assert.Equal(V(3, 2, -10), cam.transform.position);
        p.transform.position = V(1, -1);
        Step();
        Assert.Equal(V(3, 2, -10), cam.transform.position);
        cam.isY_UPandDown = true;
        Step();
        Assert.Equal(V(3, -1, -10), cam.transform.position);

        // While MiniBoss1 exists, the auto-run stops at this line's x of 6. After the boss is
        // destroyed, the camera runs on to the FinalLine at 50.
        cam.s6_miniBossLine1 = Make("MiniBossLine", V(6, 0)).transform;
        var boss = Still<s6_MiniBoss1>("MiniBoss1");
        cam.autoRunRight = true;
        Step();
        Assert.Equal(6f, cam.transform.position.x, 3);
        // Object.Destroy takes effect at the end of the frame, so a second step is needed before
        // the camera can see that the boss is gone.
        Object.Destroy(boss.gameObject);
        Step(2);
        Assert.Equal(50f, cam.transform.position.x, 3);   // then the s6_FinalLine
    }

    /// <summary>
    /// Player 1 is at x 4 and player 2 at x 2, so the expected x of 2 is the rear player's. Once
    /// player 1's life is 0 the expected position becomes (4, 3, -10).
    /// </summary>
    [Fact]
    public void Camera6FollowsTheRearPlayerOrPlayer2PWhen1PDead()
    {
        var p = P1(V(4, 0));
        var p2 = P2(V(2, 3));
        var cam = Cam(V(0, 0, -10));
        cam.isFollowing = cam.isFollowingY = true;
        Step();
        Assert.Equal(V(2, 0, -10), cam.transform.position);
        p.life = 0;
        p2.transform.position = V(6, 3);
        Step();
        Assert.Equal(V(4, 3, -10), cam.transform.position);
    }

    /// <summary>
    /// The kinematic body lets this probe's trigger contacts with the body-less markers be
    /// reported. Its name matters: the first check expects the probe to sit on player 1, and the
    /// second probe's name ends in 2P.
    /// </summary>
    static GameObject Probe(string name)
    {
        GameObject go = Make(name);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        go.AddComponent<S6_CameraChange>();
        return go;
    }

    /// <summary>
    /// Each marker is a 1 by 10 trigger box. The tag selects which camera switch it drives, and the
    /// name separates markers that share a tag, such as ChangeUPandDownON and FollowY_ON.
    /// </summary>
    static void Marker(string name, string tag, float x) { Box<BoxCollider2D>(Make(name, V(x, 0), tag), 1f, 10f); }

    /// <summary>
    /// The probe walks across three markers. At x 5 isFollowingY turns on, at x 10 isFollowing
    /// turns off, and at x 15 isY_UPandDown turns on. Each Run(0.1f) gives the probe time to follow
    /// the player and enter the marker.
    /// </summary>
    [Fact]
    public void CameraMarkersSwitchFollowingInAOnePlayerGame()
    {
        var p = P1(V(-10, 0));
        var cam = Cam(V(-10, 0, -10));
        var probe = Probe("ChangeCameraTrigger(FollowPlayer)");
        Marker("FollowY_ON", "CameraFollowY", 5);
        Marker("FollowX_OFF", "CameraFollowX", 10);
        Marker("ChangeUPandDownON", "CameraFollowY", 15);
        cam.isFollowing = true;
        Step();
        Assert.Equal(p.transform.position, probe.transform.position);
        p.transform.position = V(5, 0);
        Run(0.1f);
        Assert.True(cam.isFollowingY && cam.isFollowing);
        p.transform.position = V(10, 0);
        Run(0.1f);
        Assert.False(cam.isFollowing);
        p.transform.position = V(15, 0);
        Run(0.1f);
        Assert.True(cam.isY_UPandDown);
    }

    /// <summary>
    /// Player 2 starts at x 10, right on the FollowX_OFF marker, yet following stays on. The switch
    /// happens only when player 1, the rear player, reaches x 9.8.
    /// </summary>
    [Fact]
    public void FollowXMarkersObeyOnlyTheRearProbeWhileBothLive()
    {
        var p = P1(V(0, 0));
        var p2 = P2(V(10, 0));
        var cam = Cam(V(-10, 0, -10));
        Probe("ChangeCameraTrigger(FollowPlayer)");
        Probe("ChangeCameraTrigger(FollowPlayer)2P");
        Marker("FollowX_OFF", "CameraFollowX", 10);
        cam.isFollowing = true;
        Run(0.1f);
        Assert.True(cam.isFollowing);   // the front player's probe is on it
        p.transform.position = V(9.8f, 0);
        Run(0.1f);
        Assert.False(cam.isFollowing);  // the rear player reaches it

        cam.isFollowing = true;
        // Player 1 is dead, so the expected camera switch now comes from player 2's probe.
        p.life = 0;                     // player 1 dead: any probe counts
        // Both players are moved away first so that player 2's return to the marker at x 10 raises
        // a fresh trigger enter instead of staying inside it.
        p.transform.position = p2.transform.position = V(-20, 0);
        Run(0.1f);
        p2.transform.position = V(10, 0);
        Run(0.1f);
        Assert.False(cam.isFollowing);
    }

    [Fact]
    public void CameraShakeJittersThenSnapsBack()
    {
        var cam = Cam(V(0, 0, -10));
        // While startFollowCamera is set, ComeBack tracks the camera; ShakeCameraFunction clears
        // the flag.
        var back = Make("ComeBack").AddComponent<CameraShakeComeBack>();
        back.startFollowCamera = true;
        var shake = Make("Shake", V(0, 0, -10)).AddComponent<CameraShakeForS6MiniBoss2>();
        shake.comeBackTarget = back.gameObject; shake.smoothTimeX = shake.smoothTimeY = 0.1f;
        Step();
        Assert.Equal(cam.transform.position, back.transform.position);   // follows the camera until shaking
        back.transform.position = V(2, 1, 1);
        // The shake is still on after 1 s and off after 1.6 s, which brackets the 1.5 passed here.
        // Afterwards the shake object sits at ComeBack's x and y with its own z of -10, and
        // ComeBack keeps its z of 1.
        shake.ShakeCameraFunction(0.5f, 1.5f);
        Assert.True(shake.isShaking && !back.startFollowCamera);
        Run(1f);
        Assert.True(shake.isShaking);
        Assert.NotEqual(V(2, 1, -10), shake.transform.position);
        Run(0.6f);
        Assert.False(shake.isShaking);
        Assert.Equal(V(2, 1, -10), shake.transform.position);
        Assert.Equal(V(2, 1, 1), back.transform.position);
    }


    /// <summary>
    /// The line moves at its srceenMoveSpeed of 3 from x 0 to the PathPoint at 8. Once there, the
    /// expected results are: MiniBoss1 starts and is tagged Enemy, the auto-run ends, the player is
    /// stopped, and both the line and the PathPoint are destroyed.
    /// </summary>
    [Fact]
    public void MiniBoss1LineScrollsToItsPathPointThenStartsTheBoss()
    {
        var p = P1(V(-3, 0), true);
        var cam = Cam(V(0, 0, -10));
        var boss = Still<s6_MiniBoss1>("MiniBoss1");
        var weapons = Still<WeaponLCreatorForMiniBossZone>("WeaponLCreator");
        var state = State(2, 0);
        state.canPause = true;
        var line = Make("MiniBossLine");
        Body(line);
        var box = Box<BoxCollider2D>(line, 1f, 10f);
        var l = line.AddComponent<s6_MiniBoss1_Line>();
        l.srceenMoveSpeed = 3f; l.miniBoss1 = boss.gameObject; l.weaponLCreator = weapons.gameObject;
        Box<BoxCollider2D>(Make("PathPoint", V(8, 0), "PathPoint"), 1f, 10f);
        cam.s6_miniBossLine1 = line.transform;
        cam.isFollowing = true;
        // The first step runs every Start with the player away from the line. Moving the player
        // onto it afterwards produces the enter contact on the next step.
        Step();
        p.transform.position = Vector3.zero;
        Step();
        Assert.Equal(3f, RB(line.transform).velocity.x, 3);
        // The line stops being a trigger and acts as a wall. Pausing is blocked, and the weapon
        // creator is switched on.
        Assert.True(!cam.isFollowing && cam.autoRunRight && !box.isTrigger && weapons.isON && !state.canPause);
        Assert.Equal(1f, RB(p).velocity.x, 3);
        Run(1f);
        Assert.Equal(line.transform.position.x, cam.transform.position.x, 3);
        Run(1.5f);
        Assert.True(boss.isON && !cam.autoRunRight);
        Assert.Equal("Enemy", boss.tag);
        Assert.Equal(0f, RB(p).velocity.x, 3);
        Gone("MiniBossLine", "PathPoint");
    }

    /// <summary>
    /// Bullet and sensor are siblings under one group, and BulletGroupDeath points at that group,
    /// so a death removes the whole group. The sensor is expected to follow the bullet's position.
    /// </summary>
    static s6_MiniBoss1_Bullet MiniBoss1Bullet(Vector3 pos)
    {
        GameObject group = Make("BulletGroup", pos);
        GameObject b = Child(group, "MiniBoss1Bullet", false);
        b.tag = "Enemy";
        Body(b);
        Box<BoxCollider2D>(b, 0.5f, 0.5f);
        GameObject sensor = Child(group, "PlayerSensor", false);
        var circle = Box<CircleCollider2D>(sensor);
        circle.radius = 1f;
        sensor.AddComponent<s6_MiniBoss1_BulletPlayerSensorposition>().BulletPosition = b.transform;
        var bullet = b.AddComponent<s6_MiniBoss1_Bullet>();
        bullet.HP = 2; bullet.moveSpeed = 2f; bullet.rotateSpeed = 0.1f; bullet.countStartFollowTime = 0.5f;
        bullet.countActionTime = 0.1f; bullet.countAllFinishTime = 2f; bullet.BulletDeath = Pf("BulletDeath");
        bullet.BulletGroupDeath = group; bullet.playerSensor = circle;
        return bullet;
    }

    /// <summary>
    /// The bullet first rises at its moveSpeed of 2. After countStartFollowTime of 0.5 it homes
    /// with zero body velocity and must close more than 20% of its distance in 0.5 s. After
    /// countAllFinishTime of 2 it leaves with each velocity axis at 0 or ±2, which gives a
    /// magnitude of 2, or 2√2 on a diagonal.
    /// </summary>
    [Fact]
    public void MiniBoss1BulletRisesHomesThenFliesOff()
    {
        var p = P1(V(6, 0));
        // The boss is kept alive with HP 100, because a boss at HP 0 kills its bullets, as the
        // next test shows.
        Still<s6_MiniBoss1>("MiniBoss1").HP = 100;
        var bullet = MiniBoss1Bullet(Vector3.zero);
        var body = RB(bullet);
        Step();
        Assert.Equal(new Vector2(0f, 2f), body.velocity);
        Run(0.7f);
        Assert.True(bullet.followFunction && bullet.transform.position.y > 0.7f);
        Assert.Equal(Vector2.zero, body.velocity);
        float before = Vector3.Distance(bullet.transform.position, p.transform.position);
        Run(0.5f);
        Assert.True(Vector3.Distance(bullet.transform.position, p.transform.position) < before * 0.8f);
        Assert.Equal(bullet.transform.position, GameObject.Find("PlayerSensor").transform.position);
        Run(1.5f);
        Assert.False(bullet.followFunction);   // one impulse in one of 8 directions
        Assert.Equal(body.velocity.x != 0f && body.velocity.y != 0f ? 2f * Mathf.Sqrt(2f) : 2f, body.velocity.magnitude, 3);
    }

    /// <summary>
    /// The bullet dies in three ways. A 1P shot of 2 matches its HP of 2, spawns one BulletDeath
    /// and scores 1 for the hit plus 3 for the kill. The boss dropping to HP 0 spawns a second
    /// BulletDeath. Touching an EnemiesKiller removes the group with no death effect, so the count
    /// stays at 2.
    /// </summary>
    [Fact]
    public void MiniBoss1BulletDiesFromShotsWithItsBossOrOnEnemiesKiller()
    {
        var p = P1(V(20, 0));
        var boss = Still<s6_MiniBoss1>("MiniBoss1");
        boss.HP = 100;
        var bullet = MiniBoss1Bullet(Vector3.zero);
        Step();
        Shot("Bullet", 2, bullet.transform.position);
        Step(2);
        Assert.Equal(1, Clones("BulletDeath"));
        Gone("BulletGroup");
        Assert.Equal(1 + 3, p.score);

        // Each new group is placed higher than the last, so it does not overlap objects left from
        // the previous case.
        MiniBoss1Bullet(V(0, 10));
        Step();
        boss.HP = 0;
        Step(2);
        Assert.Equal(2, Clones("BulletDeath"));
        Gone("BulletGroup");

        boss.HP = 100;
        MiniBoss1Bullet(V(0, 20));
        Step();
        Box<BoxCollider2D>(Make("EnemiesKiller", V(0, 20), "EnemiesKiller"));
        Step(2);
        Gone("BulletGroup");
        Assert.Equal(2, Clones("BulletDeath"));
    }

    /// <summary>
    /// With HP 0 and a shoot timer of 0.01 s, a single step must remove the boss without it firing.
    /// </summary>
    [Fact]
    public void MiniBoss1DyingOnAVolleyFrameFiresNothing()
    {
        var boss = Make("MiniBoss1").AddComponent<s6_MiniBoss1>();
        boss.HP = 0; boss.isON = true; boss.countShootTime = 0.01f;
        boss.bossBullet = Pf("MiniBoss1Bullet");
        boss.shootPoint = new[] { boss.transform };
        Step();
        Gone("MiniBoss1", "MiniBoss1Bullet(Clone)");
    }

    [Fact]
    public void MiniBoss1RightWallExplodesOnceWhenTheBossDies()
    {
        var cam = Cam(V(0, 0, -10));
        cam.autoRunRight = true;
        cam.s6_miniBossLine1 = Make("MiniBoss1Line").transform;
        var boss = Still<s6_MiniBoss1>("MiniBoss1");
        boss.HP = 10;
        P1(Vector3.zero);
        var group = Make("MiniBossWallGroup", V(8, 0));
        var w = Child(group, "WallR", false).AddComponent<s6_MiniBossWallR>();
        w.miniBoss1 = boss.gameObject; w.wallR_Death = Pf("WallRDeath"); w.groupDeath = group;
        // Six effect points stand at x 8 and y 0 to 5. The test expects one WallRDeath on each,
        // with the last one at (8, 5).
        w.deathEffectPosition = Enumerable.Range(0, 6).Select(i => Point("Fx" + i, V(8, i), group.transform)).ToArray();
        // The first frames run with the boss alive, so the wall has started before HP drops to 0.
        Run(0.1f);
        boss.HP = 0;
        Step(2);
        Assert.Equal(6, Clones("WallRDeath"));
        Assert.Equal(V(8, 5), Object.FindObjectsOfType<Transform>().Last(t => t.name == "WallRDeath(Clone)").position);
        Assert.True(!cam.autoRunRight && cam.isFollowing);
        Gone("MiniBossWallGroup");
    }


    /// <summary>
    /// The line moves at 4 units a second from 0 to the s6_FinalPathPoint at 8, about 2 s. Boss6 is
    /// still off after 1 s. Once the line arrives, both alien creators, both weapon creators and
    /// the boss switch on, the music changes over and the player and line stop. Unlike the
    /// MiniBoss1 line, this path point is expected to remain.
    /// </summary>
    [Fact]
    public void FinalLineScrollsToTheArenaThenStartsBoss6AndItsZone()
    {
        var line = Make("s6_FinalLine");
        Body(line);
        Box<BoxCollider2D>(line, 1f, 10f);
        var l = line.AddComponent<s6_FinalLine>();
        l.srceenMoveSpeed = 4f; l.BG_music = Music<BG_music>("BG_music", true); l.BossZone_Music = Music<BossZone_Music>("BossZone_Music", false);
        var aliens = new[] { Still<AlienCreator>("Aliens1"), Still<AlienCreator>("Aliens2") };
        l.alienCreators = aliens.Select(a => a.gameObject).ToArray();
        var drops = new[] { Drops(V(0, 9), 100f), Drops(V(9, 9), 100f) };
        l.superWeaponCreatorL = drops[0].gameObject; l.superWeaponCreatorR = drops[1].gameObject;
        var cam = Cam(V(-1, 0, -10));
        cam.isFollowing = true;
        var boss = Still<Boss6>("Boss6");
        var state = State(2, 0);
        state.canPause = true;
        var p = P1(V(-3, 0), true);
        Box<BoxCollider2D>(Make("s6_FinalPathPoint", V(8, 0), "PathPoint"), 1f, 10f);
        Step();
        p.transform.position = Vector3.zero;
        Step();
        Assert.Equal(new Vector2(4f, 0f), RB(line.transform).velocity);
        // While scrolling, the player is held at jumpHeight 0.19 and pushed right at 2.
        Assert.True(!cam.isFollowing && cam.autoRunRight && !state.canPause && p.jumpHeight == 0.19f && RB(p).velocity.x == 2f);
        Run(1f);
        Assert.Equal(line.transform.position.x, cam.transform.position.x, 3);
        Assert.False(boss.isON);
        Run(1f);
        Assert.True(aliens.All(a => a.isON) && drops.All(d => d.isON) && boss.isON && !cam.autoRunRight);
        Assert.True(!On(l.BG_music) && On(l.BossZone_Music));
        // Only the sum is compared, so the two velocities must be zero or exactly opposite.
        Assert.Equal(Vector2.zero, RB(p).velocity + RB(line.transform).velocity);
        Assert.Equal(1, Count("s6_FinalPathPoint"));
    }

    /// <summary>
    /// The tag is a parameter so the test can switch the zone between Untagged and Enemy.
    /// </summary>
    static Boss6_AttackZone Boss6Zone(Boss6 boss, string tag)
    {
        GameObject zone = Make("Boss6AttackZone", Vector3.zero, tag);
        Box<BoxCollider2D>(zone, 2f, 2f);
        var z = zone.AddComponent<Boss6_AttackZone>();
        z.boss6 = boss.gameObject; z.attackBossSound = Pf("HitSound");
        return z;
    }

    /// <summary>
    /// The Untagged zone ignores a shot of 3. After retagging, the shot is moved away and back to
    /// produce a new enter. That takes HP from 100 to 97, adds 10 to player 1's score and spawns
    /// one HitSound.
    /// </summary>
    [Fact]
    public void Boss6HitBoxTakesShotsWhileEnemyAndThrowsWithoutTheWeaponState()
    {
        var boss = Still<Boss6>("Boss6");
        boss.HP = 100;
        var p = P1(V(-5, 0));
        var p2 = P2(V(-5, 0));
        var zone = Boss6Zone(boss, "Untagged");
        var shot = Shot("Bullet", 3, Vector3.zero);
        Step();
        Assert.Equal(100, boss.HP);
        zone.tag = "Enemy";
        shot.transform.position = V(0, 9);
        Step();
        shot.transform.position = Vector3.zero;
        Step();
        Assert.Equal(97, boss.HP);
        Assert.Equal(10, p.score);
        Assert.Equal(1, Clones("HitSound"));

        // With player 1 at life 0, its shot still costs the boss 3, but player 1's score stays at
        // 10.
        p.life = 0;
        Shot("Bullet", 3, Vector3.zero);
        Shot("BOOM2P", 5, Vector3.zero);
        Step();
        Assert.Equal(94, boss.HP);   // BOOM2P: no BoomState2P in the scene
        Assert.Equal(10, p.score);
        Assert.Contains(Engine.Errors, e => e is System.NullReferenceException);
        Engine.Errors.Clear();
        // GameObject.Find returns one of the objects named Shot, and only that one is destroyed
        // before the 2P shot is made.
        Object.Destroy(GameObject.Find("Shot"));
        Step();
        // A 2P shot of 4 takes HP from 94 to 90 and scores 10 for player 2.
        Shot("Bullet2P", 4, Vector3.zero);
        Step();
        Assert.Equal(90, boss.HP);
        Assert.Equal(10, p2.score);
    }

    /// <summary>
    /// Players start locked by isDeath, and player 1 faces left. The sequence expected is: both
    /// turn right, the screen fades to black, player 2 walks from x 1 to about x 3, then both
    /// players and the camera jump to the start points and the fade returns to white. Control then
    /// comes back with the wall, the music and camera following switched on, and the part-1 objects
    /// are deleted.
    /// </summary>
    [Fact]
    public void Part1FinishFadesWalksTeleportsAndHandsControlBack()
    {
        var p = P1(V(0, 0));
        var p2 = P2(V(1, 0));
        p.transform.localScale = V(-1, 1, 1);
        p.isDeath = p2.isDeath2P = true;
        var cam = Cam(V(0, 0, -10));
        var fade = Fade();
        var music = Music<BG_music2>("BG_music2", false);
        Make("Part1Objects").AddComponent<DeleteS6_Part1>();
        var wall = Make("WallRight").AddComponent<WallRight>();
        wall.enabled = false;
        var go = Make("S6_part1_Finish");
        go.AddComponent<AudioSource>();
        var f = go.AddComponent<S6_part1_Finish>();
        f.loadingStatus = 1; f.countColorChangeTime = 0.5f; f.StartAudioDelay = 0.5f; f.playerMoveSpeed = 2f;
        // Both points have z 3, but the expected positions are (100, 5, 0) for player 2 and (110,
        // 6, -10) for the camera, so only x and y are taken.
        f.playerStartP2_Point = Point("P2Start", V(100, 5, 3)); f.cameraStartP2_Point = Point("CamStart", V(110, 6, 3));
        Step();
        Assert.Equal(Vector3.one, p.transform.localScale);
        Run(0.5f);
        Assert.True(fade.goBlack && !fade.isStopChange);
        Run(1.5f);
        Assert.Equal(3f, p2.transform.position.x, 1);
        Run(2.1f);
        Assert.Equal(V(100, 5), p2.transform.position);
        Assert.Equal(V(110, 6, -10), cam.transform.position);
        Assert.True(fade.goWhite && p.isDeath);
        Run(3f);
        Assert.True(!p.isDeath && !p2.isDeath2P && wall.enabled && On(music) && cam.isFollowing);
        Gone("Part1Objects", "S6_part1_Finish");
    }


    /// <summary>
    /// Sets up four plain weapon prefabs and twelve coloured variants of them; the drop test tells
    /// them apart by name.
    /// </summary>
    static SuperWeaponCreator Drops(Vector3 pos, float every)
    {
        var c = Make("SuperWeaponCreator", pos).AddComponent<SuperWeaponCreator>();
        c.countCreateWeaponTime = every;
        c.weaponM = Pf("M"); c.weaponF = Pf("F"); c.weaponS = Pf("S"); c.weaponL = Pf("L");
        c.weaponBlueM = Pf("BlueM"); c.weaponGreenM = Pf("GreenM"); c.weaponPurpleM = Pf("PurpleM");
        c.weaponBlueF = Pf("BlueF"); c.weaponGreenF = Pf("GreenF"); c.weaponPurpleF = Pf("PurpleF");
        c.weaponBlueS = Pf("BlueS"); c.weaponGreenS = Pf("GreenS"); c.weaponPurpleS = Pf("PurpleS");
        c.weaponBlueL = Pf("BlueL"); c.weaponGreenL = Pf("GreenL"); c.weaponPurpleL = Pf("PurpleL");
        return c;
    }

    /// <summary>
    /// Every object whose name ends in (Clone) is counted, so any spawned clone counts, not only
    /// weapons.
    /// </summary>
    static Transform[] Drops() { return Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)")).ToArray(); }

    /// <summary>
    /// The creator spawns nothing while off. Switched on with a 1 s period, it has dropped one
    /// plain and one coloured weapon at its own position after 1.05 s, and six drops in total after
    /// 2 more seconds, two per period.
    /// </summary>
    [Fact]
    public void SuperWeaponCreatorDropsTwoWeaponsEveryPeriodWhileOn()
    {
        var c = Drops(V(3, 4), 1f);
        Run(2f);
        Assert.Empty(Drops());
        c.isON = true;
        Run(1.05f);
        var drops = Drops();
        Assert.Equal(2, drops.Length);
        Assert.Contains(drops, t => t.name.Length == 8);   // "M(Clone)" .. "L(Clone)"
        Assert.Contains(drops, t => t.name.StartsWith("Blue") || t.name.StartsWith("Green") || t.name.StartsWith("Purple"));
        Assert.All(drops, t => Assert.Equal(V(3, 4), t.position));
        Run(2f);
        Assert.Equal(6, Drops().Length);

        // The form-2 boss is disabled, but its isON flag alone is expected to switch the new
        // creator on after one step.
        c = Drops(V(9, 9), 0.5f);   // a second creator, switched on by the final boss's second form
        var boss = Make("Boss6P2_2Mode").AddComponent<Boss6P2_2Mode>();
        boss.enabled = false;
        boss.isON = true;
        Step();
        Assert.True(c.isON);
    }

    /// <summary>
    /// Player 1 crossing the line is expected to do all of this: swap the background music for the
    /// zone music, stop camera following, start the boss at nowMove 1, switch on weapon drops and
    /// move ComeBack to the camera. The line remains while the boss lives, and HP 0 removes the
    /// line, the creator and the boss together.
    /// </summary>
    [Fact]
    public void MiniBoss2LineStartsTheFightThenGoesWithTheBoss()
    {
        var cam = Cam(V(7, 3, -10));
        cam.isFollowing = true;
        var p = P1(V(-3, 0), true);
        var boss = MiniBoss2(V(12, 3));
        var drops = Drops(V(12, 8), 100f);
        var back = Make("ComeBack", V(-50, 0)).AddComponent<CameraShakeComeBack>();
        var bg = Music<BG_music2>("BG_music2", true);
        var zoneMusic = Music<MiniBossZoneMusic>("MiniBossZoneMusic", false);
        var line = Make("MiniBoss2Line");
        Box<BoxCollider2D>(line, 1f, 10f);
        var l = line.AddComponent<s6_MiniBoss2_Line>();
        l.miniBoss2 = boss.gameObject; l.superWeaponCreator = drops.gameObject; l.comeBackTarget = back.gameObject;
        l.miniBoss2Music = Make("MiniBoss2Music");
        Step();
        Assert.False(boss.isON);
        p.transform.position = Vector3.zero;
        Step();
        Assert.True(!On(bg) && On(zoneMusic) && !cam.isFollowing && boss.isON && drops.isON);
        Assert.Equal(1, boss.nowMove);
        Assert.Equal(cam.transform.position, back.transform.position);
        Run(0.5f);
        Assert.Equal(1, Count("MiniBoss2Line"));
        boss.HP = 0;
        Step();
        Gone("MiniBoss2Line", "SuperWeaponCreator", "MiniBoss2");
    }


    /// <summary>
    /// All four attack chances are on, but the open timers of 100 s keep body and doors shut unless
    /// a test shortens them. All three main shoot points are the boss itself, and the door shoot
    /// points sit one unit to each side.
    /// </summary>
    static s6_MiniBoss2 MiniBoss2(Vector3 pos)
    {
        GameObject go = Make("MiniBoss2", pos);
        Body(go);
        Box<BoxCollider2D>(go, 2f, 2f);
        Child(go, "Body");
        var boss = go.AddComponent<s6_MiniBoss2>();
        Child(go, "DoorL").AddComponent<s6_MiniBoss2DoorLAnimator>().miniBoss2 = go;
        Child(go, "DoorR").AddComponent<s6_Miniboss2DoorRAnimator>().miniBoss2 = go;
        boss.HP = 1000f; boss.mainShootChance = boss.doorLShootChance = boss.doorRShootChance = boss.downAttackChance = true;
        boss.moveSpeed = 2f; boss.countLRTime = 3f; boss.gravity = 10f;
        boss.countBodyOpenTime = boss.countDoorLOpenTime = boss.countDoorROpenTime = 100f;
        boss.bossSuperBoom = Pf("SuperBoom"); boss.bossBulletL = Pf("WalkerL"); boss.bossBulletR = Pf("WalkerR");
        boss.mainShootPoint = new[] { go.transform, go.transform, go.transform };
        boss.DoorShootPoint = new[] { Point("DoorShootL", pos + Vector3.left, go.transform), Point("DoorShootR", pos + Vector3.right, go.transform) };
        boss.bossSmallBullet = Pf("SmallBullet"); boss.earthquakeSoundEffect = Pf("Earthquake"); boss.miniBossDeath = Pf("MiniBoss2Death");
        return boss;
    }

    /// <summary>
    /// With doors timed at 0.5 and 2 s and the body at 1 s, the expected timeline is as follows.
    /// DoorL opens while the boss patrols right at 2. The body opens and four WalkerL appear. One
    /// SuperBoom drops and the boss falls. Landing on the floor spawns seven SmallBullet, one
    /// Earthquake and a shake. DoorR then fires four WalkerR as the boss walks left at -2.
    /// </summary>
    [Fact]
    public void MiniBoss2PatrolsShootsThenSlamsTheFloor()
    {
        Cam(V(0, 0, -10));
        P1(V(-8, 0));
        var shake = Make("Shake").AddComponent<CameraShakeForS6MiniBoss2>();
        shake.comeBackTarget = Make("ComeBack").AddComponent<CameraShakeComeBack>().gameObject;
        var boss = MiniBoss2(V(0, 5));
        boss.countBodyOpenTime = 1f; boss.countDoorLOpenTime = 0.5f; boss.countDoorROpenTime = 2f;
        boss.cameraShake = shake; boss.isON = true;
        Box<BoxCollider2D>(Make("Floor", V(0, -1), "Solid"), 40f, 1f, false);
        var rb = RB(boss);
        Run(0.6f);
        Assert.Equal(1, boss.doorL_ActionStatus);
        Assert.False(Anim("DoorL").GetBool("isClose"));
        Assert.True(Anim("DoorR").GetBool("isClose"));
        Assert.Equal(new Vector2(2f, 0f), rb.velocity);
        Run(0.5f);
        Assert.Equal(1, Anim("Body").GetInteger("ActionStatus"));
        Run(0.8f);
        Assert.Equal(4, Clones("WalkerL"));
        Assert.Equal(0, Clones("SuperBoom"));
        Run(0.2f);
        Assert.Equal(1, Clones("SuperBoom"));
        Assert.True(rb.velocity.y < 0f);   // falls
        Run(1.5f);
        Assert.Equal(7, Clones("SmallBullet"));
        Assert.Equal(1, Clones("Earthquake"));
        Assert.True(shake.isShaking && rb.velocity.y >= 0f);
        Assert.Equal(4, Clones("WalkerR"));
        Assert.Equal(-2f, rb.velocity.x);
        Run(2f);
        Assert.Equal(0f, rb.velocity.y);
    }

    /// <summary>
    /// MiniBoss2 starts at HP 900 under State(1, 1). Its hit zone is Untagged until isON is set. A
    /// shot of 10 leaves 890 and scores 10. A shot of 600 is expected to leave 390, start crazy
    /// mode and raise moveSpeed from 0 to 2. A shot of 390 kills it for 30 + 7500 points and gives
    /// back pausing and camera following.
    /// </summary>
    [Fact]
    public void MiniBoss2TakesHitsGoesCrazyAndDies()
    {
        var cam = Cam(V(0, 0, -10));
        var p = P1(V(-8, 0));
        var state = State(1, 1);
        var boss = MiniBoss2(Vector3.zero);
        boss.moveSpeed = 0f;
        var zone = Child(boss.gameObject, "MiniBoss2Zone", false);
        Box<BoxCollider2D>(zone, 2f, 2f);
        zone.AddComponent<s6_MiniBoss2AttackZone>().miniBoss2 = boss.gameObject;
        Step();
        Assert.Equal(900f, boss.HP);
        // The shot is made away from the zone, so the later move onto the zone produces a trigger
        // enter.
        var shot = Shot("Bullet", 10, V(0, 9));
        Step();
        Assert.Equal("Untagged", zone.tag);
        boss.isON = true;
        Step();
        Assert.Equal("Enemy", zone.tag);
        shot.transform.position = Vector3.zero;
        Step();
        Assert.Equal(890f, boss.HP);
        Assert.Equal(10, p.score);
        Shot("Bullet", 600, Vector3.zero);
        Step();
        Assert.True(boss.crazyMode && Anim("Body").GetBool("CrazyMode"));
        Assert.Equal(390f, boss.HP);
        Assert.Equal(2f, boss.moveSpeed);
        Shot("Bullet", 390, Vector3.zero);
        Step();
        Assert.Equal(1, Clones("MiniBoss2Death"));
        Assert.Equal(30 + 7500, p.score);
        Assert.True(state.canPause && cam.isFollowing);
        Gone("MiniBoss2");
    }

    /// <summary>
    /// The walker sits at y 1 with its ground sensor 0.3 below. The mask selects layer 8, which the
    /// floor in the walker test is given.
    /// </summary>
    static T Walker<T>(float x, float speed) where T : MonoBehaviour
    {
        GameObject go = Make(typeof(T).Name, V(x, 1), "Enemy");
        Body(go);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        Transform sensor = Point("GroundSensor", V(x, 0.7f), go.transform);
        var w = go.AddComponent<T>();
        dynamic d = w;   // two classes with the same public fields
        d.HP = 2; d.moveSpeed = speed; d.jumpHeight = 4f; d.gravity = 10f; d.groundSensor = sensor; d.ground = (LayerMask)(1 << 8); d.bulletDeath = Pf("WalkerDeath");
        return w;
    }

    /// <summary>
    /// Each walker first hops the way its speed points. After landing, both turn toward the player
    /// at x 0, with scale x -1, and rest on the floor. A 2P shot of 5 is expected to leave the
    /// walker alive, while a 1P shot of 2 kills it with one WalkerDeath.
    /// </summary>
    [Fact]
    public void DoorWalkerBulletsHopTurnToThePlayerAndDieFrom1PShots()
    {
        P1(V(0, 0));
        var floor = Make("Floor", V(0, -1), "Solid");
        floor.layer = 8;
        Box<BoxCollider2D>(floor, 60f, 1f, false);
        var r = Walker<s6_MiniBoss2_BulletR>(5, 3f);
        var l = Walker<s6_MiniBoss2_BulletL>(-5, -3f);
        Step();
        Assert.True(RB(r).velocity.y > 0f && RB(r).velocity.x > 0f && RB(l).velocity.x < 0f);
        Run(3f);
        Assert.True(RB(r).velocity.x < 0f && RB(l).velocity.x > 0f);   // landed: turned toward the player
        Assert.Equal(-1f, r.transform.localScale.x);
        Assert.Equal(-1f, l.transform.localScale.x);
        float y = r.transform.position.y;
        Run(0.5f);
        Assert.Equal(y, r.transform.position.y, 2);

        Shot("Bullet2P", 5, r.transform.position);
        Step(2);
        Assert.Equal(1, Count("s6_MiniBoss2_BulletR"));
        Shot("Bullet", 2, r.transform.position);
        Run(0.1f);
        Gone("s6_MiniBoss2_BulletR");
        Assert.Equal(1, Clones("WalkerDeath"));
    }

    /// <summary>
    /// At difficulty 0 the bullet's HP goes from 2 to 1 on its first frame. It leaps at (moveSpeed,
    /// jumpHeight). Within 0.9 s it is falling with x velocity 0 and speeding up downward. A 1P
    /// shot of 1 kills it and scores 1.
    /// </summary>
    [Fact]
    public void SplashBulletLeapsFallsAndDies()
    {
        var p = P1(V(-20, 0));
        State(0, 0);
        var go = Make("SmallBullet", Vector3.zero, "Enemy");
        var rb = Body(go);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        var b = go.AddComponent<s6_MiniBoss2_SmallBullet>();
        b.HP = 2; b.moveSpeed = 2f; b.jumpHeight = 3f; b.gravity = 5f; b.smallBulletDeath = Pf("SmallBulletDeath");
        Step();
        Assert.Equal(1, b.HP);
        Assert.Equal(new Vector2(b.moveSpeed, b.jumpHeight), rb.velocity);
        Assert.True(b.jumpHeight >= 3f);
        Run(0.9f);
        Assert.True(b.nowDown);
        Assert.Equal(0f, rb.velocity.x);
        float vy = rb.velocity.y;
        Step();
        Assert.True(rb.velocity.y < vy);
        Shot("Bullet", 1, go.transform.position);
        Step(2);
        Gone("SmallBullet");
        Assert.Equal(1, Clones("SmallBulletDeath"));
        Assert.Equal(1, p.score);
    }

    /// <summary>
    /// The bomb plays its ready sound at once and holds at y 5 for about countChangeDownTime of 0.5
    /// s. It then enables its audio, sets ActionStatus 1 and falls faster each step. After landing
    /// it sets ActionStatus 2 and stops, and 1 s later it is destroyed, leaving one Boom and one
    /// BoomEffect.
    /// </summary>
    [Fact]
    public void SuperBoomWaitsDropsAndExplodesAfterLanding()
    {
        var go = Make("SuperBoom", V(0, 5));
        var rb = Body(go);
        var audio = go.AddComponent<AudioSource>();
        audio.enabled = false;
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        var anim = Child(go, "Anim").GetComponent<Animator>();
        var boom = go.AddComponent<SuperBoom>();
        boom.boom = Pf("Boom"); boom.boomEffect = Pf("BoomEffect"); boom.superBoomReadySound = Pf("ReadySound");
        boom.moveSpeed = 5f; boom.countChangeDownTime = 0.5f;
        Box<BoxCollider2D>(Make("Floor", Vector3.zero, "Solid"), 20f, 1f, false);
        Step();
        Assert.Equal(1, Clones("ReadySound"));
        Run(0.4f);
        Assert.Equal(5f, go.transform.position.y);
        Run(0.2f);
        Assert.True(audio.enabled);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Step();
        float v = rb.velocity.y;
        Step();
        Assert.True(rb.velocity.y < v);
        Run(2f);
        Assert.Equal(2, anim.GetInteger("ActionStatus"));
        Assert.Equal(Vector2.zero, rb.velocity);
        Run(1f);
        Gone("SuperBoom");
        Assert.Equal(1, Clones("Boom"));
        Assert.Equal(1, Clones("BoomEffect"));
    }


    /// <summary>
    /// The hit zone is a separate object at (10, 2) linked back to the boss, so shots aimed there
    /// reach it. All five death-effect points are the boss itself, and the zone music object exists
    /// so its removal can be checked.
    /// </summary>
    static Boss6P2_1Mode Form1()
    {
        GameObject go = Make("Boss6P2_1Mode", V(10, 0));
        Child(go, "Eyes");
        var boss = go.AddComponent<Boss6P2_1Mode>();
        boss.isCloseEyes = boss.closeEyesChance = boss.isCloseEyesForSecondAttack = true; boss.HP = 300f;
        boss.countGunShootTime = 3f; boss.countEyesShootTime = 2f; boss.countEyesBullet = 3;
        boss.bossGunBullet = Pf("GunBullet"); boss.bossEyesBullet = Pf("EyesBullet");
        boss.bossGunShootPoint = boss.bossEyesShootPoint = go.transform;
        GameObject zone = Make("Form1Zone", V(10, 2));
        Box<BoxCollider2D>(zone, 2f, 2f);
        zone.AddComponent<Boss6P2_1Mode_AttackZone>().boss6P2_1Mode = go;
        boss.bossAttackZone = zone; boss.bossDeath = Pf("Form1Death"); boss.bossDeathNoSound = Pf("Form1DeathNoSound");
        boss.bossDeathEffectPoint = Enumerable.Repeat(go.transform, 5).ToArray();
        boss.bossZoneGroupDeath = Make("Form1ZoneGroup"); boss.boss6P2_GoTo2Mode = Pf("GoTo2Mode");
        Make("MiniBossZoneMusic").AddComponent<MiniBossZoneMusic>();
        return boss;
    }

    /// <summary>
    /// The eyes stay closed and the zone Untagged until about 2 s. The eyes then open, the zone
    /// becomes Enemy, and the first three eye bullets follow. Gun volleys come in nines, 36 in
    /// total over four volleys. Eye volleys come in threes, six in total. After that the boss
    /// closes its eyes again and the zone goes back to Untagged.
    /// </summary>
    [Fact]
    public void Form1FiresGunVolleysAndTwoEyeVolleys()
    {
        P1(Vector3.zero);
        Form1().isON = true;
        var zone = GameObject.Find("Form1Zone");
        Run(1.9f);
        Assert.True(Anim("Eyes").GetBool("isCloseEyes"));
        Assert.Equal("Untagged", zone.tag);
        Run(0.2f);
        Assert.Equal("Enemy", zone.tag);
        Assert.False(Anim("Eyes").GetBool("isCloseEyes"));
        Run(0.5f);
        Assert.Equal(3, Clones("EyesBullet"));
        Assert.Equal(0, Clones("GunBullet"));
        Run(0.5f);
        Assert.Equal(9, Clones("GunBullet"));
        Run(2.6f);
        Assert.Equal(6, Clones("EyesBullet"));
        Assert.Equal(27, Clones("GunBullet"));
        Run(0.5f);
        Assert.Equal(36, Clones("GunBullet"));
        Run(2.5f);
        Assert.Equal(36, Clones("GunBullet"));
        Assert.Equal("Untagged", zone.tag);
        Assert.True(Anim("Eyes").GetBool("isCloseEyes"));
    }

    /// <summary>
    /// Under State(1, 1), HP goes from 300 to 600 and the gun timer from 3 to 11.5. A shot of 400
    /// is expected to leave 300 and start crazy mode, with six eye bullets and a 9 s gun timer,
    /// scoring 5. A shot of 300 then kills the boss: one death effect with sound and four without,
    /// one per effect point, 35000 points to each player, both players locked, and the cut scene
    /// spawned.
    /// </summary>
    [Fact]
    public void Form1HPByDifficultyCrazyModeAndDeath()
    {
        var p = P1(Vector3.zero);
        var p2 = P2(Vector3.zero);
        var state = State(1, 1);
        var boss = Form1();
        boss.countEyesShootTime = 0.1f; boss.isON = true;
        Run(0.2f);
        Assert.Equal(600f, boss.HP);
        Assert.Equal(11.5f, boss.countGunShootTime);
        Shot("Bullet", 400, V(10, 2));
        Step();
        Assert.True(boss.crazyMode);
        Assert.Equal(300f, boss.HP);
        Assert.Equal(6, boss.countEyesBullet);
        Assert.Equal(9f, boss.countGunShootTime);
        Assert.Equal(5, p.score);
        Shot("Bullet", 300, V(10, 2));
        Step();
        Assert.Equal(1, Clones("Form1Death"));
        Assert.Equal(4, Clones("Form1DeathNoSound"));
        Assert.Equal(10 + 35000, p.score);
        Assert.Equal(35000, p2.score);
        Assert.True(p.isDeath && p2.isDeath2P && state.canPause);
        Assert.Equal(1, Clones("GoTo2Mode"));
        Gone("MiniBossZoneMusic", "Form1ZoneGroup", "Boss6P2_1Mode");
    }

    /// <summary>
    /// The components are added to the prefab itself, so every clone the boss fires is a working
    /// bullet.
    /// </summary>
    [Fact]
    public void Form1GunBulletsArcFallAndDieWhenShotOrWithTheBoss()
    {
        var p = P1(V(-20, 0));
        var boss = Form1();
        var prefab = Pf("GunBullet");
        Body(prefab).tag = "Enemy";
        prefab.AddComponent<BoxCollider2D>().isTrigger = true;
        var b = prefab.AddComponent<Boss6P2_1Mode_Bullet>();
        b.HP = 2; b.moveSpeed = 2f; b.jumpHeight = 3f; b.gravity = 5f; b.bulletDeath = Pf("GunBulletDeath");
        boss.bossGunBullet = prefab; boss.countGunShootTime = 0.1f; boss.isON = true;
        Run(0.12f);
        // Switching the boss off after 0.12 s with a 0.1 s timer leaves exactly one volley of nine
        // bullets.
        boss.isON = false;
        Step();
        var bullets = Object.FindObjectsOfType<Boss6P2_1Mode_Bullet>();
        Assert.Equal(9, bullets.Length);
        // Each bullet is compared with its own moveSpeed and jumpHeight, so the values may differ
        // from bullet to bullet.
        Assert.All(bullets, x => Assert.Equal(new Vector2(-x.moveSpeed, x.jumpHeight), RB(x).velocity));
        Run(1.1f);
        Assert.All(bullets, x => Assert.True(x.nowDown && RB(x).velocity.x == 0f && RB(x).velocity.y < 0f));
        Shot("Bullet", 2, bullets[0].transform.position);
        Step(2);
        // All nine bullets start at the same point, so one shot can overlap several of them.
        // Between one and eight are expected to die, each worth 2 points.
        int killed = 9 - Object.FindObjectsOfType<Boss6P2_1Mode_Bullet>().Length;
        Assert.InRange(killed, 1, 8);
        Assert.Equal(2 * killed, p.score);   // +1 for the hit, +1 for the kill
        // The boss reaching HP 0 kills the rest, bringing the total to nine GunBulletDeath.
        boss.HP = 0;
        Step(2);
        Assert.Equal(9, Clones("GunBulletDeath"));
        Assert.Empty(Object.FindObjectsOfType<Boss6P2_1Mode_Bullet>());
    }

    /// <summary>
    /// The bullet alternates every countChangeTime of 0.5 s between moving at (-2, -1) and standing
    /// still. Once the boss is in crazy mode, x is expected at -1.2. When the boss is destroyed,
    /// the bullet goes too.
    /// </summary>
    [Fact]
    public void Form1EyeBulletsStopAndGoAndGoWithTheBoss()
    {
        var boss = Form1();
        var go = Make("EyesBullet");
        var rb = Body(go);
        var b = go.AddComponent<Boss6P2_1Mode_EyesBullet>();
        b.moveSpeed = 2f; b.moveDownSpeed = 1f; b.countChangeTime = 0.5f;
        Step();
        Assert.Equal(new Vector2(-2f, -1f), rb.velocity);
        Run(0.5f);
        Assert.Equal(Vector2.zero, rb.velocity);
        Run(0.5f);
        Assert.Equal(new Vector2(-2f, -1f), rb.velocity);
        boss.crazyMode = true;
        Run(0.1f);
        Assert.Equal(-1.2f, rb.velocity.x, 3);
        Object.Destroy(boss.gameObject);
        Step(2);
        Gone("EyesBullet");
    }

    /// <summary>
    /// Player 2 is turned right, the screen fades to black, and a ready sound plays. Camera
    /// following turns on while player 2 walks. Players and camera then jump to the last start
    /// points with the fade going to white, and form 2 is still off at that moment. About 4.6 s
    /// later the players are unlocked, the form-2 music is on, following is off, form 2 starts and
    /// the part-2 objects are deleted.
    /// </summary>
    [Fact]
    public void Form1To2CutSceneStartsTheSecondForm()
    {
        var p = P1(V(0, 0));
        var p2 = P2(V(-1, 0));
        p.isDeath = p2.isDeath2P = true;
        p2.transform.localScale = V(-1, 1, 1);
        var cam = Cam(V(5, 1, -10));
        var fade = Fade();
        var back = Make("ComeBack").AddComponent<CameraShakeComeBack>();
        var music = Music<Boss6P2_2ModeMusic>("Boss6P2_2ModeMusic", false);
        var form2 = Make("Boss6P2_2Mode").AddComponent<Boss6P2_2Mode>();
        form2.enabled = false;
        Make("Part2Objects").AddComponent<DeleteS6_Part2>();
        var cut = Make("GoTo2Mode").AddComponent<Boss6P2_1ModeTo2Mode>();
        cut.loadingStatus = 1; cut.countColorChangeTime = 0.5f; cut.canGoDelayTime = 0.5f; cut.playerMoveSpeed = 2f;
        cut.player2PMoveSpeed = 3f; cut.playerLastStartPoint = Point("LastStart", V(200, 4, 2));
        cut.cameraLastStartPoint = Point("LastCamera", V(210, 5, 2)); cut.Boss6P2_2ModeReadySound = Pf("ReadySound");
        cut.blackColorPIC = Make("BlackPic");
        Run(0.52f);
        Assert.Equal(Vector3.one, p2.transform.localScale);
        Assert.True(fade.goBlack);
        Assert.Equal(1, Clones("ReadySound"));
        Run(1.5f);
        Assert.True(cam.isFollowing);
        Assert.InRange(p2.transform.position.x, 1.9f, 2.2f);   // 3 units a second from -1
        Run(3.3f);
        // The start point has z 2, but player 2 ends at z 0. The camera keeps -10, and ComeBack
        // lands at z 1.
        Assert.Equal(V(200, 4), p2.transform.position);
        Assert.Equal(V(210, 5, -10), cam.transform.position);
        Assert.Equal(V(210, 5, 1), back.transform.position);
        Assert.Equal(cam.transform.position, cut.blackColorPIC.transform.position);
        Assert.True(fade.goWhite && !form2.isON);
        Run(4.6f);
        Assert.True(!p.isDeath && !p2.isDeath2P && On(music) && !cam.isFollowing && form2.isON);
        Gone("Part2Objects", "GoTo2Mode");
    }


    // The first seed whose next draws of Random.Range(0, max) pass the checks in order.
    static void SeedFor(params (int max, System.Func<int, bool> pass)[] draws)
    {
        // Seeds 0 to 9999 are tried in order. For each seed one System.Random supplies the draws,
        // checked in the order given. For example, (8, r => r > 5) picks the first seed whose
        // first Next(0, 8) is 6 or 7. If no seed passes, First throws InvalidOperationException.
        Engine.Seed(Enumerable.Range(0, 10000).First(s => { var r = new System.Random(s); return draws.All(d => d.pass(r.Next(0, d.max))); }));
    }

    static void Arena(string name, float x, float y, float w, float h, string tag, bool trigger)
    {
        GameObject go = Make(name, V(x, y), tag);
        // Layer 9 is the layer that Form2 sets as the boss's groundAndWall mask.
        go.layer = 9;
        Box<BoxCollider2D>(go, w, h, trigger);
    }

    /// <summary>
    /// The arena is a 20-wide one-way floor at y 0 with solid walls at x -8 and 8, whose inner
    /// faces are at -7.5 and 7.5. The boss stands at (x, 1.5) with ground, wall and turn-back
    /// sensors 1.1 below, left and right of it. A 14-point row of sky spawn points runs from x -7
    /// to 6 at y 10.
    /// </summary>
    static Boss6P2_2Mode Form2(float x = 2f)
    {
        Arena("LastBossZonePlace", 0, 0, 20, 1, "OneWay", true);
        Arena("LastZoneWallL", -8, 3, 1, 8, "Solid", false);
        Arena("LastZoneWallR", 8, 3, 1, 8, "Solid", false);
        Vector3 at = V(x, 1.5f);
        GameObject go = Make("Boss6P2_2Mode", at);
        Body(go);
        Box<BoxCollider2D>(go, 2f, 2f);
        Child(go, "Body");
        var b = go.AddComponent<Boss6P2_2Mode>();
        b.groundSensor = Point("GroundSensor", at + V(0, -1.1f), go.transform);
        b.wallSensor = Point("WallSensor", at + V(-1.1f, 0), go.transform);
        b.trunBackSensor = Point("TurnBackSensor", at + V(1.1f, 0), go.transform);
        b.groundAndWall = 1 << 9; b.HP = 3000f; b.eyesAttackChance = true; b.afterEyesAttackDelayTime = 3f;
        b.countOpeningEyesTime = b.countOpenedEyesTime = b.countClosingEyesTime = b.countClosedEyesTime = 0.5f;
        b.moveSpeed = 6f; b.jumpMoveSpeed = 3f; b.jumpHeight = 6f; b.gravity = 20f;
        b.countTouchWallDelayTime = b.afterJumpActionDelayTime = 0.5f;
        b.EarthquakeSound = Pf("Earthquake"); b.jumpBulletCreator = Pf("JumpBulletCreator");
        b.cameraShake = Make("Shake").AddComponent<CameraShakeForS6MiniBoss2>();
        b.cameraShake.comeBackTarget = Make("ComeBack").AddComponent<CameraShakeComeBack>().gameObject;
        b.hideAttackMovePositionL = Point("HideL", V(-5, 1.5f)); b.hideAttackMovePositionR = Point("HideR", V(5, 1.5f));
        b.eyesLaserShootPoint = b.gunShootPoint = go.transform; b.eyesLaserBulletL = Pf("EyesLaserL"); b.eyesLaserBulletR = Pf("EyesLaserR");
        b.skyIceShootPoint = Enumerable.Range(0, 14).Select(i => Point("Sky" + i, V(i - 7f, 10))).ToArray();
        b.iceBullet = Enumerable.Range(0, 6).Select(i => Pf("Ice" + i)).ToArray();
        b.bossRoarSound = Pf("Roar"); b.countIceShootTime = b.countHideAttackTime = 0.3f;
        b.hideAttackBulletL = Pf("HideBulletL"); b.hideAttackBulletR = Pf("HideBulletR");
        b.HP75_Sound = Pf("HP75"); b.HP50_Sound = Pf("HP50"); b.bossDeathEffect = Pf("Form2DeathFx");
        b.bossDeathEffectPoint = Enumerable.Repeat(go.transform, 5).ToArray();
        b.bossDeathL = Pf("Form2DeathL"); b.bossDeathR = Pf("Form2DeathR");
        b.finishMusicForFinishGame = Pf("EndingMusic"); b.finishMusicGoToStage7 = Pf("Stage7Music");
        b.leaveDoor = Pf("LeaveDoor"); b.leavePoint = Point("LeavePoint", V(6, 1.5f));
        // A trigger box at the boss's own position; the boss's body makes the contact register on
        // the first step.
        Box<BoxCollider2D>(Make("GetBossStart", at), 0.5f, 0.5f);
        return b;
    }

    /// <summary>
    /// The first step on the marker starts the boss and renames it, and the marker is gone a step
    /// later. The seeded draw of 6 or 7 out of 8 leads to a charge left at -6. It stops when the
    /// wall sensor meets the face at -7.5, about x -6.4 (7.5 - 1.1), with an Earthquake and a
    /// shake. It then walks back at 3 until the right side stops it near 6.4.
    /// </summary>
    [Fact]
    public void Form2StartsOnItsMarkerThenChargesAndWalksBack()
    {
        var boss = Form2();
        var rb = RB(boss);
        Step();
        Assert.True(boss.isON);
        Assert.Equal("Boss6P2_2ModeMainON", boss.name);
        Step();
        Gone("GetBossStart");
        SeedFor((8, r => r > 5));
        Run(0.5f);
        Assert.Equal(1, Anim("Body").GetInteger("RunStatus"));
        Assert.Equal(-6f, rb.velocity.x);
        Run(1.5f);
        Assert.Equal(Vector2.zero, rb.velocity);
        Assert.Equal(-6.4f, boss.transform.position.x, 0);
        Assert.Equal(1, Clones("Earthquake"));
        Assert.True(boss.cameraShake.isShaking);
        Run(0.5f);
        Assert.Equal(2, boss.runStatus);
        Assert.Equal(3f, rb.velocity.x);
        // The loop is capped at 300 steps so a boss that never stops cannot hang the test.
        for (int i = 0; i < 300 && boss.runStatus == 2; i++) Step();
        Assert.NotEqual(2, boss.runStatus);   // stopped by the turn-back sensor; the next move is rolled at once
        Assert.Equal(6.4f, boss.transform.position.x, 0);
    }

    [Fact]
    public void Form2JumpTurnsAtTheWallAndLandsWithBullets()
    {
        // Starting at -5, the wall sensor is 1.4 units from the wall face at -7.5, about 0.47 s at
        // 3 units a second. Gravity 2 keeps the boss in the air that long.
        var boss = Form2(-5f);
        boss.gravity = 2f;
        var rb = RB(boss);
        Run(0.46f);
        // The first draw of 3 to 5 and the second below 2 are expected to pick the jump.
        SeedFor((8, r => r >= 3 && r <= 5), (5, r => r < 2));
        Run(0.06f);
        Assert.Equal(1, Anim("Body").GetInteger("JumpStatus"));
        Assert.Equal(new Vector2(-3f, 6f), rb.velocity);
        Assert.True(boss.jumped);
        Run(0.5f);
        Assert.Equal(-1f, boss.transform.localScale.x);   // once: its sensors turn with it
        Assert.Equal(0f, rb.velocity.x);
        Assert.Equal(1, Clones("Earthquake"));
        Assert.True(boss.transform.position.y > 1.5f);
        Run(0.5f);
        Assert.False(boss.jumped);
        Assert.Equal(0, boss.jumpStatus);
        Assert.Equal(1, Clones("JumpBulletCreator"));
        Assert.Equal(2, Clones("Earthquake"));
        Assert.Equal(1.5f, boss.transform.position.y, 3);
        Assert.Equal(-6f, boss.moveSpeed);   // facing right it runs at -moveSpeed
        // 75% of 3000 is 2250 and half is 1500, so 2000 crosses the first threshold and 1400 the
        // second.
        boss.HP = 2000f;
        Step();
        boss.HP = 1400f;
        Step();
        Assert.True(boss.crazyMode);
        Assert.Equal(-15.5f, boss.moveSpeed);   // below 75% and half: 2 + 7.5 faster, still to the right
    }

    /// <summary>
    /// The first draw below 3 selects the eye cycle, and the given draws follow it. ActionStatus
    /// goes to 1 for opening, then to 2 after countOpeningEyesTime of 0.5 s.
    /// </summary>
    static Boss6P2_2Mode EyesOpen(params (int max, System.Func<int, bool> pass)[] attack)
    {
        var boss = Form2();
        Run(0.46f);
        SeedFor(new[] { (8, (System.Func<int, bool>)(r => r < 3)) }.Concat(attack).ToArray());
        Run(0.06f);
        Assert.Equal(1, Anim("Body").GetInteger("ActionStatus"));
        Run(0.5f);
        Assert.Equal(2, Anim("Body").GetInteger("ActionStatus"));
        return boss;
    }

    [Fact]
    public void Form2EyeCycleFiresTheLaser()
    {
        var boss = EyesOpen((8, r => r < 3));
        // The spawner is added to the laser prefab, so the clone placed at the boss fires one
        // EyesLaser after shootDelayTime of 0.3 s.
        var spawner = boss.eyesLaserBulletL.AddComponent<Boss6P2_2ModeEyesBullet>();
        spawner.eyesLaserBullet = Pf("EyesLaser"); spawner.shootDelayTime = 0.3f;
        Run(0.5f);
        Assert.Equal(1, Clones("EyesLaserL"));
        Assert.Equal(boss.transform.position, GameObject.Find("EyesLaserL(Clone)").transform.position);
        Assert.Equal(0, Clones("EyesLaser"));
        Run(0.35f);
        Assert.Equal(1, Clones("EyesLaser"));
        // After about 3.5 s of opened eyes, the eyes are closing (ActionStatus 3), and half a
        // second later the boss has moved on.
        Run(2.7f);
        Assert.Equal(3, Anim("Body").GetInteger("ActionStatus"));
        Run(0.5f);
        Assert.NotEqual(3, boss.actionStatus);
        Assert.Equal(1, Clones("EyesLaser"));
        Assert.Equal(1, Clones("EyesLaserL"));   // the spawner is never removed
    }

    [Fact]
    public void Form2IceAndHideAttacks()
    {
        // The second draw above 5 leads to the ice attack: one roar, iceShootON for about 1.1 s,
        // three shards spread over the six ice prefabs, then closing eyes.
        var boss = EyesOpen((8, r => r > 5));
        Run(0.5f);
        Assert.Equal(1, Clones("Roar"));
        Assert.True(boss.iceShootON);
        Run(1.1f);
        Assert.False(boss.iceShootON);
        Assert.Equal(3, Enumerable.Range(0, 6).Sum(i => Clones("Ice" + i)));
        Assert.Equal(3, boss.actionStatus);

        // The whole scene is rebuilt, and EyesOpen makes a fresh boss and new seed for the hide
        // attack.
        Engine.Reset();
        // The draws of 3 to 5 and then below 2 out of 3 lead to the hide attack. It is expected to
        // fire 18 left bullets, go Untagged at hideAttackState 2, reappear at HideL facing scale
        // -1, then become EnemyAttack and fire 18 right bullets.
        boss = EyesOpen((8, r => r >= 3 && r <= 5), (3, r => r < 2));
        Run(1.5f);
        Assert.Equal(18, Clones("HideBulletL"));
        Assert.Equal(2, boss.hideAttackState);
        Assert.Equal("Untagged", boss.tag);
        Run(1.7f);
        Assert.Equal(1, boss.hideAttackState);
        Assert.Equal(V(-5, 1.5f), boss.transform.position);
        Assert.Equal(-1f, boss.transform.localScale.x);
        Run(1.7f);
        Assert.Equal(0, boss.hideAttackState);
        Assert.Equal("EnemyAttack", boss.tag);
        Run(1f);
        Assert.Equal(18, Clones("HideBulletR"));
        Assert.True(boss.actionStatus == 3 && !boss.hideAttack);
    }

    /// <summary>
    /// Both zone types share the boss6P2_2Mode field name, which dynamic sets without a common
    /// type. Zones are placed far apart so that each shot touches only one of them.
    /// </summary>
    static GameObject Form2Zone<T>(Boss6P2_2Mode boss, float y) where T : MonoBehaviour
    {
        GameObject zone = Make(typeof(T).Name, V(0, y));
        Box<BoxCollider2D>(zone, 1f, 1f);
        ((dynamic)zone.AddComponent<T>()).boss6P2_2Mode = boss.gameObject;
        return zone;
    }

    [Fact]
    public void Form2HitZonesHPStagesAndEnding()
    {
        var p = P1(V(-20, 0));
        // KeepLives restores this 5 after the player's Start has run.
        p.life = 5;
        State(1, 1);
        Make("Boss6P2_2ModeMusic").AddComponent<Boss6P2_2ModeMusic>();
        var boss = Form2();
        // A deactivated object has its collider disabled and drops out of FindObjectsOfType.
        GameObject.Find("GetBossStart").SetActive(false);
        var eyes = Form2Zone<Boss6P2_2ModeEyesAttackZone>(boss, 20);
        var face = Form2Zone<Boss6P2_2ModeFaceAttackZone>(boss, 30);
        Step();
        // Under State(1, 1), form 2's HP is 4500. The eyes zone stays Untagged until actionStatus
        // is 2, while the face zone is Enemy by then.
        Assert.Equal(4500f, boss.HP);
        Assert.Equal("Untagged", eyes.tag);
        boss.actionStatus = 2;
        Step();
        Assert.Equal("Enemy", face.tag);
        // 4500 - 1200 = 3300, which is below 75% (3375). The test expects one HP75 sound, StatusHP
        // 1 and 1 point.
        Shot("Bullet", 1200, eyes.transform.position);
        Step(2);
        Assert.Equal(3300f, boss.HP);
        Assert.Equal(1, p.score);
        Assert.Equal(1, Clones("HP75"));
        Assert.Equal(1, Anim("Body").GetInteger("StatusHP"));
        // 3300 - 1100 = 2200, which is below half (2250). Crazy mode starts, one HP50 sound plays
        // and StatusHP goes back to 0.
        Shot("Bullet", 1100, face.transform.position);
        Step(2);
        Assert.True(boss.crazyMode && Clones("HP50") == 1);
        Assert.Equal(0, Anim("Body").GetInteger("StatusHP"));
        // The last 2200 kills the boss. The test expects five death effects, 50000 points, the
        // form-2 music removed, the Stage 7 music spawned, a LeaveDoor at the LeavePoint (6, 1.5),
        // player 1 locked and one left-facing death.
        Shot("Bullet", 2200, eyes.transform.position);
        Step();
        Assert.Equal(5, Clones("Form2DeathFx"));
        Assert.Equal(3 + 50000, p.score);
        Gone("Boss6P2_2ModeMusic");
        Assert.Equal(1, Clones("Stage7Music"));
        Assert.Equal(V(6, 1.5f), GameObject.Find("LeaveDoor(Clone)").transform.position);
        Assert.True(p.isDeath && Clones("Form2DeathL") == 1);
        Gone("Boss6P2_2Mode");
    }

    [Fact]
    public void Form2EndingDependsOnDifficultyAndLives()
    {
        // Each row gives difficulty, lives, whether the player is player 2, and the expected
        // counts of ending music and of Stage 7 music and door. Difficulty -1 means no game state,
        // and 0 lives without player 2 means no player.
        foreach (var (difficulty, lives, twoPlayers, ending, stage7) in new[] { (0, 20, false, 1, 0), (2, 4, false, 1, 0), (2, 9, true, 1, 0), (2, 10, true, 0, 1), (-1, 0, false, 0, 0) })
        {
            // Each row starts from an empty scene.
            Engine.Reset();
            if (difficulty >= 0) State(difficulty, 1);
            if (twoPlayers) P2(Vector3.zero).life = lives;
            else if (lives > 0) P1(V(-20, 0)).life = lives;
            var boss = Form2();
            // The first step lets the boss start on its GetBossStart marker before HP is set to 0.
            Step();
            boss.HP = 0f;
            Step();
            Assert.Equal(ending, Clones("EndingMusic"));
            Assert.Equal(stage7, Clones("Stage7Music"));
            Assert.Equal(stage7, Clones("LeaveDoor"));
        }
    }


    static void JumpBullets()
    {
        var j = Make("JumpBulletCreator").AddComponent<Boss6P2_2ModeJumpBullet>();
        j.jumpBulletL = Pf("JumpL"); j.jumpBulletR = Pf("JumpR"); j.crazyJumpBulletL = Pf("CrazyJumpL"); j.crazyJumpBulletR = Pf("CrazyJumpR");
        // Pairs spawn at x -1 and 1 every 0.2 s. The test expects three pairs in all, matching
        // countBulletFinishTime of 3, and the creator gone afterwards.
        j.L_Point = Point("LPoint", V(-1, 0)); j.R_Point = Point("RPoint", V(1, 0)); j.countBulletTime = 0.2f; j.countBulletFinishTime = 3;
    }

    [Fact]
    public void LandingSpawnerEmitsPairsTripledInCrazyMode()
    {
        JumpBullets();
        Run(0.25f);
        Assert.Equal(1, Clones("JumpL"));
        Assert.Equal(V(1, 0), GameObject.Find("JumpR(Clone)").transform.position);
        Run(0.5f);
        Assert.Equal(3, Clones("JumpL"));
        Assert.Equal(3, Clones("JumpR"));
        Gone("JumpBulletCreator");

        // A disabled boss with crazyMode set is enough for the new spawner to switch to the crazy
        // prefabs.
        var boss = Make("Boss6P2_2Mode").AddComponent<Boss6P2_2Mode>();
        boss.enabled = false;
        boss.crazyMode = true;
        JumpBullets();
        Run(0.5f);
        Assert.Equal(4, Clones("CrazyJumpR"));   // every T/2, counted past it: 6 frames
        Run(0.7f);
        // Nine left bullets are three times the three normal pairs. The plain JumpL count stays at
        // the three from the first spawner.
        Assert.Equal(9, Clones("CrazyJumpL"));
        Assert.Equal(3, Clones("JumpL"));
        Gone("JumpBulletCreator");
    }

    /// <summary>
    /// The two hide-bullet classes share these field names, which dynamic sets without a common
    /// type.
    /// </summary>
    static T HideBullet<T>(float y) where T : MonoBehaviour
    {
        GameObject go = Make(typeof(T).Name, V(0, y), "Enemy");
        Body(go);
        Box<BoxCollider2D>(go, 0.3f, 0.3f);
        var b = go.AddComponent<T>();
        dynamic d = b;
        d.HP = 2; d.moveSpeed = 2f; d.jumpHeight = 3f; d.gravity = 5f; d.bulletDeath = Pf("HideBulletDeath");
        return b;
    }

    /// <summary>
    /// At difficulty 1, HP drops from 2 to 1 on the first frame. The left bullet leaps at
    /// (-moveSpeed, jumpHeight) and the right one at (moveSpeed, jumpHeight), with speeds no lower
    /// than set. After 1.1 s both fall with x velocity 0, speeding up downward. A 1P shot of 1
    /// kills the left bullet and scores 2.
    /// </summary>
    [Fact]
    public void HideAttackBulletsArcFallAndDie()
    {
        var p = P1(V(-30, 0));
        State(1, 0);
        var l = HideBullet<Boss6P2_2ModeHideAttackBulletL>(0);
        var r = HideBullet<Boss6P2_2ModeHideAttackBulletR>(10);
        Step();
        Assert.Equal(1, l.HP);
        Assert.Equal(new Vector2(-l.moveSpeed, l.jumpHeight), RB(l).velocity);
        Assert.Equal(new Vector2(r.moveSpeed, r.jumpHeight), RB(r).velocity);
        Assert.True(l.moveSpeed >= 2f && l.jumpHeight >= 3f);
        Run(1.1f);
        Assert.Equal(0f, RB(l).velocity.x);
        float vy = RB(r).velocity.y;
        Step();
        Assert.True(RB(r).velocity.y < vy && vy < 0f);
        Shot("Bullet", 1, l.transform.position);
        Step(2);
        Gone("Boss6P2_2ModeHideAttackBulletL");
        Assert.Equal(1, Clones("HideBulletDeath"));
        Assert.Equal(2, p.score);
    }

    static T Ice<T>(float x, float speed) where T : MonoBehaviour
    {
        GameObject go = Make(typeof(T).Name, V(x, 10));
        go.transform.rotation = Quaternion.Euler(0f, 0f, 180f);   // spawn point turned downward
        Body(go);
        Box<BoxCollider2D>(go, 0.3f, 0.3f);
        var ice = go.AddComponent<T>();
        dynamic d = ice;
        d.moveSpeed = speed; d.IceBulletDeath = Pf("IceDeath");
        return ice;
    }

    /// <summary>
    /// At difficulty 0, moveSpeed 0.5 becomes 0.1 and 6 becomes 5. Turned 180 degrees, both shards
    /// move in -y. Both are expected to shatter on LastBossZonePlace at y 0 within 2.5 s, leaving
    /// two IceDeath.
    /// </summary>
    [Fact]
    public void IceShardsFlyAlongTheirRotationAndShatter()
    {
        State(0, 0);
        Box<BoxCollider2D>(Make("LastBossZonePlace"), 40f, 1f);
        var ice1 = Ice<Boss6P2_2ModeIceBullet01>(-5, 0.5f);
        var ice2 = Ice<Boss6P2_2ModeIceBullet02>(5, 6f);
        Step();
        // Shard 1 starts at -0.1 and speeds up, while shard 2 keeps a steady -5.
        Assert.Equal(0.1f, ice1.moveSpeed, 3);
        Assert.Equal(5f, ice2.moveSpeed);
        Assert.Equal(-0.1f, RB(ice1).velocity.y, 3);
        Assert.Equal(-5f, RB(ice2).velocity.y, 3);
        Run(0.5f);
        Assert.Equal(-2.6f, RB(ice1).velocity.y, 3);   // an impulse every frame
        Assert.Equal(-5f, RB(ice2).velocity.y, 3);
        Run(2f);
        Gone("Boss6P2_2ModeIceBullet01", "Boss6P2_2ModeIceBullet02");
        Assert.Equal(2, Clones("IceDeath"));
    }

    /// <summary>
    /// Each of the 60 effects has two animated children, 120 animators in all. Boss7 faces left, so
    /// every effect's x scale of 2 is expected to become -2. Two effects in three would give 80
    /// white animators, and the range 60 to 100 allows for the random spread. The white flags must
    /// not change over the next 0.2 s.
    /// </summary>
    [Fact]
    public void AssaultEffectMirrorsBoss7AndIsMostlyWhite()
    {
        var boss7 = Make("Boss7").AddComponent<Boss7>();
        boss7.enabled = false;
        boss7.transform.localScale = V(-1, 1, 1);
        for (int i = 0; i < 60; i++)
        {
            GameObject fx = Make("AssaultEffect");
            fx.transform.localScale = V(2, 1, 1);
            Child(fx, "White");
            Child(fx, "Black");
            fx.AddComponent<AssaultEffect>();
        }
        Step();
        Assert.All(Object.FindObjectsOfType<AssaultEffect>(), e => Assert.Equal(-2f, e.transform.localScale.x));
        var white = Object.FindObjectsOfType<Animator>().Select(a => a.GetBool("isWhite")).ToArray();
        Assert.InRange(white.Count(w => w), 60, 100);   // both animators of 2 effects in 3
        Run(0.2f);
        Assert.Equal(white, Object.FindObjectsOfType<Animator>().Select(a => a.GetBool("isWhite")).ToArray());
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// Stage 6: cameras, mini-bosses 1 and 2, boss 6 and the final boss's two forms (issue 12).
public class Stage6Tests : SceneTest, System.IDisposable
{
    public void Dispose() { Assert.Empty(Engine.Errors); }
    static Vector3 V(float x, float y, float z = 0f) { return new Vector3(x, y, z); }
    static GameObject Pf(string name) { return Engine.Prefab(name); }
    static void Step(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

    static Player P1(Vector3 pos, bool collider = false)
    {
        var go = Make("Player", pos, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (collider) Box<BoxCollider2D>(go);
        var p = go.AddComponent<Player>();
        p.life = 3;
        return p;
    }

    static Player2P P2(Vector3 pos, bool collider = false)
    {
        var go = Make("Player2P", pos, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (collider) Box<BoxCollider2D>(go);
        var p = go.AddComponent<Player2P>();
        p.life = 3;
        return p;
    }

    // The stage-6 camera; its Start needs an s6_FinalLine in the scene.
    static CameraControllerState6 Cam(Vector3 pos)
    {
        if (Object.FindObjectOfType<s6_FinalLine>() == null) Make("FinalLine", V(50, 0)).AddComponent<s6_FinalLine>();
        var cam = Make("Main Camera", pos, "MainCamera").AddComponent<CameraControllerState6>();
        cam.cameraBounds = Box<BoxCollider2D>(Make("CameraBounds"), 30f, 20f, false); cam.cameraBounds.enabled = false;
        return cam;
    }

    // A player's shot: a weapon-state component of the tag's kind, overlapping what it should hit.
    static GameObject Shot(string tag, int atk, Vector3 pos)
    {
        var go = Make("Shot", pos, tag);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        if (tag == "Bullet") { BulletState s = go.AddComponent<BulletState>(); s.BulletAtk = atk; s.bulletFinish = Pf("ShotFinish"); }
        if (tag == "Bullet2P") { BulletState2P s = go.AddComponent<BulletState2P>(); s.BulletAtk = atk; s.bulletFinish = Pf("ShotFinish"); }
        if (tag == "BOOM") { BoomState s = go.AddComponent<BoomState>(); s.boomATK = atk; s.BoomFinish = Pf("ShotFinish"); }
        return go;
    }

    static Transform Point(string name, Vector3 pos, Transform parent = null)
    {
        var t = Make(name, pos).transform;
        if (parent != null) t.SetParent(parent);
        return t;
    }

    static Rigidbody2D Body(GameObject go)
    {
        var rb = go.AddComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
        return rb;
    }

    static int Clones(string name) { return Count(name + "(Clone)"); }

    static DontDestroyPlayerSelected State(int difficulty, int selected)
    {
        var s = Make("GameState").AddComponent<DontDestroyPlayerSelected>();
        s.difficultyStatus = difficulty; s.selected = selected;
        return s;
    }

    // ---------- J1-J3: cameras ----------

    [Fact]
    public void Camera6FollowsThePlayerRightAndUpThenAutoScrollsWithTheMiniBossLine()
    {
        var p = P1(Vector3.zero);
        var cam = Cam(V(0, 0, -10));
        cam.isFollowing = true; cam.isFollowingY = true;
        Engine.Step();
        p.transform.position = V(3, 2);
        Engine.Step();
        Assert.Equal(V(3, 2, -10), cam.transform.position);
        p.transform.position = V(1, -1);
        Engine.Step();
        Assert.Equal(V(3, 2, -10), cam.transform.position);
        cam.isY_UPandDown = true;
        Engine.Step();
        Assert.Equal(-1f, cam.transform.position.y, 3);

        cam.s6_miniBossLine1 = Make("MiniBossLine", V(6, 0)).transform;
        Make("MiniBoss1").AddComponent<s6_MiniBoss1>();
        cam.autoRunRight = true;
        Engine.Step();
        Assert.Equal(6f, cam.transform.position.x, 3);
        Object.Destroy(Object.FindObjectOfType<s6_MiniBoss1>().gameObject);
        Step(2);
        Assert.Equal(50f, cam.transform.position.x, 3);
    }

    [Fact]
    public void Camera6WithTwoPlayersFollowsTheRearOneAndPlayer2PWhenPlayer1IsDead()
    {
        var p = P1(V(4, 0));
        var p2 = P2(V(2, 3));
        var cam = Cam(V(0, 0, -10));
        cam.isFollowing = true; cam.isFollowingY = true;
        Engine.Step();
        Assert.Equal(V(2, 0, -10), cam.transform.position);
        p.life = 0;
        p2.transform.position = V(6, 3);
        Engine.Step();
        Assert.Equal(V(4, 3, -10), cam.transform.position);
    }

    static GameObject Probe(string name)
    {
        var go = Make(name);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        go.AddComponent<S6_CameraChange>();
        return go;
    }

    static void Marker(string name, string tag, Vector3 pos) { Box<BoxCollider2D>(Make(name, pos, tag), 1f, 10f); }

    [Fact]
    public void CameraMarkersSwitchFollowingInAOnePlayerGame()
    {
        var p = P1(V(-10, 0));
        var cam = Cam(V(-10, 0, -10));
        var probe = Probe("ChangeCameraTrigger(FollowPlayer)");
        Marker("FollowY_ON", "CameraFollowY", V(5, 0));
        Marker("FollowX_OFF", "CameraFollowX", V(10, 0));
        Marker("ChangeUPandDownON", "CameraFollowY", V(15, 0));
        cam.isFollowing = true;
        Engine.Step();
        Assert.Equal(p.transform.position, probe.transform.position);
        p.transform.position = V(5, 0);
        Engine.Run(0.1f);
        Assert.True(cam.isFollowingY);
        Assert.True(cam.isFollowing);
        p.transform.position = V(10, 0);
        Engine.Run(0.1f);
        Assert.False(cam.isFollowing);
        p.transform.position = V(15, 0);
        Engine.Run(0.1f);
        Assert.True(cam.isY_UPandDown);
    }

    [Fact]
    public void FollowXMarkersObeyOnlyTheRearPlayersProbeWhileBothPlayersLive()
    {
        var p = P1(V(0, 0));
        var p2 = P2(V(10, 0));
        var cam = Cam(V(-10, 0, -10));
        Probe("ChangeCameraTrigger(FollowPlayer)");
        Probe("ChangeCameraTrigger(FollowPlayer)2P");
        Marker("FollowX_OFF", "CameraFollowX", V(10, 0));
        cam.isFollowing = true;
        Engine.Run(0.1f);
        Assert.True(cam.isFollowing);   // the front player's probe is on it
        p.transform.position = V(9.8f, 0);
        Engine.Run(0.1f);
        Assert.False(cam.isFollowing);  // the rear player reaches it

        cam.isFollowing = true;
        p.life = 0;                     // player 1 dead: the other branch, any probe counts
        p.transform.position = V(-20, 0);
        p2.transform.position = V(-20, 0);
        Engine.Run(0.1f);
        p2.transform.position = V(10, 0);
        Engine.Run(0.1f);
        Assert.False(cam.isFollowing);
    }

    [Fact]
    public void CameraShakeJittersForItsTimeThenSnapsBackToTheComeBackPoint()
    {
        var cam = Cam(V(0, 0, -10));
        var back = Make("ComeBack", V(2, 1, 1)).AddComponent<CameraShakeComeBack>();
        back.startFollowCamera = true;
        var shake = Make("Shake", V(0, 0, -10)).AddComponent<CameraShakeForS6MiniBoss2>();
        shake.comeBackTarget = back.gameObject; shake.smoothTimeX = shake.smoothTimeY = 0.1f;
        Engine.Step();
        Assert.Equal(cam.transform.position, back.transform.position);   // follows the camera until shaking
        back.transform.position = V(2, 1, 1);
        shake.ShakeCameraFunction(0.5f, 1.5f);
        Assert.False(back.startFollowCamera);
        Assert.True(shake.isShaking);
        Engine.Run(1f);
        Assert.True(shake.isShaking);
        Assert.NotEqual(V(2, 1, -10), shake.transform.position);
        Engine.Run(0.6f);
        Assert.False(shake.isShaking);
        Assert.Equal(V(2, 1, -10), shake.transform.position);
        Assert.Equal(V(2, 1, 1), back.transform.position);
    }

    // ---------- J4-J6: mini-boss 1 ----------

    [Fact]
    public void MiniBoss1LineScrollsTheScreenToItsPathPointThenStartsTheBoss()
    {
        var p = P1(V(-3, 0), true);
        var cam = Cam(V(0, 0, -10));
        s6_MiniBoss1 boss = Make("MiniBoss1").AddComponent<s6_MiniBoss1>();
        var weapons = Make("WeaponLCreator").AddComponent<WeaponLCreatorForMiniBossZone>();
        var state = State(2, 0);
        state.canPause = true;
        var line = Make("MiniBossLine", Vector3.zero);
        var lineBody = Body(line);
        var lineBox = Box<BoxCollider2D>(line, 1f, 10f);
        s6_MiniBoss1_Line l = line.AddComponent<s6_MiniBoss1_Line>();
        l.srceenMoveSpeed = 3f; l.miniBoss1 = boss.gameObject; l.weaponLCreator = weapons.gameObject;
        Box<BoxCollider2D>(Make("PathPoint", V(8, 0), "PathPoint"), 1f, 10f);
        cam.s6_miniBossLine1 = line.transform; cam.isFollowing = true;
        Engine.Step();
        p.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(3f, lineBody.velocity.x, 3);
        Assert.False(cam.isFollowing);
        Assert.True(cam.autoRunRight);
        Assert.False(lineBox.isTrigger);
        Assert.True(weapons.isON);
        Assert.False(state.canPause);
        Assert.Equal(1f, p.GetComponent<Rigidbody2D>().velocity.x, 3);
        Engine.Run(1f);
        Assert.Equal(line.transform.position.x, cam.transform.position.x, 3);
        Engine.Run(1.5f);
        Assert.True(boss.isON);
        Assert.Equal("Enemy", boss.tag);
        Assert.False(cam.autoRunRight);
        Assert.Equal(0f, p.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(0, Count("MiniBossLine"));
        Assert.Equal(0, Count("PathPoint"));
    }

    GameObject MiniBoss1Bullet(s6_MiniBoss1 boss, Vector3 pos, out s6_MiniBoss1_Bullet bullet)
    {
        var group = Make("BulletGroup", pos);
        var b = Make("MiniBoss1Bullet", pos, "Enemy");
        b.transform.SetParent(group.transform);
        Body(b);
        Box<BoxCollider2D>(b, 0.5f, 0.5f);
        var sensor = Make("PlayerSensor", pos);
        sensor.transform.SetParent(group.transform);
        var circle = Box<CircleCollider2D>(sensor);
        circle.radius = 1f;
        sensor.AddComponent<s6_MiniBoss1_BulletPlayerSensorposition>().BulletPosition = b.transform;
        bullet = b.AddComponent<s6_MiniBoss1_Bullet>();
        bullet.HP = 2; bullet.moveSpeed = 2f; bullet.rotateSpeed = 0.1f; bullet.countStartFollowTime = 0.5f;
        bullet.countActionTime = 0.1f; bullet.countAllFinishTime = 2f; bullet.BulletDeath = Pf("BulletDeath");
        bullet.BulletGroupDeath = group; bullet.playerSensor = circle;
        return group;
    }

    [Fact]
    public void MiniBoss1BulletRisesThenHomesOnThePlayerThenFliesOff()
    {
        var p = P1(V(6, 0));
        s6_MiniBoss1 boss = Make("MiniBoss1").AddComponent<s6_MiniBoss1>();
        boss.HP = 100;
        MiniBoss1Bullet(boss, Vector3.zero, out s6_MiniBoss1_Bullet bullet);
        var body = bullet.GetComponent<Rigidbody2D>();
        var sensor = GameObject.Find("PlayerSensor").transform;
        Engine.Step();
        Assert.Equal(new Vector2(0f, 2f), body.velocity);
        Engine.Run(0.4f);
        Assert.True(bullet.transform.position.y > 0.7f);
        Engine.Run(0.3f);
        Assert.True(bullet.followFunction);
        Assert.Equal(Vector2.zero, body.velocity);
        var before = Vector3.Distance(bullet.transform.position, p.transform.position);
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(bullet.transform.position, p.transform.position) < before * 0.8f);
        Assert.Equal(bullet.transform.position, sensor.position);
        Engine.Run(1.5f);
        Assert.False(bullet.followFunction);
        Assert.Equal(2f * Mathf.Sqrt(1f + (body.velocity.x != 0f && body.velocity.y != 0f ? 1f : 0f)), body.velocity.magnitude, 3);
    }

    [Fact]
    public void MiniBoss1BulletDiesFromShotsOrWithItsBossAndEnemiesKillerRemovesIt()
    {
        var p = P1(V(20, 0));
        s6_MiniBoss1 boss = Make("MiniBoss1").AddComponent<s6_MiniBoss1>();
        boss.HP = 100;
        MiniBoss1Bullet(boss, Vector3.zero, out s6_MiniBoss1_Bullet bullet);
        Engine.Step();
        Shot("Bullet", 2, bullet.transform.position);
        Step(2);
        Assert.Equal(1, Clones("BulletDeath"));
        Assert.Equal(0, Count("BulletGroup"));
        Assert.Equal(1 + 3, p.score);

        MiniBoss1Bullet(boss, V(0, 10), out bullet);
        Engine.Step();
        boss.HP = 0;
        Step(2);
        Assert.Equal(2, Clones("BulletDeath"));
        Assert.Equal(0, Count("BulletGroup"));

        boss.HP = 100;
        MiniBoss1Bullet(boss, V(0, 20), out bullet);
        Engine.Step();
        Box<BoxCollider2D>(Make("EnemiesKiller", bullet.transform.position, "EnemiesKiller"));
        Step(2);
        Assert.Equal(0, Count("BulletGroup"));
        Assert.Equal(2, Clones("BulletDeath"));
    }

    [Fact]
    public void MiniBoss1RightWallExplodesOnceAndLetsTheCameraFollowWhenTheBossDies()
    {
        var cam = Cam(V(0, 0, -10));
        cam.autoRunRight = true;
        s6_MiniBoss1 boss = Make("MiniBoss1").AddComponent<s6_MiniBoss1>();
        boss.HP = 10;
        cam.s6_miniBossLine1 = Make("MiniBoss1Line").transform;
        P1(Vector3.zero);
        var group = Make("MiniBossWallGroup");
        var wall = Make("WallR", V(8, 0));
        wall.transform.SetParent(group.transform);
        s6_MiniBossWallR w = wall.AddComponent<s6_MiniBossWallR>();
        w.miniBoss1 = boss.gameObject; w.wallR_Death = Pf("WallRDeath"); w.groupDeath = group;
        w.deathEffectPosition = Enumerable.Range(0, 6).Select(i => Point("Fx" + i, V(8, i), wall.transform)).ToArray();
        Engine.Run(0.1f);
        Assert.Equal(0, Clones("WallRDeath"));
        boss.HP = 0;
        Step(2);
        Assert.Equal(6, Clones("WallRDeath"));
        Assert.Equal(V(8, 5), GameObject.FindObjectsOfType<Transform>().Where(t => t.name == "WallRDeath(Clone)").Last().position);
        Assert.False(cam.autoRunRight);
        Assert.True(cam.isFollowing);
        Assert.Equal(0, Count("MiniBossWallGroup"));
    }

    // ---------- J7-J9: boss 6 (part 1) ----------

    [Fact]
    public void FinalLineScrollsToTheBossArenaThenStartsBoss6AliensDropsAndBossMusic()
    {
        var line = Make("s6_FinalLine", Vector3.zero);
        var lineBody = Body(line);
        Box<BoxCollider2D>(line, 1f, 10f);
        s6_FinalLine l = line.AddComponent<s6_FinalLine>();
        l.srceenMoveSpeed = 4f;
        var bg = Make("BG_music");
        bg.AddComponent<AudioSource>();
        bg.AddComponent<BG_music>();
        var bossMusic = Make("BossZone_Music");
        bossMusic.AddComponent<AudioSource>().enabled = false;
        bossMusic.AddComponent<BossZone_Music>();
        l.BG_music = bg; l.BossZone_Music = bossMusic;
        var aliens = new[] { Make("Aliens1").AddComponent<AlienCreator>(), Make("Aliens2").AddComponent<AlienCreator>() };
        l.alienCreators = aliens.Select(a => a.gameObject).ToArray();
        var drops = new[] { Make("DropsL").AddComponent<SuperWeaponCreator>(), Make("DropsR").AddComponent<SuperWeaponCreator>() };
        drops[0].countCreateWeaponTime = drops[1].countCreateWeaponTime = 100f;
        l.superWeaponCreatorL = drops[0].gameObject; l.superWeaponCreatorR = drops[1].gameObject;
        var cam = Cam(V(-1, 0, -10));
        cam.isFollowing = true;
        var boss = Make("Boss6").AddComponent<Boss6>();
        var state = State(2, 0);
        state.canPause = true;
        var p = P1(V(-3, 0), true);
        Box<BoxCollider2D>(Make("s6_FinalPathPoint", V(8, 0), "PathPoint"), 1f, 10f);
        Engine.Step();
        p.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(new Vector2(4f, 0f), lineBody.velocity);
        Assert.False(cam.isFollowing);
        Assert.True(cam.autoRunRight);
        Assert.Equal(0.19f, p.jumpHeight);
        Assert.Equal(2f, p.GetComponent<Rigidbody2D>().velocity.x);
        Assert.False(state.canPause);
        Engine.Run(1f);
        Assert.Equal(line.transform.position.x, cam.transform.position.x, 3);
        Assert.False(boss.isON);
        Engine.Run(1f);
        Assert.True(aliens.All(a => a.isON));
        Assert.True(drops.All(d => d.isON));
        Assert.True(boss.isON);
        Assert.False(cam.autoRunRight);
        Assert.False(bg.GetComponent<AudioSource>().enabled);
        Assert.True(bossMusic.GetComponent<AudioSource>().enabled);
        Assert.Equal(Vector2.zero, p.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(Vector2.zero, lineBody.velocity);
        Assert.Equal(1, Count("s6_FinalPathPoint"));
    }

    static Boss6_AttackZone Boss6Zone(Boss6 boss, string tag)
    {
        var zone = Make("Boss6AttackZone", Vector3.zero, tag);
        Box<BoxCollider2D>(zone, 2f, 2f);
        var z = zone.AddComponent<Boss6_AttackZone>();
        z.boss6 = boss.gameObject; z.attackBossSound = Pf("HitSound");
        return z;
    }

    [Fact]
    public void Boss6HitBoxTakesTheShotsAttackAndGivesTenPoints()
    {
        var boss = Make("Boss6").AddComponent<Boss6>();
        boss.HP = 100;
        var p = P1(V(-5, 0));
        Boss6Zone(boss, "Enemy");
        Shot("Bullet", 3, Vector3.zero);
        Engine.Step();
        Assert.Equal(97, boss.HP);
        Assert.Equal(10, p.score);
        Assert.Equal(1, Clones("HitSound"));
    }

    [Fact]
    public void WeaponHitRuleNeedsTheEnemyTagScoresOnlyLivingPlayersAndThrowsWithoutTheWeaponsState()
    {
        var boss = Make("Boss6").AddComponent<Boss6>();
        boss.HP = 100;
        var p = P1(V(-5, 0));
        var p2 = P2(V(-5, 0));
        var zone = Boss6Zone(boss, "Untagged");
        Shot("Bullet", 3, Vector3.zero);
        Engine.Step();
        Assert.Equal(100, boss.HP);

        zone.tag = "Enemy";
        p.life = 0;
        Object.Destroy(GameObject.Find("Shot"));
        Engine.Step();
        Shot("Bullet", 3, Vector3.zero);
        Shot("BOOM2P", 5, Vector3.zero);
        Engine.Step();
        Assert.Equal(100 - 3, boss.HP);   // BOOM2P: no BoomState2P in the scene
        Assert.Equal(0, p.score);
        Assert.Contains(Engine.Errors, e => e is System.NullReferenceException);

        Engine.Errors.Clear();
        Object.Destroy(GameObject.Find("Shot"));
        Engine.Step();
        Shot("Bullet2P", 4, Vector3.zero);
        Engine.Step();
        Assert.Equal(93, boss.HP);
        Assert.Equal(10, p2.score);
    }

    [Fact]
    public void Part1FinishFadesWalksThePlayersTeleportsThemAndHandsControlBack()
    {
        var p = P1(V(0, 0));
        var p2 = P2(V(1, 0));
        p.transform.localScale = V(-1, 1, 1); p.isDeath = true;
        p2.isDeath2P = true;
        var cam = Cam(V(0, 0, -10));
        var black = Make("BlackColor");
        black.AddComponent<SpriteRenderer>();
        var fade = black.AddComponent<BlackColorUse>();
        fade.changeSpeed = 1f; fade.isStopChange = true;
        var music = Make("BG_music2");
        music.AddComponent<AudioSource>().enabled = false;
        music.AddComponent<BG_music2>();
        Make("Part1Objects").AddComponent<DeleteS6_Part1>();
        var wall = Make("WallRight").AddComponent<WallRight>();
        wall.enabled = false;
        var go = Make("S6_part1_Finish");
        go.AddComponent<AudioSource>();
        var finish = go.AddComponent<S6_part1_Finish>();
        finish.loadingStatus = 1; finish.countColorChangeTime = 0.5f; finish.StartAudioDelay = 0.5f; finish.playerMoveSpeed = 2f;
        finish.playerStartP2_Point = Point("P2Start", V(100, 5, 3)); finish.cameraStartP2_Point = Point("CamStart", V(110, 6, 3));
        Engine.Step();
        Assert.Equal(Vector3.one, p.transform.localScale);
        Engine.Run(0.5f);
        Assert.True(fade.goBlack);
        Assert.False(fade.isStopChange);
        Assert.Equal(0f, p.transform.position.x, 3);
        Engine.Run(1.5f);
        Assert.Equal(2f, p.transform.position.x, 1);
        Assert.Equal(3f, p2.transform.position.x, 1);
        Engine.Run(2.1f);
        Assert.Equal(V(100, 5), p.transform.position);
        Assert.Equal(V(100, 5), p2.transform.position);
        Assert.Equal(V(110, 6, -10), cam.transform.position);
        Assert.True(fade.goWhite);
        Assert.True(p.isDeath);
        Engine.Run(3f);
        Assert.False(p.isDeath);
        Assert.False(p2.isDeath2P);
        Assert.True(wall.enabled);
        Assert.True(music.GetComponent<AudioSource>().enabled);
        Assert.True(cam.isFollowing);
        Assert.Equal(0, Count("Part1Objects"));
        Assert.Equal(0, Count("S6_part1_Finish"));
        Assert.Equal(V(100, 5), p.transform.position);
    }

    // ---------- J10, J11: drops and the mini-boss 2 arena ----------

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

    static Transform[] Drops() { return Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)")).ToArray(); }

    [Fact]
    public void SuperWeaponCreatorDropsAWeaponAndASuperWeaponEveryPeriodWhileOn()
    {
        var c = Drops(V(3, 4), 1f);
        Engine.Run(2f);
        Assert.Empty(Drops());
        c.isON = true;
        Engine.Run(1.05f);
        var drops = Drops();
        Assert.Equal(2, drops.Length);
        Assert.Contains(drops, t => new[] { "M", "F", "S", "L" }.Contains(t.name.Replace("(Clone)", "")));
        Assert.Contains(drops, t => t.name.StartsWith("Blue") || t.name.StartsWith("Green") || t.name.StartsWith("Purple"));
        Assert.All(drops, t => Assert.Equal(V(3, 4), t.position));
        Engine.Run(2f);
        Assert.Equal(6, Drops().Length);
    }

    [Fact]
    public void SuperWeaponCreatorTurnsOnOnceTheFinalBossSecondFormIsOn()
    {
        var c = Drops(Vector3.zero, 0.5f);
        var boss = Make("Boss6P2_2Mode").AddComponent<Boss6P2_2Mode>();
        boss.enabled = false;
        Engine.Run(0.2f);
        Assert.False(c.isON);
        boss.isON = true;
        Engine.Run(0.6f);
        Assert.True(c.isON);
        Assert.Equal(2, Drops().Length);
    }

    [Fact]
    public void MiniBoss2LineLocksTheCameraStartsTheBossDropsAndMusicThenGoesWithTheBoss()
    {
        var cam = Cam(V(7, 3, -10));
        cam.isFollowing = true;
        var p = P1(V(-3, 0), true);
        var bossGo = Make("MiniBoss2", V(12, 3));
        Body(bossGo);
        s6_MiniBoss2 boss = bossGo.AddComponent<s6_MiniBoss2>();
        boss.HP = 100; boss.countBodyOpenTime = boss.countDoorLOpenTime = boss.countDoorROpenTime = boss.countLRTime = 100f;
        var drops = Drops(V(12, 8), 100f);
        var back = Make("ComeBack", V(-50, 0)).AddComponent<CameraShakeComeBack>();
        var bg = Make("BG_music2");
        bg.AddComponent<AudioSource>();
        bg.AddComponent<BG_music2>();
        var zoneMusic = Make("MiniBossZoneMusic");
        zoneMusic.AddComponent<AudioSource>().enabled = false;
        zoneMusic.AddComponent<MiniBossZoneMusic>();
        var line = Make("MiniBoss2Line", Vector3.zero);
        Box<BoxCollider2D>(line, 1f, 10f);
        s6_MiniBoss2_Line l = line.AddComponent<s6_MiniBoss2_Line>();
        l.miniBoss2 = bossGo; l.superWeaponCreator = drops.gameObject; l.comeBackTarget = back.gameObject;
        l.miniBoss2Music = Make("MiniBoss2Music");
        Engine.Step();
        Assert.False(boss.isON);
        p.transform.position = Vector3.zero;
        Engine.Step();
        Assert.False(bg.GetComponent<AudioSource>().enabled);
        Assert.True(zoneMusic.GetComponent<AudioSource>().enabled);
        Assert.False(cam.isFollowing);
        Assert.True(boss.isON);
        Assert.Equal(1, boss.nowMove);
        Assert.True(drops.isON);
        Assert.Equal(cam.transform.position, back.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(1, Count("MiniBoss2Line"));
        boss.HP = 0;
        Engine.Step();
        Assert.Equal(0, Count("MiniBoss2Line"));
        Assert.Equal(0, Count("SuperWeaponCreator"));
        Assert.Equal(0, Count("MiniBoss2"));
    }

    // ---------- J12-J16: mini-boss 2 ----------

    s6_MiniBoss2 MiniBoss2(Vector3 pos)
    {
        var go = Make("MiniBoss2", pos);
        Body(go);
        Box<BoxCollider2D>(go, 2f, 2f);
        Make("Body").transform.SetParent(go.transform);
        GameObject.Find("Body").AddComponent<Animator>();
        s6_MiniBoss2 boss = go.AddComponent<s6_MiniBoss2>();
        var doorL = Make("DoorL", pos);
        doorL.transform.SetParent(go.transform);
        doorL.AddComponent<Animator>();
        doorL.AddComponent<s6_MiniBoss2DoorLAnimator>().miniBoss2 = go;
        var doorR = Make("DoorR", pos);
        doorR.transform.SetParent(go.transform);
        doorR.AddComponent<Animator>();
        doorR.AddComponent<s6_Miniboss2DoorRAnimator>().miniBoss2 = go;
        boss.HP = 1000f; boss.mainShootChance = boss.doorLShootChance = boss.doorRShootChance = boss.downAttackChance = true;
        boss.moveSpeed = 2f; boss.countLRTime = 3f; boss.gravity = 10f;
        boss.countBodyOpenTime = boss.countDoorLOpenTime = boss.countDoorROpenTime = 100f; boss.bossSuperBoom = Pf("SuperBoom");
        boss.mainShootPoint = new[] { Point("Main0", pos, go.transform), Point("Main1", pos, go.transform), Point("Main2", pos, go.transform) };
        boss.bossBulletL = Pf("WalkerL"); boss.bossBulletR = Pf("WalkerR");
        boss.DoorShootPoint = new[] { Point("DoorShootL", pos + Vector3.left, go.transform), Point("DoorShootR", pos + Vector3.right, go.transform) };
        boss.bossSmallBullet = Pf("SmallBullet"); boss.earthquakeSoundEffect = Pf("Earthquake");
        boss.miniBossDeath = Pf("MiniBoss2Death");
        return boss;
    }

    [Fact]
    public void MiniBoss2PatrolsOpensItsDoorsAndBodyShootsThenSlamsTheFloor()
    {
        var cam = Cam(V(0, 0, -10));
        P1(V(-8, 0));
        var shake = Make("Shake").AddComponent<CameraShakeForS6MiniBoss2>();
        shake.comeBackTarget = Make("ComeBack").AddComponent<CameraShakeComeBack>().gameObject;
        s6_MiniBoss2 boss = MiniBoss2(V(0, 5));
        boss.countBodyOpenTime = 1f; boss.countDoorLOpenTime = 0.5f; boss.countDoorROpenTime = 2f; boss.cameraShake = shake;
        boss.isON = true;
        Box<BoxCollider2D>(Make("Floor", V(0, -1), "Solid"), 40f, 1f, false);
        var body = GameObject.Find("Body").GetComponent<Animator>();
        var doorL = GameObject.Find("DoorL").GetComponent<Animator>();
        var doorR = GameObject.Find("DoorR").GetComponent<Animator>();
        var rb = boss.GetComponent<Rigidbody2D>();
        Engine.Run(0.6f);
        Assert.Equal(1, boss.doorL_ActionStatus);
        Assert.False(doorL.GetBool("isClose"));
        Assert.True(doorR.GetBool("isClose"));
        Assert.Equal(new Vector2(2f, 0f), rb.velocity);
        Engine.Run(0.5f);
        Assert.Equal(1, body.GetInteger("ActionStatus"));
        Assert.Equal(0, Clones("SuperBoom"));
        Engine.Run(0.8f);
        Assert.Equal(4, Clones("WalkerL"));
        Engine.Run(0.2f);
        Assert.Equal(1, Clones("SuperBoom"));
        Assert.True(rb.velocity.y < 0f);
        Engine.Run(1.5f);
        Assert.Equal(7, Clones("SmallBullet"));
        Assert.Equal(1, Clones("Earthquake"));
        Assert.True(shake.isShaking);
        Assert.True(rb.velocity.y >= 0f);
        Assert.Equal(4, Clones("WalkerR"));
        Assert.Equal(-2f, rb.velocity.x);
        Engine.Run(2f);
        Assert.Equal(0f, rb.velocity.y);
    }

    [Fact]
    public void MiniBoss2TakesHitsOnceOnGoesCrazyBelowAThirdAndDiesWithItsReward()
    {
        var cam = Cam(V(0, 0, -10));
        var p = P1(V(-8, 0));
        var state = State(1, 1);
        s6_MiniBoss2 boss = MiniBoss2(V(0, 0));
        boss.moveSpeed = 0f;
        var zone = Make("MiniBoss2Zone", Vector3.zero);
        zone.transform.SetParent(boss.transform);
        Box<BoxCollider2D>(zone, 2f, 2f);
        zone.AddComponent<s6_MiniBoss2AttackZone>().miniBoss2 = boss.gameObject;
        Engine.Step();
        Assert.Equal(900f, boss.HP);
        var shot = Shot("Bullet", 10, Vector3.zero);
        Engine.Step();
        Assert.Equal(900f, boss.HP);
        Assert.Equal("Untagged", zone.tag);
        Object.Destroy(shot);
        boss.isON = true;
        Engine.Step();
        Assert.Equal("Enemy", zone.tag);
        Shot("Bullet", 10, Vector3.zero);
        Engine.Step();
        Assert.Equal(890f, boss.HP);
        Assert.Equal(10, p.score);
        Shot("Bullet", 600, Vector3.zero);
        Engine.Step();
        Assert.True(boss.crazyMode);
        Assert.Equal(390f, boss.HP);
        Assert.Equal(2f, boss.moveSpeed);
        Assert.Equal(97f, boss.countBodyOpenTime);
        Assert.True(GameObject.Find("Body").GetComponent<Animator>().GetBool("CrazyMode"));
        Shot("Bullet", 390, Vector3.zero);
        Engine.Step();
        Assert.Equal(1, Clones("MiniBoss2Death"));
        Assert.Equal(30 + 7500, p.score);
        Assert.True(state.canPause);
        Assert.True(cam.isFollowing);
        Assert.Equal(0, Count("MiniBoss2"));
        Engine.Step();
    }

    static T Walker<T>(Vector3 pos, float speed) where T : MonoBehaviour
    {
        var go = Make(typeof(T).Name, pos, "Enemy");
        Body(go);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        var sensor = Point("GroundSensor", pos + V(0, -0.3f), go.transform);
        var w = go.AddComponent<T>();
        if (w is s6_MiniBoss2_BulletR r) { r.HP = 2; r.moveSpeed = speed; r.jumpHeight = 4f; r.gravity = 10f; r.groundSensor = sensor; r.ground = 1 << 8; r.bulletDeath = Pf("WalkerDeath"); }
        if (w is s6_MiniBoss2_BulletL l) { l.HP = 2; l.moveSpeed = speed; l.jumpHeight = 4f; l.gravity = 10f; l.groundSensor = sensor; l.ground = 1 << 8; l.bulletDeath = Pf("WalkerDeath"); }
        return w;
    }

    [Fact]
    public void DoorWalkerBulletsHopLandTurnTowardThePlayerAndDieFromPlayer1Shots()
    {
        P1(V(0, 0));
        var floor = Make("Floor", V(0, -1), "Solid");
        floor.layer = 8;
        Box<BoxCollider2D>(floor, 60f, 1f, false);
        s6_MiniBoss2_BulletR r = Walker<s6_MiniBoss2_BulletR>(V(5, 1), 3f);
        s6_MiniBoss2_BulletL l = Walker<s6_MiniBoss2_BulletL>(V(-5, 1), -3f);
        var rb = r.GetComponent<Rigidbody2D>();
        Engine.Step();
        Assert.True(rb.velocity.y > 0f);
        Assert.True(rb.velocity.x > 0f);
        Assert.True(l.GetComponent<Rigidbody2D>().velocity.x < 0f);
        Engine.Run(3f);
        Assert.True(rb.velocity.x < 0f);
        Assert.Equal(-1f, r.transform.localScale.x);
        Assert.True(l.GetComponent<Rigidbody2D>().velocity.x > 0f);
        Assert.Equal(-1f, l.transform.localScale.x);
        var y = r.transform.position.y;
        Engine.Run(0.5f);
        Assert.Equal(y, r.transform.position.y, 2);

        Shot("Bullet2P", 5, r.transform.position);
        Step(2);
        Assert.Equal(1, Count("s6_MiniBoss2_BulletR"));
        Shot("Bullet", 2, r.transform.position);
        Engine.Run(0.1f);
        Assert.Equal(0, Count("s6_MiniBoss2_BulletR"));
        Assert.Equal(1, Clones("WalkerDeath"));
    }

    [Fact]
    public void SplashBulletLeapsThenFallsFasterAndDiesFromShots()
    {
        var p = P1(V(-20, 0));
        State(0, 0);
        var go = Make("SmallBullet", Vector3.zero, "Enemy");
        var rb = Body(go);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        s6_MiniBoss2_SmallBullet b = go.AddComponent<s6_MiniBoss2_SmallBullet>();
        b.HP = 2; b.moveSpeed = 2f; b.jumpHeight = 3f; b.gravity = 5f; b.smallBulletDeath = Pf("SmallBulletDeath");
        Engine.Step();
        Assert.Equal(1, b.HP);
        Assert.Equal(new Vector2(b.moveSpeed, b.jumpHeight), rb.velocity);
        Assert.True(b.jumpHeight >= 3f);
        Engine.Run(0.9f);
        Assert.True(b.nowDown);
        Assert.Equal(0f, rb.velocity.x);
        var vy = rb.velocity.y;
        Engine.Step();
        Assert.True(rb.velocity.y < vy);
        Shot("Bullet", 1, go.transform.position);
        Step(2);
        Assert.Equal(0, Count("SmallBullet"));
        Assert.Equal(1, Clones("SmallBulletDeath"));
        Assert.Equal(1, p.score);
    }

    [Fact]
    public void SuperBoomWaitsThenDropsFasterAndExplodesAfterLanding()
    {
        var go = Make("SuperBoom", V(0, 5));
        var rb = Body(go);
        var audio = go.AddComponent<AudioSource>();
        audio.enabled = false;
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        Make("Anim").transform.SetParent(go.transform);
        var anim = GameObject.Find("Anim").AddComponent<Animator>();
        var boom = go.AddComponent<SuperBoom>();
        boom.boom = Pf("Boom"); boom.boomEffect = Pf("BoomEffect"); boom.superBoomReadySound = Pf("ReadySound");
        boom.moveSpeed = 5f; boom.countChangeDownTime = 0.5f;
        Box<BoxCollider2D>(Make("Floor", Vector3.zero, "Solid"), 20f, 1f, false);
        Engine.Step();
        Assert.Equal(1, Clones("ReadySound"));
        Engine.Run(0.4f);
        Assert.Equal(5f, go.transform.position.y);
        Engine.Run(0.2f);
        Assert.True(audio.enabled);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Engine.Step();
        var v = rb.velocity.y;
        Engine.Step();
        Assert.True(rb.velocity.y < v);
        Engine.Run(2f);
        Assert.Equal(2, anim.GetInteger("ActionStatus"));
        Assert.Equal(Vector2.zero, rb.velocity);
        Engine.Run(1f);
        Assert.Equal(0, Count("SuperBoom"));
        Assert.Equal(1, Clones("Boom"));
        Assert.Equal(1, Clones("BoomEffect"));
    }

    // ---------- J17-J20: final boss form 1 ----------

    Boss6P2_1Mode Form1()
    {
        var go = Make("Boss6P2_1Mode", V(10, 0));
        Make("Eyes").transform.SetParent(go.transform);
        GameObject.Find("Eyes").AddComponent<Animator>();
        var boss = go.AddComponent<Boss6P2_1Mode>();
        boss.isCloseEyes = boss.closeEyesChance = boss.isCloseEyesForSecondAttack = true; boss.HP = 300f;
        boss.countGunShootTime = 3f; boss.countEyesShootTime = 2f; boss.countEyesBullet = 3; boss.bossGunBullet = Pf("GunBullet");
        boss.bossEyesBullet = Pf("EyesBullet"); boss.bossGunShootPoint = Point("GunPoint", V(8, 0), go.transform);
        boss.bossEyesShootPoint = Point("EyesPoint", V(9, 2), go.transform);
        var zone = Make("Form1Zone", V(10, 2));
        Box<BoxCollider2D>(zone, 2f, 2f);
        zone.AddComponent<Boss6P2_1Mode_AttackZone>().boss6P2_1Mode = go;
        boss.bossAttackZone = zone; boss.bossDeath = Pf("Form1Death"); boss.bossDeathNoSound = Pf("Form1DeathNoSound");
        boss.bossDeathEffectPoint = Enumerable.Range(0, 5).Select(i => Point("DeathPoint" + i, V(10, i), go.transform)).ToArray();
        boss.bossZoneGroupDeath = Make("Form1ZoneGroup"); boss.boss6P2_GoTo2Mode = Pf("GoTo2Mode");
        Make("MiniBossZoneMusic").AddComponent<MiniBossZoneMusic>();
        return boss;
    }

    [Fact]
    public void FinalBossForm1FiresGunVolleysAndOpensItsEyesForTwoEyeVolleys()
    {
        P1(Vector3.zero);
        var boss = Form1();
        boss.isON = true;
        var eyes = GameObject.Find("Eyes").GetComponent<Animator>();
        var zone = GameObject.Find("Form1Zone");
        Engine.Run(1.9f);
        Assert.True(eyes.GetBool("isCloseEyes"));
        Assert.Equal("Untagged", zone.tag);
        Engine.Run(0.2f);
        Assert.Equal("Enemy", zone.tag);
        Assert.False(eyes.GetBool("isCloseEyes"));
        Engine.Run(0.5f);
        Assert.Equal(3, Clones("EyesBullet"));
        Assert.Equal(0, Clones("GunBullet"));
        Engine.Run(0.5f);
        Assert.Equal(9, Clones("GunBullet"));
        Engine.Run(2.6f);
        Assert.Equal(6, Clones("EyesBullet"));
        Assert.Equal(27, Clones("GunBullet"));
        Engine.Run(0.5f);
        Assert.Equal(36, Clones("GunBullet"));
        Engine.Run(2.5f);
        Assert.Equal(36, Clones("GunBullet"));
        Assert.Equal("Untagged", zone.tag);
        Assert.True(eyes.GetBool("isCloseEyes"));
    }

    [Fact]
    public void FinalBossForm1HPFollowsDifficultyGoesCrazyAtAThirdAndDiesIntoTheSecondForm()
    {
        var p = P1(Vector3.zero);
        var p2 = P2(Vector3.zero);
        var state = State(1, 1);
        var boss = Form1();
        boss.countEyesShootTime = 0.1f; boss.isON = true;
        Engine.Run(0.2f);
        Assert.Equal(600f, boss.HP);
        Assert.Equal(11.5f, boss.countGunShootTime);
        Shot("Bullet", 400, V(10, 2));
        Engine.Step();
        Assert.True(boss.crazyMode);
        Assert.Equal(300f, boss.HP);
        Assert.Equal(6, boss.countEyesBullet);
        Assert.Equal(9f, boss.countGunShootTime);
        Assert.Equal(5, p.score);
        Shot("Bullet", 300, V(10, 2));
        Engine.Step();
        Assert.Equal(1, Clones("Form1Death"));
        Assert.Equal(4, Clones("Form1DeathNoSound"));
        Assert.Equal(10 + 35000, p.score);
        Assert.Equal(35000, p2.score);
        Assert.True(p.isDeath);
        Assert.True(p2.isDeath2P);
        Assert.True(state.canPause);
        Assert.Equal(1, Clones("GoTo2Mode"));
        Assert.Equal(0, Count("MiniBossZoneMusic"));
        Assert.Equal(0, Count("Form1ZoneGroup"));
        Assert.Equal(0, Count("Boss6P2_1Mode"));
    }

    [Fact]
    public void Form1GunBulletsArcLeftThenFallAndDieWhenShotOrWithTheBoss()
    {
        var p = P1(V(-20, 0));
        var boss = Form1();
        var prefab = Pf("GunBullet");
        prefab.tag = "Enemy";
        prefab.AddComponent<Rigidbody2D>().gravityScale = 0f;
        prefab.AddComponent<BoxCollider2D>().isTrigger = true;
        var b = prefab.AddComponent<Boss6P2_1Mode_Bullet>();
        b.HP = 2; b.moveSpeed = 2f; b.jumpHeight = 3f; b.gravity = 5f; b.bulletDeath = Pf("GunBulletDeath");
        boss.bossGunBullet = prefab; boss.countGunShootTime = 0.1f; boss.isON = true;
        Engine.Run(0.12f);
        boss.isON = false;
        Engine.Step();
        var bullets = Object.FindObjectsOfType<Boss6P2_1Mode_Bullet>();
        Assert.Equal(9, bullets.Length);
        Assert.All(bullets, x => Assert.Equal(new Vector2(-x.moveSpeed, x.jumpHeight), x.GetComponent<Rigidbody2D>().velocity));
        Engine.Run(1.1f);
        Assert.All(bullets, x => Assert.True(x.nowDown && x.GetComponent<Rigidbody2D>().velocity.x == 0f && x.GetComponent<Rigidbody2D>().velocity.y < 0f));
        Shot("Bullet", 2, bullets[0].transform.position);
        Step(2);
        var killed = 9 - Object.FindObjectsOfType<Boss6P2_1Mode_Bullet>().Length;
        Assert.InRange(killed, 1, 8);
        Assert.Equal(killed, Clones("GunBulletDeath"));
        Assert.Equal(2 * killed, p.score);   // +1 for the hit, +1 for the kill
        boss.HP = 0;
        Step(2);
        Assert.Equal(9, Clones("GunBulletDeath"));
        Assert.Empty(Object.FindObjectsOfType<Boss6P2_1Mode_Bullet>());
    }

    [Fact]
    public void Form1EyeBulletsDriftStopAndGoSlowDownInCrazyModeAndGoWithTheBoss()
    {
        var boss = Form1();
        var go = Make("EyesBullet", Vector3.zero);
        var rb = Body(go);
        var b = go.AddComponent<Boss6P2_1Mode_EyesBullet>();
        b.moveSpeed = 2f; b.moveDownSpeed = 1f; b.countChangeTime = 0.5f;
        Engine.Step();
        Assert.Equal(new Vector2(-2f, -1f), rb.velocity);
        Engine.Run(0.5f);
        Assert.Equal(Vector2.zero, rb.velocity);
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(-2f, -1f), rb.velocity);
        boss.crazyMode = true;
        Engine.Run(0.1f);
        Assert.Equal(-1.2f, rb.velocity.x, 3);
        Object.Destroy(boss.gameObject);
        Step(2);
        Assert.Equal(0, Count("EyesBullet"));
    }

    [Fact]
    public void Form1To2CutSceneFadesWalksTeleportsAndStartsTheSecondForm()
    {
        var p = P1(V(0, 0));
        var p2 = P2(V(-1, 0));
        p.isDeath = true;
        p2.isDeath2P = true; p2.transform.localScale = V(-1, 1, 1);
        var cam = Cam(V(5, 1, -10));
        var black = Make("BlackColor");
        black.AddComponent<SpriteRenderer>();
        var fade = black.AddComponent<BlackColorUse>();
        fade.changeSpeed = 1f; fade.isStopChange = true;
        var back = Make("ComeBack").AddComponent<CameraShakeComeBack>();
        var music = Make("Boss6P2_2ModeMusic");
        music.AddComponent<AudioSource>().enabled = false;
        music.AddComponent<Boss6P2_2ModeMusic>();
        var form2 = Make("Boss6P2_2Mode").AddComponent<Boss6P2_2Mode>();
        form2.enabled = false;
        Make("Part2Objects").AddComponent<DeleteS6_Part2>();
        var go = Make("GoTo2Mode");
        var cut = go.AddComponent<Boss6P2_1ModeTo2Mode>();
        cut.loadingStatus = 1; cut.countColorChangeTime = 0.5f; cut.canGoDelayTime = 0.5f; cut.playerMoveSpeed = 2f;
        cut.player2PMoveSpeed = 3f; cut.playerLastStartPoint = Point("LastStart", V(200, 4, 2));
        cut.cameraLastStartPoint = Point("LastCamera", V(210, 5, 2)); cut.Boss6P2_2ModeReadySound = Pf("ReadySound");
        cut.blackColorPIC = Make("BlackPic");
        Engine.Step();
        Assert.Equal(Vector3.one, p2.transform.localScale);
        Assert.Equal(cam.transform.position, cut.blackColorPIC.transform.position);
        Engine.Run(0.5f);
        Assert.True(fade.goBlack);
        Assert.Equal(1, Clones("ReadySound"));
        Engine.Run(1.5f);
        Assert.True(cam.isFollowing);
        Assert.InRange(p.transform.position.x, 1.9f, 2.2f);
        Assert.InRange(p2.transform.position.x, 1.9f, 2.2f);
        Engine.Run(3.3f);
        Assert.Equal(V(200, 4), p.transform.position);
        Assert.Equal(V(200, 4), p2.transform.position);
        Assert.Equal(V(210, 5, -10), cam.transform.position);
        Assert.Equal(V(210, 5, 1), back.transform.position);
        Assert.Equal(cam.transform.position, cut.blackColorPIC.transform.position);
        Assert.True(fade.goWhite);
        Assert.False(form2.isON);
        Engine.Run(4.6f);
        Assert.False(p.isDeath);
        Assert.False(p2.isDeath2P);
        Assert.True(music.GetComponent<AudioSource>().enabled);
        Assert.False(cam.isFollowing);
        Assert.True(form2.isON);
        Assert.Equal(0, Count("Part2Objects"));
        Assert.Equal(0, Count("GoTo2Mode"));
    }

    // ---------- J24-J27: form-2 bullets and the assault effect ----------

    static Boss6P2_2ModeJumpBullet JumpBullets()
    {
        var j = Make("JumpBulletCreator").AddComponent<Boss6P2_2ModeJumpBullet>();
        j.jumpBulletL = Pf("JumpL"); j.jumpBulletR = Pf("JumpR"); j.crazyJumpBulletL = Pf("CrazyJumpL");
        j.crazyJumpBulletR = Pf("CrazyJumpR"); j.L_Point = Point("LPoint", V(-1, 0)); j.R_Point = Point("RPoint", V(1, 0));
        j.countBulletTime = 0.2f; j.countBulletFinishTime = 3;
        return j;
    }

    [Fact]
    public void LandingSpawnerEmitsBulletPairsThenGoesAndTriplesThemInCrazyMode()
    {
        JumpBullets();
        Engine.Run(0.25f);
        Assert.Equal(1, Clones("JumpL"));
        Assert.Equal(1, Clones("JumpR"));
        Assert.Equal(V(1, 0), GameObject.Find("JumpR(Clone)").transform.position);
        Engine.Run(0.5f);
        Assert.Equal(3, Clones("JumpL"));
        Assert.Equal(0, Count("JumpBulletCreator"));

        var boss = Make("Boss6P2_2Mode").AddComponent<Boss6P2_2Mode>();
        boss.enabled = false; boss.crazyMode = true;
        JumpBullets();
        Engine.Run(0.5f);
        Assert.Equal(4, Clones("CrazyJumpR"));   // every T/2, counted past it: 6 frames
        Engine.Run(0.7f);
        Assert.Equal(9, Clones("CrazyJumpL"));
        Assert.Equal(3, Clones("JumpL"));
        Assert.Equal(0, Count("JumpBulletCreator"));
    }

    static T HideBullet<T>(Vector3 pos) where T : MonoBehaviour
    {
        var go = Make(typeof(T).Name, pos, "Enemy");
        Body(go);
        Box<BoxCollider2D>(go, 0.3f, 0.3f);
        var b = go.AddComponent<T>();
        if (b is Boss6P2_2ModeHideAttackBulletL l) { l.HP = 2; l.moveSpeed = 2f; l.jumpHeight = 3f; l.gravity = 5f; l.bulletDeath = Pf("HideBulletDeath"); }
        if (b is Boss6P2_2ModeHideAttackBulletR r) { r.HP = 2; r.moveSpeed = 2f; r.jumpHeight = 3f; r.gravity = 5f; r.bulletDeath = Pf("HideBulletDeath"); }
        return b;
    }

    [Fact]
    public void HideAttackBulletsArcLeftOrRightThenFallAndDieFromShots()
    {
        var p = P1(V(-30, 0));
        State(1, 0);
        var l = HideBullet<Boss6P2_2ModeHideAttackBulletL>(V(0, 0));
        var r = HideBullet<Boss6P2_2ModeHideAttackBulletR>(V(0, 10));
        Rigidbody2D lb = l.GetComponent<Rigidbody2D>(), rb = r.GetComponent<Rigidbody2D>();
        Engine.Step();
        Assert.Equal(1, l.HP);
        Assert.Equal(new Vector2(-l.moveSpeed, l.jumpHeight), lb.velocity);
        Assert.Equal(new Vector2(r.moveSpeed, r.jumpHeight), rb.velocity);
        Assert.True(l.moveSpeed >= 2f && l.jumpHeight >= 3f);
        Engine.Run(1.1f);
        Assert.Equal(0f, lb.velocity.x);
        Assert.True(rb.velocity.y < 0f);
        var vy = rb.velocity.y;
        Engine.Step();
        Assert.True(rb.velocity.y < vy);
        Shot("Bullet", 1, l.transform.position);
        Step(2);
        Assert.Equal(0, Count("Boss6P2_2ModeHideAttackBulletL"));
        Assert.Equal(1, Clones("HideBulletDeath"));
        Assert.Equal(2, p.score);
    }

    [Fact]
    public void IceShardsFlyAlongTheirSpawnRotationAndShatterOnTheArenaFloor()
    {
        State(0, 0);
        Box<BoxCollider2D>(Make("LastBossZonePlace", Vector3.zero), 40f, 1f);
        var down = Quaternion.Euler(0f, 0f, 180f);
        var a = Make("Ice01", V(-5, 10));
        a.transform.rotation = down;
        var ab = Body(a);
        Box<BoxCollider2D>(a, 0.3f, 0.3f);
        var ice1 = a.AddComponent<Boss6P2_2ModeIceBullet01>();
        ice1.moveSpeed = 0.5f; ice1.IceBulletDeath = Pf("IceDeath");
        var b = Make("Ice02", V(5, 10));
        b.transform.rotation = down;
        var bb = Body(b);
        Box<BoxCollider2D>(b, 0.3f, 0.3f);
        var ice2 = b.AddComponent<Boss6P2_2ModeIceBullet02>();
        ice2.moveSpeed = 6f; ice2.IceBulletDeath = Pf("IceDeath");
        Engine.Step();
        Assert.Equal(0.1f, ice1.moveSpeed, 3);
        Assert.Equal(5f, ice2.moveSpeed);
        Assert.Equal(-0.1f, ab.velocity.y, 3);
        Assert.Equal(-5f, bb.velocity.y, 3);
        Engine.Run(0.5f);
        Assert.Equal(-2.6f, ab.velocity.y, 3);
        Assert.Equal(-5f, bb.velocity.y, 3);
        Engine.Run(2f);
        Assert.Equal(0, Count("Ice01"));
        Assert.Equal(0, Count("Ice02"));
        Assert.Equal(2, Clones("IceDeath"));
    }

    [Fact]
    public void AssaultEffectMirrorsBoss7AndIsWhiteTwoTimesInThree()
    {
        var boss7 = Make("Boss7").AddComponent<Boss7>();
        boss7.enabled = false; boss7.transform.localScale = V(-1, 1, 1);
        Animator[] first = null;
        for (int i = 0; i < 60; i++)
        {
            var fx = Make("AssaultEffect");
            fx.transform.localScale = V(2, 1, 1);
            Make("White").transform.SetParent(fx.transform);
            Make("Black").transform.SetParent(fx.transform);
            foreach (Transform t in new[] { fx.transform.GetChild(0), fx.transform.GetChild(1) }) t.gameObject.AddComponent<Animator>();
            fx.AddComponent<AssaultEffect>();
            first = first ?? fx.GetComponentsInChildren<Animator>();
        }
        Engine.Step();
        var effects = Object.FindObjectsOfType<AssaultEffect>();
        Assert.All(effects, e => Assert.Equal(-2f, e.transform.localScale.x));
        Assert.All(effects, e => Assert.Equal(e.transform.GetChild(0).GetComponent<Animator>().GetBool("isWhite"), e.transform.GetChild(1).GetComponent<Animator>().GetBool("isWhite")));
        var white = effects.Count(e => e.transform.GetChild(0).GetComponent<Animator>().GetBool("isWhite"));
        Assert.InRange(white, 30, 50);
        var before = first[0].GetBool("isWhite");
        Engine.Run(0.2f);
        Assert.Equal(before, first[0].GetBool("isWhite"));
    }

    // ---------- J21-J23: final boss form 2 ----------

    // The first seed whose draws of Random.Range(0, max) pass the checks in order.
    static void SeedFor(params (int max, System.Func<int, bool> pass)[] draws)
    {
        Engine.Seed(Enumerable.Range(0, 10000).First(s => { var r = new System.Random(s); return draws.All(d => d.pass(r.Next(0, d.max))); }));
    }

    static GameObject Arena(string name, Vector3 pos, Vector2 size, string tag, bool trigger)
    {
        var go = Make(name, pos, tag);
        go.layer = 9;
        Box<BoxCollider2D>(go, size.x, size.y, trigger);
        return go;
    }

    Boss6P2_2Mode Form2()
    {
        Arena("LastBossZonePlace", Vector3.zero, new Vector2(20f, 1f), "OneWay", true);
        Arena("LastZoneWallL", V(-8, 3), new Vector2(1f, 8f), "Solid", false);
        Arena("LastZoneWallR", V(8, 3), new Vector2(1f, 8f), "Solid", false);
        var at = V(2, 1.5f);
        var go = Make("Boss6P2_2Mode", at);
        Body(go);
        Box<BoxCollider2D>(go, 2f, 2f);
        Make("Body").transform.SetParent(go.transform);
        GameObject.Find("Body").AddComponent<Animator>();
        var b = go.AddComponent<Boss6P2_2Mode>();
        b.groundSensor = Point("GroundSensor", at + V(0, -1.1f), go.transform);
        b.wallSensor = Point("WallSensor", at + V(-1.1f, 0), go.transform);
        b.trunBackSensor = Point("TurnBackSensor", at + V(1.1f, 0), go.transform); b.groundAndWall = 1 << 9; b.HP = 3000f;
        b.eyesAttackChance = true;
        b.countOpeningEyesTime = b.countOpenedEyesTime = b.countClosingEyesTime = b.countClosedEyesTime = 0.5f;
        b.afterEyesAttackDelayTime = 3f; b.moveSpeed = 6f; b.jumpMoveSpeed = 3f; b.jumpHeight = 6f; b.gravity = 20f;
        b.countTouchWallDelayTime = 0.5f; b.afterJumpActionDelayTime = 0.5f; b.EarthquakeSound = Pf("Earthquake");
        b.cameraShake = Make("Shake").AddComponent<CameraShakeForS6MiniBoss2>();
        b.cameraShake.comeBackTarget = Make("ComeBack").AddComponent<CameraShakeComeBack>().gameObject;
        b.jumpBulletCreator = Pf("JumpBulletCreator"); b.hideAttackMovePositionL = Point("HideL", V(-5, 1.5f));
        b.hideAttackMovePositionR = Point("HideR", V(5, 1.5f));
        b.eyesLaserShootPoint = Point("LaserPoint", at + Vector3.up, go.transform); b.eyesLaserBulletL = Pf("EyesLaserL");
        b.eyesLaserBulletR = Pf("EyesLaserR");
        b.skyIceShootPoint = Enumerable.Range(0, 14).Select(i => Point("Sky" + i, V(i - 7f, 10))).ToArray();
        b.iceBullet = Enumerable.Range(0, 6).Select(i => Pf("Ice" + i)).ToArray(); b.bossRoarSound = Pf("Roar");
        b.countIceShootTime = 0.3f; b.gunShootPoint = Point("GunPoint", at, go.transform);
        b.hideAttackBulletL = Pf("HideBulletL"); b.hideAttackBulletR = Pf("HideBulletR"); b.countHideAttackTime = 0.3f;
        b.runningEffectL = b.runningEffectR = b.jumpingEffectL = b.jumpingEffectR = Pf("Shadow"); b.countShadowTime = 0.1f;
        b.HP75_Sound = Pf("HP75"); b.HP50_Sound = Pf("HP50"); b.bossDeathEffect = Pf("Form2DeathFx");
        b.bossDeathEffectPoint = Enumerable.Range(0, 5).Select(i => Point("Fx" + i, at, go.transform)).ToArray();
        b.bossDeathL = Pf("Form2DeathL"); b.bossDeathR = Pf("Form2DeathR"); b.finishMusicForFinishGame = Pf("EndingMusic");
        b.finishMusicGoToStage7 = Pf("Stage7Music"); b.leaveDoor = Pf("LeaveDoor");
        b.leavePoint = Point("LeavePoint", V(6, 1.5f));
        Box<BoxCollider2D>(Make("GetBossStart", at), 0.5f, 0.5f);
        return b;
    }

    [Fact]
    public void FinalBossForm2StartsOnItsMarkerThenChargesIntoTheWallAndWalksBack()
    {
        var boss = Form2();
        var rb = boss.GetComponent<Rigidbody2D>();
        var anim = GameObject.Find("Body").GetComponent<Animator>();
        Engine.Step();
        Assert.True(boss.isON);
        Assert.Equal("Boss6P2_2ModeMainON", boss.name);
        Engine.Step();
        Assert.Equal(0, Count("GetBossStart"));
        SeedFor((8, r => r > 5));
        Engine.Run(0.5f);
        Assert.Equal(1, boss.runStatus);
        Assert.Equal(1, anim.GetInteger("RunStatus"));
        Assert.Equal(-6f, rb.velocity.x);
        Engine.Run(1.5f);
        Assert.Equal(Vector2.zero, rb.velocity);
        Assert.Equal(-6.4f, boss.transform.position.x, 0);
        Assert.Equal(1, Clones("Earthquake"));
        Assert.True(boss.cameraShake.isShaking);
        Engine.Run(0.5f);
        Assert.Equal(2, boss.runStatus);
        Assert.Equal(3f, rb.velocity.x);
        for (int i = 0; i < 300 && boss.runStatus == 2; i++) Engine.Step();
        Assert.NotEqual(2, boss.runStatus);   // stopped by the turn-back sensor; the next move is rolled at once
        Assert.Equal(6.4f, boss.transform.position.x, 0);
        Assert.Equal(1.5f, boss.transform.position.y, 3);
    }

    [Fact]
    public void FinalBossForm2JumpTurnsAtTheWallAndLandingFiresTheBulletSpawner()
    {
        var boss = Form2();
        boss.transform.position = V(-5, 1.5f);
        GameObject.Find("GetBossStart").transform.position = boss.transform.position;
        boss.gravity = 2f;
        var rb = boss.GetComponent<Rigidbody2D>();
        Engine.Run(0.46f);
        SeedFor((8, r => r >= 3 && r <= 5), (5, r => r < 2));
        Engine.Run(0.06f);
        Assert.Equal(1, boss.jumpStatus);
        Assert.Equal(1, GameObject.Find("Body").GetComponent<Animator>().GetInteger("JumpStatus"));
        Assert.Equal(new Vector2(-3f, 6f), rb.velocity);
        Assert.True(boss.jumped);
        Engine.Run(0.5f);
        Assert.Equal(-1f, boss.transform.localScale.x);
        Assert.Equal(0f, rb.velocity.x);
        Assert.Equal(1, Clones("Earthquake"));
        Assert.True(boss.transform.position.y > 1.5f);
        Engine.Run(0.5f);
        Assert.False(boss.jumped);
        Assert.Equal(0, boss.jumpStatus);
        Assert.Equal(1, Clones("JumpBulletCreator"));
        Assert.Equal(2, Clones("Earthquake"));
        Assert.Equal(1.5f, boss.transform.position.y, 3);
    }

    Boss6P2_2Mode EyesOpen(params (int max, System.Func<int, bool> pass)[] attack)
    {
        var boss = Form2();
        Engine.Run(0.46f);
        SeedFor(new[] { (8, (System.Func<int, bool>)(r => r < 3)) }.Concat(attack).ToArray());
        Engine.Run(0.06f);
        Assert.Equal(1, boss.actionStatus);
        Engine.Run(0.5f);
        Assert.Equal(2, boss.actionStatus);
        return boss;
    }

    [Fact]
    public void FinalBossForm2OpensItsEyesFiresTheLaserSpawnerThenClosesThem()
    {
        var laser = Pf("EyesLaserL");
        var spawner = laser.AddComponent<Boss6P2_2ModeEyesBullet>();
        spawner.eyesLaserBullet = Pf("EyesLaser"); spawner.shootDelayTime = 0.3f;
        var boss = Form2();
        boss.eyesLaserBulletL = laser;
        var anim = GameObject.Find("Body").GetComponent<Animator>();
        Engine.Run(0.46f);
        SeedFor((8, r => r < 3), (8, r => r < 3));
        Engine.Run(0.06f);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Engine.Run(0.5f);
        Assert.Equal(2, anim.GetInteger("ActionStatus"));
        Engine.Run(0.5f);
        Assert.Equal(1, Clones("EyesLaserL"));
        Assert.Equal(boss.eyesLaserShootPoint.position, GameObject.Find("EyesLaserL(Clone)").transform.position);
        Assert.Equal(0, Clones("EyesLaser"));
        Engine.Run(0.35f);
        Assert.Equal(1, Clones("EyesLaser"));
        Engine.Run(2.7f);
        Assert.Equal(3, anim.GetInteger("ActionStatus"));
        Engine.Run(0.5f);
        Assert.NotEqual(3, boss.actionStatus);
        Assert.Equal(1, Clones("EyesLaser"));
        Assert.Equal(1, Clones("EyesLaserL"));   // the spawner is never removed
    }

    [Fact]
    public void FinalBossForm2IceAndHideAttacks()
    {
        var boss = EyesOpen((8, r => r > 5));
        Engine.Run(0.5f);
        Assert.Equal(1, Clones("Roar"));
        Assert.True(boss.iceShootON);
        Engine.Run(1.1f);
        Assert.False(boss.iceShootON);
        Assert.Equal(3, Enumerable.Range(0, 6).Sum(i => Clones("Ice" + i)));
        Assert.Equal(3, boss.actionStatus);

        Engine.Reset();
        boss = EyesOpen((8, r => r >= 3 && r <= 5), (3, r => r < 2));
        Engine.Run(1.5f);
        Assert.Equal(18, Clones("HideBulletL"));
        Assert.Equal(2, boss.hideAttackState);
        Assert.Equal("Untagged", boss.tag);
        Engine.Run(1.7f);
        Assert.Equal(1, boss.hideAttackState);
        Assert.Equal(V(-5, 1.5f), boss.transform.position);
        Assert.Equal(-1f, boss.transform.localScale.x);
        Engine.Run(1.7f);
        Assert.Equal(0, boss.hideAttackState);
        Assert.Equal("EnemyAttack", boss.tag);
        Engine.Run(1f);
        Assert.Equal(18, Clones("HideBulletR"));
        Assert.Equal(3, boss.actionStatus);
        Assert.False(boss.hideAttack);
    }

    GameObject Form2Zone<T>(Boss6P2_2Mode boss, string name, Vector3 pos) where T : MonoBehaviour
    {
        var zone = Make(name, pos);
        Box<BoxCollider2D>(zone, 1f, 1f);
        var z = zone.AddComponent<T>();
        if (z is Boss6P2_2ModeEyesAttackZone e) e.boss6P2_2Mode = boss.gameObject;
        if (z is Boss6P2_2ModeFaceAttackZone f) f.boss6P2_2Mode = boss.gameObject;
        return zone;
    }

    [Fact]
    public void FinalBossForm2IsHitThroughEyesAndFacePassesItsHPStagesAndOpensTheWayToStage7()
    {
        var p = P1(V(-20, 0));
        var state = State(1, 1);
        state.checkPlayersLife = 5;
        var music = Make("Boss6P2_2ModeMusic");
        music.AddComponent<Boss6P2_2ModeMusic>();
        var boss = Form2();
        GameObject.Find("GetBossStart").SetActive(false);
        var anim = GameObject.Find("Body").GetComponent<Animator>();
        var eyes = Form2Zone<Boss6P2_2ModeEyesAttackZone>(boss, "EyesZone", V(0, 20));
        var face = Form2Zone<Boss6P2_2ModeFaceAttackZone>(boss, "FaceZone", V(0, 30));
        Engine.Step();
        Assert.Equal(4500f, boss.HP);
        Assert.Equal("Untagged", eyes.tag);
        boss.actionStatus = 2;
        Engine.Step();
        Assert.Equal("Enemy", face.tag);
        Shot("Bullet", 1200, eyes.transform.position);
        Step(2);
        Assert.Equal(3300f, boss.HP);
        Assert.Equal(1, p.score);
        Assert.Equal(1, Clones("HP75"));
        Assert.Equal(1, anim.GetInteger("StatusHP"));
        Shot("Bullet", 1100, face.transform.position);
        Step(2);
        Assert.Equal(1, Clones("HP50"));
        Assert.True(boss.crazyMode);
        Assert.Equal(0, anim.GetInteger("StatusHP"));
        Shot("Bullet", 2200, eyes.transform.position);
        Engine.Step();
        Assert.Equal(5, Clones("Form2DeathFx"));
        Assert.Equal(3 + 50000, p.score);
        Assert.Equal(0, Count("Boss6P2_2ModeMusic"));
        Assert.Equal(1, Clones("Stage7Music"));
        Assert.Equal(V(6, 1.5f), GameObject.Find("LeaveDoor(Clone)").transform.position);
        Assert.Equal(0, Clones("EndingMusic"));
        Assert.True(p.isDeath);
        Assert.Equal(1, Clones("Form2DeathL"));
        Assert.Equal(0, Count("Boss6P2_2Mode"));
    }

    [Fact]
    public void FinalBossForm2EndingMusicDependsOnDifficultyAndLivesLeft()
    {
        foreach (var (difficulty, lives, twoPlayers, ending, stage7) in new[] { (0, 20, false, 1, 0), (2, 4, false, 1, 0), (2, 9, true, 1, 0), (2, 10, true, 0, 1), (-1, 0, false, 0, 0) })
        {
            Engine.Reset();
            if (difficulty >= 0) State(difficulty, 1).checkPlayersLife = lives;
            if (twoPlayers) P2(Vector3.zero);
            var boss = Form2();
            Engine.Step();
            boss.HP = 0f;
            Engine.Step();
            Assert.Equal(ending, Clones("EndingMusic"));
            Assert.Equal(stage7, Clones("Stage7Music"));
            Assert.Equal(stage7, Clones("LeaveDoor"));
        }
    }
}

using UnityEngine;
using Xunit;

public abstract class BossFightTest : SceneTest
{
    protected static Player OnePlayer(Vector3 at)
    {
        GameObject go = Make("Player", at, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(go);
        Player player = go.AddComponent<Player>();
        player.life = 3;
        return player;
    }

    protected static DontDestroyPlayerSelected State(int difficulty, int selected)
    {
        DontDestroyPlayerSelected state = Make("DontDestroyPlayerSelected").AddComponent<DontDestroyPlayerSelected>();
        state.difficultyStatus = difficulty;
        state.selected = selected;
        return state;
    }

    protected static void Shot(Vector3 at, int atk)
    {
        GameObject shot = Make("Shot", at, "Bullet");
        shot.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(shot, 0.2f, 0.2f);
        BulletState state = shot.AddComponent<BulletState>();
        state.BulletAtk = atk;
        state.bulletFinish = Engine.Prefab("BulletFinish");
        Engine.Step();
    }

    protected static AudioSource Music<T>(string name, bool on = true) where T : Component
    {
        GameObject go = Make(name, new Vector3(0, 500, 0));
        AudioSource audio = go.AddComponent<AudioSource>();
        audio.enabled = on;
        go.AddComponent<T>();
        return audio;
    }

    protected static CameraControllerState6 Camera6(bool withFinalLine = true)
    {
        if (withFinalLine) Make("s6_FinalLine", new Vector3(900, 0, 0)).AddComponent<s6_FinalLine>();
        CameraControllerState6 camera = Make("Main Camera", new Vector3(0, 0, -10)).AddComponent<CameraControllerState6>();
        camera.cameraBounds = Box<BoxCollider2D>(Make("Bounds", new Vector3(0, -900, 0)), 1, 1, false);
        return camera;
    }
}

public class Boss2Tests : BossFightTest
{
    [Fact]
    public void FinalLineClonesBossStartWhichSwitchesWeaponMOnAndBringsBoss2In()
    {
        OnePlayer(Vector3.zero);
        GameObject boss = Engine.Prefab("Boss2");
        Boss2 boss2 = boss.AddComponent<Boss2>();
        boss2.countLaserTime = 100;
        boss2.HP = 100;
        GameObject bossStart = Engine.Prefab("BossStart");
        Boss2_Start start = bossStart.AddComponent<Boss2_Start>();
        start.boss2 = boss;
        start.countComeTime = 2;
        GameObject line = Make("s2_FinalLine");
        line.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(line, 4, 1);
        s2_FinalLine finalLine = line.AddComponent<s2_FinalLine>();
        finalLine.srceenMoveSpeed = 1;
        finalLine.BossStart = bossStart;
        finalLine.Boss2_Position = Make("Boss2_Position", new Vector3(0, 8, 0)).transform;
        finalLine.deleteCreator = new GameObject[0];
        finalLine.activeCreator = new GameObject[0];
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        CameraControllerState2 follow = camera.AddComponent<CameraControllerState2>();
        follow.cameraBounds = Box<BoxCollider2D>(Make("Bounds", new Vector3(0, -900, 0)), 1, 1, false);
        follow.LeftBorder = Make("LeftBorder");
        follow.RightBorder = Make("RightBorder");
        follow.UnderDeathZone = Make("UnderDeathZone");
        WeaponMCreator weaponM = Make("WeaponMCreator").AddComponent<WeaponMCreator>();

        Engine.Run(5.1f);
        Assert.Equal(1, Count("BossStart(Clone)"));
        Assert.True(weaponM.isON);
        Assert.Equal(0, Count("Boss2(Clone)"));
        Engine.Run(2f);
        Assert.Equal(1, Count("Boss2(Clone)"));
        Assert.Equal(8f, Object.FindObjectOfType<Boss2>().transform.position.y, 3);
    }

    [Fact]
    public void Boss2ChargesItsLaserThenShootsItTiltedByTheScanItPicked()
    {
        GameObject ready = Engine.Prefab("LaserReady");
        ready.AddComponent<SpriteRenderer>();
        ready.AddComponent<LaserReady>();
        GameObject finish = Engine.Prefab("LaserFinish");
        finish.AddComponent<SpriteRenderer>();
        finish.AddComponent<LaserFinish>();
        Boss2 boss = Make("Boss2").AddComponent<Boss2>();
        boss.HP = 100;
        boss.laserReady = ready;
        boss.laserFinish = finish;
        boss.laserShootPoint = Make("LaserShootPoint", new Vector3(0, -2, 0)).transform;
        boss.countLaserTime = 4;

        Engine.Run(4.1f);
        Assert.Equal(1, Count("LaserReady(Clone)"));
        bool[] scans = { boss.ScanInCenter, boss.ScanInLeft01, boss.ScanInLeft02, boss.ScanInLeft03, boss.ScanInRight01, boss.ScanInRight02, boss.ScanInRight03 };
        int picked = System.Array.IndexOf(scans, true);
        Assert.Single(System.Array.FindAll(scans, s => s));
        Engine.Run(2.8f);
        Assert.Equal(0, Count("LaserReady(Clone)"));
        Assert.Equal(1, Count("LaserFinish(Clone)"));
        float[] tilts = { 0, -25, -45, -65, 25, 45, 65 };
        float y = GameObject.Find("LaserFinish(Clone)").transform.eulerAngles.y;
        Assert.InRange((y - tilts[picked] + 540f) % 360f - 180f, -1f, 1f);
        Engine.Run(3f);
        Assert.Equal(0, Count("LaserFinish(Clone)"));
    }

    [Fact]
    public void Boss2HurtByShotsDiesWithItsHandsAndStartsTheStageFinish()
    {
        State(1, 0);
        Player player = OnePlayer(new Vector3(0, -20, 0));
        AudioSource bgm = Music<BG_music>("BG_music");
        GameObject handGo = Make("HandSPR", new Vector3(5, 0, 0));
        handGo.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<CircleCollider2D>(handGo);
        HandSPR hand = handGo.AddComponent<HandSPR>();
        hand.handDeath = Engine.Prefab("HandDeath");
        GameObject bossGo = Make("Boss2");
        Box<BoxCollider2D>(bossGo, 2, 2);
        Boss2 boss = bossGo.AddComponent<Boss2>();
        boss.countLaserTime = 100;
        boss.BossDeath = Engine.Prefab("BossDeath");
        boss.Finish_Music = Engine.Prefab("FinishMusic");

        Engine.Step();
        Assert.Equal(400, boss.HP);
        Assert.Equal("Enemy", handGo.tag);
        Shot(Vector3.zero, 150);
        Assert.Equal(250, boss.HP);
        Assert.Equal(5, player.score);
        Shot(Vector3.zero, 150);
        Shot(Vector3.zero, 150);
        Assert.True(bossGo == null);
        Assert.True(handGo == null);
        Assert.Equal(1, Count("HandDeath(Clone)"));
        Assert.Equal(1, Count("BossDeath(Clone)"));
        Assert.Equal(1, Count("FinishMusic(Clone)"));
        Assert.Equal(15 + 30000, player.score);
        Assert.True(player.isDeath);
        Assert.Equal(0f, bgm.volume);
        Assert.Empty(Engine.Errors);
    }
}

public class Boss5Tests : BossFightTest
{
    [Fact]
    public void Boss5At30PercentHastensItsMortarsAndItsDeathTakesThemAndStartsTheStageFinish()
    {
        State(0, 0);
        Player player = OnePlayer(new Vector3(0, -20, 0));
        AudioSource bgm = Music<BG_music>("BG_music");
        AudioSource zoneMusic = Music<BossZone_Music>("BossZone_Music");
        GameObject wallRight = Make("WallRight", new Vector3(0, 50, 0));
        wallRight.AddComponent<WallRight>();
        GameObject mortarGo = Make("BoomerMachine", new Vector3(20, 0, 0));
        Box<BoxCollider2D>(mortarGo, 1, 1, false);
        mortarGo.AddComponent<Rigidbody2D>();
        BoomerMachine mortar = mortarGo.AddComponent<BoomerMachine>();
        mortar.countFireTime = 5;
        mortar.BoomerDeath = Engine.Prefab("BoomerDeath");
        GameObject bossGo = Make("Boss5");
        Box<BoxCollider2D>(bossGo, 2, 2);
        Boss5 boss = bossGo.AddComponent<Boss5>();
        boss.BossDeath = Engine.Prefab("BossDeath");
        boss.Finish_Music = Engine.Prefab("FinishMusic");

        Engine.Step();
        Assert.Equal(450, boss.HP);
        Assert.Equal(6.5f, mortar.countFireTime);
        Shot(Vector3.zero, 160);
        Shot(Vector3.zero, 160);
        Assert.Equal(130, boss.HP);
        Assert.True(boss.is30HP);
        Engine.Step();
        Assert.Equal(5.5f, mortar.countFireTime);
        Shot(Vector3.zero, 160);
        Assert.True(bossGo == null);
        Assert.True(mortarGo == null);
        Assert.True(wallRight == null);
        Assert.Equal(1, Count("BoomerDeath(Clone)"));
        Assert.Equal(1, Count("FinishMusic(Clone)"));
        Assert.Equal(15 + 40000 + 250, player.score);
        Assert.True(player.isDeath);
        Assert.Equal(0f, bgm.volume);
        Assert.Equal(0f, zoneMusic.volume);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FinalLineSwitchesOnTheBossDoorAndTheBomberCreatorWhichSendsBombersAtThePlayer()
    {
        State(0, 0);
        OnePlayer(new Vector3(30, 0, 0));
        Music<BG_music>("BG_music");
        Music<BossZone_Music>("BossZone_Music", false);
        Make("Boss5", new Vector3(0, 80, 0)).AddComponent<Boss5>().HP = 100;
        GameObject mortarGo = Make("BoomerMachine", new Vector3(0, 60, 0));
        Box<BoxCollider2D>(mortarGo, 1, 1, false);
        mortarGo.AddComponent<Rigidbody2D>();
        mortarGo.AddComponent<BoomerMachine>().countFireTime = 100;
        GameObject weaponM = Make("WeaponMCreator", new Vector3(0, 70, 0));
        weaponM.AddComponent<WeaponMCreator>();
        GameObject doorGo = Make("Boss5Door", new Vector3(0, 90, 0));
        Animator door = doorGo.AddComponent<Animator>();
        doorGo.AddComponent<Boss5DoorController>();
        EnemyRBoomerCreator creator = Make("EnemyRBoomerCreator", new Vector3(10, 0, 0), "EnemyCreator").AddComponent<EnemyRBoomerCreator>();
        creator.importEnemy = Engine.Prefab("EnemyRBoomer");
        creator.createEnemiesDelay = 5;
        GameObject line = Make("s5_FinalLine");
        line.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(line);
        s5_FinalLine finalLine = line.AddComponent<s5_FinalLine>();
        finalLine.leftBoomerMachine = finalLine.rightBoomerMachine = finalLine.SuperBoomerMachine = finalLine.SuperBoomerMachine2 = mortarGo;
        finalLine.LWeaponCreator = finalLine.RWeaponCreator = weaponM;
        finalLine.bossZoneSolid = Make("BossZoneSolid", new Vector3(0, 100, 0));
        finalLine.deleteCreator = new GameObject[0];
        Engine.Run(1f);
        Assert.False(creator.isON);
        Assert.False(door.GetBool("isON"));
        Box<BoxCollider2D>(Make("PathPoint", Vector3.zero, "PathPoint"));

        Engine.Step();
        Assert.True(creator.isON);
        Assert.True(door.GetBool("isON"));
        Assert.Equal(0, Count("EnemyRBoomer(Clone)"));
        Engine.Run(5.2f);
        Assert.Equal(1, Count("EnemyRBoomer(Clone)"));
        Assert.Equal(-1f, GameObject.Find("EnemyRBoomer(Clone)").transform.localScale.x);
        Assert.Empty(Engine.Errors);
    }
}

public class Boss6Tests : BossFightTest
{
    [Fact]
    public void FinalLineStartsBoss6ItsZoneTheDropsAndTheAlienCreatorsWhichSendAliens()
    {
        State(0, 0);
        OnePlayer(new Vector3(-30, 0, 0));
        AudioSource bgm = Music<BG_music>("BG_music");
        AudioSource zoneMusic = Music<BossZone_Music>("BossZone_Music", false);
        Boss6 boss = Make("Boss6", new Vector3(20, 0, 0)).AddComponent<Boss6>();
        boss.HP = 100;
        GameObject zone = Make("Boss6_AttackZone", new Vector3(20, 0, 0));
        zone.AddComponent<Boss6_AttackZone>().boss6 = boss.gameObject;
        AlienCreator aliens = Make("AlienCreator", new Vector3(10, 0, 0)).AddComponent<AlienCreator>();
        aliens.importEnemy = Engine.Prefab("AlienS");
        aliens.createEnemiesDelay = 3;
        SuperWeaponCreator drops = Make("SuperWeaponCreator", new Vector3(0, 30, 0)).AddComponent<SuperWeaponCreator>();
        drops.countCreateWeaponTime = 100;
        GameObject line = Make("s6_FinalLine");
        line.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(line);
        s6_FinalLine finalLine = line.AddComponent<s6_FinalLine>();
        finalLine.BG_music = bgm.gameObject;
        finalLine.BossZone_Music = zoneMusic.gameObject;
        finalLine.alienCreators = new[] { aliens.gameObject };
        finalLine.superWeaponCreatorL = finalLine.superWeaponCreatorR = drops.gameObject;
        Camera6(false);
        Engine.Run(2f);
        Assert.Equal("Untagged", zone.tag);
        Assert.Equal(0, Count("AlienS(Clone)"));
        Box<BoxCollider2D>(Make("s6_FinalPathPoint", Vector3.zero, "PathPoint"));

        Engine.Step();
        Assert.True(boss.isON);
        Assert.True(aliens.isON);
        Assert.True(drops.isON);
        Assert.False(bgm.enabled);
        Assert.True(zoneMusic.enabled);
        Engine.Step();
        Assert.Equal("Enemy", zone.tag);
        Engine.Run(3.5f);
        Assert.True(Count("AlienS(Clone)") >= 1);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Boss6HurtThroughItsZoneOnlyOnceOnThenItsDeathHandsOverToPart1Finish()
    {
        State(1, 0);
        Player player = OnePlayer(new Vector3(0, -20, 0));
        AudioSource zoneMusic = Music<BossZone_Music>("BossZone_Music");
        WallRight wallRight = Make("WallRight", new Vector3(0, 50, 0)).AddComponent<WallRight>();
        GameObject monsters = Make("BossZoneMonsters", new Vector3(0, 60, 0));
        GameObject bossGo = Make("Boss6", new Vector3(0, 10, 0));
        Boss6 boss = bossGo.AddComponent<Boss6>();
        boss.bossZoneMonsters = monsters;
        boss.bossDeath = Engine.Prefab("Boss6Death");
        boss.part1_Finish = Engine.Prefab("S6_part1_Finish");
        GameObject zone = Make("Boss6_AttackZone");
        Box<BoxCollider2D>(zone, 2, 2);
        Boss6_AttackZone attackZone = zone.AddComponent<Boss6_AttackZone>();
        attackZone.boss6 = bossGo;
        attackZone.attackBossSound = Engine.Prefab("AttackBossSound");

        Engine.Step();
        Assert.Equal(750, boss.HP);
        Shot(Vector3.zero, 400);
        Assert.Equal(750, boss.HP);
        boss.isON = true;
        Engine.Step();
        Shot(Vector3.zero, 400);
        Assert.Equal(350, boss.HP);
        Assert.Equal(10, player.score);
        Shot(Vector3.zero, 400);
        Assert.True(bossGo == null);
        Assert.True(monsters == null);
        Assert.Equal(1, Count("Boss6Death(Clone)"));
        Assert.Equal(1, Count("S6_part1_Finish(Clone)"));
        Assert.Equal(20 + 40000, player.score);
        Assert.True(player.isDeath);
        Assert.False(zoneMusic.enabled);
        Assert.False(wallRight.enabled);
        Assert.Empty(Engine.Errors);
    }
    [Fact]
    public void WallMonsterShotsAimAtThePlayerWhileBoss6sZoneMonstersLiveThenRise()
    {
        OnePlayer(new Vector3(0, -10, 0));
        GameObject monsters = Make("BossZoneMonsters", new Vector3(0, 60, 0));
        Boss6 boss = Make("Boss6", new Vector3(20, 0, 0)).AddComponent<Boss6>();
        boss.HP = 100;
        boss.bossZoneMonsters = monsters;
        Rigidbody2D down = WallMonsterShot();
        Object.Destroy(monsters);
        Engine.Step();
        Rigidbody2D up = WallMonsterShot();
        Assert.Equal(-2f, down.velocity.y, 3);
        Assert.Equal(2f, up.velocity.y, 3);
    }

    static Rigidbody2D WallMonsterShot()
    {
        GameObject go = Make("WallMonsterBullet", Vector3.zero, "E_Bullet");
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        WallMonsterBullet shot = go.AddComponent<WallMonsterBullet>();
        shot.startmoveSpeed = 2;
        shot.countStartActionTime = 100;
        Engine.Step();
        return body;
    }
}

public class MiniBoss1Tests : BossFightTest
{
    [Fact]
    public void LineStartsTheLDropsThenTheMiniBossWhichShootsAndIsHurtOnlyOnceTagged()
    {
        Player player = OnePlayer(Vector3.zero);
        CameraControllerState6 camera = Camera6();
        GameObject bossGo = Make("s6_MiniBoss1", new Vector3(10, 0, 0));
        Box<BoxCollider2D>(bossGo, 2, 2);
        s6_MiniBoss1 boss = bossGo.AddComponent<s6_MiniBoss1>();
        boss.HP = 300;
        boss.countShootTime = 1.5f;
        boss.bossBullet = Engine.Prefab("MiniBoss1Bullet");
        boss.shootPoint = new[] { Make("ShootPoint", new Vector3(10, 2, 0)).transform };
        WeaponLCreatorForMiniBossZone weaponL = Make("WeaponLCreator", new Vector3(0, 30, 0)).AddComponent<WeaponLCreatorForMiniBossZone>();
        weaponL.countCreateWeaponTime = 10;
        weaponL.weaponS = Engine.Prefab("WeaponL");
        weaponL.weaponYellowS = Engine.Prefab("WeaponYellowL");
        Box<BoxCollider2D>(Make("PathPoint", new Vector3(3.5f, 0, 0), "PathPoint"));
        Shot(new Vector3(10, 0, 0), 50);
        Assert.Equal(300, boss.HP);
        GameObject line = Make("s6_MiniBoss1_Line");
        line.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(line);
        s6_MiniBoss1_Line bossLine = line.AddComponent<s6_MiniBoss1_Line>();
        bossLine.srceenMoveSpeed = 3;
        bossLine.miniBoss1 = bossGo;
        bossLine.weaponLCreator = weaponL.gameObject;
        camera.s6_miniBossLine1 = line.transform;

        Engine.Step();
        Assert.True(weaponL.isON);
        Assert.True(camera.autoRunRight);
        Assert.False(boss.isON);
        Engine.Run(1f);
        Assert.True(line == null);
        Assert.True(boss.isON);
        Assert.Equal("Enemy", bossGo.tag);
        Engine.Run(1.4f);
        Assert.Equal(1, Count("WeaponL(Clone)"));
        Assert.Equal(1, Count("WeaponYellowL(Clone)"));
        Assert.Equal(1, Count("MiniBoss1Bullet(Clone)"));
        Shot(new Vector3(10, 0, 0), 50);
        Assert.Equal(250, boss.HP);
        Assert.Equal(10, player.score);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MiniBossRagesAtAThirdThenItsDeathTakesItsWallItsBulletsAndTheLDrops()
    {
        DontDestroyPlayerSelected state = State(0, 0);
        Player player = OnePlayer(new Vector3(0, -20, 0));
        CameraControllerState6 camera = Camera6();
        camera.autoRunRight = true;
        camera.s6_miniBossLine1 = Make("s6_MiniBoss1_Line", new Vector3(-5, 0, 0)).transform;
        GameObject bossGo = Make("s6_MiniBoss1", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(bossGo, 2, 2);
        Animator animator = bossGo.AddComponent<Animator>();
        s6_MiniBoss1 boss = bossGo.AddComponent<s6_MiniBoss1>();
        boss.HP = 400;
        boss.countShootTime = 5;
        boss.miniBossDeath = Engine.Prefab("MiniBossDeath");
        GameObject zone = Make("MiniBossZone", new Vector3(30, 0, 0));
        GameObject wall = Make("WallR", new Vector3(30, 0, 0));
        wall.transform.parent = zone.transform;
        s6_MiniBossWallR wallR = wall.AddComponent<s6_MiniBossWallR>();
        wallR.miniBoss1 = bossGo;
        wallR.wallR_Death = Engine.Prefab("WallRDeath");
        wallR.groupDeath = zone;
        wallR.deathEffectPosition = new Transform[6];
        for (int i = 0; i < 6; i++) wallR.deathEffectPosition[i] = wall.transform;
        GameObject group = Make("BulletGroup", new Vector3(0, 40, 0));
        GameObject bulletGo = Make("Bullet", new Vector3(0, 40, 0), "Enemy");
        bulletGo.transform.parent = group.transform;
        bulletGo.AddComponent<Rigidbody2D>().gravityScale = 0;
        s6_MiniBoss1_Bullet bullet = bulletGo.AddComponent<s6_MiniBoss1_Bullet>();
        bullet.HP = 5;
        bullet.countStartFollowTime = 100;
        bullet.BulletDeath = Engine.Prefab("BulletDeath");
        bullet.BulletGroupDeath = group;
        Engine.Step();
        Assert.Equal(100, boss.HP);
        Assert.Equal(7f, boss.countShootTime);
        Shot(Vector3.zero, 70);
        Assert.Equal(80, boss.HP);
        Assert.True(boss.crazyMode);
        Assert.True(animator.GetBool("CrazyMode"));
        Assert.Equal(6f, boss.countShootTime);
        Shot(Vector3.zero, 70);
        Shot(Vector3.zero, 70);
        Assert.True(bossGo == null);
        Assert.True(zone == null);
        Assert.True(group == null);
        Assert.Equal(1, Count("MiniBossDeath(Clone)"));
        Assert.Equal(6, Count("WallRDeath(Clone)"));
        Assert.Equal(1, Count("BulletDeath(Clone)"));
        Assert.Equal(30 + 5000 + 3, player.score);
        Assert.True(state.canPause);
        Assert.True(camera.isFollowing);
        Assert.False(camera.autoRunRight);
        Assert.Empty(Engine.Errors);
    }
}

public class Stage6HolderTests : BossFightTest
{
    [Fact]
    public void FinishMusicOpensTheLeaveDoorOfStage6ThenLoadsTheNextInfoPage()
    {
        Engine.Reset("LeveL6");
        OnePlayer(Vector3.zero);
        GameObject finish = Make("FinishMusic");
        AudioSource audio = finish.AddComponent<AudioSource>();
        audio.enabled = false;
        finish.AddComponent<FinishMusic>().StartAudioDelay = 0.5f;
        GameObject door = Make("LeaveDoor", new Vector3(10, 0, 0));
        BoxCollider2D doorBox = Box<BoxCollider2D>(door, 1, 2, false);
        doorBox.enabled = false;
        door.AddComponent<Boss6P2_LeaveDoorController>();

        Engine.Run(0.6f);
        Assert.True(audio.enabled);
        Assert.True(doorBox.enabled);
        Assert.True(doorBox.isTrigger);
        Engine.Run(7f);
        Assert.Equal("6To7_Info", Application.loadedLevelName);
    }

    [Fact]
    public void CutSceneTurnsTheFormTwoMusicOnAndTheFormTwoBossTakesItAwayOnDeath()
    {
        OnePlayer(Vector3.zero);
        CameraControllerState6 camera = Camera6();
        GameObject black = Make("BlackColorUse");
        black.AddComponent<SpriteRenderer>();
        black.AddComponent<BlackColorUse>();
        Make("CameraShakeComeBack").AddComponent<CameraShakeComeBack>();
        GameObject part2 = Make("DeleteS6_Part2", new Vector3(0, 200, 0));
        part2.AddComponent<DeleteS6_Part2>();
        GameObject bossGo = Make("Boss6P2_2Mode", new Vector3(50, 0, 0));
        bossGo.AddComponent<Rigidbody2D>().gravityScale = 0;
        Boss6P2_2Mode boss = bossGo.AddComponent<Boss6P2_2Mode>();
        boss.HP = 100;
        boss.countOpeningEyesTime = 100;
        AudioSource music = Music<Boss6P2_2ModeMusic>("Boss6P2_2ModeMusic", false);
        Boss6P2_1ModeTo2Mode cut = Make("Boss6P2_1ModeTo2Mode").AddComponent<Boss6P2_1ModeTo2Mode>();
        cut.loadingStatus = 1;
        cut.countColorChangeTime = 0.5f;
        cut.canGoDelayTime = 0.5f;
        cut.Boss6P2_2ModeReadySound = Engine.Prefab("ReadySound");
        cut.blackColorPIC = Make("BlackColorPIC");
        cut.playerLastStartPoint = cut.cameraLastStartPoint = Make("LastStartPoint", new Vector3(40, 0, 0)).transform;

        Engine.Run(9.5f);
        Assert.False(music.enabled);
        Engine.Run(0.5f);
        Assert.True(music.enabled);
        Assert.True(boss.isON);
        Assert.True(part2 == null);
        boss.HP = 0;
        Engine.Step();
        Assert.True(music == null);
        Assert.True(bossGo == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GunMachineBulletsAimFromTheLaserCreatorNotFromTheMachine()
    {
        State(0, 0);
        OnePlayer(new Vector3(3, 0, 0));
        GameObject machine = Make("E_GunMachine");
        E_GunMachine gun = machine.AddComponent<E_GunMachine>();
        gun.groupDeath = machine;
        gun.EnemyDie = Engine.Prefab("EnemyDie");
        GameObject bullet = Engine.Prefab("E_Bullet");
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        bullet.AddComponent<E_BulletStateForGunMachine>().BulletSpeed = 5;
        gun.EnemyBullet = bullet;
        gun.ShootPoint0 = gun.ShootPoint1 = gun.ShootPoint2 = machine.transform;
        gun.anglesRotChange = new float[3];
        gun.PlayerSensorRage = Box<CircleCollider2D>(Make("PlayerSensor"));
        gun.PlayerSensorRage.radius = 5;
        gun.P0_SensorRage = gun.P1_SensorRage = Box<BoxCollider2D>(Make("P0P1Sensor", new Vector3(0, 50, 0)));
        gun.P2_SensorRage = Box<BoxCollider2D>(Make("P2Sensor", new Vector3(3, 0, 0)));
        gun.P1_CircleSensor = Box<CircleCollider2D>(Make("P1CircleSensor", new Vector3(0, 60, 0)));
        Make("E_BulletLaserCreator", new Vector3(10, 0, 0)).AddComponent<E_BulletLaserCreator>();

        Engine.Run(3.6f);
        Rigidbody2D shot = Object.FindObjectOfType<E_BulletStateForGunMachine>().GetComponent<Rigidbody2D>();
        Assert.Equal(-5f, shot.velocity.x, 3);
        Assert.Empty(Engine.Errors);
    }
}

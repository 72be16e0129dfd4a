/*
 * Scene tests for enemies, traps and hazards. Each test builds GameObjects with the static helpers
 * below, runs simulated time with Engine.Step or Engine.Run, then checks positions, velocities,
 * tags, animator parameters, clone counts and player score. The small builders (Hero, Game, Shot,
 * Volume, Child, Body, Points, Angles) add the parts most scenes share. CarScene, Bomber, Gunner,
 * Turret, Seeker and the other builders fill in one enemy's fields before the first step, because
 * the tests expect that setup to be complete when the simulation starts. Clones are counted by
 * name, for example "Runner(Clone)", so a prefab's name decides what a test can count.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test and disposes it after that test, so the error check
/// in Dispose runs once per test.
/// </summary>
public class EnemiesATests : SceneTest, System.IDisposable
{
    // Script exceptions are logged, as in Unity: none is expected.
    public void Dispose() { Assert.Empty(Engine.Errors); }
    /// <summary>
    /// Builds a "Player"-tagged object with a gravity-free Rigidbody2D. It adds a BoxCollider2D
    /// only when body is true, and adds T last, so T finds the body and the collider already
    /// attached.
    /// </summary>
    static T Hero<T>(string name, Vector3 position, bool body) where T : Component
    {
        GameObject go = Make(name, position, "Player");
        Body(go);
        if (body) Box<BoxCollider2D>(go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Both heroes start with life 3. Pass body true when a test needs the player's own collider,
    /// as the fly stone, falling stone, jump flag and platform tests do.
    /// </summary>
    static Player P1(Vector3 position, bool body = false) { Player p = Hero<Player>("Player", position, body); p.life = 3; return p; }
    static Player2P P2(Vector3 position, bool body = false) { Player2P p = Hero<Player2P>("Player2P", position, body); p.life = 3; return p; }

    /// <summary>
    /// Holds the difficulty level for the scene. Results depend on it: the magic emitter test
    /// expects 240 shots on difficulty 3 and 390 on difficulty 2. Tests that never call Game run
    /// without this object.
    /// </summary>
    static DontDestroyPlayerSelected Game(int difficulty)
    {
        DontDestroyPlayerSelected game = Make("Game").AddComponent<DontDestroyPlayerSelected>();
        game.difficultyStatus = difficulty;
        // canPause starts true so the eye boss test can see it cleared during the fight and set
        // again after the kill.
        game.canPause = true;
        return game;
    }

    // A 1P shot (tag "Bullet") at rest where it is made; it goes on touching an "Enemy".
    static GameObject Shot(Vector3 position, int atk)
    {
        GameObject go = Make("Bullet", position, "Bullet");
        Body(go);
        // The shot is a 0.2 by 0.2 box placed right on its target. Tests drop it there instead of
        // firing it, so it hits within the next step or two.
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        BulletState shot = go.AddComponent<BulletState>();
        // BulletAtk is the damage the tests trace, for example 30 and then 80 against the car's HP
        // of 100.
        shot.BulletAtk = atk;
        shot.bulletFinish = Engine.Prefab("BulletFinish");
        return go;
    }

    /// <summary>
    /// A plain box of side size with a tag, but with no Rigidbody2D and no script. Tests use it as
    /// ground, camera, kill zone or switch, and the enemy's script reacts to its tag or to its
    /// name. For example, a volume named "CarKiller" removes the car while Untagged, but an
    /// "EnemiesKiller"-tagged volume does not.
    /// </summary>
    static GameObject Volume(string name, Vector3 position, string tag, float size = 1f)
    {
        GameObject go = Make(name, position, tag);
        Box<BoxCollider2D>(go, size, size);
        return go;
    }

    /// <summary>
    /// A 2 by 2 box tagged MainCamera. Several enemies stay idle until it overlaps them: the
    /// bomber, the line, the cannon, the turret and the wall mine tests add it late, or skip it, to
    /// show that.
    /// </summary>
    static GameObject Camera(Vector3 position) { return Volume("Main Camera", position, "MainCamera", 2f); }

    /// <summary>
    /// The parent is set before localPosition, so local is measured from the parent. The default
    /// places the child at the parent's origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 local = default(Vector3))
    {
        GameObject go = Make(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = local;
        return go;
    }

    /// <summary>
    /// gravityScale 0 keeps an object where it was placed unless a script moves it. The bomblet and
    /// saliva tests set their own gravity fields to make things fall.
    /// </summary>
    static Rigidbody2D Body(GameObject go)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        return body;
    }

    /// <summary>
    /// Creates n children spaced 0.1 apart along local x. For example, n = 3 gives x 0, 0.1 and
    /// 0.2. The car and worm tests pass these as effect spawn points.
    /// </summary>
    static Transform[] Points(GameObject parent, int n)
    {
        var points = new Transform[n];
        for (int i = 0; i < n; i++) points[i] = Child(parent, "Point" + i, new Vector3(i * 0.1f, 0f, 0f)).transform;
        return points;
    }

    /// <summary>
    /// Element i is i * step. For example, Angles(12, 30f) gives 0, 30, …, 330, and Angles(30, 12f)
    /// covers a full turn in 12-degree steps.
    /// </summary>
    static float[] Angles(int n, float step)
    {
        var angles = new float[n];
        for (int i = 0; i < n; i++) angles[i] = i * step;
        return angles;
    }

    // The car prefab, and the creator the camera reaches.
    static GameObject CarScene()
    {
        // This object is the template the creator copies. Unity names the copy "EnemyCar(Clone)",
        // which is the name the tests look up.
        GameObject car = Engine.Prefab("EnemyCar");
        Body(car);
        car.AddComponent<BoxCollider2D>();
        Child(car, "Sprite").AddComponent<Animator>();
        EnemyCar enemyCar = car.AddComponent<EnemyCar>();
        // Three aim points, one unit ahead to the left at heights 1, 0.5 and 0. The first test
        // expects the shell to land at P35's x.
        enemyCar.sensor90f_Position = Child(car, "P90", new Vector3(-1f, 1f)).transform;
        enemyCar.sensor65f_Position = Child(car, "P65", new Vector3(-1f, 0.5f)).transform;
        enemyCar.sensor35f_Position = Child(car, "P35", new Vector3(-1f, 0f)).transform;
        // The range boxes sit 10 above (R90), 10 below (R65) and 8 ahead to the left (R35). With
        // the car spawned at (10, 0), R35 is centred on (2, 0) and spans x −2 to 6 and y −2 to 2.
        // The player at the origin is inside it, which is why the first test expects is35F.
        enemyCar.sensor90f_Rage = Box<BoxCollider2D>(Child(car, "R90", new Vector3(0f, 10f)), 4f, 4f);
        enemyCar.sensor65f_Rage = Box<BoxCollider2D>(Child(car, "R65", new Vector3(0f, -10f)), 4f, 4f);
        enemyCar.sensor35f_Rage = Box<BoxCollider2D>(Child(car, "R35", new Vector3(-8f, 0f)), 8f, 4f);
        // Nine points, and the second test expects nine CarDeath clones after the kill.
        enemyCar.CarDeathPosition = Points(car, 9);
        enemyCar.carDeath = Engine.Prefab("CarDeath");
        enemyCar.HP = 100f;
        enemyCar.moveSpeed = 1.8f;
        // Shoot, stop and let-go delays of 2.4, 0.5 and 3 seconds. The first test samples at 1, 3
        // and 4 seconds: the car is stopped, then a shell is out, then the car is driving on.
        enemyCar.shootDelayTime = 2.4f;
        enemyCar.stopDelayTime = 0.5f;
        enemyCar.letGoDelayTime = 3f;

        // The shell template is itself a prefab, so each shell fired is a "CarShell(Clone)". It
        // gets a circle collider and a body so it can move and touch things.
        GameObject shell = Engine.Prefab("CarShell");
        Body(shell);
        Box<CircleCollider2D>(shell);
        EnemyCarBullet bullet = shell.AddComponent<EnemyCarBullet>();
        bullet.carBulletBoom = Engine.Prefab("CarBlast");
        bullet.bulletMoveSpeed = 5f;
        // The shell's four blast points. The first test expects five CarBlast clones once the
        // shell is gone.
        Transform[] blasts = Points(shell, 4);
        bullet.BoomPosition1 = blasts[0]; bullet.BoomPosition2 = blasts[1]; bullet.BoomPosition3 = blasts[2]; bullet.BoomPosition4 = blasts[3];
        enemyCar.carBullet = shell;

        // The creator sits at (10, 0), and the camera box is placed on the same spot, so the
        // creator is triggered within the first step.
        GameObject creator = Make("CarCreator", new Vector3(10f, 0f));
        Box<CircleCollider2D>(creator);
        Body(creator);
        EmneyCarCreator carCreator = creator.AddComponent<EmneyCarCreator>();
        carCreator.createCar = car;
        carCreator.createPoint = Child(creator, "CreatePoint").transform;
        Camera(new Vector3(10f, 0f));
        return car;
    }

    [Fact]
    public void CarBossComesWithTheCameraStopsShellsTheAimedPointAndDrivesOn()
    {
        Game(0);
        P1(new Vector3(0f, 0f));
        Volume("Ground", new Vector3(8f, 3f), "Solid");
        CarScene();
        // After one step the creator object is already gone, so the car must be spawned by then.
        Engine.Step();
        Assert.Equal(0, Count("CarCreator"));
        Engine.Run(1f);
        GameObject car = GameObject.Find("EnemyCar(Clone)");
        // One second in, the car is expected to be standing still while the player is inside its
        // R35 range.
        Assert.Equal(Vector2.zero, car.GetComponent<Rigidbody2D>().velocity);
        Assert.True(car.GetComponentInChildren<Animator>().GetBool("is35F"));
        Engine.Run(2f);
        GameObject shell = GameObject.Find("CarShell(Clone)");
        // The shell's x must match the P35 aim point to 3 decimals.
        Assert.Equal(GameObject.Find("P35").transform.position.x, shell.transform.position.x, 3);
        Engine.Run(1f);
        Assert.Equal(0, Count("CarShell(Clone)"));
        Assert.Equal(5, Count("CarBlast(Clone)"));
        // −1.8 is moveSpeed pointed left, so once the shell has blown, the car drives on at its
        // set speed.
        Assert.Equal(new Vector2(-1.8f, 0f), car.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void CarHitBoxLowersTheCarsHpStatusAndTheWreckScores800()
    {
        Game(0);
        Player p1 = P1(new Vector3(0f, 0f));
        CarScene();
        // A separate Enemy-tagged hit box at (20, 0). Shots placed on it stand for hits on the
        // car.
        GameObject hitBox = Volume("CarAttackZone", new Vector3(20f, 0f), "Enemy");
        hitBox.AddComponent<AttackZone>();
        Engine.Run(0.1f);
        Animator animator = GameObject.Find("EnemyCar(Clone)").GetComponentInChildren<Animator>();
        // At full HP of 100 the car's animator reports status 3.
        Assert.Equal(3, animator.GetInteger("HPofStatus"));
        Shot(new Vector3(20f, 0f), 30);
        Engine.Run(0.1f);
        // After a 30-damage shot (HP 70) the status drops to 2, and the player gets 10 points.
        Assert.Equal(2, animator.GetInteger("HPofStatus"));
        Assert.Equal(10, p1.score);
        Shot(new Vector3(20f, 0f), 80);
        Engine.Run(0.1f);
        Assert.Equal(0, Count("EnemyCar(Clone)"));
        Assert.Equal(9, Count("CarDeath(Clone)"));
        // The 80-damage shot ends the car: nine CarDeath clones appear, and the score of 820 is 10
        // per hit twice plus 800 for the wreck, as the test's name puts it.
        Assert.Equal(820, p1.score);
    }

    [Fact]
    public void OnlyACarKillerNamedSoRemovesTheCarNotAnEnemiesKillerVolume()
    {
        P1(new Vector3(0f, 0f));
        CarScene();
        GameObject hitBox = Volume("CarAttackZone", new Vector3(20f, 0f), "Enemy");
        hitBox.AddComponent<AttackZone>();
        Engine.Run(0.1f);
        // A volume tagged EnemiesKiller overlaps the hit box but leaves the car in place.
        Volume("Killer", new Vector3(20f, 0f), "EnemiesKiller");
        Engine.Run(0.1f);
        Assert.Equal(1, Count("EnemyCar(Clone)"));
        // An untagged volume named "CarKiller" at the same spot removes it, so only the name
        // matters here.
        Volume("CarKiller", new Vector3(20f, 0f), "Untagged");
        Engine.Run(0.1f);
        Assert.Equal(0, Count("EnemyCar(Clone)"));
    }

    [Fact]
    public void SpawnerFacesThePlayerAndSpawnsFacingClonesWhileOnThenGoesOnTheOffVolume()
    {
        Game(1);
        P1(new Vector3(5f, 0f));
        // The spawner is at the origin with the player 5 to its right. The test expects its x
        // scale to become −1 with no camera and no switch.
        GameObject spawner = Make("EnemyCreator", Vector3.zero, "EnemyCreator");
        Box<BoxCollider2D>(spawner);
        Body(spawner);
        EnemyCreator creator = spawner.AddComponent<EnemyCreator>();
        creator.importEnemy = Engine.Prefab("Runner");
        creator.createEnemiesDelay = 1f;
        // Two seconds with no "EnemyCreatorON" volume produce no Runner, even though the delay is
        // 1.
        Engine.Run(2f);
        Assert.Equal(-1f, spawner.transform.localScale.x);
        Assert.Equal(0, Count("Runner(Clone)"));
        Volume("SpawnOn", Vector3.zero, "EnemyCreatorON");
        // Once switched on, nothing spawns in the first 1.05 seconds. By 1.15 at least one Runner
        // is out, and it faces the same way as the spawner.
        Engine.Run(1.05f);
        Assert.Equal(0, Count("Runner(Clone)"));
        Engine.Run(0.1f);
        Assert.True(Count("Runner(Clone)") >= 1);
        Assert.Equal(-1f, GameObject.Find("Runner(Clone)").transform.localScale.x);
        // An "EnemyCreatorOFF" volume removes the spawner itself within one step.
        Volume("SpawnOff", Vector3.zero, "EnemyCreatorOFF");
        Engine.Step();
        Assert.True(spawner == null);
    }

    [Fact]
    public void CorpseIsFlungAwayFromThePlayerAndGoesAfterTwoSeconds()
    {
        P1(new Vector3(5f, 0f));
        GameObject corpse = Make("RunnerDie");
        Body(corpse);
        // height 4 is expected back as the upward speed. With the player to the right, the corpse
        // turns to scale −1 and flies left at x speed −3.
        corpse.AddComponent<EnemyDie>().height = 4f;
        Engine.Step();
        Assert.Equal(-1f, corpse.transform.localScale.x);
        Assert.Equal(new Vector2(-3f, 4f), corpse.GetComponent<Rigidbody2D>().velocity);
        // The corpse is gone by 2.1 seconds.
        Engine.Run(2.1f);
        Assert.True(corpse == null);
    }

    static EnemyRBoomer Bomber(Vector3 position, out GameObject hitBox)
    {
        // The ground box at y −0.75, scaled to 6 by 0.5, spans x −3 to 3 with its top at y −0.5.
        // That top is where groundSensor sits, and the cliff sensor reaches past the edge.
        int groundLayer = LayerMask.NameToLayer("Ground");
        GameObject ground = Volume("Ground", new Vector3(0f, -0.75f), "Solid");
        ground.transform.localScale = new Vector3(6f, 0.5f, 1f);
        ground.layer = groundLayer;
        GameObject go = Make("EnemyRBoomer", position);
        Body(go);
        Box<BoxCollider2D>(go);
        Child(go, "Sprite").AddComponent<Animator>();
        EnemyRBoomer bomber = go.AddComponent<EnemyRBoomer>();
        bomber.groundSensor = Child(go, "Ground", new Vector3(0f, -0.5f)).transform;
        bomber.cliffSensor = Child(go, "Cliff", new Vector3(-0.6f, -0.5f)).transform;
        bomber.wallSensor = Child(go, "Wall", new Vector3(-0.6f, 0f)).transform;
        // Layer masks are 1 shifted by the layer index, which is the form Physics2D queries take.
        bomber.ground = 1 << groundLayer;
        bomber.wall = 1 << LayerMask.NameToLayer("Wall");
        GameObject sensor = Child(go, "BoomSensor");
        // A 1.5-radius circle on a child at the bomber's origin, sized for the player checks in
        // the next test.
        bomber.readyBoomSensor = Box<CircleCollider2D>(sensor);
        bomber.readyBoomSensor.radius = 1.5f;
        // Eight blast points. The next test expects nine BoomerDie clones when the bomber blows.
        bomber.boomPosition = Points(go, 8);
        bomber.EnemyBoomerDie = Engine.Prefab("BoomerDie");
        // The hit box is a separate Enemy-tagged child that points back to the bomber. The shot
        // test checks its tag, not the bomber's.
        hitBox = Child(go, "AttackZone");
        hitBox.tag = "Enemy";
        Box<BoxCollider2D>(hitBox);
        hitBox.AddComponent<EnemyRBoomerAttackZone>().enemyRBoomer = go;
        return bomber;
    }

    [Fact]
    public void BomberWalksOnCameraTurnsAtTheCliffAndBlowsUpNearThePlayer()
    {
        Game(0);
        Player p1 = P1(new Vector3(-1.8f, 0f));
        EnemyRBoomer bomber = Bomber(new Vector3(0f, 0f), out GameObject hitBox);
        // Faces the bomber to scale −1 before the first step.
        bomber.transform.localScale = new Vector3(-1f, 1f, 1f);
        // Half a second with no camera leaves it at x 0, so it stays idle off camera.
        Engine.Run(0.5f);
        Assert.Equal(0f, bomber.transform.position.x);
        Camera(new Vector3(0f, 0f));
        // With the camera, by 2 seconds it has turned to scale 1 and moves at x speed −2.
        Engine.Run(1.5f);
        Assert.Equal(1f, bomber.transform.localScale.x);
        Assert.Equal(-2f, bomber.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(1.3f);
        // Near the player, who started 1.8 to the left, it readies: readyToBoom is set, the tag
        // drops to Untagged and it stops.
        Assert.True(bomber.GetComponentInChildren<Animator>().GetBool("readyToBoom"));
        Assert.Equal("Untagged", bomber.tag);
        Assert.Equal(0f, bomber.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(1.1f);
        // 1.1 seconds later the bomber is gone, nine BoomerDie clones exist and the score is 5.
        Assert.True(bomber == null);
        Assert.Equal(9, Count("BoomerDie(Clone)"));
        Assert.Equal(5, p1.score);
    }

    [Fact]
    public void BomberHitBoxTakesShotsUntaggsAtZeroHpAndTheBomberBlows()
    {
        Game(0);
        // The player is 30 away, so the bomber cannot blow because of him, and only the shots end
        // it.
        Player p1 = P1(new Vector3(30f, 0f));
        EnemyRBoomer bomber = Bomber(new Vector3(0f, 0f), out GameObject hitBox);
        Shot(Vector3.zero, 1);
        Engine.Run(0.1f);
        // One damage leaves HP 1 and scores 1 point.
        Assert.Equal(1, bomber.HP);
        Assert.Equal(1, p1.score);
        Shot(Vector3.zero, 1);
        Engine.Run(0.1f);
        // The second hit zeroes HP and the hit box goes Untagged, so later shots no longer count.
        Assert.Equal("Untagged", hitBox.tag);
        Engine.Run(1f);
        Assert.True(bomber == null);
        // 7 is 1 per hit twice plus the 5 the previous test gets for a blown bomber.
        Assert.Equal(7, p1.score);
    }

    [Fact]
    public void GiantWormCrossesShakesTheCameraRagesAtAQuarterAndDiesInBursts()
    {
        Game(0);
        Player p1 = P1(new Vector3(-20f, 0f));
        // The camera controller and the shake are disabled, so their own updates do not run, but
        // their fields stay readable.
        Make("Camera8").AddComponent<CameraControllerState8>().enabled = false;
        CameraShakeForStage8 shake = Make("Shake").AddComponent<CameraShakeForStage8>();
        shake.enabled = false;
        shake.comeBackTarget = Make("ComeBack");
        shake.comeBackTarget.AddComponent<CameraShakeComeBack>().enabled = false;
        GameObject go = Make("BigWorm", new Vector3(5f, 0f));
        Body(go);
        go.AddComponent<CapsuleCollider2D>();
        Child(go, "Sprite").AddComponent<Animator>();
        BigWorm worm = go.AddComponent<BigWorm>();
        // Three roar prefabs. The test expects one roar clone in the first 0.1 seconds.
        worm.bigWormRoarSound = new[] { Engine.Prefab("Roar"), Engine.Prefab("Roar"), Engine.Prefab("Roar") };
        worm.bigWormDeath = Engine.Prefab("WormBlast");
        worm.bigWormDeathBig = Engine.Prefab("WormBlastBig");
        worm.deathEffectPoint = Points(go, 20);
        worm.countCameraShakeTime = 3f;
        // Death bursts are 0.1 seconds apart, with countDE_Time 3 and twenty effect points.
        worm.countDeathEffectTime = 0.1f;
        worm.countDE_Time = 3;
        GameObject zone = Child(go, "AttackZone");
        zone.tag = "Enemy";
        Box<CapsuleCollider2D>(zone);
        BigWormAttackZone attackZone = zone.AddComponent<BigWormAttackZone>();
        attackZone.bigWorm = go;
        attackZone.bulletKillerBox = Box<BoxCollider2D>(Child(go, "BulletKiller"));
        worm.bigWormAttackZone = zone;
        Engine.Run(0.1f);
        Assert.Equal(1, Count("Roar(Clone)"));
        // At 0.1 seconds the worm crosses left at 1.8.
        Assert.Equal(new Vector2(-1.8f, 0f), go.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(1f);
        // After 1.1 seconds the shake timer reads 2.85, from a countCameraShakeTime of 3.
        Assert.Equal(2.85f, shake.shakeTimer);
        Shot(go.transform.position, 3000);
        Engine.Run(0.1f);
        // A 3000-damage hit is expected to switch it to rage, moving at −3.7.
        Assert.Equal(-3.7f, go.GetComponent<Rigidbody2D>().velocity.x, 4);
        Shot(go.transform.position, 500);
        Engine.Run(0.1f);
        // Another 500 kills it. The score is 10010, its body collider is disabled, isDeath is set
        // and it stops.
        Assert.Equal(10010, p1.score);
        Assert.False(go.GetComponent<CapsuleCollider2D>().enabled);
        Assert.True(go.GetComponentInChildren<Animator>().GetBool("isDeath"));
        Assert.Equal(Vector2.zero, go.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.5f);
        // Half a second later there are six small bursts, one big burst, and ActionStatus is 1.
        Assert.Equal(6, Count("WormBlast(Clone)"));
        Assert.Equal(1, Count("WormBlastBig(Clone)"));
        Assert.Equal(1, go.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        Engine.Run(1.2f);
        // The worm is gone 1.2 seconds after that.
        Assert.True(go == null);
    }

    [Fact]
    public void MortarPopsUpToFireIsShootableOnlyWhileUpAndGoesWithBoss5()
    {
        Game(0);
        Player p1 = P1(new Vector3(-10f, 0f));
        Boss5 boss = Make("Boss5").AddComponent<Boss5>();
        // The disabled Boss5 only supplies an HP that the mortar reads. Setting it to 0 later is
        // expected to take the mortar down with it.
        boss.enabled = false;
        boss.HP = 100;
        GameObject go = Make("BoomerMachine");
        Box<BoxCollider2D>(go);
        Body(go);
        Child(go, "Sprite").AddComponent<Animator>();
        BoomerMachine machine = go.AddComponent<BoomerMachine>();
        machine.BoomerBullet = Engine.Prefab("MortarShell");
        machine.BoomerDeath = Engine.Prefab("MortarDeath");
        machine.countFireTime = 2f;
        Engine.Step();
        // After one step the mortar is tagged EnemyWaiting.
        Assert.Equal("EnemyWaiting", go.tag);
        // An untagged volume named "BoomerON" switches it on, so only the name counts.
        Volume("BoomerON", Vector3.zero, "Untagged");
        Engine.Step();
        Shot(Vector3.zero, 1);
        Engine.Run(1f);
        Assert.Equal("Enemy", go.tag);
        // One second after the shot lands, the mortar is Enemy-tagged but HP is still 45, so that
        // shot did no damage while the mortar was down.
        Assert.Equal(45, machine.HP);
        Engine.Run(2.6f);
        Assert.Equal(1, Count("MortarShell(Clone)"));
        Assert.False(go.GetComponentInChildren<Animator>().GetBool("isStay"));
        // By 3.6 seconds it has fired one shell, isStay is off, HP is 44 and the score is 1.
        Assert.Equal(44, machine.HP);
        Assert.Equal(1, p1.score);
        Engine.Run(2.5f);
        Assert.Equal("EnemyWaiting", go.tag);
        // 2.5 seconds later it is back to EnemyWaiting with its body not simulated.
        Assert.False(go.GetComponent<Rigidbody2D>().simulated);
        boss.HP = 0;
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(1, Count("MortarDeath(Clone)"));
        // Boss5's HP of 0 removes it within one step. The score of 251 is the earlier 1 plus 250
        // for the mortar.
        Assert.Equal(251, p1.score);
    }

    static GameObject Shell<T>(Vector3 position, GameObject bomblet) where T : MonoBehaviour
    {
        GameObject go = Make("Shell", position);
        Body(go);
        go.AddComponent<CircleCollider2D>();
        T shell = go.AddComponent<T>();
        // The two shell types have the same field names but no shared type, so each gets its own
        // pattern check.
        if (shell is BoomerMachineBulletCreator m) { m.BoomBullet = bomblet; m.BoomDeath = Engine.Prefab("ShellDeath"); m.moveUpSpeed = 2f; m.changeAngles = Angles(12, 30f); }
        if (shell is BoomerBulletCreator b) { b.BoomBullet = bomblet; b.BoomDeath = Engine.Prefab("ShellDeath"); b.moveUpSpeed = 2f; b.changeAngles = Angles(12, 30f); }
        return go;
    }

    [Fact]
    public void ClusterShellsRiseBurstIntoSixOrFourBombletsThatFallAndBlowOnTheGround()
    {
        GameObject bomblet = Engine.Prefab("Bomblet");
        Body(bomblet);
        Box<CircleCollider2D>(bomblet, 0.2f);
        BoomerMachineBullet bullet = bomblet.AddComponent<BoomerMachineBullet>();
        bullet.bulletBoom = Engine.Prefab("BombletBoom");
        // Bomblets fall with gravity 1, and the ground box spans x −15 to 15 with its top at y
        // −2.5.
        bullet.gravity = 1f;
        GameObject machineShell = Shell<BoomerMachineBulletCreator>(new Vector3(-5f, 0f), bomblet);
        Shell<BoomerBulletCreator>(new Vector3(5f, 0f), bomblet);
        Volume("Ground", new Vector3(0f, -3f), "Solid").transform.localScale = new Vector3(30f, 1f, 1f);
        Engine.Step();
        // After one step the left shell rises at moveUpSpeed 2.
        Assert.Equal(2f, machineShell.GetComponent<Rigidbody2D>().velocity.y);
        Engine.Run(0.55f);
        // By 0.55 seconds both shells are gone, each leaving a ShellDeath.
        Assert.Equal(0, Count("Shell"));
        Assert.Equal(2, Count("ShellDeath(Clone)"));
        BoomerMachineBullet[] bomblets = Object.FindObjectsOfType<BoomerMachineBullet>();
        // The ten bomblets split as six on the left, from the machine shell, and four on the
        // right.
        Assert.Equal(10, bomblets.Length);
        float[] left = System.Array.ConvertAll(System.Array.FindAll(bomblets, b => b.transform.position.x < 0f), b => (float)System.Math.Round(b.transform.eulerAngles.z));
        // The left six all point into the same half-turn, all below 180 degrees or all at 180 or
        // above.
        Assert.True(left.Length == 6 && (System.Array.TrueForAll(left, a => a < 180f) || System.Array.TrueForAll(left, a => a >= 180f)));
        Engine.Run(1f);
        Assert.Equal(0, Count("Bomblet(Clone)"));
        // Within a further second every bomblet has hit the ground and left one BombletBoom.
        Assert.Equal(10, Count("BombletBoom(Clone)"));
    }

    [Fact]
    public void BoomerLineSpawnsOneBoomerAFrameThenSwitchesOnTheStoneCreators()
    {
        GameObject line = Make("BoomerCreateLine");
        Box<BoxCollider2D>(line);
        BoomerCreateLine creator = line.AddComponent<BoomerCreateLine>();
        creator.boomer = Engine.Prefab("Boomer");
        creator.boomerCreatePoint = Points(line, 3);
        GameObject stones = Make("StoneCreator");
        stones.SetActive(false);
        creator.openStoneCreator = new[] { stones };
        // Without the camera, a step spawns nothing.
        Engine.Step();
        Assert.Equal(0, Count("Boomer(Clone)"));
        Camera(Vector3.zero);
        Engine.Step();
        Engine.Step();
        // With the camera, two steps give two boomers and the stone creator stays inactive.
        Assert.Equal(2, Count("Boomer(Clone)"));
        Assert.False(stones.activeSelf);
        Engine.Step();
        Engine.Step();
        Assert.Equal(3, Count("Boomer(Clone)"));
        // The third boomer uses the last of the three points. Once it is out, the stone creators
        // are switched on and the line removes itself.
        Assert.True(stones.activeSelf);
        Assert.True(line == null);
    }

    // The gunner with its three shoot points, up, ahead and down.
    static EnemiesGunner Gunner()
    {
        GameObject go = Make("EnemiesGunner");
        Body(go);
        Box<BoxCollider2D>(go);
        Child(go, "Sprite").AddComponent<Animator>();
        EnemiesGunner gunner = go.AddComponent<EnemiesGunner>();
        // Feet, up, ahead and down points, all half a unit ahead to the left. Bullets start at one
        // of the three shoot points.
        gunner.groundSenior = Child(go, "Feet", new Vector3(0f, -0.5f)).transform;
        gunner.ShootPoint0 = Child(go, "Up", new Vector3(-0.5f, 0.5f)).transform;
        gunner.ShootPoint1 = Child(go, "Ahead", new Vector3(-0.5f, 0f)).transform;
        gunner.ShootPoint2 = Child(go, "Down", new Vector3(-0.5f, -0.5f)).transform;
        gunner.EnemyBullet = Engine.Prefab("GunnerBullet");
        return gunner;
    }

    [Fact]
    public void GunnerWalksAtThePlayerAimsStraightOrUpShootsAndDiesToShots()
    {
        Game(1);
        Player p1 = P1(new Vector3(-5f, 0f));
        EnemiesGunner gunner = Gunner();
        GameObject go = gunner.gameObject;
        gunner.EnemyDie = Engine.Prefab("GunnerDie");
        gunner.moveSpeed = 1f;
        Camera(Vector3.zero);
        // With the player 5 to the left, after 0.1 seconds the gunner sees him, keeps scale 1 and
        // walks at −moveSpeed.
        Engine.Run(0.1f);
        Animator animator = go.GetComponentInChildren<Animator>();
        Assert.True(animator.GetBool("seeYouNow"));
        Assert.Equal(1f, go.transform.localScale.x);
        Assert.Equal(-1f, go.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(1.1f);
        GameObject bullet = GameObject.Find("GunnerBullet(Clone)");
        // By 1.2 seconds a bullet is out at z 90, level with the Ahead point.
        Assert.Equal(90f, bullet.transform.eulerAngles.z, 3);
        Assert.Equal(GameObject.Find("Ahead").transform.position.y, bullet.transform.position.y, 3);
        // Moving the player 3 left and 5 up switches the gunner to isUP and clears seeYouNow
        // within one step.
        p1.transform.position = go.transform.position + new Vector3(-3f, 5f);
        Engine.Step();
        Assert.True(animator.GetBool("isUP"));
        Assert.False(animator.GetBool("seeYouNow"));
        // Three one-damage shots, one per step, then one more step: the gunner is gone and leaves
        // one GunnerDie, and the score is 11.
        for (int i = 0; i < 3; i++) { Shot(go.transform.position, 1); Engine.Step(); }
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(1, Count("GunnerDie(Clone)"));
        Assert.Equal(11, p1.score);
    }

    [Fact]
    public void GunnerFollowingPlayerTwoAimsUpAtHimWhilePlayerOneStandsBelow()
    {
        Game(1);
        // with Random seeded 0, as every scene starts, Start draws 2 or more: it follows player two
        P1(new Vector3(-3f, -5f));
        // Player two is up and to the right, player one down and to the left.
        P2(new Vector3(3f, 5f));
        EnemiesGunner gunner = Gunner();
        GameObject go = gunner.gameObject;
        Camera(Vector3.zero);
        Engine.Run(1.2f);
        Animator animator = go.GetComponentInChildren<Animator>();
        // The gunner turns to scale −1 towards player two and aims up, not down.
        Assert.Equal(-1f, go.transform.localScale.x);
        Assert.True(animator.GetBool("isUP"));
        Assert.False(animator.GetBool("isDown"));
        GameObject bullet = GameObject.Find("GunnerBullet(Clone)");
        Assert.Equal(319f, bullet.transform.eulerAngles.z, 3);
        // The bullet at z 319 starts exactly at the Up point.
        Assert.Equal(GameObject.Find("Up").transform.position, bullet.transform.position);
    }

    [Fact]
    public void CannonFiresBallsOnCameraAtItsPeriodAndDiesToShots()
    {
        Game(1);
        Player p1 = P1(new Vector3(-10f, 0f));
        GameObject go = Make("EnemyArtillery");
        Box<BoxCollider2D>(go);
        Body(go);
        EnemyArtillery cannon = go.AddComponent<EnemyArtillery>();
        cannon.artilleryShootPoint = Child(go, "Muzzle", new Vector3(-1f, 0f)).transform;
        cannon.artilleryDeath = Engine.Prefab("CannonDeath");
        GameObject ball = Engine.Prefab("CannonBall");
        Body(ball);
        EnemyArtilleryBullte bullte = ball.AddComponent<EnemyArtilleryBullte>();
        bullte.bulletMoveSpeed = 3f;
        bullte.BulletSpinningSpeed = 90f;
        cannon.artilleryBullet = ball;
        Camera(Vector3.zero);
        Engine.Step();
        // One step with the camera tags the cannon Enemy.
        Assert.Equal("Enemy", go.tag);
        Engine.Run(1.9f);
        // By 1.9 seconds one ball is out.
        Assert.Equal(1, Count("CannonBall(Clone)"));
        Engine.Step();
        Rigidbody2D body = GameObject.Find("CannonBall(Clone)").GetComponent<Rigidbody2D>();
        // Its velocity is (−6, 0) with bulletMoveSpeed 3, and its spin is −90, which is
        // BulletSpinningSpeed negated.
        Assert.Equal(new Vector2(-6f, 0f), body.velocity);
        Assert.Equal(-90f, body.angularVelocity);
        Engine.Run(1.9f);
        // A second ball follows 1.9 seconds later.
        Assert.Equal(2, Count("CannonBall(Clone)"));
        Shot(Vector3.zero, 10);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("CannonDeath(Clone)"));
        // One 10-damage shot ends the cannon, leaving one CannonDeath, and the score is 152.
        Assert.Equal(152, p1.score);
    }

    [Fact]
    public void KillerVolumesRemoveTheTaggedCollidersOwnObjectOnly()
    {
        // The EnemiesKiller at the origin and the EnemyAttackKiller at x 10 each overlap only the
        // objects placed at their own spot.
        Volume("EnemiesKiller", Vector3.zero, "EnemiesKiller").AddComponent<EnemiesKiller>();
        Volume("EnemyAttackKiller", new Vector3(10f, 0f), "Untagged").AddComponent<EnemyAttackKiller>();
        GameObject enemy = Volume("Runner", Vector3.zero, "Enemy"), waiting = Volume("Mortar", Vector3.zero, "EnemyWaiting");
        GameObject spawner = Volume("Spawner", Vector3.zero, "EnemyCreator"), shot = Volume("EnemyShot", Vector3.zero, "EnemyAttack");
        GameObject holder = Make("Holder"), zone = Child(holder, "HitBox");
        zone.tag = "Enemy";
        Box<BoxCollider2D>(zone);
        GameObject attack = Volume("Stone", new Vector3(10f, 0f), "EnemyAttack"), enemyThere = Volume("Runner2", new Vector3(10f, 0f), "Enemy");
        Engine.Step();
        // At the origin, the objects tagged Enemy, EnemyWaiting and EnemyCreator are removed, and
        // so is the tagged HitBox child. Its untagged parent is kept. At x 10 only the EnemyAttack
        // stone goes.
        Assert.True(enemy == null && waiting == null && spawner == null && zone == null && attack == null);
        // The EnemyAttack shot at the origin survives the EnemiesKiller, and the Enemy at x 10
        // survives the EnemyAttackKiller.
        Assert.True(shot != null && holder != null && enemyThere != null);
    }

    [Fact]
    public void BlueEyeballHitBoxArmsWhenTheMonsterIsOnThenTakesShotsAndTheKillerRemovesTheGroup()
    {
        Player p1 = P1(new Vector3(-10f, 0f));
        GameObject monster = Make("EyesBallMonsterBlue");
        EyesBallMonsterBlue blue = monster.AddComponent<EyesBallMonsterBlue>();
        // The monster script is disabled, so isON and HP are only set by the test and by the
        // attack zone.
        blue.enabled = false;
        blue.HP = 10;
        GameObject zone = Child(monster, "AttackZone");
        Box<BoxCollider2D>(zone);
        zone.AddComponent<EyesBallMonsterBlueAttackZone>().GroupDeath = monster;
        GameObject early = Shot(Vector3.zero, 2);
        Engine.Step();
        // While isON is false the zone stays Untagged and the early shot leaves HP at 10.
        Assert.Equal("Untagged", zone.tag);
        Assert.Equal(10, blue.HP);
        // The early shot is removed so that it cannot count once the zone arms.
        Object.Destroy(early);
        blue.isON = true;
        Engine.Step();
        Assert.Equal("Enemy", zone.tag);
        Shot(Vector3.zero, 2);
        Engine.Step();
        // Once armed, a 2-damage shot takes HP to 8 and scores 5.
        Assert.Equal(8, blue.HP);
        Assert.Equal(5, p1.score);
        Volume("Killer", Vector3.zero, "EnemiesKiller");
        Engine.Step();
        // An EnemiesKiller volume over the zone removes the whole monster, its GroupDeath.
        Assert.True(monster == null);
    }

    static void MagicEmitter(float period)
    {
        EyesballMonsterMagicShoot emitter = Make("MagicShoot").AddComponent<EyesballMonsterMagicShoot>();
        emitter.magicBullet = Engine.Prefab("Magic");
        // Thirty angles, 12 degrees apart, make one full ring per volley.
        emitter.angles = Angles(30, 12f);
        emitter.countShootTime = period;
    }

    [Fact]
    public void MagicEmitterWaitsThenFiresThirteenRingsOfThirty()
    {
        MagicEmitter(1f);
        // Nothing is fired in the first 2.45 seconds, even with a period of 1.
        Engine.Run(2.45f);
        Assert.Equal(0, Count("Magic(Clone)"));
        Engine.Run(0.1f);
        Assert.Equal(30, Count("Magic(Clone)"));
        // The first ring is all out by 2.55 seconds, and the first clone found points at z 90.
        Assert.Equal(90f, GameObject.Find("Magic(Clone)").transform.eulerAngles.z, 3);
        Engine.Run(1.05f);
        Assert.Equal(60, Count("Magic(Clone)"));
        Engine.Run(12f);
        // 390 is 13 rings of 30. After that no more are fired, but the emitter object stays.
        Assert.Equal(390, Count("Magic(Clone)"));
        Assert.Equal(1, Count("MagicShoot"));
    }

    [Fact]
    public void MagicEmitterFiresEightRingsOnDifficultyThreeAndThirteenOnTwo()
    {
        Game(3);
        MagicEmitter(0.1f);
        Engine.Run(5f);
        // On difficulty 3, five seconds at a 0.1 period give 240, which is 8 rings of 30.
        Assert.Equal(240, Count("Magic(Clone)"));
        // Reset clears the scene so the second half starts with no emitter and no clones.
        Engine.Reset();
        Game(2);
        MagicEmitter(0.1f);
        Engine.Run(5f);
        Assert.Equal(390, Count("Magic(Clone)"));
    }

    static GameObject Fire<T>(Vector3 position, bool shortFire) where T : MonoBehaviour
    {
        // The group parent is what the killer removes. The fire script sits on its child, with a
        // flame animator and a 2 by 2 sensor 2 units to the right.
        GameObject group = Make("FireGroup" + typeof(T).Name, position), go = Child(group, "Fire");
        Box<BoxCollider2D>(go);
        Child(go, "Flame").AddComponent<Animator>();
        BoxCollider2D sensor = Box<BoxCollider2D>(Child(go, "Sensor", new Vector3(2f, 0f)), 2f, 2f);
        T fire = go.AddComponent<T>();
        // FireLR has isShortFire and FireTU does not, so only FireLR gets it.
        if (fire is FireLR lr) { lr.FireGroupDeath = group; lr.fireSound = Engine.Prefab("FireSound"); lr.playerSensor = sensor; lr.BurnTime = 1f; lr.isShortFire = shortFire; }
        if (fire is FireTU tu) { tu.FireGroupDeath = group; tu.fireSound = Engine.Prefab("FireSound"); tu.playerSensor = sensor; tu.BurnTime = 1f; }
        return group;
    }

    [Fact]
    public void FireTrapsBurnWhilePlayerOneIsInTheSensorShortOrLongAndGoWithTheKiller()
    {
        Player p1 = P1(new Vector3(-10f, 0f));
        Game(0);
        GameObject lr = Fire<FireLR>(Vector3.zero, true), tu = Fire<FireTU>(new Vector3(20f, 0f), false);
        Engine.Run(0.5f);
        // With player one 10 away, half a second passes with no sound.
        Assert.Equal(0, Count("FireSound(Clone)"));
        p1.transform.position = new Vector3(2f, 0f);
        Engine.Step();
        Animator flame = lr.GetComponentInChildren<Animator>();
        Assert.Equal(1, Count("FireSound(Clone)"));
        // Stepping into the left trap's sensor at x 2 starts the burn and plays one sound.
        Assert.True(flame.GetBool("isBurn"));
        Engine.Run(0.5f);
        // The short fire is out after half a second. By 1.05 seconds it has lit again with a
        // second sound, which fits BurnTime 1.
        Assert.False(flame.GetBool("isBurn"));
        Engine.Run(0.55f);
        Assert.Equal(2, Count("FireSound(Clone)"));
        p1.transform.position = new Vector3(22f, 0f);
        Engine.Step();
        flame = tu.GetComponentInChildren<Animator>();
        Assert.True(flame.GetBool("isBurn"));
        Engine.Run(0.5f);
        // The long fire at x 20 is still burning at half a second and out by 0.9.
        Assert.True(flame.GetBool("isBurn"));
        Engine.Run(0.4f);
        Assert.False(flame.GetBool("isBurn"));
        Volume("Killer", Vector3.zero, "EnemiesKiller");
        Volume("Killer", new Vector3(20f, 0f), "EnemiesKiller");
        Engine.Step();
        // The two EnemiesKiller volumes remove both groups in one step.
        Assert.True(lr == null && tu == null);
    }

    static WallMonster Turret(int hp)
    {
        GameObject go = Make("WallMonster", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(go);
        Body(go);
        WallMonster turret = go.AddComponent<WallMonster>();
        turret.monsterDeath = Engine.Prefab("TurretDeath");
        turret.monsterBullet = Engine.Prefab("TurretShot");
        turret.HP = hp;
        turret.countShootTime = 2f;
        // Fires every 2 seconds and returns to normal after 2. The extra shots use ±30 degrees.
        turret.countReturnNormalTime = 2f;
        turret.angles = new[] { 30f, -30f };
        return turret;
    }

    [Fact]
    public void WallTurretFiresOnCameraSpreadsThreeWaysFasterAfterAHitAndDiesAt400()
    {
        Game(2);
        Player p1 = P1(new Vector3(-10f, 0f));
        WallMonster turret = Turret(3);
        Camera(Vector3.zero);
        Engine.Run(1.6f);
        // The first shot appears by 1.6 seconds.
        Assert.Equal(1, Count("TurretShot(Clone)"));
        Shot(Vector3.zero, 1);
        Engine.Run(0.8f);
        Assert.Equal(4, turret.HP);
        Assert.Equal(5, p1.score);
        // After the hit, HP reads 4 and the score is 5. By 2.4 seconds there are four shots, one
        // of them at 330, which is −30.
        Assert.Equal(4, Count("TurretShot(Clone)"));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "TurretShot(Clone)" && System.Math.Abs(t.eulerAngles.z - 330f) < 0.01f);
        Engine.Run(3.5f);
        // 3.5 seconds later there are eight, the faster rate after a hit.
        Assert.Equal(8, Count("TurretShot(Clone)"));
        Shot(Vector3.zero, 4);
        Engine.Run(0.1f);
        Assert.True(turret == null);
        Assert.Equal(1, Count("TurretDeath(Clone)"));
        // A 4-damage shot removes the turret and leaves one TurretDeath. 410 is the first 5,
        // another 5 for this hit and 400 for the kill, as the name gives.
        Assert.Equal(410, p1.score);
    }

    [Fact]
    public void WallTurretTurnedOnTheWallSpreadsItsExtraShotsAroundItsOwnTurn()
    {
        Game(2);
        WallMonster turret = Turret(3);
        turret.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        Camera(Vector3.zero);
        Shot(Vector3.zero, 1);
        Engine.Run(1f);
        float[] turns = System.Array.ConvertAll(System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "TurretShot(Clone)"), t => (float)System.Math.Round(t.eulerAngles.z));
        System.Array.Sort(turns);
        // Turned 90 degrees, the three-way spread is 90 ± 30, that is 60, 90 and 120.
        Assert.Equal(new[] { 60f, 90f, 120f }, turns);
    }

    static GameObject Seeker(Vector3 position)
    {
        GameObject go = Make("WallMonsterBullet", position, "E_Bullet");
        Body(go);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        WallMonsterBullet bullet = go.AddComponent<WallMonsterBullet>();
        bullet.bulletBoom = Engine.Prefab("SeekerBoom");
        bullet.BoomPoint = Engine.Prefab("BoomPoint");
        // The mark prefab is tagged PathPoint and has its own box and script, so the seeker can
        // find and reach it.
        bullet.BoomPoint.tag = "PathPoint";
        Box<BoxCollider2D>(bullet.BoomPoint, 0.5f, 0.5f);
        bullet.BoomPoint.AddComponent<WallMonsterBullet_BoomPoint>();
        bullet.startmoveSpeed = 3f;
        bullet.moveSpeed = 0.2f;
        bullet.countStartActionTime = 0.5f;
        bullet.countStartCreatorPointTime = 0.5f;
        bullet.countStartAttackTime = 0.5f;
        return go;
    }

    [Fact]
    public void SeekerPopsTowardsThePlayerMarksHisSpotThenFliesThereAndBlows()
    {
        Player p1 = P1(new Vector3(5f, 5f));
        GameObject go = Seeker(Vector3.zero);
        Engine.Step();
        // With the player up and to the right, the seeker first pops straight up at startmoveSpeed
        // 3.
        Assert.Equal(3f, go.GetComponent<Rigidbody2D>().velocity.y);
        Engine.Run(0.55f);
        // It stops by 0.55 seconds.
        Assert.Equal(Vector2.zero, go.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.5f);
        GameObject mark = GameObject.Find("BoomPoint(Clone)");
        // Half a second later the mark sits exactly where the player stood.
        Assert.Equal(new Vector3(5f, 5f), mark.transform.position);
        p1.transform.position = new Vector3(-5f, 0f);
        Engine.Run(0.6f);
        // Moving the player away does not matter: within 0.6 seconds the seeker reaches the mark
        // and both are removed, leaving one SeekerBoom.
        Assert.True(go == null && mark == null);
        Assert.Equal(1, Count("SeekerBoom(Clone)"));
    }

    [Fact]
    public void SeekerAlwaysPopsUpWhenBoss6sZoneIsClearAndTowardsThePlayerOtherwise()
    {
        P1(new Vector3(0f, -5f));
        Boss6 boss = Make("Boss6").AddComponent<Boss6>();
        boss.enabled = false;
        boss.bossZoneMonsters = Make("ZoneMonsters");
        GameObject first = Seeker(Vector3.zero);
        Engine.Step();
        // While the zone-monster object exists, the first seeker pops towards the player below, at
        // −3.
        Assert.Equal(-3f, first.GetComponent<Rigidbody2D>().velocity.y);
        Object.Destroy(boss.bossZoneMonsters);
        Engine.Step();
        GameObject second = Seeker(Vector3.zero);
        Engine.Step();
        // With that object destroyed, the next seeker pops up at +3 even though the player is
        // still below.
        Assert.Equal(3f, second.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void WallMineOnCameraBurstsIntoEightSeekersWhenAPlayerIsNear()
    {
        P1(new Vector3(-20f, 0f));
        Player2P p2 = P2(new Vector3(1f, 0f));
        GameObject go = Make("WallMonsterP2");
        // The mine is turned 10 degrees, so its shots are expected at the listed angles plus 10,
        // for example 45 + 10 = 55.
        go.transform.rotation = Quaternion.Euler(0f, 0f, 10f);
        Box<BoxCollider2D>(go);
        WallMonsterP2 mine = go.AddComponent<WallMonsterP2>();
        mine.monsterDeath = Engine.Prefab("MineDeath");
        mine.monsterBullet = Engine.Prefab("MineShot");
        mine.angles = Angles(7, 45f);
        mine.playerSensor = Box<CircleCollider2D>(Child(go, "Sensor"));
        mine.playerSensor.radius = 2f;
        Engine.Run(0.5f);
        // Player two is inside the 2-radius sensor, but the mine waits half a second without the
        // camera.
        Assert.True(go != null);
        Camera(Vector3.zero);
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(1, Count("MineDeath(Clone)"));
        // With the camera it bursts within a step into eight MineShot clones and one MineDeath.
        Assert.Equal(8, Count("MineShot(Clone)"));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "MineShot(Clone)" && System.Math.Abs(t.eulerAngles.z - 55f) < 0.01f);
    }

    static FlyStone Stone(Vector3 position)
    {
        GameObject go = Make("FlyStone", position);
        Body(go);
        // Hidden, with its collider off, until the trigger releases it.
        go.AddComponent<SpriteRenderer>().enabled = false;
        go.AddComponent<BoxCollider2D>().enabled = false;
        FlyStone stone = go.AddComponent<FlyStone>();
        stone.moveSpeed = 2f;
        return stone;
    }

    [Fact]
    public void PlayerEnteringReleasesTheFlyStonesLastFirstEachRisingSlowerUntilItStops()
    {
        Player p1 = P1(new Vector3(-10f, 0f), true);
        FlyStone a = Stone(new Vector3(20f, 0f)), b = Stone(new Vector3(30f, 0f));
        GameObject trigger = Make("FlyStone_Trigger");
        Box<BoxCollider2D>(trigger);
        FlyStone_Trigger flyTrigger = trigger.AddComponent<FlyStone_Trigger>();
        // turnON lists a first and b last. The test expects b to be released first and a after
        // countDownTime.
        flyTrigger.turnON = new[] { a.gameObject, b.gameObject };
        flyTrigger.countDownTime = 0.5f;
        Engine.Run(0.2f);
        p1.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        Assert.True(b.GetComponent<SpriteRenderer>().enabled);
        Assert.False(a.GetComponent<SpriteRenderer>().enabled);
        // b shows and rises at more than 1.8, close to moveSpeed 2, while a stays hidden.
        Assert.True(b.GetComponent<Rigidbody2D>().velocity.y > 1.8f);
        Engine.Run(0.5f);
        Assert.True(a.GetComponent<SpriteRenderer>().enabled);
        // Half a second later a shows too and the trigger has removed itself.
        Assert.True(trigger == null);
        Engine.Run(1f);
        Assert.Equal(Vector2.zero, b.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1f, b.transform.position.y, 1);
        // b ends at rest near y 1, with its collider on as a trigger.
        Assert.True(b.GetComponent<BoxCollider2D>().enabled && b.GetComponent<BoxCollider2D>().isTrigger);
    }

    static GameObject Line(string name, Vector3 position, float w, float h)
    {
        GameObject go = Make(name, position);
        Box<BoxCollider2D>(go, w, h);
        return go;
    }

    [Fact]
    public void FlyWormCrossesTurnsAtItsLineZigZagsStopsToSpitAndDiesToShots()
    {
        Game(0);
        Player p1 = P1(new Vector3(5f, -1f));
        Make("Camera8").AddComponent<CameraControllerState8>().enabled = false;
        // The stop lines mark the worm's box: left at x 0, right at x 10, top at y 3 and bottom at
        // y −3.
        Line("FlyWornStopLineL", new Vector3(0f, 0f), 0.2f, 100f);
        Line("FlyWornStopLineR", new Vector3(10f, 0f), 0.2f, 100f);
        Line("FlyWornStopLineTop", new Vector3(5f, 3f), 100f, 0.2f);
        Line("FlyWornStopLineUnder", new Vector3(5f, -3f), 100f, 0.2f);
        GameObject go = Make("FlyWorm", new Vector3(5f, 0f));
        Body(go);
        // The body capsule is 30 by 30, so it spans every line from the start.
        go.AddComponent<CapsuleCollider2D>().size = new Vector2(30f, 30f);
        Child(go, "Sprite").AddComponent<Animator>();
        FlyWorm worm = go.AddComponent<FlyWorm>();
        worm.isON = true;
        worm.flyWormDeath = Engine.Prefab("FlyWormDeath");
        worm.flyWormSaliva = Engine.Prefab("Saliva");
        worm.flyWormSalivaTime = 3;
        worm.countTurnBackTime = 0.5f;
        GameObject zone = Child(go, "AttackZone");
        zone.tag = "Enemy";
        Box<BoxCollider2D>(zone);
        zone.AddComponent<FlyWormAttackZone>().flyWorm = go;
        worm.flyWormAttackZone = zone;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        Engine.Run(0.1f);
        // At 0.1 seconds it crosses left at 4.5.
        Assert.Equal(new Vector2(-4.5f, 0f), body.velocity);
        Engine.Run(1f);
        Assert.Equal(1, worm.actionStatus);
        Assert.Equal(-1f, go.transform.localScale.x);
        // At 1.1 seconds it has turned (actionStatus 1, scale −1) and zig-zags at 1.5 vertically.
        Assert.Equal(1.5f, System.Math.Abs(body.velocity.y));
        Engine.Run(4.1f);
        Assert.Equal(2, go.GetComponentInChildren<Animator>().GetInteger("ActionStatus"));
        // At 5.2 seconds it stops in ActionStatus 2.
        Assert.Equal(Vector2.zero, body.velocity);
        Engine.Run(0.5f);
        // Half a second later three saliva clones are out, matching flyWormSalivaTime 3.
        Assert.Equal(3, Count("Saliva(Clone)"));
        Engine.Run(2f);
        // Two seconds on it is back to actionStatus 1.
        Assert.Equal(1, worm.actionStatus);
        Shot(go.transform.position, 20);
        Engine.Step();
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(1, Count("FlyWormDeath(Clone)"));
        // A 20-damage shot removes it within two steps, leaving one FlyWormDeath, and the score is
        // 3.
        Assert.Equal(3, p1.score);
    }

    static FlyWormSalivaAttack Saliva(Vector3 position)
    {
        GameObject go = Make("Saliva", position, "Enemy");
        Body(go);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        Child(go, "Sprite").AddComponent<Animator>();
        FlyWormSalivaAttack saliva = go.AddComponent<FlyWormSalivaAttack>();
        saliva.HP = 3;
        saliva.gravity = 1f;
        saliva.smailWormDeathSound = Engine.Prefab("SalivaDeath");
        return saliva;
    }

    [Fact]
    public void SalivaTumblesDownSplashesOnTheGroundOrDiesToShots()
    {
        Player p1 = P1(new Vector3(-20f, 0f));
        Volume("Ground", new Vector3(0f, -3f), "Solid").transform.localScale = new Vector3(100f, 1f, 1f);
        FlyWormSalivaAttack falling = Saliva(new Vector3(0f, 0f)), shot = Saliva(new Vector3(0f, 20f));
        // The second blob is placed 20 up and shot for its full HP of 3, so only the first one
        // falls.
        Shot(shot.transform.position, 3);
        Engine.Step();
        // After one step the falling blob is at z −1, has a random TypeStatus from 1 to 6 and an x
        // speed within ±2.5.
        Assert.Equal(-1f, falling.transform.position.z);
        Animator animator = falling.GetComponentInChildren<Animator>();
        Assert.InRange(animator.GetInteger("TypeStatus"), 1, 6);
        Assert.InRange(falling.GetComponent<Rigidbody2D>().velocity.x, -2.5f, 2.5f);
        Assert.True(shot.GetComponentInChildren<Animator>().GetBool("isDeath"));
        Assert.Equal(1, Count("SalivaDeath(Clone)"));
        // The shot blob shows isDeath, plays one death sound and scores 3.
        Assert.Equal(3, p1.score);
        Engine.Run(1.1f);
        Assert.True(shot == null);
        Assert.Equal(0, animator.GetInteger("TypeStatus"));
        Assert.Equal("Untagged", falling.tag);
        // By 1.1 seconds the shot blob is gone, and the falling one has landed on the ground top
        // at y −2.5: TypeStatus 0, Untagged and at rest.
        Assert.Equal(Vector2.zero, falling.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(2.3f);
        // The landed blob is gone 2.3 seconds later.
        Assert.True(falling == null);
    }

    [Fact]
    public void EyeMiniBossWakesOnThePlayerChasesCastsMagicAndStonesDropsWeaponsRagesAndDies()
    {
        DontDestroyPlayerSelected game = Game(0);
        Player p1 = P1(new Vector3(2f, 0f));
        CameraControllerState7 camera7 = Make("Camera7").AddComponent<CameraControllerState7>();
        camera7.enabled = false;
        GameObject go = Make("MiniBossEyes");
        Body(go);
        Child(go, "Sprite").AddComponent<Animator>();
        MiniBossEyes boss = go.AddComponent<MiniBossEyes>();
        boss.EyesMonsterDeath = Engine.Prefab("EyesDeath");
        boss.eyesBallMagicShootEasy = Engine.Prefab("MagicEasy");
        boss.eyesBallMagicShootHand = Engine.Prefab("MagicHand");
        boss.stoneDownAttackC = Engine.Prefab("StoneDownAttackC");
        boss.stoneDown1P_Position = Make("Stone1P").transform;
        boss.stoneDown2P_Position = Make("Stone2P").transform;
        boss.playerSensor = Box<CircleCollider2D>(Child(go, "Sensor"));
        boss.playerSensor.radius = 5f;
        boss.weaponList = new[] { Engine.Prefab("Weapon0"), Engine.Prefab("Weapon1") };
        boss.countCreateWeaponTime = 1f;
        GameObject zone = Child(go, "AttackZone");
        Box<BoxCollider2D>(zone);
        zone.AddComponent<MiniBossEyesAttackZone>().GroupDeath = go;
        // Moving player one 20 away keeps him outside the 5-radius sensor.
        p1.transform.position = new Vector3(20f, 0f);
        Engine.Run(0.5f);
        Assert.False(boss.isON);
        // Half a second with the player outside leaves the boss off and at the origin.
        Assert.Equal(Vector3.zero, go.transform.position);
        p1.transform.position = new Vector3(2f, 0f);
        Engine.Run(0.1f);
        Assert.False(game.canPause);
        Assert.True(boss.isON);
        // Once the player is in range the boss wakes: pausing is turned off, the sensor shrinks to
        // 2.5, the zone is tagged Enemy and the boss moves right towards the player.
        Assert.Equal(2.5f, boss.playerSensor.radius);
        Assert.Equal("Enemy", zone.tag);
        Assert.True(go.transform.position.x > 0f);
        Engine.Run(4.1f);
        Assert.Equal(new[] { 1, 1 }, new[] { Count("MagicEasy(Clone)"), Count("MagicHand(Clone)") });
        // By 4.2 seconds one easy and one hand magic are out, and a stone waits at the player's x
        // of 2 at height 30.
        Assert.Equal(new Vector3(2f, 30f), GameObject.Find("StoneDownAttackC(Clone)").transform.position);
        // The boss is then rising at 1.45.
        Assert.Equal(1.45f, go.GetComponent<Rigidbody2D>().velocity.y);
        Engine.Run(2f);
        // Two seconds on, one of each weapon has dropped.
        Assert.Equal(new[] { 1, 1 }, new[] { Count("Weapon0(Clone)"), Count("Weapon1(Clone)") });
        Shot(zone.transform.position, 400);
        Engine.Run(0.1f);
        // 450 left after a 400 hit gives a starting HP of 850. CrazyMode is on from this point.
        Assert.Equal(450f, boss.HP);
        Assert.True(go.GetComponentInChildren<Animator>().GetBool("CrazyMode"));
        Shot(zone.transform.position, 450);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("EyesDeath(Clone)"));
        // The 450 hit ends it and leaves one EyesDeath. The score is 30020, pausing is back on and
        // the stage 7 camera follows again.
        Assert.Equal(30020, p1.score);
        Assert.True(game.canPause && camera7.isFollowing);
    }

    static GameObject Faller<T>(string name) where T : MonoBehaviour
    {
        GameObject go = Make(name, new Vector3(30f, 10f));
        Rigidbody2D body = Body(go);
        T stone = go.AddComponent<T>();
        // Both stone types take the same body as groupMove but share no type, hence two checks.
        if (stone is StoneDown down) down.groupMove = body;
        if (stone is StoneDownAttack attack) attack.groupMove = body;
        return go;
    }

    [Fact]
    public void FallingStonesDropLastFirstOnceBothPlayersArePastTheTrigger()
    {
        Player p1 = P1(new Vector3(-10f, 0f), true);
        Player2P p2 = P2(new Vector3(-10f, 0f), true);
        GameObject down = Faller<StoneDown>("StoneDown"), attack = Faller<StoneDownAttack>("StoneDownAttackB");
        GameObject go = Make("StoneDown_Trigger");
        Box<BoxCollider2D>(go);
        StoneDown_Trigger trigger = go.AddComponent<StoneDown_Trigger>();
        trigger.turnON = new[] { down, attack };
        trigger.fallingDownStoneSound = Engine.Prefab("FallingStoneSound");
        trigger.countDownTime = 0.5f;
        Engine.Step();
        p1.transform.position = new Vector3(0.4f, 0f);
        Engine.Run(0.2f);
        // Player one past the trigger alone starts nothing.
        Assert.Equal(0, Count("FallingStoneSound(Clone)"));
        p2.transform.position = new Vector3(-0.4f, 0f);
        Engine.Run(0.1f);
        Assert.Equal(1, Count("FallingStoneSound(Clone)"));
        Assert.True(attack.GetComponent<StoneDownAttack>().isON);
        // Once player two is past too, one sound plays, the last listed stone falls first and the
        // first waits.
        Assert.False(down.GetComponent<StoneDown>().isON);
        Engine.Run(0.5f);
        // The first stone starts half a second later, the trigger removes itself and no second
        // sound plays.
        Assert.True(down.GetComponent<StoneDown>().isON);
        Engine.Step();
        Assert.True(go == null);
        Assert.Equal(1, Count("FallingStoneSound(Clone)"));
    }

    static GameObject Debris<T>(string name, string fragment) where T : MonoBehaviour
    {
        GameObject go = Make(name);
        GameObject[] fragments = new GameObject[8];
        // Eight fragment prefabs are supplied, yet the test expects 5 Fragment clones and 15
        // FragmentC clones.
        for (int i = 0; i < 8; i++) fragments[i] = Engine.Prefab(fragment);
        T effect = go.AddComponent<T>();
        if (effect is StoneDownEffectMain main) { main.stoneEffect = fragments; main.shootAngles = Angles(12, 30f); main.effectDeathTime = 1f; }
        if (effect is StoneDownEffectMainC c) { c.stoneEffect = fragments; c.shootAngles = Angles(12, 30f); c.effectDeathTime = 1f; }
        return go;
    }

    [Fact]
    public void LandingDebrisThrowsFiveOrFifteenFragmentsThenGoes()
    {
        GameObject main = Debris<StoneDownEffectMain>("StoneDownEffect(Clone)", "Fragment");
        GameObject big = Debris<StoneDownEffectMainC>("StoneDownEffectC(Clone)", "FragmentC");
        Engine.Step();
        Assert.Equal(5, Count("Fragment(Clone)"));
        Assert.Equal(15, Count("FragmentC(Clone)"));
        // Every transform in the scene must sit at a multiple of 30 degrees, within 0.01, which
        // matches the 30-degree shoot angles.
        Assert.All(Object.FindObjectsOfType<Transform>(), t => Assert.True(t.eulerAngles.z % 30f < 0.01f || t.eulerAngles.z % 30f > 29.99f));
        Engine.Run(1f);
        // Both effects are gone after effectDeathTime 1.
        Assert.True(main == null && big == null);
    }

    [Fact]
    public void TouchingTheStoneClearsEitherPlayersJumpedFlag()
    {
        Player p1 = P1(new Vector3(-10f, 0f), true);
        Player2P p2 = P2(new Vector3(10f, 0f), true);
        p1.jumped = p2.jumped = true;
        Volume("StoneTop", Vector3.zero, "Untagged").AddComponent<StoneDownFixedJumpProblem>();
        Engine.Step();
        // Both flags stay set while neither player touches the stone.
        Assert.True(p1.jumped && p2.jumped);
        p1.transform.position = Vector3.zero;
        Engine.Step();
        Assert.False(p1.jumped);
        // The flag clears only for the player who overlaps. Player two's stays set until he
        // arrives too.
        Assert.True(p2.jumped);
        p2.transform.position = Vector3.zero;
        Engine.Step();
        Assert.False(p2.jumped);
    }

    [Fact]
    public void ShuttlePlatformAcceleratesTwoSecondsEachWayAndCarriesThePlayerOnTop()
    {
        Player p1 = P1(new Vector3(0f, 0.5f), true);
        GameObject go = Make("StonePlace");
        // The platform's body is kinematic and it is a 4 by 1 box. The player starts on top at y
        // 0.5, so they touch.
        Body(go).isKinematic = true;
        Box<BoxCollider2D>(go, 4f, 1f);
        StonePlace stone = go.AddComponent<StonePlace>();
        stone.isLeftNOW = true;
        stone.stoneMoveSpeed = 1f;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>(), player = p1.GetComponent<Rigidbody2D>();
        Engine.Run(1f);
        Assert.Equal(1f, body.velocity.x, 1);
        // After 1 second it moves at about 1, and the player on top moves at the same speed to 4
        // decimals.
        Assert.Equal(body.velocity.x, player.velocity.x, 4);
        Engine.Run(1.1f);
        // Past 2 seconds both move the other way.
        Assert.True(body.velocity.x < 0f && player.velocity.x < 0f);
        p1.transform.position = new Vector3(0f, 10f);
        Engine.Step();
        // Lifting the player off sets his x speed back to 0 within one step.
        Assert.Equal(0f, player.velocity.x);
    }

    [Fact]
    public void RoarRaisesElevenStonesAtRandomPointsAndEachRisesPausesAndLeaves()
    {
        // Fifteen markers at x 0, 2, …, 28, at y −5, are the points the roar can pick.
        for (int i = 0; i < 15; i++) Make("StoneUP" + i, new Vector3(i * 2f, -5f));
        GameObject stone = Engine.Prefab("StoneUp");
        Body(stone);
        Child(stone, "Sprite").AddComponent<Animator>();
        stone.AddComponent<StoneUpEffect>();
        GameObject roar = Make("RoarStoneUpEffect");
        RoarStoneUpEffect effect = roar.AddComponent<RoarStoneUpEffect>();
        effect.stoneUp = stone;
        effect.countStoneUpTime = 0.1f;
        // A stone made directly, far from any marker, to check its own start without the roar.
        StoneUpEffect lone = Object.Instantiate(stone, new Vector3(0f, 50f), Quaternion.identity).GetComponent<StoneUpEffect>();
        Engine.Step();
        float[] speeds = { 5f, 6f, 4f, 3.8f, 5.8f, 3.5f, 3f, 11f };
        // The table gives the rising speed expected for each of the eight stone types. The
        // animator's StoneType mirrors the drawn type.
        Assert.Equal(speeds[lone.stoneType], lone.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(lone.stoneType, lone.GetComponentInChildren<Animator>().GetInteger("StoneType"));
        Engine.Run(1.4f);
        Assert.True(roar == null);
        StoneUpEffect[] stones = Object.FindObjectsOfType<StoneUpEffect>();
        // By 1.4 seconds the roar is gone and eleven stones have joined the lone one.
        Assert.Equal(12, stones.Length);
        // Each raised stone is above y −5 at an even x, so on a marker's column.
        Assert.All(stones, s => Assert.True(s == lone || (s.transform.position.y > -5f && s.transform.position.x % 2f == 0f)));
        Engine.Run(14f);
        // Fourteen seconds later every stone has removed itself.
        Assert.Empty(Object.FindObjectsOfType<StoneUpEffect>());
    }
}

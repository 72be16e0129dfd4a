using UnityEngine;
using Xunit;

public class EnemiesATests : SceneTest
{
    static Player P1(Vector3 position, bool body = false)
    {
        GameObject go = Make("Player", position, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (body) Box<BoxCollider2D>(go);
        Player p = go.AddComponent<Player>();
        p.life = 3;
        return p;
    }

    static Player2P P2(Vector3 position, bool body = false)
    {
        GameObject go = Make("Player2P", position, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (body) Box<BoxCollider2D>(go);
        Player2P p = go.AddComponent<Player2P>();
        p.life = 3;
        return p;
    }

    static DontDestroyPlayerSelected Game(int difficulty, int selected = 0)
    {
        DontDestroyPlayerSelected game = Make("Game").AddComponent<DontDestroyPlayerSelected>();
        game.difficultyStatus = difficulty;
        game.selected = selected;
        game.canPause = true;
        return game;
    }

    // A 1P shot (tag "Bullet") at rest where it is made; it goes on touching an "Enemy".
    static GameObject Shot(Vector3 position, int atk)
    {
        GameObject go = Make("Bullet", position, "Bullet");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        BulletState shot = go.AddComponent<BulletState>();
        shot.BulletAtk = atk;
        shot.bulletFinish = Engine.Prefab("BulletFinish");
        return go;
    }

    static GameObject Volume(string name, Vector3 position, string tag, float size = 1f)
    {
        GameObject go = Make(name, position, tag);
        Box<BoxCollider2D>(go, size, size);
        return go;
    }

    static GameObject Camera(Vector3 position) { return Volume("Main Camera", position, "MainCamera", 2f); }

    static GameObject Child(GameObject parent, string name, Vector3 local = default(Vector3))
    {
        GameObject go = Make(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = local;
        return go;
    }

    static Rigidbody2D Body(GameObject go)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        return body;
    }

    static Transform[] Points(GameObject parent, int n)
    {
        var points = new Transform[n];
        for (int i = 0; i < n; i++) points[i] = Child(parent, "Point" + i, new Vector3(i * 0.1f, 0f, 0f)).transform;
        return points;
    }

    static float[] Angles(int n, float step)
    {
        var angles = new float[n];
        for (int i = 0; i < n; i++) angles[i] = i * step;
        return angles;
    }

    // J1: the car prefab, and the creator the camera reaches.
    static GameObject CarScene()
    {
        GameObject car = Engine.Prefab("EnemyCar");
        Body(car);
        car.AddComponent<BoxCollider2D>();
        Child(car, "Sprite").AddComponent<Animator>();
        EnemyCar enemyCar = car.AddComponent<EnemyCar>();
        enemyCar.sensor90f_Position = Child(car, "P90", new Vector3(-1f, 1f)).transform;
        enemyCar.sensor65f_Position = Child(car, "P65", new Vector3(-1f, 0.5f)).transform;
        enemyCar.sensor35f_Position = Child(car, "P35", new Vector3(-1f, 0f)).transform;
        enemyCar.sensor90f_Rage = Box<BoxCollider2D>(Child(car, "R90", new Vector3(0f, 10f)), 4f, 4f);
        enemyCar.sensor65f_Rage = Box<BoxCollider2D>(Child(car, "R65", new Vector3(0f, -10f)), 4f, 4f);
        enemyCar.sensor35f_Rage = Box<BoxCollider2D>(Child(car, "R35", new Vector3(-8f, 0f)), 8f, 4f);
        enemyCar.CarDeathPosition = Points(car, 9);
        enemyCar.carDeath = Engine.Prefab("CarDeath");
        enemyCar.HP = 100f;
        enemyCar.moveSpeed = 1.8f;
        enemyCar.shootDelayTime = 2.4f;
        enemyCar.stopDelayTime = 0.5f;
        enemyCar.letGoDelayTime = 3f;

        GameObject shell = Engine.Prefab("CarShell");
        Body(shell);
        Box<CircleCollider2D>(shell);
        EnemyCarBullet bullet = shell.AddComponent<EnemyCarBullet>();
        bullet.carBulletBoom = Engine.Prefab("CarBlast");
        bullet.bulletMoveSpeed = 5f;
        Transform[] blasts = Points(shell, 4);
        bullet.BoomPosition1 = blasts[0]; bullet.BoomPosition2 = blasts[1]; bullet.BoomPosition3 = blasts[2]; bullet.BoomPosition4 = blasts[3];
        enemyCar.carBullet = shell;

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
        GameObject ground = Volume("Ground", new Vector3(8f, 3f), "Solid");
        ground.GetComponent<BoxCollider2D>().isTrigger = false;
        CarScene();
        Engine.Step();
        Assert.Equal(0, Count("CarCreator"));
        Engine.Run(1f);
        GameObject car = GameObject.Find("EnemyCar(Clone)");
        Assert.Equal(Vector2.zero, car.GetComponent<Rigidbody2D>().velocity);
        Assert.True(car.GetComponentInChildren<Animator>().GetBool("is35F"));
        Engine.Run(2f);
        GameObject shell = GameObject.Find("CarShell(Clone)");
        Assert.Equal(GameObject.Find("P35").transform.position.x, shell.transform.position.x, 3);
        Engine.Run(1f);
        Assert.Equal(0, Count("CarShell(Clone)"));
        Assert.Equal(5, Count("CarBlast(Clone)"));
        Assert.Equal(new Vector2(-1.8f, 0f), car.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void CarHitBoxLowersTheCarsHpStatusAndTheWreckScores800()
    {
        Game(0);
        Player p1 = P1(new Vector3(0f, 0f));
        CarScene();
        GameObject hitBox = Volume("CarAttackZone", new Vector3(20f, 0f), "Enemy");
        hitBox.AddComponent<AttackZone>();
        Engine.Run(0.1f);
        Animator animator = GameObject.Find("EnemyCar(Clone)").GetComponentInChildren<Animator>();
        Assert.Equal(3, animator.GetInteger("HPofStatus"));
        Shot(new Vector3(20f, 0f), 30);
        Engine.Run(0.1f);
        Assert.Equal(2, animator.GetInteger("HPofStatus"));
        Assert.Equal(10, p1.score);
        Shot(new Vector3(20f, 0f), 80);
        Engine.Run(0.1f);
        Assert.Equal(0, Count("EnemyCar(Clone)"));
        Assert.Equal(9, Count("CarDeath(Clone)"));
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
        Volume("Killer", new Vector3(20f, 0f), "EnemiesKiller");
        Engine.Run(0.1f);
        Assert.Equal(1, Count("EnemyCar(Clone)"));
        Volume("CarKiller", new Vector3(20f, 0f), "Untagged");
        Engine.Run(0.1f);
        Assert.Equal(0, Count("EnemyCar(Clone)"));
    }

    [Fact]
    public void SpawnerFacesThePlayerAndSpawnsFacingClonesWhileOnThenGoesOnTheOffVolume()
    {
        Game(1);
        P1(new Vector3(5f, 0f));
        GameObject spawner = Make("EnemyCreator", Vector3.zero, "EnemyCreator");
        Box<BoxCollider2D>(spawner);
        Body(spawner);
        EnemyCreator creator = spawner.AddComponent<EnemyCreator>();
        creator.importEnemy = Engine.Prefab("Runner");
        creator.createEnemiesDelay = 1f;
        Engine.Run(2f);
        Assert.Equal(-1f, spawner.transform.localScale.x);
        Assert.Equal(0, Count("Runner(Clone)"));
        Volume("SpawnOn", Vector3.zero, "EnemyCreatorON");
        Engine.Run(1.05f);
        Assert.Equal(0, Count("Runner(Clone)"));
        Engine.Run(0.1f);
        Assert.True(Count("Runner(Clone)") >= 1);
        Assert.Equal(-1f, GameObject.Find("Runner(Clone)").transform.localScale.x);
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
        corpse.AddComponent<EnemyDie>().height = 4f;
        Engine.Step();
        Assert.Equal(-1f, corpse.transform.localScale.x);
        Assert.Equal(new Vector2(-3f, 4f), corpse.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(2.1f);
        Assert.True(corpse == null);
    }

    static EnemyRBoomer Bomber(Vector3 position, out GameObject hitBox)
    {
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
        bomber.ground = 1 << groundLayer;
        bomber.wall = 1 << LayerMask.NameToLayer("Wall");
        GameObject sensor = Child(go, "BoomSensor");
        bomber.readyBoomSensor = Box<CircleCollider2D>(sensor);
        bomber.readyBoomSensor.radius = 1.5f;
        bomber.boomPosition = Points(go, 8);
        bomber.EnemyBoomerDie = Engine.Prefab("BoomerDie");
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
        Player p1 = P1(new Vector3(1.8f, 0f));
        EnemyRBoomer bomber = Bomber(new Vector3(0f, 0f), out GameObject hitBox);
        Engine.Run(0.5f);
        Assert.Equal(0f, bomber.transform.position.x);
        Camera(new Vector3(0f, 0f));
        Engine.Run(1.5f);
        Assert.Equal(-1f, bomber.transform.localScale.x);
        Assert.Equal(2f, bomber.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(1.3f);
        Assert.True(bomber.GetComponentInChildren<Animator>().GetBool("readyToBoom"));
        Assert.Equal("Untagged", bomber.tag);
        Assert.Equal(0f, bomber.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(1.1f);
        Assert.True(bomber == null);
        Assert.Equal(9, Count("BoomerDie(Clone)"));
        Assert.Equal(5, p1.score);
    }

    [Fact]
    public void BomberHitBoxTakesShotsUntaggsAtZeroHpAndTheBomberBlows()
    {
        Game(0);
        Player p1 = P1(new Vector3(30f, 0f));
        EnemyRBoomer bomber = Bomber(new Vector3(0f, 0f), out GameObject hitBox);
        Shot(Vector3.zero, 1);
        Engine.Run(0.1f);
        Assert.Equal(1, bomber.HP);
        Assert.Equal(1, p1.score);
        Shot(Vector3.zero, 1);
        Engine.Run(0.1f);
        Assert.Equal("Untagged", hitBox.tag);
        Engine.Run(1f);
        Assert.True(bomber == null);
        Assert.Equal(7, p1.score);
    }
}

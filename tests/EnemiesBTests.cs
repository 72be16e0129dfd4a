/*
 * Runs enemy, spawner and hazard scripts through simulated frames and checks their velocities,
 * animator parameters, spawned clone counts and player score. EnemyScene supplies builders for
 * players, the difficulty object, player shots, ground and child sensors, so each test class only
 * assembles its own enemy. Tests set every field before the first Engine.Run or Engine.Step. Each
 * later Run adds to the time already run, so the asserts read as one timeline. Objects named
 * "X(Clone)" are counted because Unity gives instantiated copies that suffix. Unity's overloaded
 * == makes a destroyed object compare equal to null, which is what the "go == null" checks rely
 * on.
 */
using UnityEngine;
using Xunit;

// Enemies, part B: each job run through the stand-in's frames.
public abstract class EnemyScene : SceneTest, System.IDisposable
{
    // Every job runs without the scripts throwing; a test that expects an error clears it.
    public void Dispose() { Assert.Empty(Engine.Errors); }

    /// <summary>
    /// Builds the first player with the "Player" tag and three lives. The collider is added only
    /// when box is true; the falling-block test needs it so the player can be physically pushed.
    /// </summary>
    protected static Player P1(float x = 0f, float y = 0f, bool box = false)
    {
        GameObject go = Make("Player", new Vector3(x, y), "Player");
        if (box) Box<BoxCollider2D>(go);
        Player p = Body<Player>(go);
        p.life = 3;
        return p;
    }

    /// <summary>
    /// The new modifier hides an inherited member named P2. The second player carries the same
    /// "Player" tag as P1, so lookups by tag find both players. It never gets a collider.
    /// </summary>
    protected new static Player2P P2(float x = 0f, float y = 0f)
    {
        Player2P p = Body<Player2P>(Make("Player2P", new Vector3(x, y), "Player"));
        p.life = 3;
        return p;
    }

    /// <summary>
    /// Creates the difficulty holder. These tests use difficulties 0 to 3, and the selected
    /// character is 1 in the second alien runner test.
    /// </summary>
    protected static DontDestroyPlayerSelected Game(int difficulty, int selected = 0)
    {
        DontDestroyPlayerSelected g = Make("Game").AddComponent<DontDestroyPlayerSelected>();
        g.difficultyStatus = difficulty;
        g.selected = selected;
        return g;
    }

    // A player's shot: moves by its own BulletSpeed (0 here), so tests place it on the target.
    protected static GameObject Shot(Vector3 at, int atk)
    {
        GameObject go = Make("Bullet", at, "Bullet");
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        BulletState s = Body<BulletState>(go);
        // BulletAtk is the damage. A test that expects a kill sets it to at least the target's HP,
        // e.g. 3 against the runner's 3. A test that reads HP back sets it lower, e.g. 10 against
        // the blue eye's 30.
        s.BulletAtk = atk;
        // Each shot gets the BulletFinish prefab so the bullet has something to spawn when it
        // ends.
        s.bulletFinish = Engine.Prefab("BulletFinish");
        return go;
    }

    protected static GameObject Child(GameObject parent, string name, Vector3 local, string tag = "Untagged")
    {
        // The position is set in world space before parenting, and SetParent keeps the world
        // position by default. The local offset therefore equals the local argument only while the
        // parent has unit scale and no rotation; under a 0.7 scale it is stored as local/0.7.
        GameObject go = Make(name, parent.transform.position + local, tag);
        go.transform.SetParent(parent.transform);
        return go;
    }

    protected static T Body<T>(GameObject go) where T : Component
    {
        // The body is added before T, so T's Awake, which Unity runs inside AddComponent, can
        // already find the Rigidbody2D. A gravity scale of 0 leaves all falling to the script's
        // own gravity field, which many tests set.
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        return go.AddComponent<T>();
    }

    // Ground on layer 8, its top at y = top, from x = -50 to 50 unless given.
    protected static GameObject Ground(float top = 0f, float left = -50f, float right = 50f)
    {
        // The centre is the midpoint of left and right, half a unit below top, and the box is 1
        // tall, so its upper face is exactly at top. For example, Ground(0, -3, 10) is centred at
        // x 3.5, is 13 wide and spans -3 to 10.
        GameObject go = Make("Ground", new Vector3((left + right) / 2f, top - 0.5f), "Solid");
        // Layer 8 is the bit that GroundMask selects; the Solid tag is set separately.
        go.layer = 8;
        Box<BoxCollider2D>(go, right - left, 1f, false);
        return go;
    }
    /// <summary>
    /// Equals 256. Scripts given this as their ground or solid mask match only objects on layer 8,
    /// which Ground puts there.
    /// </summary>
    protected const int GroundMask = 1 << 8;
}

public class StoneRainTests : EnemyScene
{
    /// <summary>
    /// P1 stands at x 3 and P2 at x -2, and both spawn points start at the origin.
    /// </summary>
    [Fact]
    public void StonesFallOverEachLivingPlayerEveryCountShootTime()
    {
        Game(2);
        Player p1 = P1(3f);
        P2(-2f);
        TimeOfStoneDown rain = Make("Rain").AddComponent<TimeOfStoneDown>();
        rain.timeOfStoneDown = Engine.Prefab("StoneDown");
        rain.stoneDownSound = Engine.Prefab("Sound");
        rain.stoneDown1P_point = Make("Point1").transform;
        rain.stoneDown2P_point = Make("Point2").transform;
        // No stone by 17.4 s but two by 17.6 s, so the first volley falls inside that 0.2 s
        // window, one stone per living player.
        Engine.Run(17.4f);
        Assert.Equal(0, Count("StoneDown(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(2, Count("StoneDown(Clone)"));
        // Each point is moved above its player: it copies the player's x (3 and -2) and sits at
        // height 15.
        Assert.Equal(new Vector3(3f, 15f, 0f), rain.stoneDown1P_point.position);
        Assert.Equal(new Vector3(-2f, 15f, 0f), rain.stoneDown2P_point.position);
        // With P1 marked dead, the next 7.5 s (25.1 s in all) add exactly one stone, for P2 only.
        // Sounds count one per volley, so there are two.
        p1.isDeath = true;
        Engine.Run(7.5f);
        Assert.Equal(3, Count("StoneDown(Clone)"));
        Assert.Equal(2, Count("Sound(Clone)"));
    }
}

public class AlienRunnerTests : EnemyScene
{
    /// <summary>
    /// The creator's 5.5 s delay runs out within the first 6 s, yet nothing spawns, because the
    /// creator does nothing until an EnemyCreatorON collider switches it on.
    /// </summary>
    [Fact]
    public void CreatorSwitchedOnFacesThePlayerAndSpawnsRunners()
    {
        Game(2);
        P1(-5f);
        GameObject prefab = Engine.Prefab("AlienRunner");
        GameObject creator = Make("Creator");
        Box<BoxCollider2D>(creator);
        AlienRunnerCreator c = creator.AddComponent<AlienRunnerCreator>();
        c.importEnemy = prefab;
        c.createEnemiesDelay = 5.5f;
        Engine.Run(6f);
        Assert.Equal(0, Count("AlienRunner(Clone)"));
        // With the player on the left at x -5, the creator keeps scale 1. The runner prefab itself
        // is expected to have been scaled to 0.3.
        Assert.Equal(new Vector3(1f, 1f, 1f), creator.transform.localScale);
        Assert.Equal(new Vector3(0.3f, 0.3f, 1f), prefab.transform.localScale);
        // The switch is placed on the creator at the origin so the two colliders overlap at once.
        Box<BoxCollider2D>(Make("On", Vector3.zero, "EnemyCreatorON"));
        // isON is true within 0.55 s, the first runner appears between 0.55 s and 0.65 s after the
        // switch, and the second by 4.15 s.
        Engine.Run(0.55f);
        Assert.True(c.isON);
        Assert.Equal(0, Count("AlienRunner(Clone)"));
        Engine.Run(0.1f);
        Assert.Equal(1, Count("AlienRunner(Clone)"));
        Engine.Run(3.5f);
        Assert.Equal(2, Count("AlienRunner(Clone)"));
        // An EnemyCreatorOFF collider on the same spot removes the whole creator within a single
        // step.
        Box<BoxCollider2D>(Make("Off", Vector3.zero, "EnemyCreatorOFF"));
        Engine.Step();
        Assert.True(creator == null);
    }

    // A runner on the ground, left of the stage-7 camera.
    static AlienRunner Runner()
    {
        // The stage-7 camera sits at x 5, and its cameraBounds is its own box, so the runner at x
        // 0 starts left of it.
        GameObject cam = Make("Camera", new Vector3(5f, 0f), "MainCamera");
        cam.AddComponent<CameraControllerState7>().cameraBounds = Box<BoxCollider2D>(cam, 1f, 1f, false);
        Ground();
        // At y 0.5 the runner rests on Ground's top face at 0.
        GameObject go = Make("AlienRunner", new Vector3(0f, 0.5f), "Enemy");
        Box<BoxCollider2D>(go);
        AlienRunner r = Body<AlienRunner>(go);
        // The ground sensor sits under the centre. The cliff and wall sensors sit 0.5 to the
        // right, the side the runner is expected to run toward.
        r.groundSensor = Child(go, "Ground", new Vector3(0f, -0.5f)).transform;
        r.cliffSensor = Child(go, "Cliff", new Vector3(0.5f, -0.5f)).transform;
        r.wallSensor = Child(go, "Wall", new Vector3(0.5f, 0.3f)).transform;
        r.solid = GroundMask;
        return r;
    }

    /// <summary>
    /// At difficulty 2 the runner has 3 HP and moves at +18. After 0.1 s its x is already past 1.
    /// </summary>
    [Fact]
    public void RunnerRunsAtItsSpeedAndDiesToShotsWithKillScore()
    {
        Game(2);
        Player p = P1(-20f);
        AlienRunner r = Runner();
        GameObject go = r.gameObject;
        r.alienRunnerDeath = Engine.Prefab("Death");
        Engine.Run(0.1f);
        Assert.Equal(3, r.HP);
        Assert.Equal(18f, go.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(go.transform.position.x > 1f);
        // A shot of atk 3 matches the 3 HP. Within 0.1 s the runner is destroyed, one Death clone
        // appears and P1's score becomes 6.
        Shot(go.transform.position, 3);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("Death(Clone)"));
        Assert.Equal(6, p.score);
    }

    /// <summary>
    /// Difficulty 1 with character 1 gives moveSpeed 15, used directly as the rightward velocity.
    /// HP stays 3.
    /// </summary>
    [Fact]
    public void OnDifficultyOneTheSecondCharacterMeetsRunnersRunningForwardAtFifteen()
    {
        Game(1, 1);
        P1(-20f);
        AlienRunner r = Runner();
        GameObject go = r.gameObject;
        Engine.Run(0.1f);
        Assert.Equal(3, r.HP);
        Assert.Equal(15f, r.moveSpeed);
        Assert.Equal(15f, go.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(go.transform.position.x > 1f);
    }
}

public class AlienSTests : EnemyScene
{
    [Fact]
    public void SpawnerWaitsWhilePausedThenSpawnsUntilTheCameraSwitchesItOff()
    {
        DontDestroyPlayerSelected game = Game(2);
        // canPause together with isStop holds the spawner. For 2 s no alien appears, even though
        // isON was set by hand.
        game.canPause = true;
        game.isStop = true;
        GameObject creator = Make("Creator");
        Box<BoxCollider2D>(creator);
        AlienSCreator c = creator.AddComponent<AlienSCreator>();
        c.importEnemy = Engine.Prefab("AlienS");
        c.createEnemiesDelay = 5.5f;
        c.isON = true;
        Engine.Run(2f);
        Assert.Equal(0, Count("AlienS(Clone)"));
        game.isStop = false;
        // The first alien appears within 0.6 s of unpausing, about 2.6 s in all, well before the
        // 5.5 s delay.
        Engine.Run(0.6f);
        Assert.Equal(1, Count("AlienS(Clone)"));
        // A MainCamera box at the creator's position turns isON off within 5 s. The count is still
        // one at the end.
        Box<BoxCollider2D>(Make("Camera", Vector3.zero, "MainCamera"));
        Engine.Run(5f);
        Assert.False(c.isON);
        Assert.Equal(1, Count("AlienS(Clone)"));
    }

    /// <summary>
    /// The player stands 3 units to the right of the alien, at the same height.
    /// </summary>
    [Fact]
    public void SuicideAlienWalksToThePlayerAndExplodesTwoSecondsLater()
    {
        Game(2);
        Player p = P1(3f, 0.5f);
        Ground();
        GameObject go = Make("AlienS", new Vector3(0f, 0.5f));
        // The AudioSource starts disabled so the later check proves the script switches it on.
        go.AddComponent<AudioSource>().enabled = false;
        AlienS a = Body<AlienS>(go);
        // moveSpeed starts at -3. After 0.3 s the scale x is -1 and the velocity is +3, so the
        // sign flips to walk toward the player on the right.
        a.moveSpeed = -3f;
        a.ground = GroundMask;
        a.groundSensor = Child(go, "Ground", new Vector3(0f, -0.5f)).transform;
        // The cliff sensor sits on the -x side, matching the negative starting moveSpeed.
        a.cliffSensor = Child(go, "Cliff", new Vector3(-0.5f, -0.5f)).transform;
        a.playerSensor = Box<CircleCollider2D>(Child(go, "Sensor", Vector3.zero));
        a.playerSensor.radius = 1f;
        a.boomAttack = Engine.Prefab("BoomAttack");
        a.boomEffect = Engine.Prefab("BoomEffect");
        Animator anim = Child(go, "Body", Vector3.zero).AddComponent<Animator>();
        GameObject zone = Child(go, "Zone", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(zone);
        zone.AddComponent<AlienS_AttackZone>().alienS = go;
        Engine.Run(0.3f);
        Assert.Equal(5, a.HP);
        Assert.Equal(-1f, go.transform.localScale.x);
        Assert.Equal(3f, go.GetComponent<Rigidbody2D>().velocity.x);
        // By 0.9 s the ReadyBoom flag is set, the sound is on and the walk speed is halved from 3
        // to 1.5.
        Engine.Run(0.6f);
        Assert.True(anim.GetBool("ReadyBoom"));
        Assert.True(go.GetComponent<AudioSource>().enabled);
        Assert.Equal(1.5f, go.GetComponent<Rigidbody2D>().velocity.x);
        // The shot lands on the Enemy-tagged zone child with atk 5, equal to the 5 HP. The zone is
        // untagged within 0.1 s.
        Shot(zone.transform.position, 5);
        Engine.Run(0.1f);
        Assert.Equal("Untagged", zone.tag);
        // Two seconds later the alien is gone and has left one BoomAttack and one BoomEffect, a
        // sum of 2, and P1 scores 6.
        Engine.Run(2f);
        Assert.True(go == null);
        Assert.Equal(2, Count("BoomAttack(Clone)") + Count("BoomEffect(Clone)"));
        Assert.Equal(6, p.score);
    }
}

public class MiniUFOTests : EnemyScene
{
    [Fact]
    public void UfoDropsToThePlayerWandersAndFiresAThreeWaySpread()
    {
        Game(2);
        Player p = P1();
        // A Camera component is added because the camera object here has no box collider.
        Make("Camera", new Vector3(2f, 0f), "MainCamera").AddComponent<Camera>();
        GameObject bullet = Engine.Prefab("UFO_BulletL");
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        bullet.AddComponent<SpriteRenderer>();
        // The bullet prefab gets a zero-gravity body, a sprite renderer and speed 6 before any
        // clone is made, so every clone inherits them.
        bullet.AddComponent<MiniUFO_Bullet>().moveSpeed = 6f;
        GameObject go = Make("MiniUFO", new Vector3(5f, 10f), "Enemy");
        Box<BoxCollider2D>(go);
        MiniUFO u = Body<MiniUFO>(go);
        u.isON = true;
        // Two rotation offsets are used. The test expects three bullets per volley.
        u.rotChange = new[] { 30f, -30f };
        u.countChangeIsUpTime = 1f;
        u.countChangeIsLeftTime = 1f;
        u.countBulletShootTime = 0.5f;
        u.UFO_BulletL = bullet;
        u.UFO_Death = Engine.Prefab("UFO_Death");
        u.UFO_ShootEffect = Engine.Prefab("ShootEffect");
        // After 1.8 s the UFO has dropped from y 10 into the 1.5 to 3.5 band above the player at
        // the origin, with actionStatus 1 and unflipped scale.
        Engine.Run(1.8f);
        Assert.Equal(1, u.actionStatus);
        Assert.InRange(go.transform.position.y, 1.5f, 3.5f);
        Assert.Equal(new Vector3(1f, 1f, 1f), go.transform.localScale);
        // By 8.1 s actionStatus is 3. Exactly three bullets and one shoot effect exist, i.e. one
        // three-way volley.
        Engine.Run(6.3f);
        Assert.Equal(3, u.actionStatus);
        Assert.Equal(3, Count("UFO_BulletL(Clone)"));
        Assert.Equal(1, Count("ShootEffect(Clone)"));
        // Three seconds later none of those bullets remain.
        Engine.Run(3f);
        Assert.Equal(0, Count("UFO_BulletL(Clone)"));
        // An atk 10 shot destroys the UFO, leaves one UFO_Death and gives a score of 1.
        Shot(go.transform.position, 10);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("UFO_Death(Clone)"));
        Assert.Equal(1, p.score);
    }
}

public class SlimeTests : EnemyScene
{
    /// <summary>
    /// Makes n children spaced 0.1 apart in x, starting at 0, and 1 unit above the parent. The big
    /// slime gets 8 of these for crazy shots and 12 for death effects.
    /// </summary>
    static Transform[] Points(GameObject go, int n)
    {
        var points = new Transform[n];
        for (int i = 0; i < n; i++) points[i] = Child(go, "Point" + i, new Vector3(i * 0.1f, 1f)).transform;
        return points;
    }

    [Fact]
    public void BigSlimeShootsTwoVolleysThenDiesIntoFourEggs()
    {
        Game(2);
        Player p = P1(-5f);
        Ground();
        GameObject go = Make("SlimeB", Vector3.zero);
        // The 2 by 2 body's own transform serves as its ground sensor.
        Box<BoxCollider2D>(go, 2f, 2f, false);
        Slime s = Body<Slime>(go);
        s.isON = true;
        s.ground = GroundMask;
        s.groundSensor = go.transform;
        // The shoot point is on the -x side, toward the player at x -5.
        s.shootOneAndTwoPoint = Child(go, "Shoot", new Vector3(-1f, 0f)).transform;
        s.crazyShootPoint = Points(go, 8);
        s.deathEffectPoint = Points(go, 12);
        s.shootBulletL = Engine.Prefab("BulletL");
        s.shootBulletR = Engine.Prefab("BulletR");
        s.countFirstShootTime = 0.5f;
        s.countSecondShootTime = 1f;
        s.slimeB_Death = Engine.Prefab("SlimeDeath");
        s.slimeB_DeathBigSound = Engine.Prefab("BigSound");
        s.slimeEgg = Engine.Prefab("SlimeEgg");
        Animator anim = Child(go, "Body", Vector3.zero).AddComponent<Animator>();
        GameObject zone = Child(go, "Zone", Vector3.zero);
        Box<BoxCollider2D>(zone, 2f, 2f);
        zone.AddComponent<SlimeAttackZone>().slimeMonster = go;
        // At 4.1 s the slime has scale 0.4 and animator ActionStatus 3.
        Engine.Run(4.1f);
        Assert.Equal(new Vector3(0.4f, 0.4f, 1f), go.transform.localScale);
        Assert.Equal(3, anim.GetInteger("ActionStatus"));
        // The first left bullet appears by 4.6 s.
        Engine.Run(0.5f);
        Assert.Equal(1, Count("BulletL(Clone)"));
        // At 7.4 s actionStatus is 4 and there is still one left bullet. A second appears by 7.7
        // s.
        Engine.Run(2.8f);
        Assert.Equal(4, s.actionStatus);
        Assert.Equal(1, Count("BulletL(Clone)"));
        Engine.Run(0.3f);
        Assert.Equal(2, Count("BulletL(Clone)"));
        // atk 40 kills. The death flag is set, ActionStatus becomes 6 and the zone is untagged.
        Shot(go.transform.position, 40);
        Engine.Run(0.1f);
        Assert.True(anim.GetBool("isDeath"));
        Assert.Equal(6, anim.GetInteger("ActionStatus"));
        Assert.Equal("Untagged", zone.tag);
        // ActionStatus holds 6 for 2 s and becomes 7 by 2.4 s. After 1.8 s more the slime is gone,
        // leaving 40 death clones (with 12 points), 4 eggs and a score of 2015.
        Engine.Run(2f);
        Assert.Equal(6, anim.GetInteger("ActionStatus"));
        Engine.Run(0.4f);
        Assert.Equal(7, anim.GetInteger("ActionStatus"));
        Engine.Run(1.8f);
        Assert.True(go == null);
        Assert.Equal(40, Count("SlimeDeath(Clone)"));
        Assert.Equal(4, Count("SlimeEgg(Clone)"));
        Assert.Equal(2015, p.score);
    }

    [Fact]
    public void EggFallsLandsHatchesASmallSlimeAndGoes()
    {
        Ground();
        GameObject go = Make("SlimeEgg", new Vector3(0f, 1f));
        // The capsule starts disabled. After landing it must come back as a trigger.
        go.AddComponent<CapsuleCollider2D>().enabled = false;
        SlimeEgg e = Body<SlimeEgg>(go);
        e.moveSpeed = 1f;
        e.gravity = 5f;
        e.slimeS = Engine.Prefab("SlimeS");
        Animator anim = go.AddComponent<Animator>();
        // After a single step the egg is already tilted, i.e. it spins while airborne.
        Engine.Step();
        Assert.NotEqual(0f, go.transform.rotation.eulerAngles.z);
        // The loop steps until actionStatus leaves 0, i.e. until landing. The 200-step cap makes
        // an egg that never lands fail the asserts instead of hanging.
        for (int i = 0; i < 200 && e.actionStatus == 0; i++) Engine.Step();
        Assert.True(go.GetComponent<CapsuleCollider2D>().isTrigger);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        // On landing the egg is set upright, scaled to 0.4, and its ActionStatus is set to 1.
        Assert.Equal(Quaternion.identity, go.transform.rotation);
        Assert.Equal(new Vector3(0.4f, 0.4f, 1f), go.transform.localScale);
        // One SlimeS appears within 0.5 s. The egg is gone by 2.1 s and the count is still one, so
        // it hatches only once.
        Engine.Run(0.5f);
        Assert.Equal(1, Count("SlimeS(Clone)"));
        Engine.Run(1.6f);
        Assert.True(go == null);
        Assert.Equal(1, Count("SlimeS(Clone)"));
    }

    [Fact]
    public void SmallSlimeWalksJumpAttacksLandsAndDies()
    {
        // There is no Game object here, yet the kill still scores 6.
        Player p = P1(5f);
        Ground();
        GameObject go = Make("SlimeS", new Vector3(0f, 0.5f), "Enemy");
        go.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        Box<BoxCollider2D>(go);
        SlimeS s = Body<SlimeS>(go);
        s.HP = 3;
        s.moveSpeed = 2f;
        s.jumpHeight = 5f;
        s.gravity = 0.1f;
        s.countJumpTime = 1f;
        s.ground = GroundMask;
        s.groundSensor = Child(go, "Ground", new Vector3(0f, -0.5f)).transform;
        s.slimeS_Death = Engine.Prefab("SlimeSDeath");
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        // At 0.5 s the slime walks right toward the player at x 5 at its moveSpeed of 2.
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(2f, 0f), body.velocity);
        // By 1.1 s actionStatus is 1 and the horizontal speed is 5, the jump attack.
        Engine.Run(0.6f);
        Assert.Equal(1, s.actionStatus);
        Assert.Equal(5f, body.velocity.x);
        // By 3.6 s actionStatus is 2 with velocity (-1, 0). A shot of atk 3 against 3 HP then
        // kills it.
        Engine.Run(2.5f);
        Assert.Equal(2, s.actionStatus);
        Assert.Equal(new Vector2(-1f, 0f), body.velocity);
        Shot(go.transform.position, 3);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("SlimeSDeath(Clone)"));
        Assert.Equal(6, p.score);
    }

    [Fact]
    public void SlimeShotsFlyAndOnlyTheStraightOneCanBeShotDown()
    {
        // The straight shot has a collider, the Enemy tag and 2 HP. The falling shot gets no
        // collider at all.
        GameObject normal = Make("SlimeNormalBullet", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(normal);
        SlimeNormalBullet n = Body<SlimeNormalBullet>(normal);
        n.HP = 2;
        n.moveSpeed = -6f;
        n.bulletDeath = Engine.Prefab("BulletDeath");
        GameObject crazy = Make("SlimeCrazyBullet", new Vector3(0f, 20f));
        SlimeCrazyBullet c = Body<SlimeCrazyBullet>(crazy);
        c.moveSpeed = 2f;
        c.gravity = 3f;
        Engine.Run(0.1f);
        Assert.Equal(-6f, normal.GetComponent<Rigidbody2D>().velocity.x);
        // Exact float matches: the vertical speed is expected to be one of five spread values, 0,
        // ±0.22 or ±0.44.
        Assert.Contains(normal.GetComponent<Rigidbody2D>().velocity.y, new[] { 0f, 0.22f, 0.44f, -0.22f, -0.44f });
        // The falling shot starts with horizontal speed between 2 and 6 and rises. With gravity 3
        // it is falling within 3.1 s.
        Assert.InRange(crazy.GetComponent<Rigidbody2D>().velocity.x, 2f, 6f);
        Assert.True(crazy.GetComponent<Rigidbody2D>().velocity.y > 0f);
        // A shot of atk 2 matches the 2 HP. The straight bullet dies and leaves one BulletDeath.
        Shot(normal.transform.position, 2);
        Engine.Run(3f);
        Assert.True(normal == null);
        Assert.Equal(1, Count("BulletDeath(Clone)"));
        Assert.True(crazy.GetComponent<Rigidbody2D>().velocity.y < 0f);
    }
}

public class SnailTests : EnemyScene
{
    [Fact]
    public void SnailCrawlsSpeedsUpAtAQuarterHpAndDiesInALongBlast()
    {
        Game(0);
        Player p = P1(-20f);
        // The stage-8 camera's bounds are its own box at the origin, and the snail starts at x 10.
        GameObject cam = Make("Camera", Vector3.zero, "MainCamera");
        cam.AddComponent<CameraControllerState8>().cameraBounds = Box<BoxCollider2D>(cam, 1f, 1f, false);
        GameObject go = Make("Snail", new Vector3(10f, 0f));
        Snail s = Body<Snail>(go);
        s.snailDeath = Engine.Prefab("SnailDeath");
        // Nine death points, one unit apart, sit 1 unit above the snail.
        s.deathEffectPoint = new Transform[9];
        for (int i = 0; i < 9; i++) s.deathEffectPoint[i] = Child(go, "Point" + i, new Vector3(i, 1f)).transform;
        Animator anim = Child(go, "Body", Vector3.zero).AddComponent<Animator>();
        GameObject zone = Child(go, "Zone", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(zone, 2f, 2f);
        zone.AddComponent<SnailAttackZone>().snail = go;
        s.snailAttackZone = zone;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        Engine.Run(0.1f);
        // At difficulty 0 the snail crawls left at 0.25.
        Assert.Equal(new Vector2(-0.25f, 0f), body.velocity);
        // The starting HP is 230 + 70 = 300. Seventy left is at or below 300/4 = 75, so the snail
        // speeds up: ActionStatus 1 and speed doubled from -0.25 to -0.5.
        Shot(go.transform.position, 230);
        Engine.Run(0.1f);
        Assert.Equal(70f, s.HP);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Assert.Equal(-0.5f, body.velocity.x);
        // The remaining 70 is removed. The death flag is set, the zone is untagged and the snail
        // stops.
        Shot(go.transform.position, 70);
        Engine.Run(0.1f);
        Assert.True(anim.GetBool("isDeath"));
        Assert.Equal("Untagged", zone.tag);
        Assert.Equal(Vector2.zero, body.velocity);
        // 3.5 s later it is gone, with 42 death clones and a score of 5020.
        Engine.Run(3.5f);
        Assert.True(go == null);
        Assert.Equal(42, Count("SnailDeath(Clone)"));
        Assert.Equal(5020, p.score);
    }
}

public class SnowBoomTests : EnemyScene
{
    [Fact]
    public void LauncherSwitchedOnFiresSnowballsThatBurstOnTheGround()
    {
        Game(2);
        Ground();
        GameObject ball = Engine.Prefab("SnowBoom");
        Box<CircleCollider2D>(ball);
        // The prefab gets its body and settings before the launcher clones it.
        SnowBoom b = Body<SnowBoom>(ball);
        b.boomMoveSpeed = 4f;
        b.gravity = 10f;
        b.SnowAction = Engine.Prefab("SnowAction");
        GameObject creator = Make("SnowBoomCreator", new Vector3(0f, 3f));
        Box<BoxCollider2D>(creator);
        SnowBoomCreator c = creator.AddComponent<SnowBoomCreator>();
        c.snowBoom = ball;
        c.countFinish = 3f;
        // For 0.5 s nothing fires because the launcher is off.
        Engine.Run(0.5f);
        Assert.Equal(0, Count("SnowBoom(Clone)"));
        // The switch sits on the launcher at (0, 3).
        Box<BoxCollider2D>(Make("On", new Vector3(0f, 3f), "EnemyCreatorON"), 1f, 1f, false);
        // Within 0.1 s the launcher is on and the first ball is out. Within 0.6 s more the ball
        // has met the ground at y 0 and become one SnowAction. With countFinish 3, the next 3 s
        // bring a second.
        Engine.Run(0.1f);
        Assert.True(c.isON);
        Assert.Equal(1, Count("SnowBoom(Clone)"));
        Engine.Run(0.6f);
        Assert.Equal(0, Count("SnowBoom(Clone)"));
        Assert.Equal(1, Count("SnowAction(Clone)"));
        Engine.Run(3f);
        Assert.Equal(2, Count("SnowAction(Clone)"));
        // This object is untagged; only its name marks it. Overlapping the launcher removes it
        // within 0.1 s.
        Box<BoxCollider2D>(Make("EnemyCreatorOnOFF_Left", new Vector3(0f, 3f)), 1f, 1f, false);
        Engine.Run(0.1f);
        Assert.True(creator == null);
    }
}

public class SpiderTests : EnemyScene
{
    SpiderMonster Spider(GameObject go)
    {
        // The spider's own circle collider has radius 3.
        Box<CircleCollider2D>(go).radius = 3f;
        SpiderMonster s = Body<SpiderMonster>(go);
        s.ground = GroundMask;
        s.groundSensor = Child(go, "Ground", new Vector3(0f, -0.5f)).transform;
        // The cliff sensor is on the -x side, toward the player at x -20.
        s.cliffSensor = Child(go, "Cliff", new Vector3(-0.6f, -0.5f)).transform;
        s.spiderDeath = Engine.Prefab("SpiderDeath");
        s.jumpHeight = 6f;
        s.gravity = 10f;
        GameObject zone = Child(go, "Zone", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(zone);
        zone.AddComponent<SpiderMonsterAttackZone>().spiderMonster = go;
        return s;
    }

    [Fact]
    public void SpiderWakesOnCameraLungesStandsAndDiesToShots()
    {
        Game(1);
        Player p = P1(-20f);
        Ground();
        GameObject go = Make("Spider", new Vector3(0f, 0.5f));
        SpiderMonster s = Spider(go);
        s.countRunTime = 1f;
        s.countActionTime = 100f;
        Animator anim = Child(go, "Body", Vector3.zero).AddComponent<Animator>();
        // A MainCamera box at the spider's position wakes it.
        Box<BoxCollider2D>(Make("Camera", Vector3.zero, "MainCamera"), 1f, 1f, false);
        // By 0.5 s the isON flag is set, and HP is 16 at difficulty 1.
        Engine.Run(0.5f);
        Assert.True(anim.GetBool("isON"));
        Assert.Equal(16, s.HP);
        // By 1.1 s ActionStatus is 1 and the spider lunges left at 9.
        Engine.Run(0.6f);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Assert.Equal(-9f, go.GetComponent<Rigidbody2D>().velocity.x);
        // With countRunTime 1 the lunge ends by 1.9 s, back to ActionStatus 0 and standing still.
        // countActionTime 100 keeps another action from starting.
        Engine.Run(0.8f);
        Assert.Equal(0, anim.GetInteger("ActionStatus"));
        Assert.Equal(0f, go.GetComponent<Rigidbody2D>().velocity.x);
        // An atk 16 shot kills it and gives 1001.
        Shot(go.transform.position, 16);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("SpiderDeath(Clone)"));
        Assert.Equal(1001, p.score);
    }

    [Fact]
    public void SprintingSpiderStandsWhenItsZoneMeetsSolid()
    {
        // Seed 1 fixes the random choice so the action chosen at 0.9 s is the sprint, actionStatus
        // 2.
        Engine.Seed(1);
        Game(1);
        P1(-2f, 0.5f);
        Ground();
        GameObject go = Make("Spider", new Vector3(0f, 0.5f));
        SpiderMonster s = Spider(go);
        s.isON = true;
        s.countRunTime = 100f;
        s.countActionTime = 0.9f;
        // The wall is tagged Solid but left on the default layer, so it is not in the ground mask.
        // It sits at x -8, in the sprint's path.
        Box<BoxCollider2D>(Make("Wall", new Vector3(-8f, 1f), "Solid"), 1f, 2f, false);
        Engine.Run(1f);
        Assert.Equal(2, s.actionStatus);
        Engine.Run(0.5f);
        // By 1.5 s the sprint runs left at 27, three times the 9 of a lunge.
        Assert.Equal(-27f, go.GetComponent<Rigidbody2D>().velocity.x);
        // countRunTime 100 cannot end it, so the return to 0 by 1.8 s comes from the zone meeting
        // the Solid wall.
        Engine.Run(0.3f);
        Assert.Equal(0, s.actionStatus);
    }
}

public class WormTests : EnemyScene
{
    [Fact]
    public void WormWalksToThePlayerWindsUpDashesRestsAndDies()
    {
        Game(2);
        Player p = P1(5f);
        GameObject go = Make("Worm", Vector3.zero);
        go.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        Worm w = Body<Worm>(go);
        w.canAttack = true;
        w.countReadyToAttackTime = 0.5f;
        w.countFinishAttackTime = 0.3f;
        w.countComeBackTime = 0.5f;
        w.playerScan = Box<CircleCollider2D>(go);
        // A circle's radius is scaled by the transform, so 3 / 0.7 ≈ 4.286 gives a world radius of
        // 3. The player at x 5 is out of range at the start.
        w.playerScan.radius = 3f / 0.7f;
        w.wormPoint = Child(go, "WormPoint", new Vector3(0f, 1f)).transform;
        w.wormDeath = Engine.Prefab("WormDeath");
        GameObject zone = Child(go, "Zone", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(zone);
        zone.AddComponent<WormAttackZone>().worm = go;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        // At 0.5 s the worm walks right at 2.
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(2f, 0f), body.velocity);
        // By 1.1 s the player is within 3. actionStatus is 1, canAttack is cleared and the worm
        // stops.
        Engine.Run(0.6f);
        Assert.Equal(1, w.actionStatus);
        Assert.False(w.canAttack);
        Assert.Equal(Vector2.zero, body.velocity);
        // Each later Run matches one timer: 0.5 s of wind-up to the 12-speed dash (status 2), 0.3
        // s to status 3, then 0.5 s back to 0.
        Engine.Run(0.5f);
        Assert.Equal(2, w.actionStatus);
        Assert.Equal(12f, body.velocity.x);
        Engine.Run(0.3f);
        Assert.Equal(3, w.actionStatus);
        Engine.Run(0.5f);
        Assert.Equal(0, w.actionStatus);
        // An atk 12 shot kills it and gives 103.
        Shot(go.transform.position, 12);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("WormDeath(Clone)"));
        Assert.Equal(103, p.score);
    }
}

public class StoneTests : EnemyScene
{
    [Fact]
    public void CameraStartsTheDropperWhoseStoneFallsBouncesAndCanBeShot()
    {
        Game(2);
        Player p = P1(-20f);
        GameObject stone = Engine.Prefab("Stone");
        stone.AddComponent<Rigidbody2D>().gravityScale = 0f;
        // The prefab's body is not simulated, and clones copy that.
        stone.GetComponent<Rigidbody2D>().simulated = false;
        Box<CircleCollider2D>(stone, 1f, 1f, false);
        Stone s = stone.AddComponent<Stone>();
        s.gravity = 10f;
        s.Rebound = 4f;
        s.stoneDeath = Engine.Prefab("StoneDeath");
        Child(stone, "Body", Vector3.zero).AddComponent<Animator>();
        // The platform's top face is at y 0 and it is 4 wide, under the dropper.
        Box<BoxCollider2D>(Make("Platform", new Vector3(0f, -0.5f), "OneWay"), 4f, 1f, false);
        GameObject creator = Make("StoneCreator", new Vector3(0f, 5f));
        Box<BoxCollider2D>(creator);
        creator.AddComponent<StoneCreator>().importStone = stone;
        // No camera for 1 s, so nothing drops.
        Engine.Run(1f);
        // The camera box is placed on the dropper at (0, 5). The stone appears between 1.3 s and
        // 1.5 s after that.
        Box<BoxCollider2D>(Make("Camera", new Vector3(0f, 5f), "MainCamera"), 1f, 1f, false);
        Engine.Run(1.3f);
        Assert.Equal(0, Count("Stone(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(1, Count("Stone(Clone)"));
        GameObject clone = Object.FindObjectOfType<Stone>().gameObject;
        Animator anim = clone.GetComponentInChildren<Animator>();
        // For 1.9 s the clone holds at the dropper's spot with isRun false. By 0.2 s later Rotate
        // is set and its collider is a trigger.
        Engine.Run(1.9f);
        Assert.False(anim.GetBool("isRun"));
        Assert.Equal(new Vector3(0f, 5f, 0f), clone.transform.position);
        Engine.Run(0.2f);
        Assert.True(anim.GetBool("Rotate"));
        Assert.True(clone.GetComponent<CircleCollider2D>().isTrigger);
        // The loop steps until the vertical speed turns positive, i.e. the first frame after the
        // bounce. It is capped at 200 steps.
        for (int i = 0; i < 200 && clone.GetComponent<Rigidbody2D>().velocity.y <= 0f; i++) Engine.Step();
        // With Rebound 4 and gravity 10 the bounce speed is expected to be 3.8 to three decimals,
        // and the stone is near the platform top.
        Assert.Equal(3.8f, clone.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.InRange(clone.transform.position.y, -0.5f, 0.6f);
        // An atk 8 shot kills it and gives 3.
        Shot(clone.transform.position, 8);
        Engine.Run(0.1f);
        Assert.True(clone == null);
        Assert.Equal(1, Count("StoneDeath(Clone)"));
        Assert.Equal(3, p.score);
    }
}

public class StoneDownTests : EnemyScene
{
    static T Block<T>(string name, Vector3 at) where T : MonoBehaviour
    {
        // Blocks are tagged EnemyAttack and given a box and a zero-gravity body.
        GameObject go = Make(name, at, "EnemyAttack");
        Box<BoxCollider2D>(go);
        return Body<T>(go);
    }

    [Fact]
    public void FallingBlockLandsShakesTheCameraScattersDebrisAndPushesThePlayerBack()
    {
        GameObject cam = Make("Camera");
        CameraShakeForStage7 shake = cam.AddComponent<CameraShakeForStage7>();
        shake.comeBackTarget = Make("ComeBack");
        shake.comeBackTarget.AddComponent<CameraShakeComeBack>();
        Ground();
        // This catcher lies below the ground, 100 wide and 20 tall. Debris thrown off the block
        // falls into it, which is why the piece is gone 2 s later.
        Box<BoxCollider2D>(Make("BulletKiller", new Vector3(0f, -15f), "BulletKiller"), 100f, 20f, false);
        GameObject debris = Engine.Prefab("Debris");
        Box<BoxCollider2D>(debris, 0.2f, 0.2f);
        StoneDownEffectGoDown d = Body<StoneDownEffectGoDown>(debris);
        d.moveSpeed = 500f;
        d.gravity = 20f;
        StoneDown b = Block<StoneDown>("StoneDownC", new Vector3(0f, 5f));
        // The block moves through this separate body, not its own. The group's speed is the one
        // checked.
        b.groupMove = Make("Group").AddComponent<Rigidbody2D>();
        b.groupMove.gravityScale = 0f;
        b.moveSpeed = 50f;
        b.stoneDownEffect = debris;
        b.isON = true;
        // Within 0.3 s the group falls faster than 5.
        Engine.Run(0.3f);
        Assert.True(b.groupMove.velocity.y < -5f);
        // By 0.5 s the block has landed: isON is off, the tag is Solid, the group is stopped, the
        // camera is shaking and a debris piece is flying upward.
        Engine.Run(0.2f);
        Assert.False(b.isON);
        Assert.Equal("Solid", b.tag);
        Assert.Equal(Vector2.zero, b.groupMove.velocity);
        Assert.True(shake.isShaking);
        GameObject piece = GameObject.Find("Debris(Clone)");
        Assert.True(piece.GetComponent<Rigidbody2D>().velocity.y > 0f);
        Engine.Run(2f);
        Assert.True(piece == null);
        // The player is placed 0.9 left of the block's centre at its height, with a collider.
        // After 0.1 s of holding D it is expected 1.08 left of the centre, further back than it
        // started.
        Player p = P1(b.transform.position.x - 0.9f, b.transform.position.y, true);
        Engine.Press(KeyCode.D);
        Engine.Run(0.1f);
        Assert.Equal(b.transform.position.x - 1.08f, p.transform.position.x, 3);
    }

    [Fact]
    public void AttackBlockLandsOnlyOnSolidPlaceThenRemovesItsGroup()
    {
        // Ground is also tagged Solid, yet the block is expected to fall through it and stop only
        // on the lower SolidPlace.
        Ground(0f);
        Box<BoxCollider2D>(Make("SolidPlace", new Vector3(0f, -8f), "Solid"), 10f, 1f, false);
        GameObject group = Make("Group");
        StoneDownAttack b = Block<StoneDownAttack>("StoneDownAttack", new Vector3(0f, 3f));
        b.transform.SetParent(group.transform);
        Animator anim = b.gameObject.AddComponent<Animator>();
        b.groupMove = Make("GroupMove").AddComponent<Rigidbody2D>();
        b.groupMove.gravityScale = 0f;
        b.groupDeath = group;
        b.moveSpeed = 50f;
        b.isON = true;
        // After 0.5 s the block is still on and below y 0, i.e. past Ground's top.
        Engine.Run(0.5f);
        Assert.True(b.isON);
        Assert.True(b.transform.position.y < 0f);
        // By 0.8 s it has landed and set LetCountDestroy. The group survives 2.3 s more and is
        // gone within another 0.3 s.
        Engine.Run(0.3f);
        Assert.False(b.isON);
        Assert.True(anim.GetBool("LetCountDestroy"));
        Engine.Run(2.3f);
        Assert.True(group != null);
        Engine.Run(0.3f);
        Assert.True(group == null);
    }
}

public class WallGunnerTests : EnemyScene
{
    [Fact]
    public void GunnerOpensOnThePlayerAimsFromTheSensorBoxAndFiresBursts()
    {
        Game(2);
        Player p = P1(-3f);
        GameObject group = Make("Group");
        GameObject go = Make("WallGunner");
        go.transform.SetParent(group.transform);
        Box<BoxCollider2D>(go);
        WallGunner g = go.AddComponent<WallGunner>();
        g.groupDeath = group;
        g.EnemyBullet = Engine.Prefab("EnemyBullet");
        g.EnemyDie = Engine.Prefab("EnemyDie");
        // Twelve angles in steps of 10. Each index pairs with the shoot point and sensor box of
        // that number.
        g.anglesRotChange = new[] { 0f, 10f, 20f, 30f, 40f, 50f, 60f, 70f, 80f, 90f, 100f, 110f };
        g.ShootPoint1 = Make("ShootPoint1", new Vector3(-0.5f, 0.2f)).transform;
        g.ShootPoint0 = g.ShootPoint2 = g.ShootPoint3 = g.ShootPoint4 = g.ShootPoint5 = g.ShootPoint6 = g.ShootPoint7
            = g.ShootPoint8 = g.ShootPoint9 = g.ShootPoint10 = g.ShootPoint11 = Make("Other").transform;
        // Only sensor box 1 covers the player at x -3. The others share one far box.
        g.P1_SensorRage = Box<BoxCollider2D>(Make("P1", new Vector3(-3f, 0f)), 2f, 2f);
        g.P0_SensorRage = g.P2_SensorRage = g.P3_SensorRage = g.P4_SensorRage = g.P5_SensorRage = g.P6_SensorRage = g.P7_SensorRage
            = g.P8_SensorRage = g.P9_SensorRage = g.P10_SensorRage = g.P11_SensorRage = Box<BoxCollider2D>(Make("Far", new Vector3(100f, 100f)));
        // This radius-5 circle around the origin reaches the player at distance 3.
        g.PlayerSensorRage = Box<CircleCollider2D>(Make("Sensor"));
        g.PlayerSensorRage.radius = 5f;
        g.P3_LeftSensor = Box<CircleCollider2D>(Make("Left", new Vector3(50f, 50f)));
        g.P9_RightSensor = Box<CircleCollider2D>(Make("Right", new Vector3(60f, 50f)));
        Animator anim = go.AddComponent<Animator>();
        // By 0.1 s the group is tagged EnemyWaiting and the opening flag is set. By 0.3 s the
        // gunner sees the player, is tagged Enemy and has set P1.
        Engine.Run(0.1f);
        Assert.Equal("EnemyWaiting", group.tag);
        Assert.True(anim.GetBool("opening"));
        Engine.Run(0.2f);
        Assert.True(g.seeYouNow);
        Assert.Equal("Enemy", go.tag);
        Assert.True(anim.GetBool("P1"));
        // No bullet at 1.65 s, one at 1.8 s and three at 2.2 s: a burst.
        Engine.Run(1.35f);
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        Engine.Run(0.15f);
        Assert.Equal(1, Count("EnemyBullet(Clone)"));
        Engine.Run(0.4f);
        Assert.Equal(3, Count("EnemyBullet(Clone)"));
        Transform bullet = GameObject.Find("EnemyBullet(Clone)").transform;
        // A bullet is spawned at shoot point 1 and turned 10 degrees, which is anglesRotChange[1].
        Assert.Equal(g.ShootPoint1.position, bullet.position);
        Assert.Equal(10f, bullet.rotation.eulerAngles.z, 3);
        // By 4.65 s four bullets exist.
        Engine.Run(2.45f);
        Assert.Equal(4, Count("EnemyBullet(Clone)"));
        // An atk 15 shot removes both the group and the gunner, with one EnemyDie and a score of
        // 352.
        Shot(go.transform.position, 15);
        Engine.Run(0.1f);
        Assert.True(group == null);
        Assert.True(go == null);
        Assert.Equal(1, Count("EnemyDie(Clone)"));
        Assert.Equal(352, p.score);
    }

    [Fact]
    public void GunnerOpenedByPlayerTwoPicksItsDiagonalFromPlayerTwo()
    {
        Game(2);
        // P1 at (-20, -3) is outside the radius-5 sensor. P2 at (-4.5, 2) is at √(20.25 + 4) ≈
        // 4.92, inside it.
        P1(-20f, -3f);
        P2(-4.5f, 2f);
        GameObject go = Make("WallGunner");
        Box<BoxCollider2D>(go);
        WallGunner g = go.AddComponent<WallGunner>();
        g.groupDeath = Make("Group");
        g.EnemyBullet = Engine.Prefab("EnemyBullet");
        g.anglesRotChange = new[] { 0f, 10f, 20f, 30f, 40f, 50f, 60f, 70f, 80f, 90f, 100f, 110f };
        g.ShootPoint2 = Make("ShootPoint2", new Vector3(-0.5f, 0.5f)).transform;
        g.ShootPoint4 = Make("ShootPoint4", new Vector3(-0.5f, -0.5f)).transform;
        g.ShootPoint0 = g.ShootPoint1 = g.ShootPoint3 = g.ShootPoint5 = g.ShootPoint6 = g.ShootPoint7
            = g.ShootPoint8 = g.ShootPoint9 = g.ShootPoint10 = g.ShootPoint11 = Make("Other").transform;
        // Every sensor box is far away, so the diagonal must come from P2's own position. P2 is
        // above the gunner, which gives the upper point 2 rather than the lower point 4.
        g.P0_SensorRage = g.P1_SensorRage = g.P2_SensorRage = g.P3_SensorRage = g.P4_SensorRage = g.P5_SensorRage = g.P6_SensorRage
            = g.P7_SensorRage = g.P8_SensorRage = g.P9_SensorRage = g.P10_SensorRage = g.P11_SensorRage = Box<BoxCollider2D>(Make("Far", new Vector3(100f, 100f)));
        (g.PlayerSensorRage = Box<CircleCollider2D>(Make("Sensor"))).radius = 5f;
        g.P3_LeftSensor = g.P9_RightSensor = Box<CircleCollider2D>(Make("Side", new Vector3(50f, 50f)));
        Animator anim = go.AddComponent<Animator>();
        Engine.Run(0.4f);
        Assert.True(anim.GetBool("P2"));
        Assert.False(anim.GetBool("P4"));
    }
}

public class WaterAttackTests : EnemyScene
{
    [Fact]
    public void WaterRisesWithTheScrollUntilAPathPoint()
    {
        GameObject line = Make("StartLine");
        line.AddComponent<Rigidbody2D>().gravityScale = 0f;
        // The start line moves right at 2.
        line.GetComponent<Rigidbody2D>().velocity = new Vector2(2f, 0f);
        GameObject point = Make("WaterPathPoint1", new Vector3(0f, 3f));
        point.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(point, 1f, 1f, false);
        GameObject go = Make("Water");
        Box<BoxCollider2D>(go);
        WaterAttack w = Body<WaterAttack>(go);
        w.startLineBody = line;
        w.stopPoint1 = point;
        w.isON = true;
        w.upSpeed = 1f;
        // After 1 s the water's velocity is (2, 1): the line's x speed plus upSpeed 1 upward. The
        // stop point gets the same x speed and keeps level with the water in x.
        Engine.Run(1f);
        Assert.Equal(new Vector2(2f, 1f), go.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(2f, point.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(go.transform.position.x, point.transform.position.x, 3);
        // By 2.1 s the water has reached the point at y 3. It switches off, removes the point and
        // keeps only the horizontal speed.
        Engine.Run(1.1f);
        Assert.False(w.isON);
        Assert.True(point == null);
        Assert.Equal(new Vector2(2f, 0f), go.GetComponent<Rigidbody2D>().velocity);
    }
}

public class BoomerTests : EnemyScene
{
    [Fact]
    public void BoomerSwitchedOnLobsBombsThatExplodeAndCanBeHitOnlyWhileUp()
    {
        Game(2);
        Player p = P1(-20f);
        Ground(-1f);
        GameObject boom = Engine.Prefab("BulletBoom");
        // Explosions last 0.5 s.
        boom.AddComponent<BoomerBulletBoom>().Boom_TimeOfDeath = 0.5f;
        GameObject bomb = Engine.Prefab("BoomerBullet");
        Box<BoxCollider2D>(bomb, 0.5f, 0.5f);
        BoomerBullet b = Body<BoomerBullet>(bomb);
        b.BulletSpeed = 8f;
        b.BulletSpinningSpeed = 90f;
        b.gravity = 20f;
        b.bulletBoom = boom;
        GameObject go = Make("Boomer", Vector3.zero, "Enemy");
        BoxCollider2D box = Box<BoxCollider2D>(go);
        Boomer m = Body<Boomer>(go);
        m.BoomerBullet = bomb;
        m.BoomerDeath = Engine.Prefab("BoomerDeath");
        Animator anim = go.AddComponent<Animator>();
        // The switch is untagged; its name alone triggers the boomer.
        Box<BoxCollider2D>(Make("BoomerON"), 1f, 1f, false);
        // Within 0.1 s the boomer is on, with its box disabled and its body not simulated. A shot
        // waiting at the origin therefore cannot hit it yet.
        Engine.Run(0.1f);
        Assert.True(anim.GetBool("isON"));
        Assert.False(box.enabled);
        Assert.False(go.GetComponent<Rigidbody2D>().simulated);
        Shot(Vector3.zero, 4);
        // It survives to 4.7 s. By 4.8 s one bomb is out and the waiting atk-4 shot has killed it,
        // scoring 9.
        Engine.Run(4.6f);
        Assert.True(go != null);
        Engine.Run(0.1f);
        Assert.Equal(1, Count("BoomerBullet(Clone)"));
        Assert.True(go == null);
        Assert.Equal(1, Count("BoomerDeath(Clone)"));
        Assert.Equal(9, p.score);
        // 0.4 s later the bomb has burst into one BulletBoom, which is gone 0.5 s after that,
        // matching Boom_TimeOfDeath.
        Engine.Run(0.4f);
        Assert.Equal(0, Count("BoomerBullet(Clone)"));
        Assert.Equal(1, Count("BulletBoom(Clone)"));
        Engine.Run(0.5f);
        Assert.Equal(0, Count("BulletBoom(Clone)"));
    }
}

public class EnemyRunningTests : EnemyScene
{
    [Fact]
    public void RunnerRunsTurnsAtAWallAndDiesToAShot()
    {
        Game(1);
        Player p = P1(-20f);
        Ground();
        GameObject wall = Make("Wall", new Vector3(-3f, 1f), "Solid");
        // Layer 9 is the bit that r.wall = 1 << 9 = 512 selects.
        wall.layer = 9;
        Box<BoxCollider2D>(wall, 1f, 2f, false);
        GameObject go = Make("EnemyRunning", new Vector3(0f, 0.5f), "Enemy");
        Box<BoxCollider2D>(go);
        EnemyRunning r = Body<EnemyRunning>(go);
        Animator anim = go.AddComponent<Animator>();
        r.moveSpeed = 8f;
        r.jumpHeight = 5f;
        r.gravity = 10f;
        r.ground = GroundMask;
        r.wall = 1 << 9;
        r.groundSensor = Child(go, "Ground", new Vector3(0f, -0.5f)).transform;
        r.cliffSensor = Child(go, "Cliff", new Vector3(-0.6f, -0.5f)).transform;
        r.wallSensor = Child(go, "WallSensor", new Vector3(-0.6f, 0f)).transform;
        r.EnemyDie = Engine.Prefab("EnemyDie");
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        // moveSpeed is 8, yet at difficulty 1 the runner moves left at 6.
        Engine.Run(0.1f);
        Assert.True(anim.GetBool("onGround"));
        Assert.Equal(-6f, body.velocity.x);
        // The wall's right face is at -2.5, so the sensor 0.6 ahead reaches it near x -1.9, about
        // 0.3 s at 6. By 0.6 s the runner is flipped and running right at 6.
        Engine.Run(0.5f);
        Assert.Equal(-1f, go.transform.localScale.x);
        Assert.Equal(6f, body.velocity.x);
        // An atk 2 shot kills it and gives 3.
        Shot(go.transform.position, 2);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("EnemyDie(Clone)"));
        Assert.Equal(3, p.score);
    }
}

public class EyesBallTests : EnemyScene
{
    static GameObject Eye(out GameObject zone)
    {
        GameObject go = Make("EyesBall", new Vector3(0f, 3f));
        // The zero-gravity body is added here because the eye scripts are added directly, not
        // through Body.
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        zone = Child(go, "Zone", Vector3.zero);
        Box<BoxCollider2D>(zone);
        return go;
    }

    [Fact]
    public void YellowEyeWakesDriftsToThePlayerShootsAndDies()
    {
        Game(2);
        Player p = P1();
        // The bullet catcher sits at y 10, 20 wide.
        Box<BoxCollider2D>(Make("BulletKiller", new Vector3(0f, 10f), "BulletKiller"), 20f, 2f, false);
        GameObject magic = Engine.Prefab("MagicBullet");
        Box<BoxCollider2D>(magic, 0.2f, 0.2f);
        Body<EyesBallMagicBullet>(magic).moveSpeed = 5f;
        GameObject go = Eye(out GameObject zone);
        EyesBallMonster e = go.AddComponent<EyesBallMonster>();
        e.playerSensor = Box<CircleCollider2D>(go);
        e.playerSensor.radius = 5f;
        e.EyesMonsterAttackZone = zone;
        e.eyesBallMagicShoot = magic;
        e.EyesMonsterDeath = Engine.Prefab("EyesDeath");
        zone.AddComponent<EyesBallMonsterAttackZone>().GroupDeath = go;
        // After 1 s the eye is on, its zone is tagged Enemy and it has drifted from y 3 down to
        // between 1.8 and 2.
        Engine.Run(1f);
        Assert.True(e.isON);
        Assert.Equal("Enemy", zone.tag);
        Assert.InRange(go.transform.position.y, 1.8f, 2f);
        // By 4.1 s one magic bullet is out. For the next 2 s the eye holds its height and the
        // bullet is removed.
        Engine.Run(3.1f);
        Assert.Equal(1, Count("MagicBullet(Clone)"));
        float y = go.transform.position.y;
        Engine.Run(2f);
        Assert.Equal(y, go.transform.position.y);
        Assert.Equal(0, Count("MagicBullet(Clone)"));
        // An atk 12 shot kills it and gives 805.
        Shot(go.transform.position, 12);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("EyesDeath(Clone)"));
        Assert.Equal(805, p.score);
    }

    [Fact]
    public void BlueEyeHalvesItsSensorOnWakingAndTakesShots()
    {
        // At difficulty 3 the blue eye has 30 HP. On waking its sensor radius is halved from 5 to
        // 2.5.
        Game(3);
        Player p = P1();
        GameObject go = Eye(out GameObject zone);
        EyesBallMonsterBlue e = go.AddComponent<EyesBallMonsterBlue>();
        e.playerSensor = Box<CircleCollider2D>(go);
        e.playerSensor.radius = 5f;
        e.EyesMonsterAttackZone = zone;
        e.EyesMonsterDeath = Engine.Prefab("EyesDeath");
        zone.AddComponent<EyesBallMonsterBlueAttackZone>().GroupDeath = go;
        Engine.Run(0.1f);
        Assert.True(e.isON);
        Assert.Equal(30, e.HP);
        Assert.Equal(2.5f, e.playerSensor.radius);
        Assert.Equal("Enemy", zone.tag);
        // An atk 10 hit leaves 20 HP and gives 5 without a kill.
        Shot(zone.transform.position, 10);
        Engine.Run(0.1f);
        Assert.Equal(20, e.HP);
        Assert.Equal(5, p.score);
    }
}

public class GunMachineTests : EnemyScene
{
    [Fact]
    public void TurretFacesThePlayerOpensAimsFromItsSensorAndShootsPeriodically()
    {
        Game(2);
        Player p = P1(-4f);
        GameObject group = Make("Group");
        GameObject go = Make("E_GunMachine");
        go.transform.SetParent(group.transform);
        Box<BoxCollider2D>(go);
        E_GunMachine g = go.AddComponent<E_GunMachine>();
        g.groupDeath = group;
        g.EnemyBullet = Engine.Prefab("EnemyBullet");
        g.EnemyDie = Engine.Prefab("EnemyDie");
        // The angles are indexed by shoot point 0 to 2.
        g.anglesRotChange = new[] { 65f, 25f, 0f };
        g.PlayerSensorRage = Box<CircleCollider2D>(Make("Sensor"));
        g.PlayerSensorRage.radius = 6f;
        // Only box 1 covers the player at x -4, so index 1 is chosen.
        g.P1_SensorRage = Box<BoxCollider2D>(Make("P1", new Vector3(-4f, 0f)), 2f, 2f);
        g.P0_SensorRage = g.P2_SensorRage = Box<BoxCollider2D>(Make("Far", new Vector3(100f, 100f)));
        g.P1_CircleSensor = Box<CircleCollider2D>(Make("Circle", new Vector3(100f, 100f)));
        g.ShootPoint1 = Make("ShootPoint1", new Vector3(-0.5f, 0.3f)).transform;
        g.ShootPoint0 = g.ShootPoint2 = Make("Other").transform;
        Animator anim = go.AddComponent<Animator>();
        // By 0.05 s the group is tagged EnemyWaiting and keeps scale x 1 with the player on the
        // left. The turret is Enemy-tagged and set to isUP25.
        Engine.Run(0.05f);
        Assert.Equal("EnemyWaiting", group.tag);
        Assert.Equal(1f, group.transform.localScale.x);
        Assert.True(g.seeYouNow);
        Assert.Equal("Enemy", go.tag);
        Assert.True(anim.GetBool("isUP25"));
        // By 0.15 s the first bullet leaves shoot point 1 at 25 degrees, which is
        // anglesRotChange[1]. By 2.15 s there are two.
        Engine.Run(0.1f);
        Assert.Equal(1, Count("EnemyBullet(Clone)"));
        Transform bullet = GameObject.Find("EnemyBullet(Clone)").transform;
        Assert.Equal(g.ShootPoint1.position, bullet.position);
        Assert.Equal(25f, bullet.rotation.eulerAngles.z, 3);
        Engine.Run(2f);
        Assert.Equal(2, Count("EnemyBullet(Clone)"));
        // An atk 30 shot removes the group, with one EnemyDie and a score of 1003.
        Shot(go.transform.position, 30);
        Engine.Run(0.1f);
        Assert.True(group == null);
        Assert.Equal(1, Count("EnemyDie(Clone)"));
        Assert.Equal(1003, p.score);
    }
}

public class MiniCarTests : EnemyScene
{
    [Fact]
    public void CarStartsOnCameraDrivesTurnsAtTheLedgeAndDies()
    {
        Game(2);
        Player p = P1(-20f);
        // This ground spans only x -3 to 10, so its left edge is the ledge.
        Ground(0f, -3f, 10f);
        GameObject go = Make("E_MiniCar", new Vector3(0f, 0.5f));
        Box<BoxCollider2D>(go);
        E_MiniCar c = Body<E_MiniCar>(go);
        c.ground = GroundMask;
        c.wall = 1 << 9;
        c.groundSensor = Child(go, "Ground", new Vector3(-0.6f, -0.5f)).transform;
        c.wallSensor = Child(go, "Wall", new Vector3(-0.6f, 0f)).transform;
        c.MiniCarDeath = Engine.Prefab("MiniCarDeath");
        GameObject zone = Child(go, "Zone", Vector3.zero);
        Box<BoxCollider2D>(zone);
        zone.AddComponent<E_MiniCarAttackZone>().MiniCar = go;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        // Without a camera the car stays still.
        Engine.Run(0.5f);
        Assert.Equal(0f, body.velocity.x);
        // A camera box at the origin switches it on, and it drives left at 4.
        Box<BoxCollider2D>(Make("Camera", Vector3.zero, "MainCamera"), 1f, 1f, false);
        Engine.Run(0.3f);
        Assert.True(c.isON);
        Assert.Equal(-4f, body.velocity.x);
        // The ground sensor 0.6 ahead passes -3 once the car is left of -2.4. Within 0.6 s the car
        // has turned: scale -1, speed +4.
        Engine.Run(0.6f);
        Assert.Equal(-1f, go.transform.localScale.x);
        Assert.Equal(4f, body.velocity.x);
        // An atk 8 shot kills it and gives 31.
        Shot(go.transform.position, 8);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("MiniCarDeath(Clone)"));
        Assert.Equal(31, p.score);
    }
}

public class ThornTests : EnemyScene
{
    [Fact]
    public void SpikesDropEachPeriodAndStandAgainAfterTheirTime()
    {
        GameObject go = Make("Thorn");
        Box<BoxCollider2D>(go, 1f, 1f, false);
        E_Thorn t = go.AddComponent<E_Thorn>();
        t.isStand = true;
        t.countActionTime = 2f;
        t.countResetToZero = true;
        Animator anim = go.AddComponent<Animator>();
        GameObject longGo = Make("ThornLong", new Vector3(5f, 0f));
        Box<BoxCollider2D>(longGo, 1f, 1f, false);
        E_ThornLong l = longGo.AddComponent<E_ThornLong>();
        l.isStand = true;
        l.countActionDelay = 1f;
        l.countActionTime = 3f;
        Animator longAnim = longGo.AddComponent<Animator>();
        // Timeline: both spikes are up at 1.9 s and down at 2.1 s. The short one is up again by
        // 2.6 s while the long one stays down until 3.4 s. Both are down at 4.1 s.
        Engine.Run(1.9f);
        Assert.True(anim.GetBool("isStand") && longAnim.GetBool("isStand"));
        Engine.Run(0.2f);
        Assert.False(anim.GetBool("isStand") || longAnim.GetBool("isStand"));
        Engine.Run(0.5f);
        Assert.True(anim.GetBool("isStand"));
        Assert.False(longAnim.GetBool("isStand"));
        Engine.Run(0.8f);
        Assert.True(longAnim.GetBool("isStand"));
        Engine.Run(0.7f);
        Assert.False(anim.GetBool("isStand") || longAnim.GetBool("isStand"));
    }
}

public class EnemiesBRuleTests : EnemyScene
{
    /// <summary>
    /// Without a Game object the boomer and stone are both destroyed in the first step, with two
    /// death clones in all and a score of 9.
    /// </summary>
    [Fact]
    public void WithoutTheGameStateEnemiesWithPrivateHpDieOnTheirFirstFrame()
    {
        Player p = P1(-20f);
        GameObject boomer = Make("Boomer", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(boomer);
        Body<Boomer>(boomer).BoomerDeath = Engine.Prefab("BoomerDeath");
        GameObject stone = Make("Stone", new Vector3(5f, 0f));
        Box<CircleCollider2D>(stone, 1f, 1f, false);
        Body<Stone>(stone).stoneDeath = Engine.Prefab("StoneDeath");
        Engine.Step();
        Assert.True(boomer == null && stone == null);
        Assert.Equal(2, Count("BoomerDeath(Clone)") + Count("StoneDeath(Clone)"));
        Assert.Equal(9, p.score);
    }

    [Fact]
    public void EnemiesTurnToPlayerTwoWhenPlayerOneIsDeadAndScoreOnlyLivingPlayers()
    {
        Game(2);
        Player p1 = P1(5f);
        // P1 is dead with no lives left, so only P2 at x -5 counts.
        p1.isDeath = true;
        p1.life = 0;
        Player2P p2 = P2(-5f);
        GameObject go = Make("Worm", Vector3.zero);
        Worm w = Body<Worm>(go);
        w.playerScan = Box<CircleCollider2D>(go);
        w.wormPoint = go.transform;
        GameObject zone = Child(go, "Zone", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(zone);
        zone.AddComponent<WormAttackZone>().worm = go;
        // The worm walks toward P2 at 2.
        Engine.Run(0.1f);
        Assert.Equal(-2f, go.GetComponent<Rigidbody2D>().velocity.x);
        // A second-player shot of atk 12 kills it. P2 gets the same 103 as in the worm test, and
        // P1 stays at 0.
        GameObject shot = Make("Bullet2P", go.transform.position, "Bullet2P");
        Box<BoxCollider2D>(shot, 0.2f, 0.2f);
        BulletState2P s = Body<BulletState2P>(shot);
        s.BulletAtk = 12;
        s.bulletFinish = Engine.Prefab("BulletFinish");
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(103, p2.score);
        Assert.Equal(0, p1.score);
    }

    [Fact]
    public void EnemiesKillerRemovesZonedEnemiesWithoutKillScore()
    {
        Game(2);
        Player p = P1(20f, 2f);
        // The stage-8 camera is far left at x -30.
        GameObject cam = Make("Camera", new Vector3(-30f, 0f));
        cam.AddComponent<CameraControllerState8>().cameraBounds = Box<BoxCollider2D>(cam, 1f, 1f, false);
        GameObject snail = Make("Snail", new Vector3(10f, 0f));
        Snail s = Body<Snail>(snail);
        s.snailAttackZone = Child(snail, "Zone", Vector3.zero, "Enemy");
        Box<BoxCollider2D>(s.snailAttackZone);
        s.snailAttackZone.AddComponent<SnailAttackZone>().snail = snail;
        GameObject eye = Make("EyesBall", new Vector3(20f, 3f));
        EyesBallMonster e = Body<EyesBallMonster>(eye);
        (e.playerSensor = Box<CircleCollider2D>(eye)).radius = 2f;
        e.EyesMonsterAttackZone = Child(eye, "Zone", Vector3.zero);
        Box<BoxCollider2D>(e.EyesMonsterAttackZone);
        e.EyesMonsterAttackZone.AddComponent<EyesBallMonsterAttackZone>().GroupDeath = eye;
        Engine.Run(0.1f);
        // The killer spans x 9 to 21, covering both the snail at 10 and the eye at 20.
        GameObject killer = Make("EnemiesKiller", new Vector3(15f, 0f), "EnemiesKiller");
        Box<BoxCollider2D>(killer, 12f, 10f);
        killer.AddComponent<EnemiesKiller>();
        // After one step the eye is gone and the snail's zone is removed, while the snail itself
        // remains. The next step removes the snail. Neither gives any score.
        Engine.Step();
        Assert.True(eye == null && snail != null && s.snailAttackZone == null);
        Engine.Step();
        Assert.True(snail == null);
        Assert.Equal(0, p.score);
    }
}

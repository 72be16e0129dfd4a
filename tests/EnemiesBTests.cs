using UnityEngine;
using Xunit;

// Enemies, part B (issue 10): each job run through the stand-in's frames.
public abstract class EnemyScene : SceneTest
{
    protected static Player P1(float x = 0f, float y = 0f, bool box = false)
    {
        GameObject go = Make("Player", new Vector3(x, y), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (box) Box<BoxCollider2D>(go);
        Player p = go.AddComponent<Player>();
        p.life = 3;
        return p;
    }

    protected static Player2P P2(float x = 0f, float y = 0f)
    {
        GameObject go = Make("Player2P", new Vector3(x, y), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Player2P p = go.AddComponent<Player2P>();
        p.life = 3;
        return p;
    }

    protected static DontDestroyPlayerSelected Game(int difficulty, int selected = 0)
    {
        DontDestroyPlayerSelected g = Make("Game").AddComponent<DontDestroyPlayerSelected>();
        g.difficultyStatus = difficulty;
        g.selected = selected;
        return g;
    }

    // A player's shot: moves by its own BulletSpeed (0 here), so tests place it on the target.
    protected static GameObject Shot(Vector3 at, int atk, string tag = "Bullet")
    {
        GameObject go = Make("Bullet", at, tag);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        BulletState s = go.AddComponent<BulletState>();
        s.BulletAtk = atk;
        s.bulletFinish = Engine.Prefab("BulletFinish");
        return go;
    }

    protected static GameObject Child(GameObject parent, string name, Vector3 local, string tag = "Untagged")
    {
        GameObject go = Make(name, parent.transform.position + local, tag);
        go.transform.SetParent(parent.transform);
        return go;
    }

    protected static T Body<T>(GameObject go) where T : Component
    {
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        return go.AddComponent<T>();
    }

    // Ground on layer 8, its top at y = top, from x = -50 to 50 unless given.
    protected static GameObject Ground(float top = 0f, string tag = "Solid", float left = -50f, float right = 50f)
    {
        GameObject go = Make("Ground", new Vector3((left + right) / 2f, top - 0.5f), tag);
        go.layer = 8;
        Box<BoxCollider2D>(go, right - left, 1f, false);
        return go;
    }
    protected const int GroundMask = 1 << 8;
}

public class StoneRainTests : EnemyScene
{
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
        Engine.Run(17.4f);
        Assert.Equal(0, Count("StoneDown(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(2, Count("StoneDown(Clone)"));
        Assert.Equal(new Vector3(3f, 15f, 0f), rain.stoneDown1P_point.position);
        Assert.Equal(new Vector3(-2f, 15f, 0f), rain.stoneDown2P_point.position);
        p1.isDeath = true;
        Engine.Run(7.5f);
        Assert.Equal(3, Count("StoneDown(Clone)"));
        Assert.Equal(2, Count("Sound(Clone)"));
    }
}

public class AlienRunnerTests : EnemyScene
{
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
        Assert.Equal(new Vector3(1f, 1f, 1f), creator.transform.localScale);
        Assert.Equal(new Vector3(0.3f, 0.3f, 1f), prefab.transform.localScale);
        Box<BoxCollider2D>(Make("On", Vector3.zero, "EnemyCreatorON"));
        Engine.Run(0.55f);
        Assert.True(c.isON);
        Assert.Equal(0, Count("AlienRunner(Clone)"));
        Engine.Run(0.1f);
        Assert.Equal(1, Count("AlienRunner(Clone)"));
        Engine.Run(3.5f);
        Assert.Equal(2, Count("AlienRunner(Clone)"));
        Box<BoxCollider2D>(Make("Off", Vector3.zero, "EnemyCreatorOFF"));
        Engine.Step();
        Assert.True(creator == null);
    }

    [Fact]
    public void RunnerRunsAtItsSpeedAndDiesToShotsWithKillScore()
    {
        Game(2);
        Player p = P1(-20f);
        GameObject cam = Make("Camera", new Vector3(5f, 0f), "MainCamera");
        cam.AddComponent<CameraControllerState7>().cameraBounds = Box<BoxCollider2D>(cam, 1f, 1f, false);
        Ground();
        GameObject go = Make("AlienRunner", new Vector3(0f, 0.5f), "Enemy");
        Box<BoxCollider2D>(go);
        AlienRunner r = Body<AlienRunner>(go);
        r.groundSensor = Child(go, "Ground", new Vector3(0f, -0.5f)).transform;
        r.cliffSensor = Child(go, "Cliff", new Vector3(0.5f, -0.5f)).transform;
        r.wallSensor = Child(go, "Wall", new Vector3(0.5f, 0.3f)).transform;
        r.solid = GroundMask;
        r.alienRunnerDeath = Engine.Prefab("Death");
        Engine.Run(0.1f);
        Assert.Equal(3, r.HP);
        Assert.Equal(18f, go.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(go.transform.position.x > 1f);
        Shot(go.transform.position, 3);
        Engine.Run(0.1f);
        Assert.True(go == null);
        Assert.Equal(1, Count("Death(Clone)"));
        Assert.Equal(6, p.score);
        Assert.Empty(Engine.Errors);
    }
}

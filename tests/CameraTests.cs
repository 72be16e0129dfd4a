using UnityEngine;
using Xunit;

public abstract class CameraSceneTest : PlayersSceneTest
{
    protected static float CamSize { get { return 5f * ((float)Screen.width / (float)Screen.height); } }

    protected static T Cam<T>(float x = 0f, float y = 0f) where T : MonoBehaviour
    {
        GameObject go = Make("Main Camera", new Vector3(x, y, -10f), "MainCamera");
        go.AddComponent<Camera>().orthographicSize = 5f;
        return go.AddComponent<T>();
    }

    protected static BoxCollider2D Bounds(float cx, float cy, float w, float h)
    {
        return Box<BoxCollider2D>(Make("Bounds", new Vector3(cx, cy)), w, h, false);
    }

    protected static T Line<T>(float x, float y, float w, float h) where T : MonoBehaviour
    {
        GameObject go = Make("FinalLine", new Vector3(x, y));
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, w, h);
        return go.AddComponent<T>();
    }

    protected static T Inert<T>(string name) where T : MonoBehaviour
    {
        T c = Make(name).AddComponent<T>();
        c.enabled = false;
        return c;
    }

    protected static DontDestroyPlayerSelected Game()
    {
        DontDestroyPlayerSelected game = Make("Game").AddComponent<DontDestroyPlayerSelected>();
        game.canPause = true;
        return game;
    }

    protected static AudioSource Music<T>(bool on) where T : MonoBehaviour
    {
        GameObject go = Make(typeof(T).Name);
        AudioSource audio = go.AddComponent<AudioSource>();
        audio.enabled = on;
        go.AddComponent<T>();
        return audio;
    }

    protected static float X(Component c) { return c.transform.position.x; }
    protected static float Y(Component c) { return c.transform.position.y; }
    protected static Vector2 V(Component c) { return c.GetComponent<Rigidbody2D>().velocity; }
    protected static void MoveTo(Component c, float x, float y = 0f) { c.transform.position = new Vector3(x, y); }
}

public class Stage1CameraTests : CameraSceneTest
{
    CameraController Camera1(float x = 0f)
    {
        CameraController cam = Cam<CameraController>(x);
        cam.cameraBounds = Bounds(50f, 0f, 100f, 20f);
        cam.isFollowing = true;
        cam.LeftBorder = Make("LeftBorder");
        cam.BulletKillerLeft = Make("KillerLeft");
        cam.BulletKillerRight = Make("KillerRight");
        cam.BulletKillerTop = Make("KillerTop");
        cam.BulletKillerDown = Make("KillerDown");
        return cam;
    }

    [Fact]
    public void Stage1CameraFollowsThePlayerRightwardsWithinItsBounds()
    {
        Player p = P1(20f);
        Line<s1_FinalLine>(500f, 0f, 1f, 20f);
        CameraController cam = Camera1();
        Engine.Step();
        Assert.Equal(20f, X(cam), 3);
        Assert.Equal(20f - CamSize, X(cam.LeftBorder.transform), 3);
        Assert.Equal(new Vector3(20f - CamSize - 1f, 0f), cam.BulletKillerLeft.transform.position);
        Assert.Equal(new Vector3(20f + CamSize + 1f, 0f), cam.BulletKillerRight.transform.position);
        Assert.Equal(new Vector3(20f - CamSize, 12f), cam.BulletKillerTop.transform.position);
        Assert.Equal(new Vector3(20f + CamSize, -12f), cam.BulletKillerDown.transform.position);
        MoveTo(p, 10f);
        Engine.Step();
        Assert.Equal(20f, X(cam), 3);
        MoveTo(p, 99f);
        Engine.Step();
        Assert.Equal(100f - CamSize, X(cam), 3);
    }

    [Fact]
    public void Stage1LineScrollsTheCameraRightFor3Point3Seconds()
    {
        Player p = P1(0f);
        s1_FinalLine line = Line<s1_FinalLine>(30f, 0f, 1f, 20f);
        line.srceenMoveSpeed = 4f;
        CameraController cam = Camera1();
        DontDestroyPlayerSelected game = Game();
        Engine.Step();
        MoveTo(p, 30f);
        Engine.Step();
        Assert.Equal(4f, V(line).x, 3);
        Assert.False(cam.isFollowing);
        Assert.True(cam.autoRunRight);
        Assert.False(game.canPause);
        Engine.Run(1f);
        Assert.Equal(X(line), X(cam), 3);
        Engine.Run(2.4f);
        Assert.Equal(Vector2.zero, V(line));
        Assert.InRange(X(line), 43f, 43.4f);
        Assert.Equal(X(line), X(cam), 3);
    }

    [Fact]
    public void InTwoPlayerTheStage1CameraAndLineWaitForTheRearPlayer()
    {
        Player one = P1(20f);
        Player2P two = P2(15f);
        one.life = two.life = 1;
        s1_FinalLine line = Line<s1_FinalLine>(30f, 0f, 1f, 20f);
        line.srceenMoveSpeed = 4f;
        CameraController cam = Camera1();
        Engine.Step();
        Assert.Equal(15f, X(cam), 3);
        MoveTo(one, 30f);
        Engine.Step();
        Assert.Equal(0f, V(line).x);
        MoveTo(one, 32f);
        MoveTo(two, 30f);
        Engine.Step();
        Assert.Equal(4f, V(line).x, 3);
    }
}

public class Stage2CameraTests : CameraSceneTest
{
    CameraControllerState2 Camera2()
    {
        CameraControllerState2 cam = Cam<CameraControllerState2>();
        cam.cameraBounds = Bounds(0f, 50f, 40f, 100f);
        cam.isFollowing = true;
        cam.LeftBorder = Make("LeftBorder");
        cam.RightBorder = Make("RightBorder");
        cam.UnderDeathZone = Make("DeathZone");
        cam.BulletKillerLeft = Make("KillerLeft", default(Vector3), "BulletKiller");
        cam.BulletKillerTop = Make("KillerTop", default(Vector3), "BulletKiller");
        return cam;
    }

    [Fact]
    public void Stage2CameraClimbsWithTheHighestPlayerInsideItsBounds()
    {
        Player one = P1(0f, 20f);
        P2(0f, 30f);
        Line<s2_FinalLine>(0f, 500f, 40f, 1f);
        CameraControllerState2 cam = Camera2();
        Engine.Step();
        Assert.Equal(30f, Y(cam), 3);
        Assert.Equal(new Vector3(-CamSize, 30f), cam.LeftBorder.transform.position);
        Assert.Equal(new Vector3(CamSize, 30f), cam.RightBorder.transform.position);
        Assert.Equal(new Vector3(0f, 30f - CamSize), cam.UnderDeathZone.transform.position);
        Assert.Equal(new Vector3(-CamSize, 42f), cam.BulletKillerTop.transform.position);
        MoveTo(one, 0f, 200f);
        Engine.Step();
        Assert.Equal(100f - CamSize, Y(cam), 3);
    }

    [Fact]
    public void Stage2LineClearsTheScreenClimbsAndBringsBoss2()
    {
        Player p = P1(0f, 20f);
        s2_FinalLine line = Line<s2_FinalLine>(0f, 40f, 40f, 1f);
        line.srceenMoveSpeed = 3f;
        line.BossStart = Engine.Prefab("BossStart");
        line.Boss2_Position = Make("Boss2Position", new Vector3(5f, 60f)).transform;
        GameObject gone = Make("OldCreator"), comes = Make("NewCreator");
        comes.SetActive(false);
        line.deleteCreator = new[] { gone };
        line.activeCreator = new[] { comes };
        GameObject enemy = Make("Enemy", new Vector3(0f, 70f), "Enemy");
        GameObject spawner = Make("Spawner", new Vector3(0f, 70f), "EnemyCreator");
        CameraControllerState2 cam = Camera2();
        DontDestroyPlayerSelected game = Game();
        Engine.Step();
        MoveTo(p, 0f, 40f);
        Engine.Step();
        Assert.True(enemy == null && spawner == null && cam.BulletKillerLeft == null);
        Assert.Equal(3f, V(line).y, 3);
        Assert.False(cam.isFollowing);
        Assert.True(cam.autoRunUp);
        Assert.False(game.canPause);
        MoveTo(p, 0f, 0f);
        Engine.Run(1f);
        Assert.Equal(Y(line), Y(cam), 3);
        Engine.Run(1.32f);
        Assert.Equal(Vector2.zero, V(line));
        Engine.Run(2.6f);
        Assert.Equal(0, Count("BossStart(Clone)"));
        Engine.Run(0.1f);
        Assert.True(gone == null && comes.activeSelf);
        Assert.Equal(new Vector3(5f, 60f), GameObject.Find("BossStart(Clone)").transform.position);
        Assert.Empty(Engine.Errors);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// Stage 6: cameras, mini-bosses 1 and 2, boss 6 and the final boss's two forms (issue 12).
public class Stage6Tests : SceneTest
{
    static Player P1(Vector3 pos, bool collider = false)
    {
        GameObject go = Make("Player", pos, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (collider) Box<BoxCollider2D>(go);
        Player p = go.AddComponent<Player>();
        p.life = 3;
        return p;
    }

    static Player2P P2(Vector3 pos, bool collider = false)
    {
        GameObject go = Make("Player2P", pos, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        if (collider) Box<BoxCollider2D>(go);
        Player2P p = go.AddComponent<Player2P>();
        p.life = 3;
        return p;
    }

    // The stage-6 camera; its Start needs an s6_FinalLine in the scene.
    static CameraControllerState6 Cam(Vector3 pos)
    {
        if (Object.FindObjectOfType<s6_FinalLine>() == null) Make("FinalLine", new Vector3(50f, 0f, 0f)).AddComponent<s6_FinalLine>();
        CameraControllerState6 cam = Make("Main Camera", pos, "MainCamera").AddComponent<CameraControllerState6>();
        cam.cameraBounds = Box<BoxCollider2D>(Make("CameraBounds"), 30f, 20f, false);
        cam.cameraBounds.enabled = false;
        return cam;
    }

    // A player's shot: a weapon-state component of the tag's kind, overlapping what it should hit.
    static GameObject Shot(string tag, int atk, Vector3 pos)
    {
        GameObject go = Make("Shot", pos, tag);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        if (tag == "Bullet") { BulletState s = go.AddComponent<BulletState>(); s.BulletAtk = atk; s.bulletFinish = Engine.Prefab("ShotFinish"); }
        if (tag == "Bullet2P") { BulletState2P s = go.AddComponent<BulletState2P>(); s.BulletAtk = atk; s.bulletFinish = Engine.Prefab("ShotFinish"); }
        if (tag == "BOOM") { BoomState s = go.AddComponent<BoomState>(); s.boomATK = atk; s.BoomFinish = Engine.Prefab("ShotFinish"); }
        return go;
    }

    static Transform Point(string name, Vector3 pos, Transform parent = null)
    {
        Transform t = Make(name, pos).transform;
        if (parent != null) t.SetParent(parent);
        return t;
    }

    static Rigidbody2D Body(GameObject go)
    {
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
        return rb;
    }

    static int Clones(string name) { return Count(name + "(Clone)"); }

    static DontDestroyPlayerSelected State(int difficulty, int selected)
    {
        DontDestroyPlayerSelected s = Make("GameState").AddComponent<DontDestroyPlayerSelected>();
        s.difficultyStatus = difficulty;
        s.selected = selected;
        return s;
    }

    // ---------- J1-J3: cameras ----------

    [Fact]
    public void Camera6FollowsThePlayerRightAndUpThenAutoScrollsWithTheMiniBossLine()
    {
        Player p = P1(Vector3.zero);
        CameraControllerState6 cam = Cam(new Vector3(0f, 0f, -10f));
        cam.isFollowing = true;
        cam.isFollowingY = true;
        Engine.Step();
        p.transform.position = new Vector3(3f, 2f, 0f);
        Engine.Step();
        Assert.Equal(new Vector3(3f, 2f, -10f), cam.transform.position);
        p.transform.position = new Vector3(1f, -1f, 0f);
        Engine.Step();
        Assert.Equal(new Vector3(3f, 2f, -10f), cam.transform.position);
        cam.isY_UPandDown = true;
        Engine.Step();
        Assert.Equal(-1f, cam.transform.position.y, 3);

        cam.s6_miniBossLine1 = Make("MiniBossLine", new Vector3(6f, 0f, 0f)).transform;
        Make("MiniBoss1").AddComponent<s6_MiniBoss1>();
        cam.autoRunRight = true;
        Engine.Step();
        Assert.Equal(6f, cam.transform.position.x, 3);
        Object.Destroy(Object.FindObjectOfType<s6_MiniBoss1>().gameObject);
        Engine.Step();
        Engine.Step();
        Assert.Equal(50f, cam.transform.position.x, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Camera6WithTwoPlayersFollowsTheRearOneAndPlayer2PWhenPlayer1IsDead()
    {
        Player p = P1(new Vector3(4f, 0f, 0f));
        Player2P p2 = P2(new Vector3(2f, 3f, 0f));
        CameraControllerState6 cam = Cam(new Vector3(0f, 0f, -10f));
        cam.isFollowing = true;
        cam.isFollowingY = true;
        Engine.Step();
        Assert.Equal(new Vector3(2f, 0f, -10f), cam.transform.position);
        p.life = 0;
        p2.transform.position = new Vector3(6f, 3f, 0f);
        Engine.Step();
        Assert.Equal(new Vector3(4f, 3f, -10f), cam.transform.position);
        Assert.Empty(Engine.Errors);
    }

    static GameObject Probe(string name)
    {
        GameObject go = Make(name);
        Box<BoxCollider2D>(go, 0.5f, 0.5f);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        go.AddComponent<S6_CameraChange>();
        return go;
    }

    static void Marker(string name, string tag, Vector3 pos) { Box<BoxCollider2D>(Make(name, pos, tag), 1f, 10f); }

    [Fact]
    public void CameraMarkersSwitchFollowingInAOnePlayerGame()
    {
        Player p = P1(new Vector3(-10f, 0f, 0f));
        CameraControllerState6 cam = Cam(new Vector3(-10f, 0f, -10f));
        GameObject probe = Probe("ChangeCameraTrigger(FollowPlayer)");
        Marker("FollowY_ON", "CameraFollowY", new Vector3(5f, 0f, 0f));
        Marker("FollowX_OFF", "CameraFollowX", new Vector3(10f, 0f, 0f));
        Marker("ChangeUPandDownON", "CameraFollowY", new Vector3(15f, 0f, 0f));
        cam.isFollowing = true;
        Engine.Step();
        Assert.Equal(p.transform.position, probe.transform.position);
        p.transform.position = new Vector3(5f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.True(cam.isFollowingY);
        Assert.True(cam.isFollowing);
        p.transform.position = new Vector3(10f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.False(cam.isFollowing);
        p.transform.position = new Vector3(15f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.True(cam.isY_UPandDown);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FollowXMarkersObeyOnlyTheRearPlayersProbeWhileBothPlayersLive()
    {
        Player p = P1(new Vector3(0f, 0f, 0f));
        Player2P p2 = P2(new Vector3(10f, 0f, 0f));
        CameraControllerState6 cam = Cam(new Vector3(-10f, 0f, -10f));
        Probe("ChangeCameraTrigger(FollowPlayer)");
        Probe("ChangeCameraTrigger(FollowPlayer)2P");
        Marker("FollowX_OFF", "CameraFollowX", new Vector3(10f, 0f, 0f));
        cam.isFollowing = true;
        Engine.Run(0.1f);
        Assert.True(cam.isFollowing);   // the front player's probe is on it
        p.transform.position = new Vector3(9.8f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.False(cam.isFollowing);  // the rear player reaches it

        cam.isFollowing = true;
        p.life = 0;                     // player 1 dead: the other branch, any probe counts
        p.transform.position = new Vector3(-20f, 0f, 0f);
        p2.transform.position = new Vector3(-20f, 0f, 0f);
        Engine.Run(0.1f);
        p2.transform.position = new Vector3(10f, 0f, 0f);
        Engine.Run(0.1f);
        Assert.False(cam.isFollowing);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CameraShakeJittersForItsTimeThenSnapsBackToTheComeBackPoint()
    {
        CameraControllerState6 cam = Cam(new Vector3(0f, 0f, -10f));
        CameraShakeComeBack back = Make("ComeBack", new Vector3(2f, 1f, 1f)).AddComponent<CameraShakeComeBack>();
        back.startFollowCamera = true;
        CameraShakeForS6MiniBoss2 shake = Make("Shake", new Vector3(0f, 0f, -10f)).AddComponent<CameraShakeForS6MiniBoss2>();
        shake.comeBackTarget = back.gameObject;
        shake.smoothTimeX = shake.smoothTimeY = 0.1f;
        Engine.Step();
        Assert.Equal(cam.transform.position, back.transform.position);   // follows the camera until shaking
        back.transform.position = new Vector3(2f, 1f, 1f);
        shake.ShakeCameraFunction(0.5f, 1.5f);
        Assert.False(back.startFollowCamera);
        Assert.True(shake.isShaking);
        Engine.Run(1f);
        Assert.True(shake.isShaking);
        Assert.NotEqual(new Vector3(2f, 1f, -10f), shake.transform.position);
        Engine.Run(0.6f);
        Assert.False(shake.isShaking);
        Assert.Equal(new Vector3(2f, 1f, -10f), shake.transform.position);
        Assert.Equal(new Vector3(2f, 1f, 1f), back.transform.position);
        Assert.Empty(Engine.Errors);
    }
}

using UnityEngine;
using Xunit;

public abstract class CameraSceneTest : PlayersSceneTest
{
    /// <summary>
    /// Horizontal half-width of the view. An orthographic size of 5 is the half-height, so it is
    /// scaled by the screen aspect; on a 16:9 screen this gives about 8.889.
    /// </summary>
    protected static float CamSize { get { return 5f * ((float)Screen.width / (float)Screen.height); } }

    /// <summary>
    /// The camera keeps z -10 so the scene in front of it stays visible, and gets the MainCamera
    /// tag. The Camera is added before T, so T's start-up code already sees the size-5 orthographic
    /// camera.
    /// </summary>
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

    /// <summary>
    /// The body has zero gravity, so the line moves only by the velocity its script sets, which the
    /// facts read through V.
    /// </summary>
    protected static T Line<T>(float x, float y, float w, float h) where T : MonoBehaviour
    {
        GameObject go = Make("FinalLine", new Vector3(x, y));
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, w, h);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Disabled right after it is added, so Unity never calls its Update. It exists only to be
    /// found or flagged by the scripts under test, and the facts read its isON and similar fields.
    /// </summary>
    protected static T Inert<T>(string name) where T : MonoBehaviour
    {
        T c = Make(name).AddComponent<T>();
        c.enabled = false;
        return c;
    }

    /// <summary>
    /// canPause starts true so that a fact can prove a final line turned pausing off.
    /// </summary>
    protected static DontDestroyPlayerSelected Game()
    {
        DontDestroyPlayerSelected game = Make("Game").AddComponent<DontDestroyPlayerSelected>();
        game.canPause = true;
        return game;
    }

    /// <summary>
    /// The GameObject is named after T, and the AudioSource is added before T. The returned
    /// source's enabled flag is what facts check to see stage music swapped for boss music.
    /// </summary>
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
    /// <summary>
    /// Reads the Rigidbody2D velocity; this throws if the component has no body, so use it only on
    /// lines, runners and players.
    /// </summary>
    protected static Vector2 V(Component c) { return c.GetComponent<Rigidbody2D>().velocity; }
    protected static void MoveTo(Component c, float x, float y = 0f) { c.transform.position = new Vector3(x, y); }
}

public class Stage1CameraTests : CameraSceneTest
{
    /// <summary>
    /// The bounds span x 0 to 100 and y -10 to 10, so a camera follows freely until it is within
    /// CamSize of either end. The five helper objects start at the origin and are expected to be
    /// repositioned around the camera every step.
    /// </summary>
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
        // The first step snaps the camera to the player at 20. The left border sits at the left
        // view edge, and the side killers sit one unit beyond each edge. Top and bottom killers
        // are at y 12 and -12 with x on the left and right edge respectively.
        Assert.Equal(20f, X(cam), 3);
        Assert.Equal(20f - CamSize, X(cam.LeftBorder.transform), 3);
        Assert.Equal(new Vector3(20f - CamSize - 1f, 0f), cam.BulletKillerLeft.transform.position);
        Assert.Equal(new Vector3(20f + CamSize + 1f, 0f), cam.BulletKillerRight.transform.position);
        Assert.Equal(new Vector3(20f - CamSize, 12f), cam.BulletKillerTop.transform.position);
        Assert.Equal(new Vector3(20f + CamSize, -12f), cam.BulletKillerDown.transform.position);
        MoveTo(p, 10f);
        Engine.Step();
        // Moving the player back to 10 must not pull the camera left: stage 1 only scrolls
        // forward.
        Assert.Equal(20f, X(cam), 3);
        MoveTo(p, 99f);
        Engine.Step();
        // At 99 the target is past the right edge, so x is clamped to 100 minus CamSize and the
        // view never shows beyond the bounds.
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
        // Reaching the line at 30 hands control to it: it moves at srceenMoveSpeed 4, following
        // stops, auto-run starts and pausing is locked.
        Assert.Equal(4f, V(line).x, 3);
        Assert.False(cam.isFollowing);
        Assert.True(cam.autoRunRight);
        Assert.False(game.canPause);
        Engine.Run(1f);
        // While scrolling, the camera x tracks the line rather than the player.
        Assert.Equal(X(line), X(cam), 3);
        Engine.Run(2.4f);
        Assert.Equal(Vector2.zero, V(line));
        // After about 3.4 s more the line has stopped. A 3.3 s run at 4 per second gives 30 + 13.2
        // = 43.2, inside the checked 43 to 43.4 window.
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
        // With both players alive, the camera follows the rear player at 15, not the leader at 20.
        Assert.Equal(15f, X(cam), 3);
        MoveTo(one, 30f);
        Engine.Step();
        // Only the front player touches the line, so it stays still; it starts only once the rear
        // player at 30 reaches it too.
        Assert.Equal(0f, V(line).x);
        MoveTo(one, 32f);
        MoveTo(two, 30f);
        Engine.Step();
        Assert.Equal(4f, V(line).x, 3);
    }
}

public class Stage2CameraTests : CameraSceneTest
{
    /// <summary>
    /// Vertical stage: the bounds span x -20 to 20 and y 0 to 100. The two killers carry the
    /// BulletKiller tag so the stage-2 line can clear them by tag.
    /// </summary>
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
        // The camera climbs to the higher player, y 30, ignoring the one at 20. The side borders
        // are set CamSize to either side at that height, the death zone CamSize below it, and the
        // top killer 12 above it.
        Assert.Equal(30f, Y(cam), 3);
        Assert.Equal(new Vector3(-CamSize, 30f), cam.LeftBorder.transform.position);
        Assert.Equal(new Vector3(CamSize, 30f), cam.RightBorder.transform.position);
        Assert.Equal(new Vector3(0f, 30f - CamSize), cam.UnderDeathZone.transform.position);
        Assert.Equal(new Vector3(-CamSize, 42f), cam.BulletKillerTop.transform.position);
        MoveTo(one, 0f, 200f);
        Engine.Step();
        // A player at 200 clamps y to 100 minus CamSize, the top of the bounds less that margin.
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
        // gone is expected to be destroyed and comes, created inactive, to be activated when the
        // boss arrives.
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
        // Unity's overloaded == reports destroyed objects as null. Touching the line at y 40 must
        // remove the Enemy and EnemyCreator tagged objects and the BulletKiller-tagged left
        // killer.
        Assert.True(enemy == null && spawner == null && cam.BulletKillerLeft == null);
        Assert.Equal(3f, V(line).y, 3);
        Assert.False(cam.isFollowing);
        Assert.True(cam.autoRunUp);
        Assert.False(game.canPause);
        // The player is pulled back to the bottom so the next check proves the camera y follows
        // the line, not the player.
        MoveTo(p, 0f, 0f);
        Engine.Run(1f);
        Assert.Equal(Y(line), Y(cam), 3);
        // About 2.32 s after the start the line has stopped climbing.
        Engine.Run(1.32f);
        Assert.Equal(Vector2.zero, V(line));
        Engine.Run(2.6f);
        // The boss is not spawned during the first 2.6 s after stopping, but appears within the
        // next 0.1 s at Boss2_Position (5, 60), with the creators swapped at the same time.
        Assert.Equal(0, Count("BossStart(Clone)"));
        Engine.Run(0.1f);
        Assert.True(gone == null && comes.activeSelf);
        Assert.Equal(new Vector3(5f, 60f), GameObject.Find("BossStart(Clone)").transform.position);
        Assert.Empty(Engine.Errors);
    }
}

public class Stage3RunnerTests : CameraSceneTest
{
    /// <summary>
    /// The game's difficultyStatus is set before the runner is added, so the runner can read it on
    /// start. The runner body has zero gravity, so only its scripted velocity moves it.
    /// </summary>
    static CameraState3Runner Runner(int difficulty)
    {
        Game().difficultyStatus = difficulty;
        GameObject go = Make("Runner", new Vector3(-100f, 0f));
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        return go.AddComponent<CameraState3Runner>();
    }

    [Fact]
    public void RunnerRunsAtTheDifficultySpeedAndTheStage3CameraFollowsIt()
    {
        P1(0f);
        CameraState3Runner runner = Runner(2);
        MoveTo(runner, 0f);
        CameraControllerState3 cam = Cam<CameraControllerState3>();
        cam.cameraBounds = Bounds(0f, 0f, 100f, 20f);
        cam.isFollowing = true;
        cam.autoRunRight = true;
        Engine.Step();
        // At difficulty 2 the runner moves at 3.5 per second. It starts at x 0 here, so after
        // about one more second it and the camera are near 3.5.
        Assert.Equal(3.5f, V(runner).x, 3);
        Engine.Run(1f);
        Assert.Equal(X(runner), X(cam), 3);
        Assert.InRange(X(cam), 3.4f, 3.6f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RunnerStopsForAnAttackingCarAndForGoodAtBoss3()
    {
        CameraState3Runner runner = Runner(3);
        Engine.Step();
        // At difficulty 3 the speed is 5.
        Assert.Equal(5f, V(runner).x, 3);
        Inert<EnemyCar>("Car");
        AttackZone zone = Inert<AttackZone>("AttackZone");
        zone.tag = "Enemy";
        // The runner halts while an EnemyCar exists together with an AttackZone tagged Enemy, and
        // resumes once that tag is cleared.
        Engine.Step();
        Assert.Equal(0f, V(runner).x);
        zone.tag = "Untagged";
        Engine.Step();
        Assert.Equal(5f, V(runner).x, 3);
        Boss3 boss = Inert<Boss3>("Boss3");
        Engine.Step();
        // The runner must notice Boss3 in one step and then stay stopped after the boss is
        // destroyed.
        Object.Destroy(boss.gameObject);
        Engine.Run(0.1f);
        Assert.Equal(0f, V(runner).x);
    }

    [Fact]
    public void RunnerWallsPushAPlayerHoldingLeftAndCarryHimAtFiveTimesTheRunner()
    {
        Player one = P1(0f);
        one.moveSpeed = 6f;
        one.KeyLeft = 1f;
        Player2P two = P2(20f);
        two.moveSpeed = 6f;
        two.KeyLeft = 1f;
        CameraState3Runner runner = Runner(1);
        // Each wall overlaps its player as a trigger: the runner wall covers player one at 0, and
        // the stage-4 wall covers player two at 20.
        Solid("Wall3", 0f).AddComponent<CameraState3RunnerWall>().GetComponent<BoxCollider2D>().isTrigger = true;
        Solid("Wall4", 20f).AddComponent<CameraState4Wall>().GetComponent<BoxCollider2D>().isTrigger = true;
        Engine.Step();
        // A player pressing left inside a wall gets moveSpeed -3, so holding left pushes him
        // right. After the first step player one is at 0.25 and player two at 20.35.
        Assert.Equal(-3f, one.moveSpeed);
        Assert.Equal(0.25f, X(one), 3);
        Assert.Equal(20.35f, X(two), 3);
        Engine.Step();
        // Next both are carried at 15 per second, the five times runner speed named in the fact,
        // which implies a runner speed of 3 at difficulty 1.
        Assert.Equal(15f, V(one).x, 3);
        Assert.Equal(15f, V(two).x, 3);
        Assert.Equal(0.5f, X(one), 3);
        Engine.Run(0.04f);
        // About 0.04 s later the carry ends: velocity is zero and moveSpeed is back to its 6.
        Assert.Equal(Vector2.zero, V(one));
        Assert.Equal(6f, one.moveSpeed);
    }
}

public class Stage4ScrollTests : CameraSceneTest
{
    /// <summary>
    /// Follow starts off here; each fact either enables it or expects a trigger to.
    /// </summary>
    static CameraControllerState4 Camera4()
    {
        CameraControllerState4 cam = Cam<CameraControllerState4>();
        cam.cameraBounds = Bounds(0f, 0f, 100f, 20f);
        return cam;
    }

    [Fact]
    public void Stage4StartTriggerTurnsTheCamerasFollowOn()
    {
        Player p = P1(0f);
        Line<s4_FinalLine>(500f, 0f, 1f, 20f);
        CameraControllerState4 cam = Camera4();
        CameraControllerState8 cam8 = Inert<CameraControllerState8>("Camera8");
        GameObject start = Solid("StartTrigger", 5f);
        start.GetComponent<BoxCollider2D>().isTrigger = true;
        start.AddComponent<StageFourFixedStartCameraProblem>();
        Engine.Step();
        MoveTo(p, 3f);
        Engine.Step();
        // At x 3 the player has not reached the trigger at 5, so the camera stays at 0.
        Assert.Equal(0f, X(cam));
        MoveTo(p, 5f);
        Engine.Step();
        // Entering the trigger enables both the stage-4 follow and the stage-8 left follow, then
        // destroys the trigger. The camera moves on the following step.
        Assert.True(cam.isFollowing && cam8.isFollowingL);
        Assert.True(start == null);
        Engine.Step();
        Assert.Equal(5f, X(cam));
    }

    [Fact]
    public void InTwoPlayerTheStage4CameraFollowsTheRearPlayerWhileBothLive()
    {
        Player one = P1(20f);
        Player2P two = P2(10f);
        one.life = two.life = 1;
        Line<s4_FinalLine>(500f, 0f, 1f, 20f);
        CameraControllerState4 cam = Camera4();
        cam.isFollowing = true;
        Engine.Step();
        // Both alive: the camera sits on the rear player at 10. Once player two's life is 0, the
        // camera follows player one at 20.
        Assert.Equal(10f, X(cam));
        two.life = 0;
        Engine.Step();
        Assert.Equal(20f, X(cam));
    }

    [Fact]
    public void Stage4LineScrollsToTheLastStayAndStartsBoss4()
    {
        Player p = P1(0f);
        s4_FinalLine line = Line<s4_FinalLine>(10f, 0f, 1f, 20f);
        line.srceenMoveSpeed = 5f;
        Solid("CameraLastStay", 20f);
        CameraControllerState4 cam = Camera4();
        cam.isFollowing = true;
        Boss4 boss = Inert<Boss4>("Boss4");
        Boss4Second second = Inert<Boss4Second>("Boss4Second");
        WeaponSCreator weapons = Inert<WeaponSCreator>("WeaponSCreator");
        AudioSource stageMusic = Music<BG_music>(true), bossMusic = Music<BossZone_Music>(false);
        GameObject box = Make("WeaponBox", new Vector3(0f, 50f), "WeaponBox");
        DontDestroyPlayerSelected game = Game();
        Engine.Step();
        MoveTo(p, 10f);
        Engine.Step();
        // Entering the line starts auto-run, stops follow, sets jumpHeight to 0.205, walks the
        // player at 2 per second and locks pausing.
        Assert.True(line.isON && cam.autoRunRight && !cam.isFollowing);
        Assert.Equal(0.205f, p.jumpHeight);
        Assert.Equal(2f, V(p).x);
        Assert.False(game.canPause);
        Engine.Run(1f);
        Assert.Equal(5f, V(line).x);
        Assert.Equal(X(line), X(cam), 3);
        Engine.Run(0.9f);
        // Moving at 5 from 10, the line reaches the CameraLastStay solid at 20 after about 2 s,
        // and then stops.
        Assert.Equal(Vector2.zero, V(line));
        // Stopping turns on the first boss form and weapon creator, swaps the music, halts the
        // player, destroys the WeaponBox-tagged object and ends auto-run. The second form waits
        // about a second, comes up tagged Enemy, and the line is destroyed.
        Assert.True(boss.isON && weapons.isON && !second.isON);
        Assert.True(!stageMusic.enabled && bossMusic.enabled);
        Assert.Equal(0f, V(p).x);
        Assert.True(box == null);
        Assert.False(cam.autoRunRight);
        Engine.Run(1f);
        Assert.True(second.isON);
        Assert.Equal("Enemy", second.tag);
        Assert.True(line == null);
    }
}

public class Stage5ScrollTests : CameraSceneTest
{
    [Fact]
    public void Stage5LineScrollsIntoTheBoss5ZoneAndSwitchesItOn()
    {
        Player p = P1(0f);
        s5_FinalLine line = Line<s5_FinalLine>(10f, 0f, 1f, 20f);
        line.srceenMoveSpeed = 5f;
        // Four disabled machines are handed to the line so that the boss-zone check can require
        // that every one is switched on.
        BoomerMachine[] machines = { Inert<BoomerMachine>("B1"), Inert<BoomerMachine>("B2"), Inert<BoomerMachine>("B3"), Inert<BoomerMachine>("B4") };
        line.leftBoomerMachine = machines[0].gameObject;
        line.rightBoomerMachine = machines[1].gameObject;
        line.SuperBoomerMachine = machines[2].gameObject;
        line.SuperBoomerMachine2 = machines[3].gameObject;
        WeaponMCreator left = Inert<WeaponMCreator>("LWeapon"), right = Inert<WeaponMCreator>("RWeapon");
        line.LWeaponCreator = left.gameObject;
        line.RWeaponCreator = right.gameObject;
        line.bossZoneSolid = Make("BossZoneSolid");
        GameObject creator = Make("Creator");
        line.deleteCreator = new[] { creator };
        EnemyRBoomerCreator boomers = Inert<EnemyRBoomerCreator>("Boomers");
        Boss5DoorController door = Inert<Boss5DoorController>("Door");
        AudioSource stageMusic = Music<BG_music>(true), bossMusic = Music<BossZone_Music>(false);
        // Path point at 20, ten units ahead of the line at speed 5, so it is reached in about 2 s.
        Solid("PathPoint", 20f, "PathPoint");
        CameraControllerState5 cam = Cam<CameraControllerState5>();
        cam.cameraBounds = Bounds(0f, 0f, 100f, 20f);
        cam.isFollowing = true;
        DontDestroyPlayerSelected game = Game();
        Engine.Step();
        MoveTo(p, 10f);
        Engine.Step();
        Assert.Equal(5f, V(line).x, 3);
        Assert.True(cam.autoRunRight && !cam.isFollowing);
        // Stage 5 uses jumpHeight 0.19 for the walk-in, with the player moved at 2 per second.
        Assert.Equal(0.19f, p.jumpHeight);
        Assert.Equal(2f, V(p).x);
        Assert.False(game.canPause);
        Engine.Run(1f);
        Assert.Equal(X(line), X(cam), 3);
        Engine.Run(0.9f);
        Assert.Equal(Vector2.zero, V(line));
        Assert.True(boomers.isON && door.isON && System.Array.TrueForAll(machines, m => m.isON));
        // The boss-zone object is turned into a solid by both layer and tag.
        Assert.Equal(LayerMask.NameToLayer("Solid"), line.bossZoneSolid.layer);
        Assert.Equal("Solid", line.bossZoneSolid.tag);
        // Only the left weapon creator starts with the boss; the right one joins within the next 6
        // s.
        Assert.True(left.isON && !right.isON);
        Assert.True(!stageMusic.enabled && bossMusic.enabled);
        Assert.Equal(0f, V(p).x);
        Assert.True(creator == null);
        Engine.Run(6f);
        Assert.True(right.isON);
    }

    [Fact]
    public void InTwoPlayerTheStage5LineStartsOnlyForTheRearPlayer()
    {
        Player one = P1(0f);
        Player2P two = P2(5f);
        one.life = two.life = 1;
        s5_FinalLine line = Line<s5_FinalLine>(10f, 0f, 1f, 20f);
        line.srceenMoveSpeed = 5f;
        Cam<CameraControllerState5>().cameraBounds = Bounds(0f, 0f, 100f, 20f);
        Engine.Step();
        MoveTo(two, 10f);
        Engine.Step();
        // Player two touched the line while player one, the rear player at 0, had not, so the line
        // waits until the rear player arrives.
        Assert.Equal(0f, V(line).x);
        MoveTo(two, 12f);
        MoveTo(one, 10f);
        Engine.Step();
        Assert.Equal(5f, V(line).x, 3);
    }
}

public class Stage6LineTests : CameraSceneTest
{
    [Fact]
    public void Stage6Part2LineRunsToItsPathPointAndStartsTheBoss()
    {
        Player p = P1(0f);
        // Camera6 is disabled, so it never moves. The fact checks only the flags the line flips on
        // it.
        CameraControllerState6 cam = Inert<CameraControllerState6>("Camera6");
        cam.isFollowing = true;
        Boss6P2_1Mode boss = Inert<Boss6P2_1Mode>("Boss");
        SuperWeaponCreator left = Inert<SuperWeaponCreator>("L"), right = Inert<SuperWeaponCreator>("R");
        s6P2_FinalLine line = Line<s6P2_FinalLine>(10f, 0f, 1f, 20f);
        line.srceenMoveSpeed = 5f;
        line.blackPicStandby = Make("Black", new Vector3(0f, 50f));
        line.superWeaponCreatorL = left.gameObject;
        line.superWeaponCreatorR = right.gameObject;
        // The decoy carries the PathPoint tag but not the expected name. The line passes it at 15
        // and stops only at the point named s6P2_FinalPathPoint.
        GameObject decoy = Solid("OtherPoint", 15f, "PathPoint");
        GameObject point = Solid("s6P2_FinalPathPoint", 20f, "PathPoint");
        DontDestroyPlayerSelected game = Game();
        Engine.Step();
        MoveTo(p, 10f);
        Engine.Step();
        Assert.Equal(5f, V(line).x, 3);
        Assert.True(cam.autoRunRightFinalLine && !cam.isFollowing);
        Assert.Equal(0.19f, p.jumpHeight);
        // On stage 6 the player walks in at 1 per second rather than 2.
        Assert.Equal(1f, V(p).x);
        Assert.False(game.canPause);
        Engine.Run(1.2f);
        Assert.True(line != null && decoy != null);
        Engine.Run(0.7f);
        // At 5 per second from 10, the line reaches 20 within about 1.9 s. Then the line and its
        // point are destroyed. A destroyed component compares equal to null, but its fields stay
        // readable, which the black picture check uses.
        Assert.True(line == null && point == null);
        // The black picture is moved from its standby spot to near the stop position, 19 to 19.6.
        Assert.InRange(X(line.blackPicStandby.transform), 19f, 19.6f);
        Assert.True(left.isON && right.isON && boss.isON);
        Assert.False(cam.autoRunRightFinalLine);
        Assert.Equal(0f, V(p).x);
    }

    [Fact]
    public void BlackFadeFollowsTheStage6CameraAndFadesByItsFlags()
    {
        // Camera6 is disabled, so it stays at (3, 4) and gives the fade objects a fixed point to
        // follow.
        Make("Camera6", new Vector3(3f, 4f)).AddComponent<CameraControllerState6>().enabled = false;
        GameObject black = Make("Black");
        SpriteRenderer blackSprite = black.AddComponent<SpriteRenderer>();
        BlackColorUse toBlack = black.AddComponent<BlackColorUse>();
        toBlack.changeSpeed = 2f;
        toBlack.goBlack = true;
        GameObject white = Make("White");
        SpriteRenderer whiteSprite = white.AddComponent<SpriteRenderer>();
        BlackColorUse toWhite = white.AddComponent<BlackColorUse>();
        toWhite.isBlack = true;
        toWhite.changeSpeed = 2f;
        toWhite.isStopChange = true;
        toWhite.goWhite = true;
        Engine.Step();
        // One step puts the black sprite on the camera's x and y at z 1. The white sprite starts
        // fully opaque because isBlack is set, and isStopChange holds it there.
        Assert.Equal(new Vector3(3f, 4f, 1f), black.transform.position);
        Assert.Equal(1f, whiteSprite.color.a);
        Engine.Run(0.22f);
        // Going black raises alpha at about changeSpeed per second, reaching 0.48 after the first
        // step and 0.22 s.
        Assert.Equal(0.48f, blackSprite.color.a, 3);
        toWhite.isStopChange = false;
        Engine.Run(0.3f);
        // Released, white fades at 2 per second: 1 minus 0.3 times 2 gives 0.4.
        Assert.Equal(0.4f, whiteSprite.color.a, 3);
        Engine.Run(0.3f);
        Assert.True(toBlack.isStopChange && !toBlack.goBlack);
        // Once alpha passes 1, the black fade sets isStopChange and clears goBlack. The last added
        // step can leave alpha just above 1.
        Assert.True(blackSprite.color.a > 1f);
    }
}

public class Stage7And8CameraTests : CameraSceneTest
{
    [Fact]
    public void Stage7CameraFollowsRightAndUpAndStopsAtTheBoss7Line()
    {
        Player p = P1(10f, 5f);
        CameraControllerState7 cam = Cam<CameraControllerState7>();
        cam.cameraBounds = Bounds(0f, 0f, 100f, 20f);
        // The bounds span x -50 to 50, so targets near the origin are not clamped.
        cam.isFollowing = cam.isFollowingY = true;
        Engine.Step();
        Assert.Equal(new Vector3(10f, 5f, -10f), cam.transform.position);
        MoveTo(p, 5f, 2f);
        Engine.Step();
        // With only follow and follow-Y set, moving the player back and down to (5, 2) leaves the
        // camera at (10, 5): it tracks only rightward and upward.
        Assert.Equal(new Vector3(10f, 5f, -10f), cam.transform.position);
        cam.isY_UPandDown = true;
        cam.autoRunLeftFinalLine = true;
        cam.Boss7StartLine = Make("Boss7StartLine", new Vector3(8f, 0f)).transform;
        Engine.Step();
        // isY_UPandDown lets y drop to the player's 2. Auto-run toward the final line puts x on
        // Boss7StartLine at 8.
        Assert.Equal(new Vector3(8f, 2f, -10f), cam.transform.position);
    }

    [Fact]
    public void Stage8CameraFollowsByItsFlagsInFixedUpdate()
    {
        Player one = P1(10f, 3f);
        P2(-20f, 8f);
        one.life = 1;
        CameraControllerState8 cam = Cam<CameraControllerState8>();
        cam.cameraBounds = Bounds(0f, 0f, 100f, 20f);
        cam.isFollowingL = cam.isFollowingYU = true;
        Engine.Step();
        // Left and up-follow flags put the camera on the living player one at (10, 3).
        Assert.Equal(new Vector3(10f, 3f, -10f), cam.transform.position);
        cam.isFollowingL = cam.isFollowingYU = false;
        cam.isFollowingR = cam.isFollowingYD = true;
        MoveTo(one, 5f, -2f);
        Engine.Step();
        // With the right and down-follow flags, the camera takes x -20 from player two and y -2
        // from the moved player one.
        Assert.Equal(new Vector3(-20f, -2f, -10f), cam.transform.position);
        cam.isFollowingR = cam.isFollowingYD = false;
        cam.isFollowingYU = cam.autoRunRight = true;
        one.life = 0;
        cam.s8_miniBossLine = Make("MiniBossLine", new Vector3(30f, 0f)).transform;
        Engine.Step();
        // With player one dead, upward follow uses player two's y 8, and auto-run right takes x
        // from s8_miniBossLine at 30.
        Assert.Equal(new Vector3(30f, 8f, -10f), cam.transform.position);
    }

    [Fact]
    public void ShakenObjectComesBackToTheStageCamera()
    {
        P1(0f);
        CameraControllerState7 cam7 = Inert<CameraControllerState7>("Camera7");
        // Both stage cameras are disabled, so their positions stay fixed at (10, 1) and (20, 2)
        // and the returned positions can be traced to them.
        MoveTo(cam7, 10f, 1f);
        CameraControllerState8 cam8 = Inert<CameraControllerState8>("Camera8");
        MoveTo(cam8, 20f, 2f);
        CameraShakeComeBack shake = Make("Shake", new Vector3(0f, 5f)).AddComponent<CameraShakeComeBack>();
        shake.startFollowCamera = true;
        Engine.Step();
        // startFollowCamera moves the shaken object from (0, 5) to (10, 5), taking x from Camera7
        // and keeping its own y.
        Assert.Equal(new Vector3(10f, 5f), shake.transform.position);
        shake.startFollowCamera = false;
        shake.startFollowCameraX = true;
        Engine.Step();
        // Then startFollowCameraX gives (10, 2); startFollowCameraY then gives (20, 2), where 2
        // and 20 are Camera8's y and x.
        Assert.Equal(new Vector3(10f, 2f), shake.transform.position);
        shake.startFollowCameraX = false;
        shake.startFollowCameraY = true;
        Engine.Step();
        Assert.Equal(new Vector3(20f, 2f), shake.transform.position);
        shake.startFollowCameraY = false;
        shake.startFollowCamera = true;
        MoveTo(Inert<CameraControllerState6>("Camera6"), 30f, 3f);
        CameraShakeForS6MiniBoss2 shaker = Inert<CameraShakeForS6MiniBoss2>("Shaker");
        shaker.isShaking = true;
        Engine.Step();
        // While the stage-6 shaker reports isShaking, the object stays put. Once shaking ends, it
        // moves to Camera6's (30, 3).
        Assert.Equal(new Vector3(20f, 2f), shake.transform.position);
        shaker.isShaking = false;
        Engine.Step();
        Assert.Equal(new Vector3(30f, 3f), shake.transform.position);
    }
}

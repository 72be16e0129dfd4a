using System.Linq;
using UnityEngine;
using Xunit;

public class Bosses14Tests : SceneTest
{
    static DontDestroyPlayerSelected State(int diff, int sel = 0)
    {
        var s = Make("GameState").AddComponent<DontDestroyPlayerSelected>();
        s.difficultyStatus = diff;
        s.selected = sel;
        return s;
    }

    static Player Player1(Vector3 at)
    {
        GameObject go = Make("Player", at, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        Player p = go.AddComponent<Player>();
        p.life = 3;
        return p;
    }

    static Player2P Player2(Vector3 at)
    {
        GameObject go = Make("Player2P", at, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Player2P p = go.AddComponent<Player2P>();
        p.life = 3;
        return p;
    }

    // A player's bullet, still, at the given place; its state gives the damage.
    static GameObject Shot(Vector3 at, int atk, bool twoP = false)
    {
        GameObject go = Make("Shot", at, twoP ? "Bullet2P" : "Bullet");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        if (twoP) { var s = go.AddComponent<BulletState2P>(); s.BulletAtk = atk; s.bulletFinish = Engine.Prefab("Spark"); }
        else { var s = go.AddComponent<BulletState>(); s.BulletAtk = atk; s.bulletFinish = Engine.Prefab("Spark"); }
        return go;
    }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

    static Transform Point(float x, float y) { return Make("Point", new Vector3(x, y)).transform; }

    static AudioSource Music()
    {
        GameObject go = Make("BG_music");
        AudioSource audio = go.AddComponent<AudioSource>();
        go.AddComponent<BG_music>();
        return audio;
    }

    static Vector3[] At(string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.position).ToArray(); }
    static float[] AnglesZ(string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => (float)System.Math.Round(t.eulerAngles.z)).OrderBy(z => z).ToArray(); }

    // ---- Boss 1 ----

    [Fact]
    public void Boss1CoreTakesItsDifficultyHPThenDiesAndClearsTheStage()
    {
        State(0);
        Player p = Player1(new Vector3(-8f, 0f));
        AudioSource bg = Music();
        GameObject group = Make("BossGroup");
        GameObject core = Make("Boss", Vector3.zero, "Enemy");
        core.transform.SetParent(group.transform);
        Box<BoxCollider2D>(core, 2f, 2f);
        Boss boss = core.AddComponent<Boss>();
        boss.BossGroup = group;
        boss.BossDeathHaveSound = Engine.Prefab("BigBoom");
        boss.BossDeathNoSound = Engine.Prefab("Boom");
        boss.state1_Finish = Engine.Prefab("State1_Finish");
        boss.DeathEffectP0 = Point(0f, 0f); boss.DeathEffectP1 = Point(1f, 1f); boss.DeathEffectP2 = Point(-1f, 1f);
        boss.DeathEffectP3 = Point(1f, -1f); boss.DeathEffectP4 = Point(-1f, -1f);
        GameObject gunner = Make("Gunner", new Vector3(20f, 0f), "Enemy");
        GameObject wall = Make("WallRight");
        wall.AddComponent<WallRight>();
        Engine.Step();

        Shot(Vector3.zero, 274);
        Engine.Run(0.1f);
        Assert.True(group != null);
        Assert.Equal(5, p.score);

        Shot(Vector3.zero, 1);
        Engine.Step();
        Assert.True(group == null && core == null && gunner == null && wall == null);
        Assert.Equal(1, Count("BigBoom(Clone)"));
        Assert.Equal(4, Count("Boom(Clone)"));
        Assert.Equal(new[] { Vector3.zero }, At("State1_Finish(Clone)"));
        Assert.True(p.isDeath);
        Assert.Equal(0f, bg.volume);
        Assert.Equal(5 + 5 + 23000, p.score);
        Engine.Run(0.1f);
        Assert.Equal(1, Count("BigBoom(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    static LeftGun Left(float[] angles)
    {
        GameObject go = Make("LeftGun", new Vector3(-3f, 0f), "Enemy");
        Box<BoxCollider2D>(go);
        LeftGun g = go.AddComponent<LeftGun>();
        g.EnemyDeath = Engine.Prefab("LeftDeath");
        g.EnemyBullet = Engine.Prefab("LeftShell");
        g.shootAngles = angles;
        return g;
    }

    static RightGun Right(float[] angles)
    {
        GameObject go = Make("RightGun", new Vector3(3f, 0f), "Enemy");
        Box<BoxCollider2D>(go);
        RightGun g = go.AddComponent<RightGun>();
        g.EnemyDeath = Engine.Prefab("RightDeath");
        g.EnemyBullet = Engine.Prefab("RightShell");
        g.shootAngles = angles;
        return g;
    }

    static readonly float[] GunAngles = { 10f, 20f, 30f, 40f, 50f, 60f, 70f };

    [Fact]
    public void Boss1GunsShootAtRandomAnglesAndTheLeftOneRagesWhenTheRightDies()
    {
        State(0);
        Player p = Player1(new Vector3(0f, -5f));
        LeftGun left = Left(GunAngles);
        RightGun right = Right(GunAngles);
        Engine.Run(2.1f);
        Assert.Equal(1, Count("LeftShell(Clone)"));
        Assert.Contains(AnglesZ("LeftShell(Clone)")[0], GunAngles);
        Assert.Equal(0, Count("RightShell(Clone)"));
        Engine.Run(3.1f);
        Assert.Equal(1, Count("RightShell(Clone)"));
        Assert.Equal(2, Count("LeftShell(Clone)"));

        Shot(right.transform.position, 150);
        Engine.Step();
        Assert.True(right == null);
        Assert.Equal(1, Count("RightDeath(Clone)"));
        Assert.Equal(3002, p.score);
        int before = Count("LeftShell(Clone)");
        Engine.Run(4f);
        Assert.Equal(before + 4, Count("LeftShell(Clone)"));

        Shot(left.transform.position, 199);
        Engine.Step();
        Assert.True(left != null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RightGunRagesWithTwoShotsAnEighthOfItsIntervalApart()
    {
        State(3);
        LeftGun left = Left(GunAngles);
        Right(GunAngles);
        Engine.Step();
        Shot(left.transform.position, 420);
        Engine.Step();
        Assert.True(left == null);
        Engine.Run(3.5f / 8f * 4f + 0.05f);
        Assert.Equal(8, Count("RightShell(Clone)"));
    }

    [Fact]
    public void Boss1GunShellIsThrownAlongItsRotationFallsAndBurstsOnAPlatform()
    {
        GameObject boom = Engine.Prefab("ShellBoom");
        boom.AddComponent<Boss1BulletBoom>().Boom_TimeOfDeath = 0.5f;
        GameObject shell = Make("Shell");
        shell.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
        Rigidbody2D body = shell.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        Box<CircleCollider2D>(shell);
        Boss1GunBullet s = shell.AddComponent<Boss1GunBullet>();
        s.bulletBoom = boom; s.BulletSpeed = 5f; s.BulletSpinningSpeed = 90f; s.gravity = 1f;
        Box<BoxCollider2D>(Make("Platform", new Vector3(0f, -3f), "OneWay"), 40f, 0.2f, false);

        Engine.Step();
        Assert.Equal(-90f, body.angularVelocity);
        Near(new Vector3(0.1f, -0.02f), shell.transform.position);
        Engine.Step();
        Near(new Vector3(0.2f, -0.06f), shell.transform.position);
        Engine.Run(0.5f);
        Assert.True(shell == null);
        Assert.Equal(1, Count("ShellBoom(Clone)"));
        Assert.InRange(At("ShellBoom(Clone)")[0].y, -2.8f, -2.3f);
        Engine.Run(0.5f);
        Assert.Equal(0, Count("ShellBoom(Clone)"));
    }

    [Fact]
    public void GunShellHangsWhileTheGameIsStoppedAndVanishesOnABulletKiller()
    {
        DontDestroyPlayerSelected state = State(0);
        state.isStop = true;
        GameObject shell = Make("Shell");
        shell.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<CircleCollider2D>(shell);
        Boss1GunBullet s = shell.AddComponent<Boss1GunBullet>();
        s.gravity = 1f;
        s.bulletBoom = Engine.Prefab("ShellBoom");
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, shell.transform.position);
        state.isStop = false;
        Engine.Step();
        Assert.Equal(-0.02f, shell.transform.position.y, 4);
        Box<BoxCollider2D>(Make("Killer", Vector3.zero, "BulletKiller"), 5f, 5f, false);
        Engine.Step();
        Assert.True(shell == null);
        Assert.Equal(0, Count("ShellBoom(Clone)"));
    }

    static AttackBoss1WeaponCreator LCreator(float every)
    {
        GameObject go = Make("WeaponCreator", new Vector3(0f, 5f));
        Box<BoxCollider2D>(go);
        var c = go.AddComponent<AttackBoss1WeaponCreator>();
        c.countCreateWeaponTime = every;
        c.weaponL = Engine.Prefab("L"); c.weaponYellowL = Engine.Prefab("YellowL"); c.weaponBlueL = Engine.Prefab("BlueL");
        c.weaponGreenL = Engine.Prefab("GreenL"); c.weaponPurpleL = Engine.Prefab("PurpleL");
        return c;
    }

    [Fact]
    public void Boss1WeaponCreatorStartsOnState1FinalAndDropsLPlusYellowUntilTheBossGoes()
    {
        State(0);
        Player1(new Vector3(-8f, 0f));
        GameObject boss = Make("Boss");
        boss.AddComponent<Boss>();
        var creator = LCreator(3f);
        Engine.Run(1f);
        Box<BoxCollider2D>(Make("State1_Final", new Vector3(0f, 5f)));
        Engine.Run(2.9f);
        Assert.Equal(0, Count("L(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(1, Count("L(Clone)"));
        Assert.Equal(new[] { new Vector3(0f, 5f) }, At("YellowL(Clone)"));
        Object.Destroy(boss);
        Engine.Run(0.1f);
        Assert.True(creator == null);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SpecialWeaponHolderGetsBlueGreenAndPurpleDropsNeverYellow()
    {
        State(0);
        Make("Boss").AddComponent<Boss>();
        Player1(Vector3.zero).spWeaponState = true;
        LCreator(0.1f).isON = true;
        Engine.Run(6f);
        int blue = Count("BlueL(Clone)"), green = Count("GreenL(Clone)"), purple = Count("PurpleL(Clone)");
        Assert.Equal(0, Count("YellowL(Clone)"));
        Assert.Equal(Count("L(Clone)"), blue + green + purple);
        Assert.True(purple > 0 && blue > 2 * purple && green > purple);
    }

    [Fact]
    public void Stage3And4CreatorsDropEvery12SecondsOnceOnWhatever2PHolds()
    {
        GameObject boss3 = Make("Boss3");
        Boss3 b = boss3.AddComponent<Boss3>();
        b.HP = 100f; b.bullet2_ShootPosition = boss3.transform; b.countFinishTime = 1000f;
        var s = Make("WeaponSCreator").AddComponent<WeaponSCreator>();
        s.isON = true; s.countCreateWeaponTime = 11.5f;
        s.weaponS = Engine.Prefab("S"); s.weaponYellowS = Engine.Prefab("YellowS"); s.weaponBlueS = Engine.Prefab("BlueS");
        s.weaponGreenS = Engine.Prefab("GreenS"); s.weaponPurpleS = Engine.Prefab("PurpleS");
        var f = Make("WeaponFCreator").AddComponent<WeaponFCreator>();
        f.countCreateWeaponTime = 11.5f;
        f.weaponF = Engine.Prefab("F"); f.weaponYellowF = Engine.Prefab("YellowF"); f.weaponBlueF = Engine.Prefab("BlueF");
        f.weaponGreenF = Engine.Prefab("GreenF"); f.weaponPurpleF = Engine.Prefab("PurpleF");
        Engine.Run(0.45f);
        Assert.Equal(0, Count("S(Clone)") + Count("F(Clone)"));
        Engine.Run(0.1f);
        Assert.Equal(1, Count("YellowS(Clone)"));
        Assert.Equal(1, Count("YellowF(Clone)"));
        Object.Destroy(boss3);
        Player1(Vector3.zero);
        Player2(Vector3.zero).spWeaponState = true;
        Engine.Run(12.1f);
        Assert.Equal(2, Count("S(Clone)"));
        Assert.Equal(2, Count("F(Clone)"));
        Assert.Equal(2, Count("YellowS(Clone)") + Count("YellowF(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BridgeBlowsUpAtItsThreePointsJustOver04SecondsAfterAPlayerSteppedOn()
    {
        GameObject bridge = Make("Bridge");
        Box<BoxCollider2D>(bridge, 6f, 0.5f);
        Bridge b = bridge.AddComponent<Bridge>();
        b.boom = Engine.Prefab("BridgeBoom");
        b.boomPoint01 = Point(-2f, 0f); b.boomPoint02 = Point(0f, 0f); b.boomPoint03 = Point(2f, 0f);
        Player p = Player1(new Vector3(0f, 5f));
        Engine.Run(1f);
        p.transform.position = new Vector3(1f, 0.5f);
        Engine.Run(0.38f);
        Assert.Equal(0, Count("BridgeBoom(Clone)"));
        Engine.Run(0.06f);
        Assert.True(bridge == null);
        Assert.Equal(new[] { -2f, 0f, 2f }, At("BridgeBoom(Clone)").Select(v => v.x).OrderBy(x => x));
    }
}

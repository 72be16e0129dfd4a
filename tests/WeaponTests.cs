using UnityEngine;
using Xunit;

public class WallWeaponBoxTests : SceneTest
{
    [Fact]
    public void WallBoxOpensAndClosesEvery3Point2Seconds()
    {
        GameObject box = Make("WallWeaponBox");
        box.AddComponent<WallWeaponBox>().isClose = true;
        Animator animator = box.AddComponent<Animator>();
        Engine.Run(3.3f);
        Assert.True(animator.GetBool("isChange"));
        Engine.Run(0.2f);
        Assert.Equal("WeaponBox", box.tag);
        Assert.True(animator.GetBool("isOpen"));
        Engine.Run(3.2f);
        Assert.Equal("Untagged", box.tag);
        Assert.True(animator.GetBool("isClose"));
    }
}

public class LaserBurstTests : SceneTest
{
    [Fact]
    public void LaserCreatorSpawnsEightLasersThenGoesAtThreeSeconds()
    {
        GameObject laser = Engine.Prefab("Laser");
        GameObject creator = Make("Creator");
        creator.AddComponent<WeaponL_BulletCreator>().weaponL_import = laser;
        Engine.Run(1f);
        Assert.Equal(8, Count("Laser(Clone)"));
        Assert.True(creator != null);
        Engine.Run(2.1f);
        Assert.True(creator == null);
        Assert.Equal(8, Count("Laser(Clone)"));
    }
    [Fact]
    public void SpecialLaserCreatorSpawnsTwentyLasersThenGoesAtPointEightSeconds()
    {
        GameObject creator = Make("Creator");
        creator.AddComponent<WeaponSP_L_BulletCreator>().weaponL_import = Engine.Prefab("Laser");
        Engine.Run(0.7f);
        Assert.Equal(20, Count("Laser(Clone)"));
        Assert.True(creator != null);
        Engine.Run(0.12f);
        Assert.True(creator == null);
    }

    [Fact]
    public void BlueLaserCreatorShowsItsAnimationAndSpawns35Lasers()
    {
        GameObject creator = Make("Creator");
        WeaponBlue_L_BulletCreator blue = creator.AddComponent<WeaponBlue_L_BulletCreator>();
        blue.weaponL_import = Engine.Prefab("Laser");
        GameObject animation = Engine.Prefab("Animation");
        animation.AddComponent<WeaponL_CreatorAnimation>();
        blue.blueWeaponL_CreatorAnimation = animation;
        Engine.Step();
        Assert.Equal(1, Count("Animation(Clone)"));
        Engine.Run(0.98f);
        Assert.Equal(35, Count("Laser(Clone)"));
        Engine.Run(0.06f);
        Assert.Equal(0, Count("Animation(Clone)"));
        Assert.True(creator != null);
        Engine.Run(0.74f);
        Assert.True(creator == null);
        Assert.Equal(35, Count("Laser(Clone)"));
    }
}


public abstract class WeaponSceneTest : SceneTest
{
    protected static Player P1(float x, float y = 0f)
    {
        GameObject go = Make("Player", new Vector3(x, y), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        return go.AddComponent<Player>();
    }

    protected static Player2P P2(float x, float y = 0f)
    {
        GameObject go = Make("Player2P", new Vector3(x, y), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        return go.AddComponent<Player2P>();
    }

    protected static GameObject Body(string name, float x, string tag = "Untagged", float angle = 0f)
    {
        GameObject go = Make(name, new Vector3(x, 0f), tag);
        go.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        return go;
    }

    protected static GameObject Solid(string name, float x, string tag = "Untagged", float size = 1f)
    {
        GameObject go = Make(name, new Vector3(x, 0f), tag);
        Box<BoxCollider2D>(go, size, size, false);
        return go;
    }
}

public class PlayerBulletTests : WeaponSceneTest
{
    [Fact]
    public void NormalBulletsFlyAlongTheirTurnAndBurstOnAnEnemy()
    {
        GameObject finish = Engine.Prefab("Finish");
        GameObject up = Body("Bullet", 0f, "Bullet", 90f);
        BulletState one = up.AddComponent<BulletState>();
        one.BulletSpeed = 10f; one.BulletSpinningSpeed = 30f; one.bulletFinish = finish;
        GameObject right = Body("Bullet2P", 20f, "Bullet2P");
        BulletState2P two = right.AddComponent<BulletState2P>();
        two.BulletSpeed = 10f; two.bulletFinish = finish;
        Solid("Enemy", 21f, "Enemy");
        Engine.Step();
        Vector2 v = up.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(0f, v.x, 3);
        Assert.Equal(10f, v.y, 3);
        Assert.Equal(-30f, up.GetComponent<Rigidbody2D>().angularVelocity);
        Assert.Equal(10f, right.GetComponent<Rigidbody2D>().velocity.x, 3);
        Engine.Run(0.1f);
        Assert.True(right == null);
        Assert.True(up != null);
        Assert.Equal(1, Count("Finish(Clone)"));
    }

    [Fact]
    public void SpecialBulletsBurstOnEnemiesAndBoxesAndDieOnTime()
    {
        GameObject finish = Engine.Prefab("Finish"), boom = Engine.Prefab("Boom");
        GameObject purple = Body("SP", 0f, "SP_Bullet");
        SP_BulletState p = purple.AddComponent<SP_BulletState>();
        p.bulletFinish = finish; p.purpleS_BOOM = boom; p.WeaponStatus = "Purple"; p.WeaponType = "S";
        Solid("Enemy", 0f, "Enemy");
        GameObject blue = Body("SP2P", 10f, "SP_Bullet2P");
        SP_BulletState2P b = blue.AddComponent<SP_BulletState2P>();
        b.bulletFinish = finish; b.WeaponStatus = "Blue"; b.WeaponType = "M";
        Solid("Box", 10f, "WeaponBox");
        GameObject free = Body("Free", 30f, "SP_Bullet");
        SP_BulletState f = free.AddComponent<SP_BulletState>();
        f.BulletSpeed = 5f; f.WeaponSP_TimeOfDeath = 0.5f;
        Engine.Step();
        Assert.True(purple == null && blue == null);
        Assert.Equal(2, Count("Finish(Clone)"));
        Assert.Equal(1, Count("Boom(Clone)"));
        Assert.Equal(5f, free.GetComponent<Rigidbody2D>().velocity.x, 3);
        Engine.Run(0.4f);
        Assert.True(free != null);
        Engine.Run(0.1f);
        Assert.True(free == null);
    }

    [Fact]
    public void BoomsBurstOnEveryEnemyAndLastTheirTime()
    {
        GameObject finish = Engine.Prefab("BoomFinish");
        GameObject one = Body("Boom", 0f);
        BoomState a = one.AddComponent<BoomState>();
        a.BoomFinish = finish; a.Boom_TimeOfDeath = 1f;
        Solid("Enemy", 0.3f, "Enemy");
        Solid("Enemy", -0.3f, "Enemy");
        GameObject two = Body("Boom2P", 10f);
        BoomState2P b = two.AddComponent<BoomState2P>();
        b.BoomFinish = finish; b.Boom_TimeOfDeath = 1f;
        Solid("Enemy", 10f, "Enemy");
        Engine.Run(0.98f);
        Assert.Equal(3, Count("BoomFinish(Clone)"));
        Assert.True(one != null && two != null);
        Engine.Run(0.06f);
        Assert.True(one == null && two == null);
    }
}

public class GreenSplitShotTests : WeaponSceneTest
{
    static GameObject GreenShot(float x, string tag)
    {
        GameObject go = Body("GreenS", x, tag);
        go.AddComponent<GreenS>().weaponS_import = Engine.Prefab("SBullet");
        if (tag == "SP_Bullet")
        {
            SP_BulletState s = go.AddComponent<SP_BulletState>();
            s.bulletFinish = Engine.Prefab("Finish"); s.WeaponStatus = "Green"; s.WeaponType = "S";
        }
        else
        {
            SP_BulletState2P s = go.AddComponent<SP_BulletState2P>();
            s.bulletFinish = Engine.Prefab("Finish"); s.WeaponStatus = "Green"; s.WeaponType = "S";
        }
        return go;
    }

    static int ClonesAt(float x, float angle)
    {
        return System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "SBullet(Clone)"
            && Mathf.Abs(t.position.x - x) < 0.01f && t.rotation == Quaternion.Euler(0f, 0f, angle)).Length;
    }

    [Fact]
    public void GreenShotSplitsInto15TwiceThenGoes()
    {
        Player player = P1(-50f);
        player.rotChange = Quaternion.Euler(0f, 0f, 30f);
        player.rotChangeWeaponGreen_S_17S = Quaternion.Euler(0f, 0f, 150f);
        GameObject shot = GreenShot(0f, "SP_Bullet");
        Engine.Run(0.98f);
        Assert.Equal(0, Count("SBullet(Clone)"));
        Engine.Run(0.04f);
        Assert.Equal(15, Count("SBullet(Clone)"));
        Assert.Equal(1, ClonesAt(0f, 30f));
        Assert.Equal(1, ClonesAt(0f, 150f));
        Engine.Run(1f);
        Assert.Equal(30, Count("SBullet(Clone)"));
        Assert.True(shot == null);
    }

    [Fact]
    public void TheGreenShotThatHitsBurstsAndNoOther()
    {
        P1(-50f).rotChange = Quaternion.Euler(0f, 0f, 30f);
        P2(-60f).rotChange = Quaternion.Euler(0f, 0f, 60f);
        GameObject free = GreenShot(0f, "SP_Bullet");
        GameObject hit1P = GreenShot(10f, "SP_Bullet");
        GameObject hit2P = GreenShot(20f, "SP_Bullet2P");
        Solid("Enemy", 10f, "Enemy");
        Solid("Enemy", 20f, "Enemy");
        Engine.Step();
        Assert.Equal(30, Count("SBullet(Clone)"));
        Assert.Equal(1, ClonesAt(10f, 30f));
        Assert.Equal(1, ClonesAt(20f, 60f));
        Assert.Equal(2, Count("Finish(Clone)"));
        Assert.True(hit1P == null && hit2P == null && free != null);
        Assert.Empty(Engine.Errors);
    }
}

/*
 * Scene tests for the weapon parts of play: timed boxes, laser spawners, player bullets and booms,
 * the green split shot, weapon crates, pick-ups, the timed weapon dispenser, bullet cleaners, edge
 * walls and the player's death body. Each test builds its objects with the PlayersSceneTest
 * helpers, advances the engine, then counts clones by name, reads tags, velocities and positions,
 * or checks that an object was destroyed. Contacts come from overlapping boxes: a small dynamic
 * Body and a larger Solid placed at the same x touch on the first frame. Run times are split
 * around each threshold, as with 0.98 s and then 0.06 s around a one-second event, so an assert
 * shows what happened on each side of it.
 */
using UnityEngine;
using Xunit;

public class WallWeaponBoxTests : SceneTest
{
    /// <summary>
    /// The box starts closed. Past 3.2 s isChange is set; shortly after, the box opens and takes
    /// the tag "WeaponBox". 3.2 s later it closes and goes back to "Untagged".
    /// </summary>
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
    /// <summary>
    /// Eight Laser clones appear within the first second. The creator is destroyed between 1 s and
    /// 3.1 s, and no further lasers come in that time.
    /// </summary>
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
    /// <summary>
    /// Twenty clones appear within 0.7 s, and the creator is gone by 0.82 s.
    /// </summary>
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

    /// <summary>
    /// One Animation clone appears on the first frame and 35 lasers by about 0.98 s. The animation
    /// is gone by 1.04 s, the creator by 1.78 s, and the laser count stays at 35.
    /// </summary>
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


/// <summary>
/// Shared builders for tests that need players, bullets and walls; P1 and P2 hide the inherited
/// ones of the same name.
/// </summary>
public abstract class PlayersSceneTest : SceneTest
{
    /// <summary>
    /// Players are tagged "Player", have zero gravity and a box collider, so bullets, items and
    /// walls at the same x touch them.
    /// </summary>
    protected new static Player P1(float x, float y = 0f)
    {
        GameObject go = Make("Player", new Vector3(x, y), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        return go.AddComponent<Player>();
    }

    protected new static Player2P P2(float x, float y = 0f)
    {
        GameObject go = Make("Player2P", new Vector3(x, y), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        return go.AddComponent<Player2P>();
    }

    /// <summary>
    /// A 0.2 by 0.2 dynamic box with zero gravity, turned angle degrees about z; bullets, booms and
    /// other movers are built on it.
    /// </summary>
    protected static GameObject Body(string name, float x, string tag = "Untagged", float angle = 0f)
    {
        GameObject go = Make(name, new Vector3(x, 0f), tag);
        go.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        return go;
    }

    /// <summary>
    /// A size by size box with no Rigidbody2D at x; at the default size 1 it overlaps any Body at
    /// the same x or within about 0.6 of it.
    /// </summary>
    protected static GameObject Solid(string name, float x, string tag = "Untagged", float size = 1f)
    {
        GameObject go = Make(name, new Vector3(x, 0f), tag);
        Box<BoxCollider2D>(go, size, size, false);
        return go;
    }
}

public class PlayerBulletTests : PlayersSceneTest
{
    /// <summary>
    /// The bullet turned 90° gets velocity (0, 10), so its speed follows its turn, and
    /// BulletSpinningSpeed 30 gives angular velocity -30. The 2P bullet at x=20 flies right at 10,
    /// reaches the enemy at 21 within 0.1 s, is destroyed and leaves the only Finish clone; the
    /// upward bullet has nothing to hit.
    /// </summary>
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

    /// <summary>
    /// The purple S bullet on an enemy and the blue M 2P bullet on a WeaponBox both burst in the
    /// first frame. That gives two Finish clones and one Boom, from the purple bullet, the only one
    /// given purpleS_BOOM. The free bullet moves at speed 5 and is destroyed when its 0.5 s
    /// WeaponSP_TimeOfDeath is up.
    /// </summary>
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

    /// <summary>
    /// The first boom touches the enemies at x ±0.3 and makes one BoomFinish for each, and the 2P
    /// boom makes one more, three in all. Both booms live until their 1 s Boom_TimeOfDeath.
    /// </summary>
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

public class GreenSplitShotTests : PlayersSceneTest
{
    /// <summary>
    /// The tag picks which state goes on the shot: SP_BulletState for "SP_Bullet", SP_BulletState2P
    /// for anything else.
    /// </summary>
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

    /// <summary>
    /// Counts SBullet clones within 0.01 of x whose rotation matches the given z angle under
    /// Quaternion ==.
    /// </summary>
    static int ClonesAt(float x, float angle)
    {
        return System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "SBullet(Clone)"
            && Mathf.Abs(t.position.x - x) < 0.01f && t.rotation == Quaternion.Euler(0f, 0f, angle)).Length;
    }

    /// <summary>
    /// The rotations are set after the player's first frame. With no hit, the shot splits at 1 s
    /// into 15 SBullets, one aimed along rotChange (45°) and one along rotChangeWeaponGreen_S_17S
    /// (135°). It splits again by 2 s, making 30, and is then gone.
    /// </summary>
    [Fact]
    public void GreenShotSplitsInto15TwiceThenGoes()
    {
        Player player = P1(-50f);
        Engine.Step();
        player.rotChange = Quaternion.Euler(0f, 0f, 45f);
        player.rotChangeWeaponGreen_S_17S = Quaternion.Euler(0f, 0f, 135f);
        GameObject shot = GreenShot(0f, "SP_Bullet");
        Engine.Run(0.98f);
        Assert.Equal(0, Count("SBullet(Clone)"));
        Engine.Run(0.04f);
        Assert.Equal(15, Count("SBullet(Clone)"));
        Assert.Equal(1, ClonesAt(0f, 45f));
        Assert.Equal(1, ClonesAt(0f, 135f));
        Engine.Run(1f);
        Assert.Equal(30, Count("SBullet(Clone)"));
        Assert.True(shot == null);
    }

    /// <summary>
    /// Shots on an enemy split at once into 15 clones, one aimed along their own player's
    /// rotChange: the 1P shot at x=10 gives 30° and the 2P shot at x=20 gives 60°, 30 clones in
    /// all. Each burst leaves one Finish, and the free shot at x=0 neither splits nor goes in that
    /// frame.
    /// </summary>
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

public class WeaponBoxTests : PlayersSceneTest
{
    /// <summary>
    /// A weapon box with an Animator on a child "Art" and every drop prefab set; type 3 drops
    /// WeaponS and 51 drops one of the M weapons.
    /// </summary>
    static WeaponBox Crate(float x, int type, string tag = "Untagged")
    {
        GameObject go = Make("WeaponBox", new Vector3(x, 0f), tag);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        GameObject art = Make("Art");
        art.transform.SetParent(go.transform);
        art.AddComponent<Animator>();
        WeaponBox box = go.AddComponent<WeaponBox>();
        box.weaponTypeOfNumber = type;
        box.weaponBox_animation = Engine.Prefab("Opened");
        box.WeaponS = Engine.Prefab("WeaponS");
        box.WeaponSP_M = Engine.Prefab("WeaponSP_M");
        box.WeaponBlue_M = Engine.Prefab("WeaponBlue_M");
        box.WeaponGreen_M = Engine.Prefab("WeaponGreen_M");
        box.WeaponPurple_M = Engine.Prefab("WeaponPurple_M");
        return box;
    }

    /// <summary>
    /// Touching the left-edge trigger starts the flight: the tag becomes "WeaponBox", startFLY is
    /// set on the child Animator and x speed is 2. Its y then swings: 0 at 0.5 s, 1 at 1 s, 0 at
    /// 1.5 s, while x reaches 3 (2 × 1.5).
    /// </summary>
    [Fact]
    public void BoxStartsFlyingAtTheLeftEdgeAndBobsUntilPaused()
    {
        WeaponBox box = Crate(0f, 3);
        box.boxMoveSpeed = 2f;
        Solid("EnemyCreatorOnOFF_Left", 0f);
        DontDestroyPlayerSelected game = Make("Game").AddComponent<DontDestroyPlayerSelected>();
        Engine.Step();
        Assert.True(box.startFLY);
        Assert.Equal("WeaponBox", box.tag);
        Assert.True(box.GetComponentInChildren<Animator>().GetBool("startFLY"));
        Assert.Equal(2f, box.GetComponent<Rigidbody2D>().velocity.x, 3);
        Engine.Run(0.5f);
        Assert.Equal(0f, box.transform.position.y, 1);
        Engine.Run(0.5f);
        Assert.Equal(1f, box.transform.position.y, 1);
        Engine.Run(0.5f);
        Assert.Equal(0f, box.transform.position.y, 1);
        Assert.Equal(3f, box.transform.position.x, 1);
        Vector2 moving = box.GetComponent<Rigidbody2D>().velocity;
        // isStop takes effect only with canPause on; the box then holds its position, and on
        // release the velocity from before the stop comes back.
        game.canPause = true;
        game.isStop = true;
        Engine.Step();
        Vector3 stopped = box.transform.position;
        Engine.Run(0.2f);
        Assert.Equal(stopped, box.transform.position);
        game.isStop = false;
        Engine.Step();
        Assert.Equal(moving, box.GetComponent<Rigidbody2D>().velocity);
    }

    /// <summary>
    /// A plain Bullet on a type-3 box opens it: one Opened clone, one WeaponS, the box gone and 100
    /// points to player one, whose life is 1.
    /// </summary>
    [Fact]
    public void ShotBoxDropsItsWeaponAndScoresForTheShooter()
    {
        Player player = P1(-50f);
        player.life = 1;
        Crate(0f, 3, "WeaponBox");
        Body("Bullet", 0f, "Bullet");
        Engine.Step();
        Assert.Equal(1, Count("Opened(Clone)"));
        Assert.Equal(1, Count("WeaponS(Clone)"));
        Assert.Equal(0, Count("WeaponBox"));
        Assert.Equal(100, player.score);
    }

    /// <summary>
    /// The two boxes tagged "WeaponBox" drop one WeaponSP_M and one coloured weapon between them.
    /// Only player two, with life 1, gets the 100 points. The untagged box at x=20 stays after its
    /// bullet touches it.
    /// </summary>
    [Fact]
    public void MysteryBoxGivesSPOrAColouredWeaponByTheShootersState()
    {
        Player one = P1(-50f);
        Player2P two = P2(-60f);
        two.life = 1;
        two.spWeaponState = true;
        Crate(0f, 51, "WeaponBox");
        Body("Bullet", 0f, "SP_Bullet");
        Crate(10f, 51, "WeaponBox");
        Body("Bullet2P", 10f, "Bullet2P");
        Crate(20f, 51);
        Body("Bullet", 20f, "Bullet");
        Engine.Step();
        Assert.Equal(1, Count("WeaponSP_M(Clone)"));
        Assert.Equal(1, Count("WeaponBlue_M(Clone)") + Count("WeaponGreen_M(Clone)") + Count("WeaponPurple_M(Clone)"));
        Assert.Equal(0, one.score);
        Assert.Equal(100, two.score);
        Assert.Equal(1, Count("WeaponBox"));
    }

    /// <summary>
    /// A tagged box at the right-edge trigger, a box on a WeaponBoxKiller and a box renamed
    /// "WallWeaponBox" at the left-edge trigger are all gone after one frame.
    /// </summary>
    [Fact]
    public void BoxesGoAtTheRightEdgeAndIntoTheKiller()
    {
        Crate(0f, 3, "WeaponBox");
        Solid("EnemyCreatorOnOFF_Right", 0f);
        Crate(10f, 3);
        Solid("Killer", 10f).AddComponent<WeaponBoxKiller>();
        Crate(20f, 3).name = "WallWeaponBox";
        Solid("EnemyCreatorOnOFF_Left", 20f);
        Engine.Step();
        Assert.Equal(0, Count("WeaponBox") + Count("WallWeaponBox"));
    }
}

public class PickUpTests : PlayersSceneTest
{
    /// <summary>
    /// The item uses its own transform as gravityBall, with weaponType 2, move speed 1, jump height
    /// 3 and gravity 5.
    /// </summary>
    static PowerUp Item(float x)
    {
        GameObject go = Make("Item", new Vector3(x, 0f));
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<SpriteRenderer>();
        Box<BoxCollider2D>(go);
        PowerUp item = go.AddComponent<PowerUp>();
        item.gravityBall = go.transform;
        item.getWeaponSound = Engine.Prefab("Sound");
        item.weaponType = 2;
        item.moveSpeed = 1f;
        item.itemJumpHeight = 3f;
        item.gravity = 5f;
        return item;
    }

    /// <summary>
    /// With the player to the right, the item flips (scale x -1, flipX) and after one frame moves
    /// at +1 with an upward speed already below its jump height of 3. It takes the "PowerUP" tag
    /// between 1.16 s and 1.2 s.
    /// </summary>
    [Fact]
    public void PowerUpHopsTowardThePlayerAndLandsOnSolid()
    {
        P1(50f);
        PowerUp item = Item(0f);
        Rigidbody2D body = item.GetComponent<Rigidbody2D>();
        Engine.Step();
        Assert.Equal(-1f, item.transform.localScale.x);
        Assert.True(item.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(1f, body.velocity.x, 3);
        Assert.True(body.velocity.y < 3f);
        Engine.Run(1.16f);
        Assert.Equal("Untagged", item.tag);
        Engine.Run(0.04f);
        Assert.Equal("PowerUP", item.tag);
        // A floor tagged "Solid" placed on the item brings its velocity to zero, and the item is
        // not removed.
        Solid("Floor", item.transform.position.x, "Solid", 10f).transform.position = item.transform.position;
        Engine.Step();
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(1, Count("Item"));
    }

    /// <summary>
    /// Player one is marked dead and doesn't collect; player two does. That leaves one item, the
    /// one at x=0, and one pickup sound.
    /// </summary>
    [Fact]
    public void PowerUpGoesToALivingPlayerThatTouchesIt()
    {
        P1(0f).isDeath = true;
        P2(10f);
        Item(0f);
        Item(10f);
        Engine.Step();
        Assert.Equal(1, Count("Item"));
        Assert.Equal(1, Count("Sound(Clone)"));
        Assert.Equal(0f, Object.FindObjectOfType<PowerUp>().transform.position.x, 1);
    }

    /// <summary>
    /// With both players present, the test draws Random.Range(0, 3) under the same seed it then
    /// gives the item. A draw of 0 or 1 should send the item toward player one at x=-50 (scale x 1)
    /// and a draw of 2 toward player two (scale x -1). Across the eight seeds both cases must
    /// occur.
    /// </summary>
    [Fact]
    public void InTwoPlayerAPowerUpHeadsForPlayerOneOnZeroOrOneAndPlayerTwoOnTwo()
    {
        P1(-50f);
        P2(50f);
        bool sawOne = false, sawTwo = false;
        for (int seed = 0; seed < 8; seed++)
        {
            // Seeding again before Item keeps the item's draws on the same sequence as the test's
            // draw above.
            Engine.Seed(seed);
            bool toOne = Random.Range(0, 3) < 2;
            Engine.Seed(seed);
            PowerUp item = Item(0f);
            Engine.Step();
            Assert.Equal(toOne ? 1f : -1f, item.transform.localScale.x);
            sawOne |= toOne;
            sawTwo |= !toOne;
            Object.Destroy(item.gameObject);
        }
        Assert.True(sawOne && sawTwo);
    }

    /// <summary>
    /// Each player touching a LifeUp gets 50000 points, and both LifeUp objects are removed.
    /// </summary>
    [Fact]
    public void LifeUpAddsScoreToThePlayerThatTouchesIt()
    {
        Player one = P1(0f);
        Player2P two = P2(10f);
        foreach (float x in new[] { 0f, 10f })
        {
            GameObject go = Make("LifeUp", new Vector3(x, 0f));
            go.AddComponent<Rigidbody2D>().gravityScale = 0f;
            go.AddComponent<SpriteRenderer>();
            Box<BoxCollider2D>(go);
            go.AddComponent<LifeUp>().gravityBall = go.transform;
        }
        Engine.Step();
        Assert.Equal(50000, one.score);
        Assert.Equal(50000, two.score);
        Assert.Equal(0, Count("LifeUp"));
    }
}

public class WeaponDispenserTests : PlayersSceneTest
{
    static WeaponMCreator Dispenser()
    {
        WeaponMCreator d = Make("Dispenser").AddComponent<WeaponMCreator>();
        d.weaponM = Engine.Prefab("Effect");
        d.weaponYellowM = Engine.Prefab("Yellow");
        d.weaponBlueM = Engine.Prefab("Blue");
        d.weaponGreenM = Engine.Prefab("Green");
        d.weaponPurpleM = Engine.Prefab("Purple");
        return d;
    }

    /// <summary>
    /// The 18 s count starts when isON is set. Switching on at 1 s puts the first drop between 17.9
    /// and 18.1 s later. Without the SP state the drop is Yellow; once player one has
    /// spWeaponState, the next is Blue, Green or Purple, and each drop comes with an Effect clone.
    /// </summary>
    [Fact]
    public void DispenserDropsAYellowWeaponEvery18SecondsOnceOn()
    {
        Player player = P1(0f);
        WeaponMCreator d = Dispenser();
        Engine.Run(1f);
        d.isON = true;
        Engine.Run(17.9f);
        Assert.Equal(0, Count("Effect(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(1, Count("Effect(Clone)"));
        Assert.Equal(1, Count("Yellow(Clone)"));
        player.spWeaponState = true;
        Engine.Run(18f);
        Assert.Equal(2, Count("Effect(Clone)"));
        Assert.Equal(1, Count("Yellow(Clone)"));
        Assert.Equal(1, Count("Blue(Clone)") + Count("Green(Clone)") + Count("Purple(Clone)"));
    }

    /// <summary>
    /// The Boss2_Start object sets isON in the first frame. With only player two in the SP state,
    /// the drop after 18 s is coloured, not Yellow.
    /// </summary>
    [Fact]
    public void Boss2StartTurnsTheDispenserOnAndAnSPPlayerTwoGetsColours()
    {
        P1(0f);
        P2(0f).spWeaponState = true;
        WeaponMCreator d = Dispenser();
        Make("BossStart").AddComponent<Boss2_Start>().boss2 = Engine.Prefab("Boss2");
        Engine.Step();
        Assert.True(d.isON);
        Engine.Run(18f);
        Assert.Equal(0, Count("Yellow(Clone)"));
        Assert.Equal(1, Count("Blue(Clone)") + Count("Green(Clone)") + Count("Purple(Clone)"));
    }
}

public class BulletCleanerTests : PlayersSceneTest
{
    /// <summary>
    /// The plain Bulletkiller at x=0 removes the four player bullet tags and leaves E_Bullet and
    /// Enemy. BulletkillerALL at x=10 also removes E_Bullet, so only the Enemy stays there.
    /// </summary>
    [Fact]
    public void KillersDestroyPlayerBulletsAndTheAllKillerEnemyBulletsToo()
    {
        string[] tags = { "Bullet", "SP_Bullet", "Bullet2P", "SP_Bullet2P", "E_Bullet", "Enemy" };
        Solid("Killer", 0f).AddComponent<Bulletkiller>();
        Solid("KillerALL", 10f).AddComponent<BulletkillerALL>();
        foreach (string tag in tags) { Body("At0", 0f, tag); Body("At10", 10f, tag); }
        Engine.Step();
        Assert.Equal(2, Count("At0"));
        Assert.Equal(1, Count("At10"));
        Assert.Equal("Enemy", GameObject.Find("At10").tag);
    }

    /// <summary>
    /// With follow1P set, the bullet heads for player one at x=-20, with velocity -10 and spin -90.
    /// With it cleared, the new bullet is removed by the "BulletKiller" solid at x=3 within 0.3 s,
    /// while the first one flies on. After the machine is destroyed, a fresh bullet is gone in its
    /// first frame.
    /// </summary>
    [Fact]
    public void GunMachineBulletFliesTowardItsPlayerUntilABulletKiller()
    {
        P1(-20f);
        P2(20f);
        E_GunMachine machine = Make("GunMachine").AddComponent<E_GunMachine>();
        // The machine is disabled, so only its follow1P field is used and its own update doesn't
        // run.
        machine.enabled = false;
        machine.follow1P = true;
        Make("LaserCreator").AddComponent<E_BulletLaserCreator>();
        E_BulletStateForGunMachine toOne = Body("EBullet", 0f).AddComponent<E_BulletStateForGunMachine>();
        toOne.BulletSpeed = 10f;
        toOne.BulletSpinningSpeed = 90f;
        Engine.Step();
        Assert.Equal(-10f, toOne.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(-90f, toOne.GetComponent<Rigidbody2D>().angularVelocity);
        machine.follow1P = false;
        E_BulletStateForGunMachine toTwo = Body("EBullet", 0f).AddComponent<E_BulletStateForGunMachine>();
        toTwo.BulletSpeed = 10f;
        Solid("Killer", 3f, "BulletKiller");
        Engine.Run(0.3f);
        Assert.True(toTwo == null);
        Assert.True(toOne != null);
        Object.Destroy(machine.gameObject);
        Engine.Step();
        GameObject lone = Body("EBullet", -10f);
        lone.AddComponent<E_BulletStateForGunMachine>();
        Engine.Step();
        Assert.True(lone == null);
    }
}

public class ScreenWallTests : PlayersSceneTest
{
    /// <summary>
    /// Each wall pushes the player it overlaps back inward. Over 0.08 s the players end one unit
    /// in: 0 → 1 on the left and 20 → 19 on the right.
    /// </summary>
    [Fact]
    public void EdgeWallsPushThePlayersBackAQuarterEachFrame()
    {
        Player one = P1(0f);
        Player2P two = P2(20f);
        Solid("WallLeft", 0f, "Untagged", 10f).AddComponent<WallLeft>();
        Solid("WallRight", 20f, "Untagged", 10f).AddComponent<WallRight>();
        Engine.Run(0.08f);
        Assert.Equal(1f, one.transform.position.x, 3);
        Assert.Equal(19f, two.transform.position.x, 3);
    }
}

public class PlayerDeathTests : PlayersSceneTest
{
    /// <summary>
    /// The body left of the DeathPoint (x 0 against 5) keeps scale 1 and flies at (-3, 4), away
    /// from it. The body to the right flips to scale x -1 and flies at +3 with no lift, since its
    /// jumpHeight was not set. The effect is destroyed between 0.46 s and 0.52 s, around its 0.5 s
    /// deathTime.
    /// </summary>
    [Fact]
    public void DeathBodyFliesAwayFromTheDeathPointAndTheEffectGoes()
    {
        Make("DeathPoint", new Vector3(5f, 0f)).AddComponent<DeathPoint>();
        PlayerDeath left = Body("Body", 0f).AddComponent<PlayerDeath>();
        left.moveSpeed = 3f;
        left.jumpHeight = 4f;
        PlayerDeath right = Body("Body", 10f).AddComponent<PlayerDeath>();
        right.moveSpeed = 3f;
        DeathEffect effect = Make("Effect").AddComponent<DeathEffect>();
        effect.deathTime = 0.5f;
        Engine.Step();
        Assert.Equal(new Vector3(1f, 1f, 1f), left.transform.localScale);
        Assert.Equal(new Vector2(-3f, 4f), left.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(-1f, right.transform.localScale.x);
        Assert.Equal(new Vector2(3f, 0f), right.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.46f);
        Assert.True(effect != null);
        Engine.Run(0.06f);
        Assert.True(effect == null);
    }
}

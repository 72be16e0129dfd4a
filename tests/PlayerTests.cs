/*
 * Gameplay tests for the two player components: movement, jumping, shooting, weapon pickup, damage
 * and death, continue revival, the stage-transition control lock, score lives, starting lives,
 * pausing and the runner wall. Each test builds the player from bare GameObjects through the Hero
 * helpers, sets the fields the code reads, drives input with Press, Release and Tap, and advances
 * simulated time with Engine.Run or Engine.Step. The asserts check positions against moveSpeed
 * times elapsed time, life and death flags on the player, counters on the shared
 * DontDestroyPlayerSelected state, and counts of spawned clones.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// Builds a player of type T tagged "Player", with gravity off and a box collider, starting
    /// with 3 lives and a moveSpeed of 5 that the distance ranges in these tests rely on.
    /// </summary>
    static T Hero<T>(string name, float x = 0f) where T : PlayerBase
    {
        GameObject go = Make(name, new Vector3(x, 0, 0), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(go);
        T p = go.AddComponent<T>();
        p.life = 3;
        p.moveSpeed = 5;
        return p;
    }

    /// <summary>
    /// Turns a prefab into a projectile template with the given tag and a zero-gravity body, so a
    /// spawned clone flies straight along its set velocity.
    /// </summary>
    static GameObject Shot(string name, string tag)
    {
        GameObject shot = Engine.Prefab(name);
        shot.tag = tag;
        shot.AddComponent<Rigidbody2D>().gravityScale = 0;
        return shot;
    }

    [Fact]
    public void StandsStillThenRunsWithMoveSpeedFacingTheWayHeld()
    {
        Player p = Hero<Player>("Player");
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, p.transform.position);
        // Holding D for one second at moveSpeed 5 moves about 5 units right. While D is held,
        // KeyRight reads -1, and the x scale is positive (facing right).
        Engine.Press(KeyCode.D);
        Engine.Run(1f);
        Assert.Equal(-1f, p.KeyRight);
        Assert.InRange(p.transform.position.x, 4.8f, 5.1f);
        Assert.True(p.transform.localScale.x > 0);
        Engine.Release(KeyCode.D);
        // Holding A for half a second moves back about 2.5 units, to near 2.5, with KeyLeft at 1
        // and the x scale turned negative.
        Engine.Press(KeyCode.A);
        Engine.Run(0.5f);
        Assert.Equal(1f, p.KeyLeft);
        Assert.InRange(p.transform.position.x, 2.4f, 2.7f);
        Assert.True(p.transform.localScale.x < 0);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void JumpsOnceFromSolidUpThroughAOneWayAndLandsOnIt()
    {
        // Solid ground lies below the player and a thin one-way ledge lies above it; the jump must
        // pass up through the ledge and land on top of it.
        Box<BoxCollider2D>(Make("Ground", new Vector3(0, -1, 0), "Solid"), 10f, 1f, false);
        Box<BoxCollider2D>(Make("Ledge", new Vector3(0, 1, 0), "OneWay"), 10f, 0.2f, false);
        Player p = Hero<Player>("Player");
        p.jumpHeight = 0.2f;
        p.gravity = 0.8f;
        Engine.Step();
        Tap(KeyCode.K);
        Assert.True(p.jumped);
        Engine.Run(0.2f);
        float vsp = p.vsp;
        // A second K press in mid-air adds no lift, because the vertical speed keeps falling.
        Tap(KeyCode.K);
        Assert.True(p.vsp < vsp);
        // After landing the jumped flag is cleared, the vertical speed is zero, and the height
        // stays fixed on the ledge for the next second.
        Engine.Run(2f);
        Assert.False(p.jumped);
        Assert.Equal(0f, p.vsp);
        float y = p.transform.position.y;
        Assert.InRange(y, 1.1f, 1.6f);
        Engine.Run(1f);
        Assert.Equal(y, p.transform.position.y);
    }

    [Fact]
    public void ShootsABulletThatFliesTheWayFaced()
    {
        Player p = Hero<Player>("Player");
        p.bullet = Shot("Bullet", "Bullet");
        p.bullet.AddComponent<BulletState>().BulletSpeed = 10;
        // The player faces left, so at BulletSpeed 10 the bullet is about 10 × 0.5 = 5 units to
        // the left after half a second.
        p.transform.localScale = new Vector3(-1, 1, 1);
        Engine.Step();
        Tap(KeyCode.J);
        Engine.Run(0.5f);
        GameObject b = GameObject.Find("Bullet(Clone)");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.Equal("Bullet", b.tag);
        Assert.InRange(b.transform.position.x, -5.1f, -4.5f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Player2PRunsAndShootsWithItsOwnKeysAndBullet2P()
    {
        Player p = Hero<Player>("Player");
        Player2P p2 = Hero<Player2P>("Player2P", 3f);
        p2.bullet = Shot("Bullet2P", "Bullet2P");
        p2.bullet.AddComponent<BulletState2P>().BulletSpeed = 10;
        // The second player starts at x 3. Holding the left arrow for 0.4 seconds at speed 5 moves
        // it 2 units, to near x 1, while the first player stays put. Keypad1 fires a Bullet2P that
        // flies left.
        Engine.Press(KeyCode.LeftArrow);
        Engine.Run(0.4f);
        Engine.Release(KeyCode.LeftArrow);
        Tap(KeyCode.Keypad1);
        Engine.Run(0.5f);
        Assert.InRange(p2.transform.position.x, 0.9f, 1.1f);
        Assert.Equal(0f, p.transform.position.x);
        GameObject b = GameObject.Find("Bullet2P(Clone)");
        Assert.Equal("Bullet2P", b.tag);
        Assert.True(b.transform.position.x < -2.5f);
        // FindObjectsOfType<Player> finds only the first player, so Player2P is not found as a
        // Player.
        Assert.Same(p, Object.FindObjectOfType<Player>());
        Assert.Single(Object.FindObjectsOfType<Player>());
    }

    [Fact]
    public void PicksUpGreenSFromPowerUpAndFiresItsFifteenWayFan()
    {
        Player p = Hero<Player>("Player");
        GameObject s = Shot("GreenS", "SP_Bullet");
        SP_BulletState sp = s.AddComponent<SP_BulletState>();
        sp.WeaponStatus = "Green";
        sp.WeaponType = "S";
        s.AddComponent<GreenS>().weaponS_import = Engine.Prefab("Shard");
        p.greenS = s;

        // The pickup overlaps the player (x 0.5) and carries weapon type 3; two frames are enough
        // for it to be collected, destroyed, and to switch the player's special weapon on.
        GameObject item = Make("WeaponGreen_S", new Vector3(0.5f, 0, 0));
        item.AddComponent<Rigidbody2D>().gravityScale = 0;
        item.AddComponent<SpriteRenderer>();
        Box<BoxCollider2D>(item);
        PowerUp up = item.AddComponent<PowerUp>();
        up.getWeaponSound = Engine.Prefab("Sound");
        up.gravityBall = item.transform;
        up.greenWeaponType = 3;
        Engine.Step();
        Engine.Step();
        Assert.True(item == null);
        Assert.True(p.spWeaponState);

        Tap(KeyCode.J);
        // One shot fires 15 shards. Rounded, their angles run from 290 through 350 and from 0
        // through 70 in steps of 10, a fan from -70° to +70°.
        Engine.Run(1.05f);
        Assert.Equal(15, Count("Shard(Clone)"));
        var angles = new System.Collections.Generic.HashSet<float>();
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
            if (t.name == "Shard(Clone)") angles.Add((float)System.Math.Round(t.eulerAngles.z));
        Assert.Equal(new System.Collections.Generic.HashSet<float> { 0, 10, 20, 30, 40, 50, 60, 70, 290, 300, 310, 320, 330, 340, 350 }, angles);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnemyBulletsKillOnceEachInvincibleTimeUntilDeadWhoStays()
    {
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        Player p = Hero<Player>("Player");
        p.life = 2;
        p.deathPoint = Engine.Prefab("DeathPoint");
        p.deathPoint.AddComponent<DeathPoint>();
        p.playerDeath = Shot("PlayerDeath", "Untagged");
        p.playerDeath.AddComponent<PlayerDeath>().moveSpeed = 3;
        // The enemy bullet overlaps the player from the start, so it hits on every frame that
        // damage is allowed.
        Box<BoxCollider2D>(Make("E_Bullet", new Vector3(0.5f, 0, 0), "E_Bullet"));
        // The first hit takes one life and adds one to the state's death count without killing the
        // player. On the next frame a PlayerDeath effect is moving left.
        Engine.Step();
        Assert.Equal(1, p.life);
        Assert.Equal(1, state.deathCount);
        Assert.False(p.isDeath);
        Engine.Step();
        Assert.True(GameObject.Find("PlayerDeath(Clone)").GetComponent<Rigidbody2D>().velocity.x < 0);
        // Invincibility keeps the life at 1 for the next 1.5 seconds. The second hit lands within
        // 0.6 seconds after that, leaving 0 lives, a death count of 2 and the dead flag set.
        Engine.Run(1.5f);
        Assert.Equal(1, p.life);
        Engine.Run(0.6f);
        Assert.Equal(0, p.life);
        Assert.Equal(2, state.deathCount);
        Assert.True(p.isDeath);
        // A dead player ignores movement input and is not destroyed.
        Engine.Press(KeyCode.D);
        Engine.Run(3f);
        Assert.Equal(0, p.life);
        Assert.Equal(0f, p.transform.position.x);
        Assert.Equal(1, Count("Player"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FallingIntoADeathZoneTakesEveryLifeAtOnceAndEndsTheGame()
    {
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        state.canGameOver = true;
        Player p = Hero<Player>("Player");
        // With gravity on, the player falls into the zone below within a second. The zone takes
        // all 3 lives in one hit, counts one death, and loads GameOver because canGameOver is set.
        p.GetComponent<Rigidbody2D>().gravityScale = 1;
        Box<BoxCollider2D>(Make("UnderDeathZone", new Vector3(0, -3, 0), "DeathZone"), 20, 1);
        Engine.Run(1f);
        Assert.Equal(0, p.life);
        Assert.Equal(1, state.deathCount);
        Assert.True(p.isDeath);
        Assert.Equal("GameOver", Application.loadedLevelName);
    }

    [Fact]
    public void ContinueRevivesTheDeadPlayersAndKeepsThemIntoTheStage()
    {
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        state.continuePoint = 1;
        state.completeStage = 2;
        state.selected = 1;
        Player p = Hero<Player>("Player");
        Player2P p2 = Hero<Player2P>("Player2P");
        p.life = 0;
        p.isDeath = true;
        // The first player is given a special weapon before dying, so the test can show that a
        // continue clears it.
        p.BlueChangeWeapon(1);
        p2.life = 0;
        p2.isDeath2P = true;
        Make("Menu").AddComponent<GameOverComeBackToTitle>().activeChooseItem = new[] { Make("Arrow"), Make("Yes"), Make("No") };
        // After the game-over menu's 6-second wait, Return on the default choice continues into
        // the stage-3 loader. Both players are kept and revived with 20 lives each under the
        // default difficulty.
        Engine.Run(6.1f);
        Tap(KeyCode.Return);
        Assert.Equal("Change2To3", Application.loadedLevelName);
        Assert.True(p != null && p2 != null);
        Assert.Equal(20, p.life);
        Assert.Equal(20, p2.life);
        Assert.False(p.isDeath || p2.isDeath2P);
        Assert.False(p.spWeaponState);
        // A revived player can move again: 0.2 seconds at speed 5 covers about 1 unit.
        Engine.Press(KeyCode.D);
        Engine.Run(0.2f);
        Assert.True(p.transform.position.x > 0.9f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BossFlagStopsControlUntilGoNextStageMovesAndLoads()
    {
        Engine.Reset("Change1To2");
        Player p = Hero<Player>("Player");
        p.bullet = Shot("Bullet", "Bullet");
        // The dead flag is set here to block input. While it is set, held movement and firing do
        // nothing, so the player stays at x 0 and no bullet spawns.
        p.isDeath = true;
        Make("Go").AddComponent<GoNextStage>().goNextStageDelayTime = 1f;
        Engine.Press(KeyCode.D);
        Tap(KeyCode.J);
        Engine.Run(0.5f);
        Assert.Equal(0f, p.transform.position.x);
        Assert.Equal(0, Count("Bullet(Clone)"));
        // The loader fires at 1 second, keeps the player and clears the flag. The player is placed
        // at x 139, y 1.8, and the still-held D key then moves it past x 139.5.
        Engine.Run(0.6f);
        Assert.Equal("LeveL2", Application.loadedLevelName);
        Assert.Equal(1, Count("Player"));
        Assert.False(p.isDeath);
        Engine.Run(0.2f);
        Assert.True(p.transform.position.x > 139.5f);
        Assert.Equal(1.8f, p.transform.position.y, 3);
    }
}

public class PlayerRuleTests : SceneTest
{
    /// <summary>
    /// Same setup as PlayerTests' Hero but fixed to Player at the origin, with 3 lives and speed 5.
    /// </summary>
    static Player Hero()
    {
        GameObject go = Make("Player", Vector3.zero, "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box<BoxCollider2D>(go);
        Player p = go.AddComponent<Player>();
        p.life = 3;
        p.moveSpeed = 5;
        return p;
    }

    [Fact]
    public void EveryFiftyThousandPointsGiveALifeToALivingPlayer()
    {
        Player p = Hero();
        p.score = 49990;
        // The score crosses 50,000 (49,990 + 10) and gives one life, 3 to 4. Reaching 99,999 gives
        // nothing more, and crossing 100,000 while at 0 lives leaves the player at 0.
        Engine.Step();
        p.score += 10;
        Engine.Step();
        Assert.Equal(4, p.life);
        p.score += 49999;
        Engine.Step();
        Assert.Equal(4, p.life);
        p.life = 0;
        p.score += 1;
        Engine.Step();
        Assert.Equal(0, p.life);
    }

    [Fact]
    public void ANewGamesPlayersTakeTheirLivesFromDifficultyAndSecretCodeOnlyWithAGameState()
    {
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        // With difficulty 1 and isSecretComplete 2, both players start with 100 lives whatever was
        // set before their first frame.
        state.difficultyStatus = 1;
        state.isSecretComplete = 2;
        // untagged: the scene base gives a tagged player back the lives its test set
        Player p = Make("Player").AddComponent<Player>();
        Player2P p2 = Make("Player2P").AddComponent<Player2P>();
        p.life = p2.life = 3;
        Engine.Step();
        Assert.Equal(100, p.life);
        Assert.Equal(100, p2.life);

        // After Reset there is no state object, and the player keeps the 3 lives it was given.
        Engine.Reset();
        p = Make("Player").AddComponent<Player>();
        p.life = 3;
        Engine.Step();
        Assert.Equal(3, p.life);
    }

    [Fact]
    public void OnlyEnemyTagsHurt()
    {
        Player p = Hero();
        // With invincibility time at zero, every enemy-tagged touch costs a life on consecutive
        // frames. A "Bullet" tag does no harm, and the three enemy tags take the three lives.
        p.invincibleTime = 0;
        GameObject touch = Make("Thing", Vector3.zero, "Bullet");
        Box<BoxCollider2D>(touch);
        Engine.Step();
        Assert.Equal(3, p.life);
        foreach (string tag in new[] { "Enemy", "EnemyAttack", "E_Bullet" })
        {
            touch.tag = tag;
            Engine.Step();
        }
        Assert.Equal(0, p.life);
    }

    [Fact]
    public void FrozenWhileTheGameIsPaused()
    {
        DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
        // Both canPause and isStop are set; in that state held movement and firing have no effect.
        state.canPause = true;
        state.isStop = true;
        Player p = Hero();
        p.bullet = Engine.Prefab("Bullet");
        Engine.Press(KeyCode.D);
        Tap(KeyCode.J);
        Engine.Run(0.5f);
        Assert.Equal(0f, p.transform.position.x);
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void RunnerWallTurnsHoldingLeftIntoBeingPushedRight()
    {
        Player p = Hero();
        GameObject runner = Make("Runner");
        runner.AddComponent<Rigidbody2D>().gravityScale = 0;
        runner.AddComponent<CameraState3Runner>();
        // A 6 by 10 runner wall overlaps the player. Holding A against it sets moveSpeed to -3 and
        // pushes the player right past x 0.5, and holding D afterwards sets the speed back to 5.
        Box<BoxCollider2D>(Make("Wall"), 6f, 10f).gameObject.AddComponent<CameraState3RunnerWall>();
        Engine.Press(KeyCode.A);
        Engine.Run(0.1f);
        Assert.Equal(-3f, p.moveSpeed);
        Assert.True(p.transform.position.x > 0.5f);
        Engine.Release(KeyCode.A);
        Engine.Press(KeyCode.D);
        Engine.Run(0.1f);
        Assert.Equal(5f, p.moveSpeed);
    }
}

/*
 * Builds small Unity scenes for the stage-8 bosses, mini-boss, select balls, ball attacks,
 * triggers and arena wave zones, then drives them with Engine.Step and Engine.Run and checks
 * positions, velocities, animator parameters, object counts, scores and time settings. Helpers
 * such as Shot, Boss8At, Shake, OpenTrigger, MiniBoss, SelectBall, Ball, Boxes and ArenaTrigger
 * assemble the objects and wire their public fields, so each fact only sets what it reads. Objects
 * are counted by name, which is why prefabs are named to match the "(Clone)" names the asserts
 * look for. Some facts call Engine.Reset to rebuild a scene several times within one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage8BTests : SceneTest
{
    /// <summary>
    /// Gives count transforms named name0, name1, … spaced 10 units apart on x at height y;
    /// Points("SwordPoint", 3) gives x = 0, 10 and 20, each at y 0.
    /// </summary>
    static Transform[] Points(string name, int count, float y = 0f)
    {
        return Enumerable.Range(0, count).Select(i => Make(name + i, new Vector3(10f * i, y, 0f)).transform).ToArray();
    }

    // A player's shot as it touches: its tag and the state script the target reads the damage from.
    static GameObject Shot(string tag, int atk, Vector3 at)
    {
        // The object carries the tag itself, so the tag chooses both which state script the target
        // reads and which branch below fills it in.
        GameObject go = Make(tag, at, tag);
        Box<BoxCollider2D>(go, 0.2f, 0.2f);
        // One finish prefab is made per call and handed to whichever branch needs it; the
        // SP_Bullet branch leaves it unused.
        GameObject finish = Engine.Prefab("ShotFinish");
        // Exactly one branch matches a known tag; any other tag gives a tagged box with no state
        // script on it.
        if (tag == "Bullet") { BulletState b = Off<BulletState>(go); b.BulletAtk = atk; b.bulletFinish = finish; }
        if (tag == "Bullet2P") { BulletState2P b = Off<BulletState2P>(go); b.BulletAtk = atk; b.bulletFinish = finish; }
        if (tag == "SP_Bullet") Off<SP_BulletState>(go).BulletAtk = atk;
        if (tag == "BOOM") { BoomState b = Off<BoomState>(go); b.boomATK = atk; b.BoomFinish = finish; }
        return go;
    }

    static Boss8 Boss8At(float scaleX = 1f)
    {
        // The boss sits at (0, 50), away from the test objects near the origin, and its x scale
        // sets the side it faces.
        GameObject go = Make("Boss8", new Vector3(0f, 50f, 0f));
        go.transform.localScale = new Vector3(scaleX, 1f, 1f);
        Boss8 boss = Off<Boss8>(go);
        // HP starts at 1000 so damage reads as a plain subtraction, for example 1000 − 10 = 990
        // after a 10-atk bullet.
        boss.HP = 1000f;
        return boss;
    }

    [Fact]
    public void FlyStoneLeavesItsBreakEffectAndGoes()
    {
        // The stone starts at (3, 4, 0), and the break effect is later expected at that same
        // position.
        S8_FlyStone_Place stone = Make("FlyStone", new Vector3(3f, 4f, 0f)).AddComponent<S8_FlyStone_Place>();
        stone.placeDeath = Engine.Prefab("StoneBreak");
        // One step runs before LetsDestroy, so the stone is destroyed only after the scene has
        // stepped once with it in place.
        Engine.Step();
        stone.LetsDestroy();
        Engine.Step();
        // Both checks follow one more step: the stone is gone and a StoneBreak clone exists at its
        // old position.
        Assert.Equal(0, Count("FlyStone"));
        Assert.Equal(new Vector3(3f, 4f, 0f), GameObject.Find("StoneBreak(Clone)").transform.position);
    }

    [Fact]
    public void ThunderPicksOneVariantForEveryChildAnimator()
    {
        GameObject go = Make("Thunder");
        GameObject child = Make("Bolt");
        child.transform.SetParent(go.transform);
        // The root and its child each get an Animator, so the test can check that one value
        // reaches both.
        Animator a = go.AddComponent<Animator>(), b = child.AddComponent<Animator>();
        go.AddComponent<Boss8_ThunderAnimation>();
        Engine.Run(0.1f);
        // The chosen variant lies between 0 and 2 inclusive, and the child reads the same integer
        // as the root.
        Assert.InRange(a.GetInteger("ThunderType"), 0, 2);
        Assert.Equal(a.GetInteger("ThunderType"), b.GetInteger("ThunderType"));
    }

    [Fact]
    public void SuperJumpBallFallsAndShotsPushItBackUp()
    {
        GameObject go = Make("SuperJumpBall", new Vector3(0f, 10f, 0f), "Enemy");
        // Gravity is off, so any vertical motion comes from Boss8_SuperJumpBall and the shot
        // alone.
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<CircleCollider2D>(go);
        go.AddComponent<Boss8_SuperJumpBall>().moveSpeed = 5f;
        Engine.Run(0.2f);
        // With moveSpeed 5, the ball is expected at y 9.1 after Engine.Run(0.2f), to three
        // decimals.
        Assert.Equal(10f - 0.9f, go.transform.position.y, 3);
        // The bullet is placed at y 9, just under the ball, which the test expects at y 9.1.
        Shot("Bullet", 1, new Vector3(0f, 9f, 0f));
        Engine.Step();
        // After the hit and one step, the ball is expected at 10 − 1 + 0.24 = 9.24, above where it
        // was.
        Assert.Equal(10f - 1f + 0.24f, go.transform.position.y, 3);
    }

    [Fact]
    public void Skill3WindUpSlowsTimeThenFiresTheBeamTheBossFaces()
    {
        // The boss faces right (scale x 1); the ready object and the beam are both expected with x
        // scale −1 from that.
        Boss8At(1f);
        GameObject bullet = Engine.Prefab("Skill3Bullet");
        // The prefab gets its own Rigidbody2D without gravity, so the clone's velocity x reflects
        // moveSpeed alone.
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Boss8_Skill3_Bullet beam = bullet.AddComponent<Boss8_Skill3_Bullet>();
        beam.moveSpeed = 10f;
        beam.deathTime = 1f;
        GameObject go = Make("Skill3Ready", new Vector3(2f, 3f, 0f));
        Boss8_Skill3_BulletReady ready = go.AddComponent<Boss8_Skill3_BulletReady>();
        ready.superBullet = bullet;
        ready.waitTime = 0.3f;
        // After the first step, time is slowed to 0.1, the ready object is pulled to z −1, and it
        // is flipped to scale x −1.
        Engine.Step();
        Assert.Equal(0.1f, Time.timeScale, 4);
        Assert.Equal(-1f, go.transform.position.z);
        Assert.Equal(-1f, go.transform.localScale.x);
        // After the second step, timeScale is 0.13 and fixedDeltaTime is 0.00026; each is compared
        // to four or six decimals.
        Engine.Step();
        Assert.Equal(0.13f, Time.timeScale, 4);
        Assert.Equal(0.00026f, Time.fixedDeltaTime, 6);
        // Once waitTime 0.3 has run, time is back at scale 1 with fixedDeltaTime 0.02, and no beam
        // has been spawned yet.
        Engine.Run(0.3f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.Equal(0, Count("Skill3Bullet(Clone)"));
        // The ready object is gone after another 0.2, and the beam clone appears one step later.
        Engine.Run(0.2f);
        Assert.Equal(0, Count("Skill3Ready"));
        Engine.Step();
        GameObject shot = GameObject.Find("Skill3Bullet(Clone)");
        // The beam moves at −moveSpeed, −10 on x, facing the same way as the ready object, and is
        // gone after deathTime 1.
        Assert.Equal(-10f, shot.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-1f, shot.transform.localScale.x);
        Engine.Run(1f);
        Assert.Equal(0, Count("Skill3Bullet(Clone)"));
    }

    [Fact]
    public void Skill8SwordWaveWaitsThenSlidesTheBossWayDroppingSwordEffects()
    {
        Boss8At(1f);
        GameObject sword = Engine.Prefab("SwordEffect");
        // The sword effect prefab moves 0.2 per step, which is checked below against a clone's x
        // before and after one step.
        sword.AddComponent<Boss8_Skill8_SwordEffect>().moveSpeed = 0.2f;
        Boss8_Skill8_Bullet wave = Make("Skill8", new Vector3(0f, 0f, 0f)).AddComponent<Boss8_Skill8_Bullet>();
        wave.boss8_Skill8_SoundEffect = Engine.Prefab("Skill8Sound");
        wave.boss8_Skill8_SwordEffect = sword;
        wave.moveSpeed = 0.5f;
        wave.countStartGoTime = 0.1f;
        wave.soundStartTime = 0.05f;
        wave.countEffectTime = 0.5f;
        // Up to countStartGoTime 0.1 the wave stays at x 0 and is expected at scale (−0.3, 0.25,
        // 1).
        Engine.Run(0.1f);
        Assert.Equal(0f, wave.transform.position.x);
        Assert.Equal(new Vector3(-0.3f, 0.25f, 1f), wave.transform.localScale);
        // 0.04 later it has slid to x −1, to the left, which is the way the right-facing boss is
        // expected to send it.
        Engine.Run(0.04f);
        Assert.Equal(-1f, wave.transform.position.x, 3);
        Engine.Run(0.4f);
        // The sound is spawned once, not once per frame, within the 0.54 run so far.
        Assert.Equal(1, Count("Skill8Sound(Clone)"));
        GameObject effect = GameObject.Find("SwordEffect(Clone)");
        float x = effect.transform.position.x;
        Engine.Step();
        // Only one sword effect clone exists, and it moves by −0.2 in x per step, so it travels
        // the same way as the wave.
        Assert.Equal(x - 0.2f, effect.transform.position.x, 3);
        Assert.Equal(1, Count("SwordEffect(Clone)"));
    }

    [Fact]
    public void WaterHoleCirclesShootsItsSwordsThenDies()
    {
        Boss8At();
        GameObject go = Make("WaterHole");
        Animator anim = go.AddComponent<Animator>();
        Boss8_WaterHole hole = go.AddComponent<Boss8_WaterHole>();
        hole.sword = Engine.Prefab("Sword");
        // Three shoot points go with countShoot_Time 3, so a full volley is expected to spawn
        // three swords.
        hole.swordShootPoint = Points("SwordPoint", 3);
        hole.countSwordShootTime = 0.1f;
        hole.countShoot_Time = 3;
        hole.rotateMove = 0.1f;
        Engine.Run(0.8f);
        // After 0.8 the hole is still in action 0, circling; the magnitude check only shows it has
        // moved off the origin.
        Assert.Equal(0, hole.actionStatus);
        Assert.NotEqual(0f, go.transform.position.magnitude);
        Engine.Run(0.5f);
        // After 1.3 in total, all three swords are out, the animator's isDeath is set, and
        // ActionStatus is 1.
        Assert.Equal(3, Count("Sword(Clone)"));
        Assert.True(anim.GetBool("isDeath"));
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Engine.Run(3.3f);
        // 3.3 later the hole removes itself.
        Assert.Equal(0, Count("WaterHole"));
    }

    [Fact]
    public void WaterHoleInCrazyModeShootsPairsAndGoesWhenTheBossDies()
    {
        Boss8 boss = Boss8At();
        // crazyMode is read by the hole from the boss, which switches it to type 1 and pairs of
        // swords.
        boss.crazyMode = true;
        Boss8_WaterHole hole = Make("WaterHole").AddComponent<Boss8_WaterHole>();
        hole.sword = Engine.Prefab("Sword");
        hole.swordShootPoint = Points("SwordPoint", 3);
        hole.countSwordShootTime = 0.06f;
        // countShoot_Time 22 is large, yet only four swords and isDeath are expected within 1.5,
        // so in this mode the count does not set the number shot.
        hole.countShoot_Time = 22;
        Engine.Run(1.5f);
        Assert.Equal(1, hole.type);
        Assert.Equal(4, Count("Sword(Clone)"));
        Assert.True(hole.isDeath);
        // The second hole is made after the first has died, to show that a hole also goes once the
        // boss reaches HP 0.
        Boss8_WaterHole other = Make("WaterHole2").AddComponent<Boss8_WaterHole>();
        boss.HP = 0f;
        // Two steps pass after HP reaches 0 before WaterHole2 is expected gone, so the removal may
        // land one step after the check.
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, Count("WaterHole2"));
    }

    [Fact]
    public void LaserMarkerShadowsPlayerOneThenChasesAndDropsTheColumn()
    {
        Boss8At();
        Player p1 = P1(5f);
        GameObject go = Make("LaserPoint", new Vector3(0f, 10f, 0f));
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Boss8_Skill6_BigLaserColoumShootPoint point = go.AddComponent<Boss8_Skill6_BigLaserColoumShootPoint>();
        point.boss8_BigLaserColoumShootPointEffect = Engine.Prefab("PointEffect");
        point.boss8_BigLaserColoum = Engine.Prefab("LaserColoum");
        point.moveSpeed = 3f;
        point.countEffectTime = 0.1f;
        point.countEffect_Time = 2;
        // On the first step, while isON is false, the marker copies the player's x of 5.
        Engine.Step();
        Assert.Equal(5f, go.transform.position.x);
        // The player then moves to x 9 before the chase starts, so the marker must move right to
        // reach it.
        p1.transform.position = new Vector3(9f, 0f, 0f);
        point.isON = true;
        Engine.Run(0.12f);
        Assert.Equal(1, Count("PointEffect(Clone)"));
        // After 0.12 with isON, one effect exists and velocity x is +3, which is moveSpeed pointed
        // at the player.
        Assert.Equal(3f, go.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(0.14f);
        // After the second effect (countEffect_Time 2), isON goes false, the counter is back at 2
        // and one column is dropped.
        Assert.Equal(2, Count("PointEffect(Clone)"));
        Assert.False(point.isON);
        Assert.Equal(2, point.countEffect_Time);
        Assert.Equal(1, Count("LaserColoum(Clone)"));
        Engine.Step();
        // One step later the marker sits at the player's x of 9 with zero velocity.
        Assert.Equal(9f, go.transform.position.x);
        Assert.Equal(0f, go.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void LaserRowPulsesItsSoundThroughThreeStatesThenStops()
    {
        GameObject go = Make("LaserList");
        AudioSource audio = go.AddComponent<AudioSource>();
        Animator anim = go.AddComponent<Animator>();
        Boss8_Skill7_BigLaserListShoot row = go.AddComponent<Boss8_Skill7_BigLaserListShoot>();
        row.isON = true;
        // Starting with isON, after 0.6 the animator shows ActionStatus 1 and isON true.
        Engine.Run(0.6f);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Assert.True(anim.GetBool("isON"));
        // The audio is off at 0.96 and on again at 1.06, so the sound is toggled over time rather
        // than left on.
        Engine.Run(0.36f);
        Assert.False(audio.enabled);
        Engine.Run(0.1f);
        Assert.True(audio.enabled);
        // By 3.66 the row is in action 2, and by 4.36 it has switched itself off, with audio and
        // the animator's isON cleared.
        Engine.Run(2.6f);
        Assert.Equal(2, row.actionStatus);
        Engine.Run(0.7f);
        Assert.False(row.isON);
        Assert.False(audio.enabled);
        Assert.False(anim.GetBool("isON"));
        // A further second with the audio still off shows it is not restarted once the row has
        // stopped.
        Engine.Run(1f);
        Assert.False(audio.enabled);
    }

    [Fact]
    public void ArenaBackgroundKeepsOneStayZoneAndLightsUpInCrazyMode()
    {
        Boss8 boss = Boss8At();
        // The background reads the boss's isON, crazyMode and actionStatus, so these are set on
        // the Boss8 itself.
        boss.isON = true;
        GameObject zone = Engine.Prefab("StayZone");
        // deathTime 100 keeps the first zone alive through the test, so a count of 1 shows no
        // second zone was added.
        zone.AddComponent<Boss8_StayZone>().deathTime = 100f;
        GameObject go = Make("BG");
        AudioSource audio = go.AddComponent<AudioSource>();
        audio.enabled = false;
        Animator anim = go.AddComponent<Animator>();
        Boss8_LastBattleZoneBG bg = go.AddComponent<Boss8_LastBattleZoneBG>();
        bg.boss8 = boss.gameObject;
        bg.stayZone = zone;
        // Four zone points at y 5; the one zone made is checked only for y, since its x depends on
        // which point was picked.
        bg.stayZoneCreatePoint = Points("ZonePoint", 4, 5f);
        Engine.Run(0.1f);
        Assert.Equal(1, Count("StayZone(Clone)"));
        Assert.Equal(5f, GameObject.Find("StayZone(Clone)").transform.position.y);
        Assert.Equal(0, anim.GetInteger("BG_Status"));
        // With crazyMode and actionStatus 7, BG_Status is 2 and the audio stays off.
        boss.crazyMode = true;
        boss.actionStatus = 7;
        Engine.Step();
        Assert.Equal(2, anim.GetInteger("BG_Status"));
        Assert.False(audio.enabled);
        // Still in crazy mode, action 1 sets BG_Status 1 and turns the audio on.
        boss.actionStatus = 1;
        Engine.Step();
        Assert.Equal(1, anim.GetInteger("BG_Status"));
        Assert.True(audio.enabled);
        // Once the boss object is destroyed, the audio is expected off after two steps.
        Object.Destroy(boss.gameObject);
        Engine.Step();
        Engine.Step();
        Assert.False(audio.enabled);
    }

    [Fact]
    public void Boss8StartLineSnapsTheCameraThenBringsTheBossIn()
    {
        CameraControllerState8 cam = Off<CameraControllerState8>(Make("Camera"));
        // isFollowingYD starts true, so the false read below shows the start line turned it off.
        cam.isFollowingYD = true;
        Boss8 boss = Boss8At();
        // The boss starts at x 40 and is expected at x 0 after countStartTime, so the line moves
        // it in.
        boss.transform.position = new Vector3(40f, 0f, 0f);
        boss.stayPlaceForNormal = new[] { Engine.Prefab("StayA"), Engine.Prefab("StayB") };
        // Two stay prefabs over four points: the checks below expect two clones of each, four in
        // all.
        boss.stayPlaceCreatePointForNormal = Points("StayPoint", 4);
        GameObject go = Make("Boss8StartLine");
        Box<BoxCollider2D>(go, 2f, 2f);
        Boss8StartLine line = go.AddComponent<Boss8StartLine>();
        line.boss8 = boss.gameObject;
        line.LastBossZoneMusic = Make("LastBossMusic").AddComponent<AudioSource>();
        // The music starts disabled, so enabling it is the line's doing.
        line.LastBossZoneMusic.enabled = false;
        line.superWeaponCreatorL = Make("CreatorL");
        line.superWeaponCreatorR = Make("CreatorR");
        SuperWeaponCreator left = Off<SuperWeaponCreator>(line.superWeaponCreatorL), right = Off<SuperWeaponCreator>(line.superWeaponCreatorR);
        line.DeathZoneOFF = Box<BoxCollider2D>(Make("DeathZone", new Vector3(0f, -50f, 0f)));
        line.countStartTime = 0.5f;
        // A step runs before the player exists and another after, so the line reacts to the player
        // only after it appears.
        Engine.Step();
        P1(0f);
        Engine.Step();
        // The camera is placed at (7.5, −160, −10) and stops following YD after the line is
        // touched.
        Assert.Equal(new Vector3(7.5f, -160f, -10f), cam.transform.position);
        Assert.False(cam.isFollowingYD);
        // After 0.5, the music is on, the boss is at x 0 and isON, but the weapon creators are
        // still off.
        Engine.Run(0.5f);
        Assert.True(line.LastBossZoneMusic.enabled);
        Assert.Equal(0f, boss.transform.position.x, 3);
        Assert.True(boss.isON);
        Assert.False(left.isON);
        // One more step turns the death zone collider off and both creators on, spawns the stay
        // places and removes the line.
        Engine.Step();
        Assert.False(line.DeathZoneOFF.enabled);
        Assert.True(left.isON && right.isON);
        Assert.Equal(2, Count("StayA(Clone)"));
        Assert.Equal(2, Count("StayB(Clone)"));
        Assert.Equal(0, Count("Boss8StartLine"));
    }

    [Fact]
    public void Boss8HurtBoxTakesShotsOffHpAndShieldUnlessItIsAttacking()
    {
        Boss8 boss = Boss8At();
        boss.isON = true;
        // Action 7 with curseStep 1 is a state in which hits count; later steps change curseStep
        // to switch the box's tag.
        boss.actionStatus = 7;
        boss.curseStep = 1;
        boss.curseShieldHP = 100f;
        // The player stays far from the box so it does not overlap it; only its score is read.
        Player p1 = P1(-20f);
        GameObject go = Make("Boss8AttackZone", default(Vector3), "Enemy");
        // A 2×4 capsule at the origin, so shots placed at Vector3.zero land inside it.
        Box<CapsuleCollider2D>(go).size = new Vector2(2f, 4f);
        go.AddComponent<Boss8AttackZone>().boss8 = boss.gameObject;
        Engine.Step();
        Shot("Bullet", 10, Vector3.zero);
        Engine.Step();
        // A 10-atk bullet takes 10 from both HP (1000 → 990) and shield (100 → 90) and raises the
        // score by 3.
        Assert.Equal(990f, boss.HP);
        Assert.Equal(90f, boss.curseShieldHP);
        Assert.Equal(3, p1.score);
        Shot("BOOM", 5, Vector3.zero);
        Engine.Step();
        // A 5-atk BOOM takes HP 990 → 985; the shield is not checked for this hit.
        Assert.Equal(985f, boss.HP);
        boss.curseStep = 2;
        Engine.Step();
        // At curseStep 2 the box is retagged EnemyAttack, and a 10-atk bullet then leaves HP at
        // 985.
        Assert.Equal("EnemyAttack", go.tag);
        Shot("Bullet", 10, Vector3.zero);
        Engine.Step();
        Assert.Equal(985f, boss.HP);
        boss.curseStep = 5;
        Engine.Step();
        // At curseStep 5 the tag is back to Enemy, and no errors were logged during the test.
        Assert.Equal("Enemy", go.tag);
        Assert.Empty(Engine.Errors);
    }

    static CameraShakeForStage8 Shake()
    {
        // The come-back target and camera both start at y 3, so 3 is the height the shake must
        // return to.
        GameObject target = Make("ComeBack", new Vector3(0f, 3f, 0f));
        Off<CameraShakeComeBack>(target).startFollowCamera = true;
        CameraShakeForStage8 shake = Make("Main Camera", new Vector3(0f, 3f, 0f)).AddComponent<CameraShakeForStage8>();
        shake.comeBackTarget = target;
        shake.smoothTimeY = 0.1f;
        return shake;
    }

    [Fact]
    public void CameraShakeJittersYThenSnapsBackAndHandsTheCameraBack()
    {
        CameraShakeForStage8 shake = Shake();
        CameraShakeComeBack comeBack = shake.comeBackTarget.GetComponent<CameraShakeComeBack>();
        Engine.Run(0.1f);
        // Magnitude 0.45 for 0.2; the call immediately hands the target from full follow to Y-only
        // follow.
        shake.ShakeCameraFunction(0.45f, 0.2f);
        Assert.False(comeBack.startFollowCamera);
        Assert.True(comeBack.startFollowCameraY);
        Engine.Step();
        Assert.NotEqual(3f, shake.transform.position.y);
        // On the next step y has left 3 but stays within 0.45 of it.
        Assert.True(Mathf.Abs(shake.transform.position.y - 3f) < 0.45f);
        Engine.Run(0.22f);
        // After 0.22, past the 0.2 duration, y is exactly 3 again, shaking has stopped, and the
        // follow flags are restored.
        Assert.Equal(3f, shake.transform.position.y);
        Assert.False(shake.isShaking);
        Assert.True(comeBack.startFollowCamera);
        Assert.False(comeBack.startFollowCameraY);
    }

    [Fact]
    public void Boss8CameoSlidesInStompsThreeTimesThenRisesAndFades()
    {
        GameObject go = Make("Boss8_InStage01");
        // Gravity is off, so the velocity checks below read only what Boss8_InStage01 sets.
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        Animator anim = go.AddComponent<Animator>();
        Boss8_InStage01 boss = go.AddComponent<Boss8_InStage01>();
        // The two entries are separate clones of the same-named prefab, so both count toward
        // RunDust(Clone).
        boss.statusZeroRunEffect = new[] { Engine.Prefab("RunDust"), Engine.Prefab("RunDust") };
        boss.statusOneEffect = Engine.Prefab("StompEffect");
        boss.earthquakeSoundEffect = Engine.Prefab("QuakeSound");
        boss.cameraShake = Shake();
        boss.moveSpeed = 2f;
        boss.upSpeed = 1f;
        // Before isON, the boss holds x 0.
        Engine.Run(0.1f);
        Assert.Equal(0f, go.transform.position.x);
        boss.isON = true;
        // After a second of running, three dust clones exist and x is below −1, so it moves left.
        Engine.Run(1f);
        Assert.Equal(3, Count("RunDust(Clone)"));
        Assert.True(go.transform.position.x < -1f);
        // By 2.1 there are six dust clones, ActionStatus is 1 and the body is stopped.
        Engine.Run(1.1f);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Assert.Equal(6, Count("RunDust(Clone)"));
        Assert.Equal(Vector2.zero, go.GetComponent<Rigidbody2D>().velocity);
        // The first stomp spawns one effect and one quake sound, sets y velocity to upSpeed 1 and
        // starts the camera shake.
        Engine.Run(0.3f);
        Assert.Equal(1, Count("StompEffect(Clone)"));
        Assert.Equal(1, Count("QuakeSound(Clone)"));
        Assert.Equal(1f, go.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(boss.cameraShake.isShaking);
        // After 2.1 more, three stomps in all have happened and the boss is in action 2.
        Engine.Run(2.1f);
        Assert.Equal(3, Count("StompEffect(Clone)"));
        Assert.Equal(2, boss.actionStatus);
        Engine.Run(0.5f);
        // Mid-fade, alpha is between 0.3 and 0.7; 0.6 later the object is gone.
        Assert.InRange(sprite.color.a, 0.3f, 0.7f);
        Engine.Run(0.6f);
        Assert.Equal(0, Count("Boss8_InStage01"));
    }

    static S8_OpenNextTrigger OpenTrigger(string name, out BoxCollider2D next)
    {
        // The trigger's name is chosen by each test, and the tests get different results for
        // different names.
        GameObject go = Make(name);
        Box<BoxCollider2D>(go, 2f, 2f);
        // The collider to be opened sits at x 50, away from the players, and starts disabled and
        // not a trigger.
        next = Box<BoxCollider2D>(Make("NextTrigger", new Vector3(50f, 0f, 0f)), 1f, 1f, false);
        next.enabled = false;
        S8_OpenNextTrigger trigger = go.AddComponent<S8_OpenNextTrigger>();
        trigger.openNextTrigger = new[] { next };
        return trigger;
    }

    [Fact]
    public void OpenNextTriggerWaitsForTheLeadingPlayerOnARightLine()
    {
        OpenTrigger("FollowX_ON_R", out BoxCollider2D next);
        P1(0f);
        Player2P p2 = P2(5f);
        // With P1 at 0 and p2 at 5, the X-right line stays closed.
        Engine.Run(0.1f);
        Assert.False(next.enabled);
        // Once p2 is moved to −0.5, one step enables the next collider as a trigger.
        p2.transform.position = new Vector3(-0.5f, 0f, 0f);
        Engine.Step();
        Assert.True(next.enabled);
        Assert.True(next.isTrigger);
    }

    [Fact]
    public void OpenNextTriggerRulesForYLinesOneLivingPlayerAndUnknownNames()
    {
        OpenTrigger("FollowY_ON_U", out BoxCollider2D y);
        P1(0f);
        Player2P p2 = P2(5f);
        // An FollowY_ON_U line opens after a single step with players at 0 and 5.
        Engine.Step();
        Assert.True(y.enabled);
        Engine.Reset();
        // After Engine.Reset, the same setup is built again with an FollowX_OFF trigger.
        OpenTrigger("FollowX_OFF", out BoxCollider2D off);
        P1(0f);
        p2 = P2(5f);
        Engine.Run(0.1f);
        Assert.False(off.enabled);
        // With p2's life at 0, the same line opens on the next step.
        p2.life = 0;
        Engine.Step();
        Assert.True(off.enabled);
    }

    [Fact]
    public void MiniBossZoneTriggerWakesTheBossHalvesCreatorsAndMusicForTheLowerPlayer()
    {
        // The under half is at y −10 and the top half at y +10; after waking they move toward each
        // other, the under half up and the top half down.
        GameObject[] halves = { Make("S8_MiniBossUnder", new Vector3(20f, -10f, 0f)), Make("S8_MiniBossTop", new Vector3(20f, 10f, 0f)) };
        foreach (GameObject half in halves)
        {
            half.AddComponent<Rigidbody2D>().gravityScale = 0f;
            half.AddComponent<SpriteRenderer>().enabled = false;
            // Sprite and collider start hidden and disabled, so the checks below show the trigger
            // switched them on.
            Box<BoxCollider2D>(half, 1f, 1f, false).enabled = false;
            half.AddComponent<S8_MiniBossStart>().moveSpeed = 2f;
        }
        GameObject[] creators = { Make("DemonCreator0"), Make("DemonCreator1") };
        foreach (GameObject c in creators) Off<S8_MiniBossDemonCreator>(c);
        AudioSource bg = Make("BG").AddComponent<AudioSource>();
        // BG_music and MiniBossZoneMusic are added so the trigger has music objects to switch.
        bg.gameObject.AddComponent<BG_music>();
        AudioSource zoneMusic = Make("MiniBossZoneMusic").AddComponent<AudioSource>();
        zoneMusic.enabled = false;
        zoneMusic.gameObject.AddComponent<MiniBossZoneMusic>();
        GameObject go = Make("S8_MiniBossTriggerOn");
        Box<BoxCollider2D>(go, 2f, 4f);
        S8_MiniBossTriggerOn trigger = go.AddComponent<S8_MiniBossTriggerOn>();
        trigger.s8_MiniBossStart = halves;
        trigger.s8_MiniBossDemonCreator = creators;
        trigger.superWeaponCreatorOn = Make("SuperWeaponCreator");
        SuperWeaponCreator weapons = Off<SuperWeaponCreator>(trigger.superWeaponCreatorOn);
        P1(0f, 1f);
        // P1 is at y 1 and p2 at (10, 0); the trigger stays while p2 is away.
        Player2P p2 = P2(10f, 0f);
        Engine.Run(0.1f);
        Assert.Equal(1, Count("S8_MiniBossTriggerOn"));
        // Moving p2 to (0, −0.5) sets off the trigger on the next step, which also removes it.
        p2.transform.position = new Vector3(0f, -0.5f, 0f);
        Engine.Step();
        Assert.Equal(0, Count("S8_MiniBossTriggerOn"));
        Assert.True(creators.All(c => c.GetComponent<S8_MiniBossDemonCreator>().isON) && weapons.isON);
        Assert.True(halves.All(h => h.GetComponent<SpriteRenderer>().enabled && h.GetComponent<BoxCollider2D>().enabled && h.GetComponent<BoxCollider2D>().isTrigger));
        // The background music is off and the zone music is on after the switch.
        Assert.False(bg.enabled);
        Assert.True(zoneMusic.enabled);
        Engine.Step();
        // A step later the under half moves +2 and the top half −2, each at moveSpeed 2.
        Assert.Equal(2f, halves[0].GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(-2f, halves[1].GetComponent<Rigidbody2D>().velocity.y);
    }

    static void MainCamera()
    {
        // A tagged MainCamera with a Camera component, at z −10.
        Make("Main Camera", new Vector3(0f, 0f, -10f), "MainCamera").AddComponent<Camera>();
    }

    static S8_MiniBoss IdleMiniBoss(float hp = 100f, bool crazy = false)
    {
        // The boss is at (0, 40) with only HP and crazyMode set, so its role here is the state the
        // ball scripts read.
        S8_MiniBoss boss = Off<S8_MiniBoss>(Make("S8_MiniBoss", new Vector3(0f, 40f, 0f)));
        boss.HP = hp;
        boss.crazyMode = crazy;
        return boss;
    }

    static T Ball<T>(string name, Vector3 at, float angle = 0f) where T : MonoBehaviour
    {
        GameObject go = Make(name, at);
        // The angle is a z rotation, so a 90° ball points along +y before any script acts.
        go.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<SpriteRenderer>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void MiniBossSimpleShotsFlyTheirWaysFasterInCrazyMode()
    {
        MainCamera();
        // Crazy mode is on; the velocities below are expected to be larger than the plain
        // moveSpeed.
        S8_MiniBoss boss = IdleMiniBoss(100f, true);
        S8_MiniBossBallAttackType01 one = Ball<S8_MiniBossBallAttackType01>("BA1", new Vector3(5f, 0f, 0f));
        one.moveSpeed = 10f;
        one.ballDeath = Engine.Prefab("BallDeath");
        Animator anim = one.gameObject.AddComponent<Animator>();
        S8_MiniBossBallAttackType02 two = Ball<S8_MiniBossBallAttackType02>("BA2", new Vector3(5f, 0f, 0f), 90f);
        two.moveSpeed = 10f;
        S8_MiniBossBallAttackType04 four = Ball<S8_MiniBossBallAttackType04>("BA4", new Vector3(5f, 0f, 0f));
        four.moveSpeed = 3f;
        four.startMoveSpeed = 1f;
        four.countStartMoveTime = 0.5f;
        Ball<S8_MiniBossBallAttackType06>("BA6", Vector3.zero).moveSpeed = 5f;
        Engine.Step();
        Vector2 v2 = two.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(0f, v2.x, 3);
        // The 90° ball shows no x, and its y is −40·k with k one of six steps from 1 to 3.5; with
        // k = 2 that is −80.
        Assert.Contains(new[] { 1f, 1.5f, 2f, 2.5f, 3f, 3.5f }, k => Mathf.Abs(v2.y + 40f * k) < 0.01f);
        // The type-6 ball set to moveSpeed 5 moves at (0, 10) after one step.
        Assert.Equal(new Vector2(0f, 10f), GameObject.Find("BA6").GetComponent<Rigidbody2D>().velocity);
        // Type 4 first moves at about its startMoveSpeed 1, read between 0.9 and 1 on y.
        Assert.InRange(four.GetComponent<Rigidbody2D>().velocity.y, 0.9f, 1f);
        Assert.Equal(-1f, one.transform.position.z);
        Engine.Run(0.6f);
        // After countStartMoveTime 0.5, type 4 moves at (−6, 0), twice its moveSpeed of 3, and
        // type 6 is gone.
        Assert.Equal(new Vector2(-6f, 0f), four.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0, Count("BA6"));
        Assert.Equal(0, anim.GetInteger("ActionStatus"));
        Engine.Run(2f);
        // After 2 more, type 1 moves at (−10, 0), its animator is in state 1 and it has rotated.
        Assert.Equal(new Vector2(-10f, 0f), one.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, anim.GetInteger("ActionStatus"));
        Assert.NotEqual(0f, one.transform.eulerAngles.z);
        // Boss HP 0 removes types 1 and 2 on the next step with one death effect, while type 4
        // remains.
        boss.HP = 0f;
        Engine.Step();
        Assert.Equal(0, Count("BA1") + Count("BA2"));
        Assert.Equal(1, Count("BallDeath(Clone)"));
        Assert.Equal(1, Count("BA4"));
    }

    static GameObject SelectBall(GameObject go, int type, bool on = true)
    {
        Box<CircleCollider2D>(go);
        go.AddComponent<Bulletkiller>();
        // The animator sits on a child named after the ball, and the test later reads it with
        // GetComponentsInChildren.
        GameObject child = Make(go.name + "Art");
        child.transform.SetParent(go.transform);
        child.AddComponent<Animator>();
        // The script type is looked up by name in S8_MiniBoss's assembly, so type 5 gives
        // S8_MiniBossBallType5.
        System.Type t = typeof(S8_MiniBoss).Assembly.GetType("S8_MiniBossBallType" + type);
        MonoBehaviour ball = (MonoBehaviour)go.AddComponent(t);
        // Disabled balls still exist in the scene.
        ball.enabled = on;
        t.GetField("ballDeath").SetValue(ball, Engine.Prefab("BallDeath"));
        t.GetField("ballDeathEffectPoint").SetValue(ball, go.transform);
        // The fields are set by reflection so one helper can fill all eight types; HP 1 is set so
        // a single hit is enough.
        t.GetField("HP").SetValue(ball, 1);
        return go;
    }

    [Fact]
    public void ShootingASelectBallAfterOneSecondPicksItsAttackAndKillsTheOthers()
    {
        S8_MiniBoss boss = IdleMiniBoss();
        // Balls 2, 5 and 7 are active at x 10, 20 and 30; the others are disabled at 110 +
        // 10·type, far from the shot.
        GameObject two = SelectBall(Make("Ball2", new Vector3(10f, 0f, 0f)), 2), five = SelectBall(Make("Ball5", new Vector3(20f, 0f, 0f)), 5);
        SelectBall(Make("Ball7", new Vector3(30f, 0f, 0f)), 7);
        foreach (int t in new[] { 1, 3, 4, 6, 8 }) SelectBall(Make("Ball" + t, new Vector3(10f * t + 100f, 0f, 0f)), t, false);
        S8_MiniBossBallType3 three = GameObject.Find("Ball3").GetComponent<S8_MiniBossBallType3>();
        // A bullet at x 20 lands on ball 5 only.
        Shot("Bullet", 1, new Vector3(20f, 0f, 0f));
        Engine.Step();
        // After one step ball 5 is at 195° and ball 2 at 60°.
        Assert.Equal(195f, five.transform.eulerAngles.z, 2);
        Assert.Equal(60f, two.transform.eulerAngles.z, 2);
        // The next step removes the bullet and untags ball 5.
        Engine.Step();
        Assert.Equal(0, Count("Bullet"));
        Assert.Equal("Untagged", five.tag);
        // After one second ball 5 is back to Enemy, with its Bulletkiller off.
        Engine.Run(1f);
        Assert.Equal("Enemy", five.tag);
        Assert.False(five.GetComponent<Bulletkiller>().enabled);
        // The second hit selects it: untagged, collider off, and the disabled ball 3 has HP 0.
        Shot("Bullet", 1, new Vector3(20f, 0f, 0f));
        Engine.Step();
        float angle = five.transform.eulerAngles.z;
        Assert.Equal("Untagged", five.tag);
        Assert.False(five.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(0, three.HP);
        Engine.Step();
        // The other active balls die on the next step (two death effects), ball 5's child animator
        // is Selected, and its angle no longer changes.
        Assert.Equal(0, Count("Ball2") + Count("Ball7"));
        Assert.Equal(2, Count("BallDeath(Clone)"));
        Assert.True(five.GetComponentsInChildren<Animator>()[0].GetBool("Selected"));
        Assert.Equal(angle, five.transform.eulerAngles.z);
        // At 2.9 the boss's ballAttackStatus is still 0; by 3.1 it is 5, the selected ball's type,
        // and ball 5 has gone with a third death effect.
        Engine.Run(2.9f);
        Assert.Equal(0, boss.ballAttackStatus);
        Engine.Run(0.2f);
        Assert.Equal(5, boss.ballAttackStatus);
        Assert.Equal(0, Count("Ball5"));
        Assert.Equal(3, Count("BallDeath(Clone)"));
    }

    [Fact]
    public void GreenBallHopsOneCellOfItsGridShootsAtTheStopAndDiesToShots()
    {
        IdleMiniBoss();
        Player p1 = P1(-30f);
        GameObject go = Make("BA3EX", Vector3.zero, "Enemy");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<CircleCollider2D>(go);
        S8_MiniBossBallAttackType03EX ball = go.AddComponent<S8_MiniBossBallAttackType03EX>();
        ball.ballDeath = Engine.Prefab("BallDeath");
        ball.ballType03 = Engine.Prefab("BA3Shot");
        ball.shootPoint = Points("ShootPoint", 2);
        ball.shootPointEX = Points("ShootPointEX", 4);
        // It starts in the middle cell, distanceStatus 5; cells 1..9 form a 3×3 grid of one-unit
        // steps around the origin.
        ball.comeBackToStandBy = true;
        ball.distanceStatus = 5;
        ball.HP = 12;
        ball.moveSpeed = 2f;
        ball.upAndDownMoveSpeed = 2f;
        ball.countLetsMoveTime = 1f;
        // For three seconds it stays in action 0; by 3.1 it is moving in action 1.
        Engine.Run(3f);
        Assert.Equal(0, ball.actionStatus);
        Engine.Run(0.1f);
        Assert.Equal(1, ball.actionStatus);
        Assert.NotEqual(Vector2.zero, go.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(1.1f);
        // After the hop it stops in a new cell; cell c maps to x = (c − 1) % 3 − 1 and y = (c − 1)
        // / 3 − 1, so cell 9 is (1, 1) and cell 4 is (−1, 0).
        int cell = ball.distanceStatus;
        Assert.NotEqual(5, cell);
        Assert.Equal(Vector2.zero, go.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal((cell - 1) % 3 - 1, go.transform.position.x, 1);
        Assert.Equal((cell - 1) / 3 - 1, go.transform.position.y, 1);
        // At the stop it fires two shots, one from each of its two shoot points.
        Assert.Equal(2, Count("BA3Shot(Clone)"));
        // HP 12 less a 5-atk bullet is 7, and that hit adds 1 to the score.
        Shot("Bullet", 5, go.transform.position);
        Engine.Step();
        Assert.Equal(7, ball.HP);
        Assert.Equal(1, p1.score);
        // A 7-atk BOOM brings HP to 0, and the ball is gone two steps later with one death effect.
        Shot("BOOM", 7, go.transform.position);
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, Count("BA3EX"));
        Assert.Equal(1, Count("BallDeath(Clone)"));
    }

    [Fact]
    public void WhiteBallDropsToCameraHeightDashesHomingOnThePlayerAndRestartsAtAPoint()
    {
        IdleMiniBoss(100f, true);
        // The camera is at y 2, which sets the height the ball drops toward.
        Off<CameraControllerState8>(Make("Camera", new Vector3(0f, 2f, -10f)));
        // The two restart points sit at (12, ±4); the ball is expected back at one of them.
        Make("S8_MiniBallBA5_PointUP", new Vector3(12f, 4f, 0f));
        Make("S8_MiniBallBA5_PointDown", new Vector3(12f, -4f, 0f));
        // A stop line at x 4, one unit wide and forty tall, ends the dash.
        Box<BoxCollider2D>(Make("S8_MiniBossImpactStopLine", new Vector3(4f, 0f, 0f)), 1f, 40f, false);
        Player p1 = P1(-10f);
        GameObject go = Make("BA5EX", new Vector3(10f, 6f, 0f), "Enemy");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<CircleCollider2D>(go);
        S8_MiniBossBallAttackType05EX ball = go.AddComponent<S8_MiniBossBallAttackType05EX>();
        ball.ballDeath = Engine.Prefab("BallDeath");
        ball.ballType05_Effect = Engine.Prefab("BA5Trail");
        ball.HP = 5;
        ball.moveSpeed = 4f;
        ball.startMoveSpeed = 2f;
        ball.countWaitTime = 0.5f;
        // Until countWaitTime 0.5 it holds action 0; just after, it starts falling with negative y
        // velocity.
        Engine.Run(0.45f);
        Assert.Equal(0, ball.actionStatus);
        Engine.Run(0.15f);
        Assert.True(go.GetComponent<Rigidbody2D>().velocity.y < 0f);
        Engine.Run(2.1f);
        // By 2.7 it is in action 2, near y 4 (whole-number precision), moving at (−7.5, −1.5)
        // toward the player at x −10.
        Assert.Equal(2, ball.actionStatus);
        Assert.Equal(4f, go.transform.position.y, 0);
        Assert.Equal(new Vector2(-7.5f, -1.5f), go.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.9f);
        // After the dash it has left at least four trail effects and sits at x 12, y ±4, z −1 in
        // action 0.
        Assert.True(Count("BA5Trail(Clone)") >= 4);
        Assert.Equal(0, ball.actionStatus);
        Assert.Equal(new Vector3(12f, 4f, -1f), new Vector3(go.transform.position.x, Mathf.Abs(go.transform.position.y), go.transform.position.z));
        // Its HP is now 10, twice the 5 it was given.
        Assert.Equal(10, ball.HP);
        // A 4-atk bullet takes 10 → 6 and scores 1; a 6-atk bullet kills it, and the score goes
        // from 1 to 52.
        Shot("Bullet", 4, go.transform.position);
        Engine.Step();
        Assert.Equal(6, ball.HP);
        Assert.Equal(1, p1.score);
        Shot("Bullet", 6, go.transform.position);
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, Count("BA5EX"));
        Assert.Equal(1, Count("BallDeath(Clone)"));
        Assert.Equal(52, p1.score);
    }

    /// <summary>
    /// Maps an euler z from 0..360 to −180..180, so 357.5 reads as −2.5 and 150 stays 150.
    /// </summary>
    static float Angle(Transform t) { float z = t.eulerAngles.z; return z > 180f ? z - 360f : z; }

    [Fact]
    public void WavyBallSwingsLeftAndCurvingBallDropsBallsUntilItsTimerEnds()
    {
        IdleMiniBoss();
        Player p1 = P1(-30f);
        S8_MiniBossBallAttackType07EX wavy = Ball<S8_MiniBossBallAttackType07EX>("BA7EX", Vector3.zero);
        wavy.tag = "Enemy";
        Box<CircleCollider2D>(wavy.gameObject);
        wavy.ballDeath = Engine.Prefab("BallDeath");
        wavy.HP = 3;
        // The curving ball starts at x 20 turned to 150°.
        S8_MiniBossBallAttackType08EX curve = Ball<S8_MiniBossBallAttackType08EX>("BA8EX", new Vector3(20f, 0f, 0f), 150f);
        curve.ballDeath = wavy.ballDeath;
        curve.HP = 5;
        curve.ballType8 = Engine.Prefab("BA8Ball");
        curve.ballType8EX_Effect = Engine.Prefab("BA8Trail");
        curve.countCreateBallTime = 0.1f;
        curve.countCreateTime = 3;
        curve.ballDeathTime = 1f;
        // After one step the wavy ball is at (−0.065, 0, −1), tilted 2.5° either way, and the
        // curving ball is in action 1.
        Engine.Step();
        Assert.Equal(new Vector3(-0.065f, 0f, -1f), wavy.transform.position);
        Assert.Equal(2.5f, Mathf.Abs(Angle(wavy.transform)), 3);
        Assert.Equal(1, curve.actionStatus);
        Engine.Run(0.5f);
        // After 0.5 the wavy ball is left of −1.5 and within 0.5 of y 0, and its tilt stays within
        // 27.5°.
        Assert.True(wavy.transform.position.x < -1.5f && Mathf.Abs(wavy.transform.position.y) < 0.5f);
        Assert.True(Mathf.Abs(Angle(wavy.transform)) <= 27.5f);
        // The curving ball has turned to between 145° and 152° and moved down and left.
        Assert.InRange(curve.transform.eulerAngles.z, 145f, 152f);
        Assert.True(curve.transform.position.y < -1f && curve.transform.position.x < 20f);
        // With countCreateTime 3 it has dropped three balls, and it has one trail.
        Assert.Equal(3, Count("BA8Ball(Clone)"));
        Assert.Equal(1, Count("BA8Trail(Clone)"));
        // A 3-atk bullet kills the HP 3 wavy ball, and the score becomes 101.
        Shot("Bullet", 3, wavy.transform.position);
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, Count("BA7EX"));
        Assert.Equal(101, p1.score);
        // When the curving ball's timer ends, it is gone with no added score and no death effect
        // of its own.
        Engine.Run(0.5f);
        Assert.Equal(0, Count("BA8EX"));
        Assert.Equal(101, p1.score);
        Assert.Equal(1, Count("BallDeath(Clone)"));
    }

    // The mini-boss as the zone holds it: inside its war-zone group, hidden until the two start halves meet.
    static S8_MiniBoss MiniBoss(out GameObject group)
    {
        // The group object is handed to warZone3_GroupDeath, so the death test can expect WarZone3
        // removed.
        group = Make("WarZone3");
        GameObject cam = Make("MainCamera", new Vector3(0f, 0f, -10f), "MainCamera");
        cam.AddComponent<Camera>();
        // The two BA5 points are at (6, ±3); the long fact expects the BA5 shots at y 3 and −3.
        Make("S8_MiniBallBA5_PointUP", new Vector3(6f, 3f, 0f));
        Make("S8_MiniBallBA5_PointDown", new Vector3(6f, -3f, 0f));
        GameObject go = Make("S8_MiniBoss", new Vector3(5f, 0f, 0f));
        go.transform.SetParent(group.transform);
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        // The sprite and collider start hidden and disabled; once the halves meet the boss is
        // expected visible with a trigger collider.
        go.AddComponent<SpriteRenderer>().enabled = false;
        Box<CapsuleCollider2D>(go, 1f, 1f, false).enabled = false;
        go.GetComponent<CapsuleCollider2D>().size = new Vector2(2f, 2f);
        S8_MiniBoss boss = go.AddComponent<S8_MiniBoss>();
        boss.ballSelectCreatePoint = go.transform;
        boss.soundEffectForStart = Engine.Prefab("StartSound");
        boss.readyImpactSoundEffect = Engine.Prefab("ImpactSound");
        boss.countSelectBallTime = 0.5f;
        boss.upAndDownSpeed = 1f;
        boss.readyToMoveSpeed = 4f;
        boss.impactMoveSpeed = 20f;
        boss.HP = 1000f;
        boss.miniBossDeath = Engine.Prefab("MiniBossDeath");
        boss.miniBossDeathBig = Engine.Prefab("MiniBossDeathBig");
        // Sixteen death points are supplied.
        boss.miniBossDeathEffectPoint = Points("DeathPoint", 16);
        // Empty arrays, so the boss has nothing to open or activate unless a test sets them.
        boss.NextTriggerOn = new BoxCollider2D[0];
        boss.activeList = new GameObject[0];
        boss.warZone3_GroupDeath = group;
        return boss;
    }

    [Fact]
    public void MiniBossStartsWhenItsHalvesMeetThenSelectsChargesDashesAndRunsTheChosenAttack()
    {
        S8_MiniBoss boss = MiniBoss(out GameObject group);
        boss.ballSelect = Enumerable.Range(1, 8).Select(i =>
        {
            GameObject ball = Engine.Prefab("SelectBall" + i);
            ball.AddComponent<Rigidbody2D>().gravityScale = 0f;
            ball.AddComponent<S8_MiniBossBallFollowBossSpeed>();
            // Collider offsets are 1.5·i, so ball 5's collider is 7.5 above its object; the shot
            // at (5, 7.5) below is placed to meet it.
            SelectBall(ball, i).GetComponent<CircleCollider2D>().offset = new Vector2(0f, 1.5f * i);
            return ball;
        }).ToArray();
        boss.ballType5EX = Engine.Prefab("BA5Shot");
        boss.countBall5_Time = 0.3f;
        boss.countBall5_ShootTime = 2;
        // The stop line sits at y −27, the height the boss reaches in action 4.
        Box<BoxCollider2D>(Make("S8_MiniBossStopLine", new Vector3(-20f, -27f, 0f)), 1f, 10f, false);
        P1(-5f);
        // The halves start at y +3 and −3 and move at 10, so they meet within 0.4.
        foreach (var half in new[] { ("S8_MiniBossTop", 3f, 10f), ("S8_MiniBossUnder", -3f, 10f) })
        {
            GameObject go = Make(half.Item1, new Vector3(5f, half.Item2, 0f));
            go.AddComponent<Rigidbody2D>().gravityScale = 0f;
            go.AddComponent<SpriteRenderer>();
            Box<BoxCollider2D>(go);
            S8_MiniBossStart start = go.AddComponent<S8_MiniBossStart>();
            start.s8_MiniBoss = boss.gameObject;
            start.moveSpeed = half.Item3;
            start.isON = true;
        }
        // Both halves are gone, the boss is on, visible and trigger, and the start sound has
        // played once.
        Engine.Run(0.4f);
        Assert.Equal(0, Count("S8_MiniBossTop") + Count("S8_MiniBossUnder"));
        Assert.True(boss.isON && boss.GetComponent<SpriteRenderer>().enabled && boss.GetComponent<CapsuleCollider2D>().isTrigger);
        Assert.Equal(1, Count("StartSound(Clone)"));
        Engine.Run(0.5f);
        // After 0.5 more, the boss is in action 1 with all eight select balls out.
        Assert.Equal(1, boss.actionStatus);
        Assert.Equal(8, Enumerable.Range(1, 8).Sum(i => Count("SelectBall" + i + "(Clone)")));
        Engine.Run(1.1f);
        Assert.Equal(1, boss.actionStatus);
        // The shot picks ball 5, and within 0.1 the other seven die.
        Shot("Bullet", 1, new Vector3(5f, 7.5f, 0f));
        Engine.Run(0.1f);
        Assert.Equal(7, Count("BallDeath(Clone)"));
        Engine.Run(3f);
        // After 3 s the boss runs attack 5, is in action 2, has played the impact sound once and
        // moves at readyToMoveSpeed 4 on x.
        Assert.Equal(5, boss.ballAttackStatus);
        Assert.Equal(2, boss.actionStatus);
        Assert.Equal(1, Count("ImpactSound(Clone)"));
        Assert.Equal(4f, boss.GetComponent<Rigidbody2D>().velocity.x);
        Engine.Run(2f);
        // 2 s later it is in action 4 and stopped at the stop line's y −27.
        Assert.Equal(4, boss.actionStatus);
        Assert.Equal(-27f, boss.transform.position.y);
        Engine.Run(3.5f);
        Assert.Equal(0, boss.actionStatus);
        // With countBall5_ShootTime 2, two BA5 shots exist, one at each of the BA5 points'
        // heights, y 3 and −3.
        Assert.Equal(2, Count("BA5Shot(Clone)"));
        Assert.Equal(new[] { 3f, -3f }, Object.FindObjectsOfType<Transform>().Where(t => t.name == "BA5Shot(Clone)").Select(t => t.position.y).OrderByDescending(y => y));
        Engine.Run(10.5f);
        // Later the attack ends with ballAttackStatus 0 and one SelectBall5 clone left; no errors
        // were logged.
        Assert.Equal(0, boss.ballAttackStatus);
        Assert.Equal(1, Count("SelectBall5(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MiniBossFollowingPlayer2DashesOnceABallIsChosen()
    {
        S8_MiniBoss boss = MiniBoss(out GameObject group);
        // P1's player is marked dead, so the boss has only player 2 to follow.
        P1(-5f).isDeath = true;
        P2(-5f);
        // The boss starts in action 1 with ball type 2 already chosen, to test the dash by itself.
        boss.isON = true;
        boss.actionStatus = 1;
        boss.ballAttackStatus = 2;
        Engine.Step();
        // One step later it is in action 2, has played the impact sound and moves at 4 on x.
        Assert.Equal(2, boss.actionStatus);
        Assert.Equal(1, Count("ImpactSound(Clone)"));
        Assert.Equal(4f, boss.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void MiniBossDeathPaysLivingPlayersBurstsThenOpensTheWayAndRemovesItsZone()
    {
        S8_MiniBoss boss = MiniBoss(out GameObject group);
        boss.countMiniBossDeathEffectTime = 0.1f;
        boss.countDeathEffectTime = 3;
        GameObject next = Make("NextArea");
        next.SetActive(false);
        // A hidden area and a disabled trigger that the death sequence should activate and enable.
        boss.activeList = new[] { next };
        BoxCollider2D trigger = Box<BoxCollider2D>(Make("NextTrigger", new Vector3(50f, 0f, 0f)), 1f, 1f, false);
        trigger.enabled = false;
        boss.NextTriggerOn = new[] { trigger };
        CameraControllerState8 cam = Off<CameraControllerState8>(Make("Camera"));
        AudioSource bg = Make("BG").AddComponent<AudioSource>();
        bg.enabled = false;
        bg.gameObject.AddComponent<BG_music>();
        Make("MiniBossZoneMusic").AddComponent<MiniBossZoneMusic>();
        Player p1 = P1(-5f);
        Player2P p2 = P2(-6f);
        // p2 has no lives, so only p1 should be paid.
        p2.life = 0;
        Engine.Step();
        // HP 0 pays p1 50000 on the next step, p2 stays at 0, and the boss is marked isDeath.
        boss.HP = 0f;
        Engine.Step();
        Assert.Equal(50000, p1.score);
        Assert.Equal(0, p2.score);
        Assert.True(boss.isDeath);
        Engine.Run(0.15f);
        // With countMiniBossDeathEffectTime 0.1, two small bursts exist at 0.15 and six at 0.6.
        Assert.Equal(2, Count("MiniBossDeath(Clone)"));
        Engine.Run(0.45f);
        Assert.Equal(6, Count("MiniBossDeath(Clone)"));
        // By 0.6 the group, boss and zone music are removed and one big burst has played.
        Assert.Equal(0, Count("WarZone3") + Count("S8_MiniBoss") + Count("MiniBossZoneMusic"));
        Assert.Equal(1, Count("MiniBossDeathBig(Clone)"));
        // The camera follows left, the next area is active, the next trigger is an enabled
        // trigger, and BG music is back on.
        Assert.True(cam.isFollowingL && next.activeSelf && trigger.enabled && trigger.isTrigger && bg.enabled);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MiniBossHpFollowsDifficultyAndPlayersAndTurnsCrazyUnderAQuarter()
    {
        // Each case is (difficultyStatus, selected, expected HP); for example (1, 1) expects 3500
        // and (−1, 0) expects 1000.
        foreach (var c in new[] { (0, 0, 2000f), (0, 1, 2500f), (1, 0, 3000f), (1, 1, 3500f), (2, 0, 3200f), (2, 1, 4000f), (3, 0, 4500f), (-1, 0, 1000f) })
        {
            // Each case rebuilds the scene after Engine.Reset, so the boss only reads the state
            // object made for that case.
            Engine.Reset();
            DontDestroyPlayerSelected state = Make("State").AddComponent<DontDestroyPlayerSelected>();
            state.difficultyStatus = c.Item1;
            state.selected = c.Item2;
            P1(-5f);
            S8_MiniBoss boss = MiniBoss(out GameObject group);
            // The boss's set HP of 1000 is replaced after one step by the value for the difficulty
            // and selection.
            Engine.Step();
            Assert.Equal(c.Item3, boss.HP);
        }
        // The last boss is the one from the (−1, 0) case, so it starts with HP 1000.
        S8_MiniBoss last = Object.FindObjectOfType<S8_MiniBoss>();
        last.countBall1_ShootTime = 5;
        // 249 is just under a quarter of 1000 (250); one step switches on crazy mode, raises HP to
        // 549 and countBall1_ShootTime from 5 to 7.
        last.HP = 249f;
        Engine.Step();
        Assert.True(last.crazyMode);
        Assert.Equal(549f, last.HP);
        Assert.Equal(7, last.countBall1_ShootTime);
    }

    static GameObject Monster(string name, string tag = "Enemy")
    {
        // Each monster is a prefab retagged, so the clones it spawns can be counted by name and
        // found by tag.
        GameObject go = Engine.Prefab(name);
        go.tag = tag;
        return go;
    }

    static GameObject[] Boxes(string name, int count)
    {
        // Boxes start at (0, −50), away from the arena, each with a WeaponBox the zone configures.
        return Enumerable.Range(0, count).Select(i => { GameObject b = Make(name + i, new Vector3(0f, -50f, 0f)); Off<WeaponBox>(b); return b; }).ToArray();
    }

    static GameObject ArenaTrigger(string name, out BoxCollider2D wall, out BoxCollider2D next, out GameObject hidden, out GameObject shown, out CameraControllerState8 cam)
    {
        cam = Off<CameraControllerState8>(Make("Camera"));
        // The camera starts following left, so isFollowingL reads false once the zone locks the
        // arena.
        cam.isFollowingL = true;
        GameObject go = Make(name);
        Box<BoxCollider2D>(go, 2f, 10f);
        // The wall at x −30 and the next trigger at x 30 start disabled and not triggers.
        wall = Box<BoxCollider2D>(Make("Wall", new Vector3(-30f, 0f, 0f)), 1f, 1f, false);
        next = Box<BoxCollider2D>(Make("NextTrigger", new Vector3(30f, 0f, 0f)), 1f, 1f, false);
        wall.enabled = next.enabled = false;
        hidden = Make("CameraLine");
        shown = Make("NextCameraLine");
        // The next camera line starts inactive and the current one active; the zone is expected to
        // switch both.
        shown.SetActive(false);
        return go;
    }

    [Fact]
    public void WarZone4LocksTheArenaRunsItsWavesAndOpensWhenTheSnailsAreGone()
    {
        Stage8_WarZone04 zone = ArenaTrigger("WarZone04", out BoxCollider2D wall, out BoxCollider2D next, out GameObject hidden, out GameObject shown, out CameraControllerState8 cam).AddComponent<Stage8_WarZone04>();
        zone.wallOn = new[] { wall };
        zone.openNextTrigger = new[] { next };
        zone.inActiveList = new[] { hidden };
        zone.activeList = new[] { shown };
        zone.countCreatorMonsterTime = 1f;
        zone.createSnailLRPoint = Points("SnailPoint", 2);
        zone.createDemonPointL = Points("DemonL", 2);
        zone.createDemonPointR = Points("DemonR", 2);
        zone.createEyesPointL = Points("EyesL", 2);
        zone.createEyesPointR = Points("EyesR", 2);
        zone.createSlimePointL = Points("SlimeL", 3);
        zone.createSlimePointR = Points("SlimeR", 3);
        zone.createWeaponBoxPoint = Points("BoxPoint", 5, 8f);
        zone.weaponBox = Boxes("WeaponBox", 17);
        zone.demon = Monster("Demon");
        zone.monsterEyesYellow = Monster("EyesYellow");
        zone.monsterEyesBlue = Monster("EyesBlue");
        zone.slime = Monster("Slime");
        zone.snail = Monster("Snail");
        Off<Snail>(zone.snail);
        P1(0f);
        // One step locks the arena: zone on, wall an enabled trigger, camera line hidden, camera
        // no longer following left, and the zone's own collider off.
        Engine.Step();
        Assert.True(zone.isON && wall.enabled && wall.isTrigger && !hidden.activeSelf && !cam.isFollowingL);
        Assert.False(zone.GetComponent<BoxCollider2D>().enabled);
        // After 1.1 the zone is in action 1 with two demons, the first box at box point 0 (0, 8,
        // 0) and the second box moving at −6.5.
        Engine.Run(1.1f);
        Assert.Equal(1, zone.actionStatus);
        Assert.Equal(2, Count("Demon(Clone)"));
        Assert.Equal(new Vector3(0f, 8f, 0f), zone.weaponBox[0].transform.position);
        Assert.Equal(-6.5f, zone.weaponBox[1].GetComponent<WeaponBox>().boxMoveSpeed);
        // After 125 s it has reached action 7, with these counts of demons, slimes, yellow and
        // blue eyes and snails, and every box flying.
        Engine.Run(125f);
        Assert.Equal(7, zone.actionStatus);
        Assert.Equal(new[] { 14, 13, 2, 4, 3 }, new[] { "Demon", "Slime", "EyesYellow", "EyesBlue", "Snail" }.Select(n => Count(n + "(Clone)")));
        Assert.True(zone.weaponBox.All(b => b.GetComponent<WeaponBox>().startFLY));
        // Removing every snail opens the arena within two steps: zone removed, next camera line
        // on, next trigger an enabled trigger, and the camera following left again.
        foreach (Snail snail in Object.FindObjectsOfType<Snail>()) Object.Destroy(snail.gameObject);
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, Count("WarZone04"));
        Assert.True(shown.activeSelf && next.enabled && next.isTrigger && cam.isFollowingL);
    }

    [Fact]
    public void WarZone5RunsItsTenStepsRoarsAndClearsEveryEnemyOnceTheWormsAreGone()
    {
        Stage8_WarZone05 zone = ArenaTrigger("WarZone05", out BoxCollider2D wall, out BoxCollider2D next, out GameObject hidden, out GameObject shown, out CameraControllerState8 cam).AddComponent<Stage8_WarZone05>();
        zone.wallOn = new[] { wall };
        zone.openNextTrigger = new[] { next };
        zone.inActiveList = new[] { hidden };
        zone.activeList = new[] { shown };
        zone.countCreatorMonsterTime = 1f;
        zone.boss8_RoarSound = Engine.Prefab("Roar");
        zone.bigWormCreatePoint = Points("WormPoint", 2);
        zone.demonCreatePointL = Points("DemonL", 2);
        zone.demonCreatePointR = Points("DemonR", 2);
        zone.miniUFOAndSlime_CreatePointTopL = Points("TopL", 5);
        zone.miniUFOAndSlime_CreatePointTopR = Points("TopR", 5);
        zone.flyWormAndEyesCreatePointL = Points("FlyL", 8);
        zone.flyWormAndEyesCreatePointR = Points("FlyR", 8);
        zone.createWeaponBoxPointL = Points("BoxL", 5, 8f);
        zone.createWeaponBoxPointR = Points("BoxR", 5, 8f);
        zone.weaponBoxL = Boxes("BoxL", 17);
        zone.weaponBoxR = Boxes("BoxR", 17);
        // Each listed field is filled by reflection with a prefab named like the field, so the
        // counts below use the field names.
        foreach (string n in new[] { "bigWorm", "miniUFO", "flyWorm", "slime", "demon", "eyesMonsterYellow", "eyesMonsterBlue" })
            typeof(Stage8_WarZone05).GetField(n).SetValue(zone, Monster(n));
        Off<BigWorm>(zone.bigWorm);
        P1(0f);
        Engine.Run(1.1f);
        // After 1.1 the zone is in action 1 with the arena locked, one big worm, and the left and
        // right boxes moving at +6.5 and −6.5.
        Assert.Equal(1, zone.actionStatus);
        Assert.True(zone.isON && wall.enabled && !hidden.activeSelf && !cam.isFollowingL);
        Assert.Equal(1, Count("bigWorm(Clone)"));
        Assert.Equal(6.5f, zone.weaponBoxL[1].GetComponent<WeaponBox>().boxMoveSpeed);
        Assert.Equal(-6.5f, zone.weaponBoxR[1].GetComponent<WeaponBox>().boxMoveSpeed);
        // After 233 s it is in action 9 with no roar yet, five big worms, ten slimes, ten demons
        // and every box flying.
        Engine.Run(233f);
        Assert.Equal(9, zone.actionStatus);
        Assert.Equal(0, Count("Roar(Clone)"));
        Assert.Equal(new[] { 5, 10, 10 }, new[] { "bigWorm", "slime", "demon" }.Select(n => Count(n + "(Clone)")));
        Assert.True(zone.weaponBoxL.Concat(zone.weaponBoxR).All(b => b.GetComponent<WeaponBox>().startFLY));
        // The roar plays once in the two seconds that follow.
        Engine.Run(2f);
        Assert.Equal(1, Count("Roar(Clone)"));
        // With every big worm removed, two steps later the zone is gone, no object is still tagged
        // Enemy, the next line and trigger are on and the camera follows right.
        foreach (BigWorm worm in Object.FindObjectsOfType<BigWorm>()) Object.Destroy(worm.gameObject);
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, Count("WarZone05"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.True(shown.activeSelf && next.enabled && cam.isFollowingR);
        Assert.Empty(Engine.Errors);
    }
}

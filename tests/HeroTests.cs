/*
 * Plays the Cosmodrome scene frame by frame and checks the hero's movement, jetpack, punch, gun,
 * health, kill zone and camera through components, private fields read by reflection and captured
 * console output. Frame takes a line of inputs such as "Horizontal=1 left_ctrl" or "Fire1". The
 * stub's Input reports a key as down only in the frame it appears, so repeating a line holds the
 * key, and putting an empty frame between two lines makes the second a fresh press.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The hero: moving, jetpack, punch, gun, health, kill zone and tracker, played in the example's scene
public class HeroTests
{
    /// <summary>
    /// Runs act with Console.Out redirected into a StringWriter and returns all that was written;
    /// the finally restores the old writer even when act throws, so later tests still print to the
    /// real console.
    /// </summary>
    public static string Logged(Action act)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { act(); } finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>
    /// Repeats one input line n times, so a key in it is held for all n frames but is down only in
    /// the first.
    /// </summary>
    static void Frames(Cosmodrome s, int n, string line = "")
    {
        for (int i = 0; i < n; i++) s.Frame(line);
    }

    [Fact]
    public void WalkCrouchAndTurn()
    {
        var s = new Cosmodrome();
        var body = s.player.GetComponent<Rigidbody2D>();
        var anim = s.player.GetComponent<Animator>();
        // Full right input gives the top speed of 10; crouching with left_ctrl at -1 gives -3.6,
        // 36 percent of it, and flips the player and weapon scale to -1.
        s.Frame("Horizontal=1");
        Assert.Equal(10f, body.velocity.x, 3);
        Assert.Equal(1f, anim.GetFloat("Speed"));

        s.Frame("Horizontal=-1 left_ctrl");
        Assert.Equal(-3.6f, body.velocity.x, 3);
        Assert.True(anim.GetBool("Crouch"));
        Assert.Equal(-1f, s.player.transform.localScale.x);
        Assert.Equal(-1f, s.weapon.transform.localScale.x);

        // A ceiling keeps the player crouched; without it the player stands
        Vector3 top = s.player.transform.Find("CeilingCheck").position;
        // A small ground-layer circle at the CeilingCheck point is the ceiling overhead; once it
        // is destroyed the player stands within two frames.
        GameObject ceiling = Cosmodrome.Make("Ceiling", null, top.x, top.y, typeof(Collider2D));
        ceiling.layer = Cosmodrome.GroundLayer;
        ceiling.GetComponent<Collider2D>().radius = 0.1f;
        s.Frame("");
        Assert.True(anim.GetBool("Crouch"));
        Object.Destroy(ceiling);
        Frames(s, 2);
        Assert.False(anim.GetBool("Crouch"));
    }

    [Fact]
    public void JumpThenJetpackBurstUntilFuelRunsOut()
    {
        var s = new Cosmodrome();
        var body = s.player.GetComponent<Rigidbody2D>();
        s.Frame("");
        Assert.True(s.character.landingSound.isPlaying);
        // The first frame lands the player and starts the landing sound; stopping it here lets the
        // check after the jump show that jumping leaves it silent.
        s.character.landingSound.Stop();
        s.Frame("Jump");
        s.Frame("");
        Assert.Equal(8f, body.velocity.y, 3);
        Assert.True(s.character.jumpSound.isPlaying);
        Assert.False(s.character.landingSound.isPlaying);

        // With velocity zeroed in the air, Jump lights the jetpack instead of jumping, and a flame
        // clone is parented under JetPackPoint.
        body.velocity = Vector2.zero;
        s.Frame("Jump");
        Assert.Equal("JetPackFlame(Clone)", s.player.transform.Find("JetPackPoint").Find("JetPackFlame(Clone)").name);
        s.Frame("");
        Assert.True(s.character.jetpackSound.isPlaying);
        // 0.6 fuel a second: 84 fixed steps of thrust from a full tank, then none
        Frames(s, 100);
        // 84 × 400 / 21 = 1600 times the step is what 84 AddForce pushes of 400/21 add on the
        // stub's unit-mass body; with no gravity in the stub the speed then stays put.
        Assert.Equal(84 * 400f / 21 * Engine.step, body.velocity.y, 2);

        // Landing refuels and plays the landing sound again
        s.player.transform.position = new Vector3(0, 1, 0);
        // Standing at y = 1 with no velocity counts as landing; the later jump from y = 5 gains
        // height only if the tank was refilled.
        body.velocity = Vector2.zero;
        s.Frame("");
        Assert.True(s.character.landingSound.isPlaying);
        s.player.transform.position = new Vector3(0, 5, 0);
        s.Frame("Jump");
        s.Frame("");
        Assert.True(body.velocity.y > 0);
    }

    [Fact]
    public void JetpackStopsOnSecondPressAndGivesThreeBurstsAnAirtime()
    {
        var s = new Cosmodrome();
        var body = s.player.GetComponent<Rigidbody2D>();
        s.Frame("");
        // From y = 5 the player is airborne; each burst starts on one Jump press and stops on the
        // next, and the empty frames between them make each Jump a new press.
        s.player.transform.position = new Vector3(0, 5, 0);
        Frames(s, 2);
        for (int burst = 1; burst <= 3; burst++)
        {
            float before = body.velocity.y;
            s.Frame("Jump");
            Frames(s, 3);
            Assert.True(body.velocity.y > before, "burst " + burst);
            s.Frame("Jump");
            Assert.False(s.character.jetpackSound.isPlaying);
            float stopped = body.velocity.y;
            Frames(s, 3);
            // The stub has no gravity, so an unchanged vertical speed over three frames shows the
            // thrust has stopped.
            Assert.Equal(stopped, body.velocity.y);
        }
        s.Frame("Jump");
        float fourth = body.velocity.y;
        Frames(s, 10);
        Assert.Equal(fourth, body.velocity.y);
    }

    [Fact]
    public void PunchHitsTheEnemyAndBlocksTheGun()
    {
        var s = new Cosmodrome();
        var cloth = GameObject.FindWithTag("Cloth").GetComponent<Cloth>();
        // At x = 6 the enemy is in the punch's reach; f starts the punch, pushing the cloth by
        // -200 along x and playing the woosh.
        s.player.transform.position = new Vector3(6, 1, 0);
        s.Frame("");
        s.Frame("f");
        Assert.True(s.character.isPunching);
        Assert.Equal(-200f, cloth.externalAcceleration.x);
        Assert.True(s.character.punchWooshSound.isPlaying);
        // Fire1 during the punch takes the enemy from 60 to 40, the punch's 20 alone; a gun shot's
        // 10 on top would have left 30.
        s.Frame("Fire1");
        Assert.Equal(40, s.enemy.curHealth);
        Assert.True(s.fist.punchSound[1].isPlaying);
        Text number = Assert.Single(Object.FindObjectsOfType<Text>(), t => t.text == "20");
        Assert.Equal(1f, number.color.b);
        Assert.NotNull(GameObject.Find("PunchEffect(Clone)"));

        Frames(s, 14);
        Assert.False(s.character.isPunching);
        Assert.Equal(Vector3.zero, cloth.externalAcceleration);

        // Anything else: only the woosh
        s.player.transform.position = new Vector3(0, 1, 0);
        // punchSound[1] is stopped first so the check below shows that a punch at nothing leaves
        // it silent.
        s.fist.punchSound[1].Stop();
        s.Frame("f");
        s.Frame("");
        Assert.True(s.fist.punchSound[0].isPlaying);
        Assert.False(s.fist.punchSound[1].isPlaying);
        Assert.Equal(40, s.enemy.curHealth);
    }

    [Fact]
    public void ShootingDamagesTheEnemyWithEffects()
    {
        var s = new Cosmodrome();
        // A shot takes 10 of the enemy's 60 and spawns one clone of each effect; the camera's y
        // moving off 3 on the next frame is the shake.
        s.Frame("");
        s.Frame("Fire1");
        Assert.Equal(50, s.enemy.curHealth);
        Text number = Assert.Single(Object.FindObjectsOfType<Text>(), t => t.text == "10");
        Assert.Equal(1f, number.color.b);
        foreach (string effect in new[] { "BulletDebris", "BulletTrail", "HitParticle", "MuzzleFlash", "Shell" })
        {
            Assert.NotNull(GameObject.Find(effect + "(Clone)"));
        }
        s.Frame("");
        Assert.NotEqual(3f, s.cam.transform.position.y);
    }

    [Fact]
    public void ShotRulesRangeCritImmuneMissAndEffectRate()
    {
        var s = new Cosmodrome();
        s.Frame("");
        // Out of range: debris but no damage
        s.shank.transform.position = new Vector3(40, 1, 0);
        // At x = 40 the shank is past the gun's reach: health stays at 60, yet debris still
        // spawns.
        s.Frame("Fire1");
        Assert.Equal(60, s.enemy.curHealth);
        Assert.NotNull(GameObject.Find("BulletDebris(Clone)"));

        // The crit spot takes double, in yellow, for the boss on its parent
        GameObject boss = Cosmodrome.Make("Sepiks", null, 6, 1, typeof(Collider2D));
        boss.layer = Cosmodrome.EnemyLayer;
        var sepiks = boss.AddComponent<EnemySepiks>();
        sepiks.statusIndicator = s.enemy.statusIndicator;
        // The crit collider is a child of the boss, so its damage reaches the EnemySepiks on the
        // parent: 20, twice the shot's 10, leaves 80, and 0.016 is the blue of the stub's
        // Color.yellow.
        GameObject crit = Cosmodrome.Make("Crit", boss.transform, 5, 1.2f, typeof(Collider2D), typeof(EnemySepiksCrit));
        crit.layer = Cosmodrome.EnemyLayer;
        crit.GetComponent<Collider2D>().radius = 0.2f;
        s.Frame("");
        s.Frame("Fire1");
        Assert.Equal(80, sepiks.curHealth);
        Assert.Equal(0.016f, Assert.Single(Object.FindObjectsOfType<Text>(), t => t.text == "20").color.b);

        // Ring_01 is immune
        Object.Destroy(boss);
        GameObject ring = Cosmodrome.Make("Ring_01", null, 5, 1, typeof(Collider2D));
        ring.layer = Cosmodrome.EnemyLayer;
        Frames(s, 10);
        s.Frame("Fire1");
        Assert.Single(Object.FindObjectsOfType<Text>(), t => t.text == "Immune!");

        // A miss logs "Miss" and spawns no hit particle; a second shot within 0.1 s spawns no effect
        Object.Destroy(ring);
        // Moving the shank to y = 50 clears the line of fire; the empty frame between the two
        // Fire1 frames makes the second one a fresh press.
        s.shank.transform.position = new Vector3(8, 50, 0);
        Frames(s, 15);
        string log = HeroTests.Logged(() => { s.Frame("Fire1"); s.Frame(""); s.Frame("Fire1"); });
        Assert.Equal(2, log.Split("Miss").Length - 1);
        Assert.Null(GameObject.Find("HitParticle(Clone)"));
        LineRenderer trail = Assert.Single(Object.FindObjectsOfType<LineRenderer>());

        // The miss's trail and its rotation run ahead along the shot
        FieldInfo positions = typeof(LineRenderer).GetField("positions", BindingFlags.Instance | BindingFlags.NonPublic);
        // The private positions array is read by reflection; its second point must lie 40 to 60
        // units right of the muzzle at about the muzzle's height, and the trail must face along
        // +x.
        Vector3 end = ((Vector3[])positions.GetValue(trail))[1];
        Vector3 muzzle = s.weapon.transform.position;
        Assert.InRange(end.x, muzzle.x + 40, muzzle.x + 60);
        Assert.InRange(end.y, muzzle.y - 1, muzzle.y + 1);
        Assert.InRange(trail.transform.right.x, 0.99f, 1f);
    }

    [Fact]
    public void FireRateAndSpread()
    {
        var s = new Cosmodrome();
        FieldInfo accuracy = typeof(Weapon).GetField("accuracy", BindingFlags.Instance | BindingFlags.NonPublic);
        s.Frame("");
        // fireRate 0: one shot a press however long it is held
        Frames(s, 30, "Fire1");
        // Holding Fire1 for all 30 frames costs a single 10-point shot, 60 to 50.
        Assert.Equal(50, s.enemy.curHealth);
        // fireRate 5: a shot every 0.2 s while held
        s.weapon.fireRate = 5;
        Frames(s, 30, "Fire1");
        // Fire1 stays held from the previous run, so these shots come from the hold, not a new
        // press: three 10-point shots take 50 to 20.
        Assert.Equal(20, s.enemy.curHealth);

        // Spread grows while held up to 0.15 and resets on release
        s.shank.transform.position = new Vector3(8, 50, 0);
        // With the shank moved away every shot misses; Logged swallows the Miss lines of the 300
        // frames.
        HeroTests.Logged(() => Frames(s, 300, "Fire1"));
        Assert.Equal(0.15f, (float)accuracy.GetValue(s.weapon));
        s.Frame("");
        Assert.Equal(0.002f, (float)accuracy.GetValue(s.weapon));
    }

    [Fact]
    public void PlayerHealthShowsOnTheHudAndDeathRestartsTheLevel()
    {
        var s = new Cosmodrome();
        s.Frame("");
        var vignette = s.hud.vignette.GetComponent<CanvasGroup>();
        // 30 of 100 leaves 0.7 on the HUD bar; the vignette starts fully shown, is near half after
        // 37 frames and gone after 76.
        s.hero.DamagePlayer(30);
        Assert.Equal(0.7f, GameObject.FindWithTag("PlayerStatusIndicator").transform.Find("HealthBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1f, vignette.alpha);
        Frames(s, 37);
        Assert.InRange(vignette.alpha, 0.45f, 0.55f);
        Frames(s, 39);
        Assert.True(vignette.alpha <= 0);

        // The remaining 70 kills the player; one frame later it is destroyed and the Cosmodrome
        // level is asked for again.
        s.hero.DamagePlayer(70);
        s.Frame("");
        Assert.True(s.player == null);
        Assert.Equal("Cosmodrome", Application.levelAsked);
    }

    [Fact]
    public void KillZoneKillsOnlyThePlayer()
    {
        var s = new Cosmodrome();
        s.Frame("");
        // The shank at x = -15 stands where the player dies a frame later at -14, yet it keeps its
        // 60 health and no death is logged.
        s.shank.transform.position = new Vector3(-15, 1, 0);
        Assert.DoesNotContain("Player Has Died", Logged(() => s.Frame("")));
        Assert.Equal(60, s.enemy.curHealth);

        s.player.transform.position = new Vector3(-14, 1, 0);
        Assert.Contains("Player Has Died", Logged(() => s.Frame("")));
        s.Frame("");
        Assert.True(s.player == null);
        Assert.Equal("Cosmodrome", Application.levelAsked);
    }

    [Fact]
    public void CameraFollowsThePlayerWithinTheLevel()
    {
        var s = new Cosmodrome();
        // The camera follows the player's x inside the level and stops at both ends: -3 gives the
        // left limit 0 and 100 gives the right limit 94.22674; once the player is destroyed it
        // stays where it was.
        foreach (var (x, expected) in new[] { (5f, 5f), (-3f, 0f), (100f, 94.22674f) })
        {
            s.player.transform.position = new Vector3(x, 1, 0);
            s.Frame("");
            Assert.Equal(expected, s.cam.transform.position.x);
        }
        Object.Destroy(s.player);
        s.Frame("");
        s.Frame("");
        Assert.Equal(94.22674f, s.cam.transform.position.x);
    }
}

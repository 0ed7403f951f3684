/*
 * Drives the enemy and boss scripts through Engine steps and checks what they leave in the scene:
 * objects found by name, health values, alphas, sounds and the level asked for. A test either
 * starts from a new Cosmodrome and feeds input lines through Frame, or loads the level and builds
 * its own objects and prefabs with the fixture's Make, Blank and Indicator helpers. Timed events
 * are pinned down by stepping just short of them, asserting absence, then stepping once more.
 * Spawned copies are found by their "(Clone)" names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Cosmodrome;

// Enemy health and status fade, the boss awakening, splash damage and the boss death
public class EnemyTests
{
    /// <summary>
    /// The HUD gets the PlayerStatusIndicator tag, the same tag HeroTests uses to reach the
    /// player's health bar; tests that add a Player build it first.
    /// </summary>
    static StatusIndicator Hud()
    {
        GameObject hud = Make("HUD", null, 0, 0);
        hud.tag = "PlayerStatusIndicator";
        return Indicator(hud, Make("Name", hud.transform, 0, 0, typeof(Text)));
    }

    [Fact]
    public void EnemyHealthBarAndShankDeath()
    {
        var s = new Cosmodrome();
        s.Frame("");
        Image bar = s.enemy.statusIndicator.transform.Find("HealthBar").GetComponent<Image>();
        // Thirty of the shank's 60 points leave half, so fillAmount is 30 / 60 = 0.5 with a White
        // bar; 20 more leave 10 of 60 and turn it Red.
        s.enemy.DamageEnemy(30);
        Assert.Equal(0.5f, bar.fillAmount);
        Assert.Equal("White", bar.material.name);
        s.enemy.DamageEnemy(20);
        Assert.Equal("Red", bar.material.name);

        // The last 10 points bring health to zero, but removal and the death prefab are checked
        // only after the next Frame.
        s.enemy.DamageEnemy(10);
        s.Frame("");
        Assert.True(s.shank == null);
        Assert.Equal(new Vector3(8, 1, 0), GameObject.Find("ShankDeath(Clone)").transform.position);
        s.Frame("");
        // The sound is looked for one Frame after the death prefab, and its pitch is checked as a
        // range because it varies around 1.
        AudioSource sound = GameObject.Find("ExplosionSound(Clone)").GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.InRange(sound.pitch, 0.9f, 1.1f);
        GameObject part = GameObject.Find("Part");
        Assert.True(part.GetComponent<Rigidbody2D>().velocity.y > 0);

        // Extra explosion after 1.8 s; the parts go after 3 to 5 s
        Engine.Step(85);
        // Stepping 85 and then 5 brackets the 1.8 s mark, so the extra explosion is shown absent
        // just before it and present just after.
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Engine.Step(5);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Engine.Step(55);
        // The 55 and 105 steps bracket the parts' random lifetime the same way: still alive before
        // its shortest end and destroyed after its longest.
        Assert.True(part != null);
        Engine.Step(105);
        Assert.True(part == null);
    }

    [Fact]
    public void StatusShowsWhileAggroAndFadesOut()
    {
        var s = new Cosmodrome();
        s.Frame("");
        s.Frame("");
        var bar = s.enemy.statusIndicator.transform.Find("HealthBar").GetComponent<CanvasGroup>();
        var name = s.shank.transform.Find("Name").GetComponent<CanvasGroup>();
        Assert.Equal(1f, bar.alpha);
        Assert.Equal(1f, name.alpha);

        // Moving the player to x = -5 ends the aggro; 51 steps later both alphas sit near half and
        // after 50 more both are at zero.
        s.player.transform.position = new Vector3(-5, 1, 0);
        Engine.Step(51);
        Assert.InRange(bar.alpha, 0.45f, 0.55f);
        Assert.InRange(name.alpha, 0.45f, 0.55f);
        Engine.Step(50);
        Assert.True(bar.alpha <= 0 && name.alpha <= 0);
    }

    [Fact]
    public void BossAwakensOnceWhenThePlayerComesNear()
    {
        Engine.Load("Cosmodrome");
        GameObject music = Make("Music", null, 0, 0, typeof(AudioSource), typeof(MusicController));
        music.tag = "Music";
        GameObject egg = Make("Egg", null, 0, 0, typeof(Animator));
        // The egg carries an Animator with the "Sepiks Awaken" clip, particles at rate 50 and
        // every prefab SepiksAwaken spawns, so each effect of the awakening can be seen in the
        // scene.
        var particles = Make("Particle01", egg.transform, 0, 0, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        particles.emissionRate = 50;
        var clip = new AnimationClip { name = "Sepiks Awaken", length = 1 };
        egg.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { clip } };
        var awaken = egg.AddComponent<SepiksAwaken>();
        awaken.SepiksIntro = new AudioClip { name = "Intro" };
        awaken.sepiksParentPrefab = Blank("Sepiks");
        awaken.sepiksAwakenSoundPrefab = Blank("AwakenSound", typeof(AudioSource));
        awaken.SparksExplosionPrefab = Blank("Sparks");

        // No player yet, then one too far away: nothing happens
        Engine.Step(5);
        // Five steps with no Player-tagged object show the script copes with the player missing;
        // at x = 20 the player is still out of reach, while x = 10 below triggers it.
        GameObject player = Make("Player", null, 20, 0);
        player.tag = "Player";
        Engine.Step(5);
        Assert.Null(GameObject.Find("AwakenSound(Clone)"));

        player.transform.position = new Vector3(10, 0, 0);
        // Counting from the move to x = 10, the Awaken flag is set on step 1, sparks appear on
        // step 21, and the Sepiks clone appears on step 51 as the egg is destroyed.
        Engine.Step();
        Assert.True(egg.GetComponent<Animator>().GetBool("Awaken"));
        Engine.Step(19);
        Assert.Null(GameObject.Find("Sparks(Clone)"));
        Assert.True(particles.emissionRate < 50);
        Assert.Equal("Intro", music.GetComponent<AudioSource>().clip.name);
        Engine.Step();
        Assert.NotNull(GameObject.Find("Sparks(Clone)"));
        Engine.Step(29);
        Assert.Null(GameObject.Find("Sepiks(Clone)"));
        Engine.Step();
        Assert.NotNull(GameObject.Find("Sepiks(Clone)"));
        Assert.True(egg == null);
        // Exactly one AwakenSound clone after 51 steps with the player still near shows the
        // awakening fires only once.
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.name == "AwakenSound(Clone)");
    }

    [Fact]
    public void SplashDamageHitsOnceAndCoverBlocksIt()
    {
        Engine.Load("Cosmodrome");
        Hud();
        GameObject player = Make("Player", null, 10, 0, typeof(Collider2D));
        player.tag = "Player";
        player.layer = PlayerLayer;
        var hero = player.AddComponent<Player>();
        // Two trigger circles of radius 3 sit at x = 0 and x = 20; the player's default 0.5 circle
        // at x = 10 is 10 away, more than 3 + 0.5, so the first step does no damage.
        foreach (float x in new[] { 0f, 20f })
        {
            GameObject splash = Make("Splash", null, x, 0, typeof(Collider2D));
            splash.GetComponent<Collider2D>().isTrigger = true;
            splash.GetComponent<Collider2D>().radius = 3;
            splash.AddComponent<SepiksSplashDamage>().whatToHit = (1 << PlayerLayer) | (1 << GroundLayer);
        }
        Make("Cover", null, 21, 0, typeof(Collider2D)).layer = GroundLayer;
        Engine.Step();
        Assert.Equal(100, hero.curHealth);

        // x = 2 is within 3.5 of the first splash and costs 20 health; leaving to x = 10 and
        // coming back to x = 2 costs nothing more, so each splash hurts only once.
        foreach (float x in new[] { 2f, 10f, 2f })
        {
            player.transform.position = new Vector3(x, 0, 0);
            Engine.Step();
            Assert.Equal(80, hero.curHealth);
        }
        // At 22.5 the player is within 3.5 of the second splash, but the cover at 21, on a layer
        // that whatToHit includes, lies between: its circle spans 20.5 to 21.5, while the player's
        // starts at 22.
        player.transform.position = new Vector3(22.5f, 0, 0);
        Engine.Step();
        Assert.Equal(80, hero.curHealth);
    }

    [Fact]
    public void BossDeathEndsTheMissionAndRollsTheCredits()
    {
        Engine.Load("Cosmodrome");
        // The scene holds what the death chain reaches: a GameMaster with CameraShake, a camera at
        // y = 3 so a shake shows, tagged music, and a hidden MISSION END panel whose CountDown
        // starts at 2.
        new GameObject("GameMaster", typeof(GameMaster), typeof(CameraShake));
        GameObject cam = Make("Main Camera", null, 0, 3);
        cam.tag = "MainCamera";
        GameObject music = Make("Music", null, 0, 0, typeof(AudioSource), typeof(MusicController));
        music.tag = "Music";
        GameObject missionEnd = Make("MISSION END", Hud().transform, 0, 0);
        missionEnd.SetActive(false);
        var countDown = Make("_Time", missionEnd.transform, 0, 0, typeof(Text)).AddComponent<CountDown>();
        countDown.seconds = 2;

        // The prefabs nest: SepiksDeath's effect uses SecondExplosion as its extra explosion,
        // which drops the Engram prefab and flings the Bit, whose own sepiksSecondExplosion has a
        // Spark prefab.
        Transform second = Blank("SecondExplosion");
        var secondExplosion = second.gameObject.AddComponent<SepiksSecondExplosion>();
        secondExplosion.sparksExplosion = Blank("Sparks");
        secondExplosion.EngramPrefab = Blank("EngramDrop");
        Make("Engram", secondExplosion.EngramPrefab, 0, 0, typeof(Rigidbody2D));
        GameObject bit = Make("Bit", second, 0, 0, typeof(Rigidbody2D));
        bit.AddComponent<sepiksSecondExplosion>().sparksExplosion = Blank("Spark");
        secondExplosion.Remains = new[] { bit.transform };

        Transform first = Blank("SepiksDeath", typeof(Rigidbody2D));
        var effect = first.gameObject.AddComponent<SepiksExplosionEffect>();
        effect.sepiksOutro = new AudioClip { name = "Outro" };
        effect.explosionSound = Blank("BossExplosionSound");
        effect.extraExplosion = second;
        effect.Remains = new[] { Make("Remains", first, 0, 0, typeof(Rigidbody2D)).transform };

        GameObject boss = Make("Sepiks", null, 0, 5);
        var sepiks = boss.AddComponent<EnemySepiks>();
        sepiks.statusIndicator = Indicator(Make("Status", boss.transform, 0, 5), Make("Name", boss.transform, 0, 5, typeof(Text)));
        sepiks.deathPrefab = first;
        Engine.Step();

        // One hit of 100 kills the boss; two steps later it is gone, its remains fly upward and
        // the camera has left y = 3.
        sepiks.DamageEnemy(100);
        Engine.Step(2);
        Assert.True(boss == null);
        Assert.True(GameObject.Find("Remains").GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.NotEqual(3f, cam.transform.position.y);
        Engine.Step(10);
        Assert.Equal("Outro", music.GetComponent<AudioSource>().clip.name);

        // At step 152 the panel is shown and the countdown reads 2; at 182 it reads 1, and by 254
        // the Credits level has been asked for, with nothing asked for before that.
        Engine.Step(140);
        Assert.True(missionEnd.activeSelf);
        var engram = GameObject.Find("Engram").GetComponent<Rigidbody2D>();
        Assert.True(engram.velocity.y > 0 && engram.angularVelocity != 0);
        GameObject flung = GameObject.Find("Bit");
        Assert.True(flung.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.Equal("2", countDown.GetComponent<Text>().text);
        Engine.Step(30);
        Assert.Equal("1", countDown.GetComponent<Text>().text);
        Assert.Null(Application.levelAsked);
        Engine.Step(72);
        Assert.Equal("Credits", Application.levelAsked);
        Engine.Step(45);
        // The flung Bit survives to step 299 and is destroyed by step 404.
        Assert.True(flung != null);
        Engine.Step(105);
        Assert.True(flung == null);
    }
}

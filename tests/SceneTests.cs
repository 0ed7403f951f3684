/*
 * Drives scene scripts through the Engine test harness: objects are built with Make, Blank or
 * Trigger, a level is loaded, and Engine.Step advances frames before the tests check text,
 * animator flags, audio and Application requests. Each test loads its level first, then wires
 * fields on the script under test, then takes one settling step before moving the player or
 * calling menu methods.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Cosmodrome;

// Dialogue boxes, the start menu and the credits
public class SceneTests
{
    /// <summary>
    /// Places the object at (x, 0) and adds a trigger collider, so the player's collider
    /// overlapping it counts as entering the zone.
    /// </summary>
    static GameObject Trigger(string name, Transform parent, float x, params System.Type[] components)
    {
        GameObject go = Make(name, parent, x, 0, components);
        go.AddComponent<Collider2D>().isTrigger = true;
        return go;
    }

    [Fact]
    public void DialogueBoxTypesWhileThePlayerIsInside()
    {
        Engine.Load("Cosmodrome");
        GameObject player = Make("Player", null, 10, 0, typeof(Collider2D));
        player.tag = "Player";
        var box = Make("TextBox", null, 0, 3, typeof(Animator)).GetComponent<Animator>();
        GameObject beacon = Make("Beacon", null, 0, 0);
        GameObject sign = Trigger("Sign", null, 0, typeof(Text), typeof(AudioSource));
        var typing = sign.AddComponent<TypingScript>();
        typing.myText = "Hi!";
        typing.textBox = box.gameObject;
        typing.patrolBeaconEffect = beacon;
        Text text = sign.GetComponent<Text>();
        AudioSource sound = sign.GetComponent<AudioSource>();
        Engine.Step();

        // Moving onto the sign starts the box, hides the beacon and plays the sound on the very
        // next step.
        player.transform.position = Vector3.zero;
        Engine.Step();
        Assert.True(box.GetBool("expand"));
        Assert.False(beacon.activeSelf);
        Assert.True(sound.isPlaying);
        // Text stays empty through 25 steps after entering, the 26th shows "H", and ten more
        // complete "Hi!", so the typing speed is pinned to these counts.
        Engine.Step(24);
        Assert.Equal("", text.text);
        Engine.Step();
        Assert.Equal("H", text.text);
        Engine.Step(10);
        Assert.Equal("Hi!", text.text);

        // Leaving shrinks the box and clears the text at once instead of keeping what was typed.
        player.transform.position = new Vector3(10, 0, 0);
        Engine.Step();
        Assert.True(box.GetBool("shrink"));
        Assert.Equal("", text.text);

        // The sound plays once ever
        sound.Stop();
        player.transform.position = Vector3.zero;
        Engine.Step();
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void EngramDialogueSpawnsThePickupOnce()
    {
        Engine.Load("Cosmodrome");
        GameObject player = Make("Player", null, 10, 0, typeof(Collider2D));
        player.tag = "Player";
        GameObject chest = Make("Chest", null, 0, 0, typeof(SpriteRenderer));
        var typing = Trigger("Zone", chest.transform, 0, typeof(AudioSource)).AddComponent<TypingScript2>();
        typing.myText = "Engram";
        typing._text = Make("Text", null, 0, 3, typeof(Text)).GetComponent<Text>();
        typing.animBox = Make("TextBox", null, 0, 3, typeof(Animator)).GetComponent<Animator>();
        typing.engramPickup = Blank("Pickup", typeof(Rigidbody2D));
        Engine.Step();

        // Enter, leave and enter again, 70 steps each, so a second entry must not spawn another
        // pickup.
        foreach (float x in new[] { 0f, 10f, 0f })
        {
            player.transform.position = new Vector3(x, 0, 0);
            Engine.Step(70);
        }
        // Only one clone named "Pickup(Clone)" may exist after both entries.
        Assert.Single(Object.FindObjectsOfType<Rigidbody2D>(), b => b.name == "Pickup(Clone)");
        Assert.False(chest.GetComponent<SpriteRenderer>().enabled);
        Assert.True(typing.animBox.GetBool("expand"));
        Assert.Equal("Engram", typing._text.text);
    }

    static StartMenu Menu(string level)
    {
        Engine.Load(level);
        // A black fader gives the fade-in a starting alpha to bring down to zero.
        GameObject fader = Make("Fader", null, 0, 0, typeof(GUITexture), typeof(AudioSource));
        fader.GetComponent<GUITexture>().color = Color.black;
        var menu = fader.AddComponent<StartMenu>();
        menu.Circles = Make("Circles", null, 0, 0);
        menu.music = Make("Music", null, 0, 0, typeof(AudioSource));
        menu.canvas = Make("Canvas", null, 0, 0, typeof(Canvas), typeof(CanvasGroup)).GetComponent<Canvas>();
        menu.inputSound = fader.GetComponent<AudioSource>();
        Engine.Step();
        return menu;
    }

    [Fact]
    public void StartMenuFadesInAndLoadsAfterFiveSeconds()
    {
        StartMenu menu = Menu("Start Menu");
        var fader = menu.GetComponent<GUITexture>();
        // After 50 steps in all, the fade is done, the fader is off and the circles have turned.
        Engine.Step(49);
        Assert.Equal(0f, fader.color.a);
        Assert.False(fader.enabled);
        Assert.NotEqual(Quaternion.identity.w, menu.Circles.transform.rotation.w);

        // Before 5 s the buttons do nothing
        menu.sound();
        menu.LoadCosmodrome();
        Assert.False(menu.inputSound.isPlaying);
        // At 240 steps nothing has asked for a level, and by 640 the Cosmodrome request has come,
        // with the canvas and music faded out.
        Engine.Step(190);
        Assert.Null(Application.levelAsked);
        Engine.Step(400);
        Assert.Equal("Cosmodrome", Application.levelAsked);
        Assert.True(menu.canvas.GetComponent<CanvasGroup>().alpha <= 0.05f);
        Assert.True(menu.music.GetComponent<AudioSource>().volume < 0.1f);
        menu.sound();
        Assert.True(menu.inputSound.isPlaying);
    }

    [Fact]
    public void ExitQuitsOnceTheScreenIsDark()
    {
        StartMenu menu = Menu("Start Menu");
        Engine.Step(250);
        menu.Exit();
        // At 351 steps no quit has come yet, and the 200 further steps must log "Exit" and ask to
        // quit.
        Engine.Step(100);
        Assert.False(Application.quitAsked);
        Assert.Contains("Exit", HeroTests.Logged(() => Engine.Step(200)));
        Assert.True(Application.quitAsked);
    }

    [Fact]
    public void CreditsReturnToTheMenuAfterThirtySeconds()
    {
        Engine.Load("Credits");
        // No fields are set, so the component alone requests the level: none after 1499 steps,
        // "Start Menu" on the 1500th.
        new GameObject("Credits").AddComponent<creditScroll>();
        Engine.Step(1499);
        Assert.Null(Application.levelAsked);
        Engine.Step();
        Assert.Equal("Start Menu", Application.levelAsked);
    }
}

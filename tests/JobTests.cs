/*
 * Each test builds a fresh scene, usually through Play, and drives it with Engine.Step and held
 * keys. Through Send it calls script methods as animation events and buttons would, then asserts
 * on animator flags, positions, health, sounds and which objects are shown. Frame counts carry the
 * timing: at 0.02 s a frame, 50 frames make one second, and MoveTheFlame shows the flame moving
 * 0.2 a frame while a direction key is held. Objects are looked up by the names Scene.Load gives.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, through the example's scene and the frame loop, then the
// rules that those tests do not reach.
public class JobTests
{
    // Loads the scene and runs its first frame, as the example does, then presses Play.
    static GameObject Play()
    {
        Scene.Load();
        Engine.Step(1);
        // Fiammella is a child of the container, and the engine runs scripts only on objects
        // active in the hierarchy. The flame's Start therefore runs in the next Step, not in the
        // one above.
        Scene.Find("FiammellaContainer").SetActive(true);
        return Scene.Find("Fiammella");
    }

    /// <summary>
    /// A method that no script on the object has is only logged. A misspelt name therefore shows up
    /// as a failed assertion, not an exception.
    /// </summary>
    static void Send(string target, string method, object value = null) => Scene.Find(target).SendMessage(method, value);

    static bool Shown(string name) => Scene.Find(name).activeInHierarchy;

    /// <summary>
    /// Single throws when no camera source, or more than one, has that clip name.
    /// </summary>
    static AudioSource Sound(string clip) => Scene.Find("MainCamera").GetComponents<AudioSource>().Single(s => s.clip.name == clip);

    /// <summary>
    /// An Animator float that was never set reads 0.
    /// </summary>
    static float Strength() => Scene.Find("GameOverCanvas").GetComponent<Animator>().GetFloat("Strength");

    [Fact]
    public void MoveTheFlame()
    {
        var fiammella = Play();
        var animator = fiammella.GetComponent<Animator>();

        // Ten frames of D reach x 2, which gives the 0.2 per frame that later tests count on.
        Engine.Step(10, KeyCode.D);
        Assert.Equal(2f, fiammella.transform.position.x, 3);
        Assert.True(animator.GetBool("dx"));

        Engine.Step(5, KeyCode.DownArrow);
        Assert.Equal(-1f, fiammella.transform.position.y, 3);
        Assert.True(animator.GetBool("front"));
        Assert.False(animator.GetBool("dx"));

        Engine.Step(1);
        Assert.True(animator.GetBool("idle"));
        Assert.False(animator.GetBool("front"));
    }

    [Fact]
    public void HealthDrainsAndTheFlameShrinks()
    {
        var fiammella = Play();

        // Fifty frames, one second, drain 10 health, which is 0.2 a frame.
        Engine.Step(50);
        Assert.Equal(90f, fiammella.GetComponent<FiammellaLogic>().Health, 2);
        Assert.Equal(0.93f, fiammella.transform.localScale.x, 3);
    }

    [Fact]
    public void LeaveTrails()
    {
        var fiammella = Play();

        // Each round is one fresh Space press and then five frames of D. Presses happen at x 0, 1,
        // 2 and 3, yet clones are expected only at 1, 2 and 3.
        for (int i = 0; i < 4; i++)
        {
            Engine.Step(1, KeyCode.Space);
            Engine.Step(5, KeyCode.D);
        }
        var trails = Engine.Objects.Where(o => o.name == "Trail(Clone)").Select(o => o.transform.position.x);
        Assert.Equal(new[] { 1f, 2f, 3f }, trails.Select(x => (float)Math.Round(x, 3)));
        // Twenty-four frames at 0.2 plus four presses at 0.05 give 100 - 4.8 - 0.2 = 95.
        Assert.Equal(100 - 24 * 0.2f - 4 * 0.05f, fiammella.GetComponent<FiammellaLogic>().Health, 2);
    }

    [Fact]
    public void DeathByHazardAndByHealth()
    {
        var fiammella = Play();
        var animator = fiammella.GetComponent<Animator>();

        // Seventeen frames of S reach y -3.4, still clear of the hazard. The eighteenth reaches
        // -3.6, past -3.5, where the circles first meet.
        Engine.Step(17, KeyCode.S);
        Assert.False(animator.GetBool("death"));
        Engine.Step(1, KeyCode.S);
        Assert.True(animator.GetBool("death"));
        Assert.False(animator.GetBool("front"));

        Send("Fiammella", "DisappearOnDeath");
        Assert.False(fiammella.GetComponent<SpriteRenderer>().enabled);

        // A second Play reloads the scene. Its 499 frames drain 99.8 health and leave the flame
        // alive, and three more frames bring death.
        animator = Play().GetComponent<Animator>();
        Engine.Step(499);
        Assert.False(animator.GetBool("death"));
        Engine.Step(3);
        Assert.True(animator.GetBool("death"));
    }

    [Fact]
    public void GameOver()
    {
        Play();
        Send("Menu", "PlayMusic");
        Send("Menu", "PlayPlane");

        Send("Fiammella", "StartGameOver");
        // Strength stays 0 through 149 frames and turns 1 on the 150th, which is 3 seconds at 0.02
        // s a frame.
        Engine.Step(149);
        Assert.Equal(0, Strength());
        Engine.Step(1);
        Assert.Equal(1, Strength());

        Send("Fiammella", "ActiveGameOver");
        Assert.True(Shown("GameOverCanvas"));
        Assert.False(Sound("home runners_soundtrack COMPLETA").isPlaying);
        Assert.False(Sound("PlaneCrash").isPlaying);
        Assert.True(Sound("home runners_gameover").isPlaying);
        Assert.False(Scene.Find("FiammellaContainer").GetComponent<ParticleSystem>().isPlaying);

        Send("GameOverAnimation", "Rewind");
        Assert.Equal(-1, Strength());
        Send("GameOverAnimation", "Pause");
        Assert.Equal(0, Strength());
    }

    [Fact]
    public void Reset()
    {
        var fiammella = Play();
        Engine.Step(10, KeyCode.D);
        Send("Fiammella", "DisappearOnDeath");
        Send("Fiammella", "ActiveGameOver");

        // Before EnableReset, Return changes nothing, so the flame stays at x 2.
        Engine.Step(1, KeyCode.Return);
        Assert.Equal(2f, fiammella.transform.position.x, 3);

        Send("GameController", "EnableReset");
        Engine.Step(1, KeyCode.Return);
        Assert.Equal(0f, fiammella.transform.position.x, 3);
        Assert.Equal(100f, fiammella.GetComponent<FiammellaLogic>().Health, 2);
        Assert.True(fiammella.GetComponent<Animator>().GetBool("revive"));
        Assert.True(fiammella.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Shown("GameOverCanvas"));
    }

    [Fact]
    public void Quit()
    {
        int quits = 0;
        Action count = () => quits++;
        // Application.quitting is static, so the handler is removed again to keep it from counting
        // in later tests. Escape and QuitApplication each fire the event once.
        Application.quitting += count;
        Play();

        Engine.Step(1, KeyCode.Escape);
        Send("GameController", "QuitApplication");
        Application.quitting -= count;
        Assert.Equal(2, quits);
    }

    [Fact]
    public void BurnAnEvilTree()
    {
        var fiammella = Play();
        var fire = Scene.Find("eviltree_1_fire").GetComponent<ParticleSystem>();

        // At x 0 the flame is 15 from the first tree, beyond both of its triggers, which reach 9.5
        // and 2.
        Engine.Step(1, KeyCode.F);
        Assert.False(fire.isPlaying);
        Assert.True(Shown("gate1"));

        // Seventy-five frames reach x 15, the tree's own spot. The burn there brings health back
        // to 100 despite the drain of the frames before.
        Engine.Step(75, KeyCode.D);
        Engine.Step(1, KeyCode.F);
        Assert.True(fire.isPlaying);
        Assert.True(Scene.Find("eviltree_1_tree").GetComponent<Animation>().isPlaying);
        Assert.Equal(100f, fiammella.GetComponent<FiammellaLogic>().Health, 2);
        Assert.True(Shown("gate2"));

        Engine.Step(1, KeyCode.F);
        Assert.False(Shown("gate3"));

        // Hiding eviltree_1, the parent, hides every child with it, because being shown follows
        // the parent chain.
        Send("eviltree_1_tree", "DisableTree");
        Assert.False(Shown("eviltree_1"));
    }

    [Fact]
    public void GatesAndTheThirdBurnShake()
    {
        Play();
        var camera = Scene.Find("MainCamera");
        var shake = camera.GetComponent<CameraShake>();

        // Walks of 75 and then two of 125 frames put the flame at x 15, 40 and 65, the three trees
        // 25 apart.
        Engine.Step(75, KeyCode.D);
        Engine.Step(1, KeyCode.F);
        Assert.Equal(new[] { false, true, false }, new[] { Shown("gate1"), Shown("gate2"), Shown("gate3") });
        Engine.Step(125, KeyCode.D);
        Engine.Step(1, KeyCode.F);
        Assert.Equal(new[] { false, false, true }, new[] { Shown("gate1"), Shown("gate2"), Shown("gate3") });
        Assert.False(shake.enabled);
        Engine.Step(125, KeyCode.D);
        Engine.Step(1, KeyCode.F);
        Assert.Equal(new[] { false, false, false }, new[] { Shown("gate1"), Shown("gate2"), Shown("gate3") });
        Assert.True(shake.enabled);

        // With the flame standing still, shaking moves the camera within ten frames. By 55 frames
        // in it has stopped and put the camera back exactly.
        var rest = camera.transform.position;
        Engine.Step(10);
        Assert.NotEqual(rest, camera.transform.position);
        Engine.Step(45);
        Assert.False(shake.enabled);
        Assert.Equal(rest, camera.transform.position);
    }

    [Fact]
    public void CameraAndLightFollowTheFlame()
    {
        var fiammella = Play();
        var camera = Scene.Find("MainCamera").transform;
        Engine.Step(10, KeyCode.D);
        var before = camera.position;

        Engine.Step(1);
        // In one frame the camera closes one eighth of its x gap to the flame at x 2. It keeps z
        // at -10, and the light sits on the flame.
        Assert.Equal(before.x + (2f - before.x) * 0.125f, camera.position.x, 4);
        Assert.Equal(-10f, camera.position.z, 4);
        Assert.Equal(2f, Scene.Find("Light").transform.position.x, 3);
    }

    [Fact]
    public void ZoomAtTheTrees()
    {
        Play();
        var camera = Camera.main;
        var zoom = camera.GetComponent<ZoomCamera>();
        Send("MainCamera", "TryZoom");
        Assert.Equal(4.96f, camera.orthographicSize, 3);

        // Thirty frames reach x 6, just inside the first tree's large trigger, which starts past x
        // 5.5. Ten frames of A bring the flame back to x 4, outside it, where the size has grown
        // past 5. Turning back toward the tree shrinks it again.
        Engine.Step(30, KeyCode.D);
        Assert.True(zoom.enabled);
        Assert.Equal(new[] { true, false, false }, new[] { zoom.FirstTriggerCheckpoint, zoom.SecondTriggerCheckpoint, zoom.ThirdTriggerCheckpoint });
        Engine.Step(10, KeyCode.A);
        float zoomedOut = camera.orthographicSize;
        Assert.True(zoomedOut > 5);
        Engine.Step(5, KeyCode.D);
        Assert.True(camera.orthographicSize < zoomedOut);

        Play();
        camera = Camera.main;
        zoom = camera.GetComponent<ZoomCamera>();
        // After a fresh load, 45 frames reach x 9. By then following is off and the camera sits at
        // z -1, yet it still pans right with the flame.
        Engine.Step(45, KeyCode.D);
        Assert.False(camera.GetComponent<ControlCamera>().EnableFollow);
        Assert.Equal(-1f, camera.transform.position.z, 3);
        float panned = camera.transform.position.x;
        Engine.Step(1, KeyCode.D);
        Assert.True(camera.transform.position.x > panned);

        // 110 more frames reach x 31, past the 30.5 at which the second tree's large trigger
        // begins.
        Engine.Step(110, KeyCode.D);
        Assert.True(zoom.SecondTriggerCheckpoint);
        float size = camera.orthographicSize;
        Engine.Step(5, KeyCode.D);
        Assert.True(camera.orthographicSize > size);
        size = camera.orthographicSize;
        Engine.Step(5, KeyCode.A);
        Assert.True(camera.orthographicSize < size);
    }

    [Fact]
    public void BonfireEnding()
    {
        Play();
        var camera = Camera.main;

        // At 0.2 a frame, 443 frames come to x 88.6, just past the 88.5 at which the flame first
        // touches the bonfire's trigger.
        Engine.Step(443, KeyCode.D);
        Assert.False(Shown("BonfireUnlit"));
        Assert.True(Shown("BonfireLit"));
        Assert.False(Shown("Fiammella"));
        Assert.True(camera.GetComponent<ZoomCamera>().enabled);

        // After 400 idle frames the camera has stopped following. It has settled at size 20 near
        // the bonfire's x 90 and is back at z -10.
        Engine.Step(400);
        Assert.False(camera.GetComponent<ControlCamera>().enabled);
        Assert.Equal(20f, camera.orthographicSize, 3);
        Assert.True(camera.transform.position.x > 89);
        Assert.Equal(-10f, camera.transform.position.z, 3);
    }

    [Fact]
    public void TitleMenu()
    {
        // Without Play, the container, and with it the flame, stays hidden.
        Scene.Load();
        Engine.Step(1);
        var menu = Scene.Find("Menu").GetComponent<Animator>();
        Assert.False(Shown("FiammellaContainer"));
        Assert.False(Shown("Selector"));

        Send("Menu", "NextAnim");
        Send("Menu", "PlayPlane");
        Send("Menu", "PlayMusic");
        Send("Menu", "ActivateButtons");
        Send("Menu", "GameOverPlay");
        Assert.True(menu.GetBool("EndTitle"));
        Assert.True(Sound("PlaneCrash").isPlaying && Sound("home runners_soundtrack COMPLETA").isPlaying && Sound("home runners_gameover").isPlaying);
        Assert.True(Shown("Play") && Shown("Volume") && Shown("Quit"));

        Send("Menu", "DisableAnim");
        Assert.False(menu.enabled);
        Send("Menu", "EnableAnim");
        Assert.True(menu.enabled);
    }

    [Fact]
    public void VolumeSlider()
    {
        Play();
        // The value reaches the script boxed as a float, the same way the host passes a typed
        // number.
        Send("Volume", "VolumeChange", 0.3f);
        Assert.Equal(0.3f, AudioListener.volume);
    }

    [Fact]
    public void HudHides()
    {
        Play();
        // 400 frames, 8 seconds, hide the HUD, and 399 do not.
        Engine.Step(399);
        Assert.True(Shown("HUD"));
        Engine.Step(1);
        Assert.False(Shown("HUD"));
    }

    [Fact]
    public void AudioManager()
    {
        Play();
        Send("AudioManager", "PlayPlane");
        Send("AudioManager", "PlayMusic");
        Assert.True(Sound("PlaneCrash").isPlaying);
        Assert.True(Sound("home runners_soundtrack COMPLETA").isPlaying);
    }

    [Fact]
    public void BlinksUnderTenPercentOfHealthAndShrinksTowardScaleMin()
    {
        var fiammella = Play();
        var sprite = fiammella.GetComponent<SpriteRenderer>();
        // One frame first, so every Start has run before Health is overwritten. The next frame's
        // drain of 0.2 then brings it to 9.9.
        Engine.Step(1);
        fiammella.GetComponent<FiammellaLogic>().Health = 10.1f;

        Engine.Step(1);
        Assert.Equal(new Color(1, 0.6f, 1), sprite.color);
        Assert.Equal(0.3693f, fiammella.transform.localScale.x, 3);
        // Fifteen frames later the tint is off again.
        Engine.Step(15);
        Assert.Equal(new Color(1, 1, 1), sprite.color);
    }

    [Fact]
    public void SecondEntryTurnsZoomOffAndTheSizeEasesBack()
    {
        Play();
        var camera = Camera.main;

        // The flame enters the first tree's large trigger, leaves it and walks back in, at x 6, x
        // 4 and x 6 again. The second entry switches zoom off, and ten idle frames ease the size
        // back to 5.
        Engine.Step(30, KeyCode.D);
        Engine.Step(10, KeyCode.A);
        Assert.True(camera.orthographicSize > 5);
        Engine.Step(10, KeyCode.D);
        Assert.False(camera.GetComponent<ZoomCamera>().enabled);
        Engine.Step(10);
        Assert.Equal(5f, camera.orthographicSize, 3);
    }
}

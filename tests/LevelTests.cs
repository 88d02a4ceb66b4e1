/*
 * Plays scene 1 through the Game helpers: the player is placed, keys are held or simulated seconds
 * pass, and component state, positions, HUD text and the "sound: name (object)" lines in
 * Engine.Lines are checked. The counts of thinned lamps, pickups, effigies and ghosts are fixed by
 * the seed passed to Game.StartLevel or Game.Load. Static state such as InteractionSettings counts
 * and PlayerPrefs is read across frames, so the order of presses inside a test matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Scene 1, the level, with the default seed unless a test needs another draw.</summary>
public class LevelTests
{
    /// <summary>
    /// The win and death screens that call this helper leave timeScale at 0 (asserted before each
    /// call), so the 30 s before scene 3 loads cannot be scaled time. The scene is checked as still
    /// 1 at 29.9 s and as 3 by 30.1 s.
    /// </summary>
    static void ContinueLoadsTheEndAfterThirtyRealSeconds()
    {
        Game.Click("Continue");
        Game.SceneChangesAfter(30, 1, 3);
    }

    [Fact]
    public void LoadingHoldsTheLevelFrozenUntilEOrStartBeginsIt()
    {
        Game.Load(1);
        Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));
        Assert.Contains(Game.Text("Tip"), Game.Find<LoadingTip>().tips);
        Assert.False(Game.Find<InventoryManager>().enabled || Game.Find<Pause>().enabled);
        Assert.Null(GameObject.Find("HUD"));
        Game.Press(KeyCode.E);
        Assert.Equal((1f, CursorLockMode.Locked), (Time.timeScale, Cursor.lockState));
        Assert.True(Game.Find<InventoryManager>().enabled && Game.Find<Pause>().enabled);
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.Null(GameObject.Find("Skip Text"));
        Assert.Null(GameObject.Find("Loading"));

        // Game.Load resets the engine, so the level is frozen again, and the Start button is tried
        // as the other way in besides E.
        Game.Load(1);
        Game.Click("Start");
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("HUD"));
    }

    [Fact]
    public void PlayerWalksSprintsTiresAndRecovers()
    {
        Game.StartLevel();
        Game.Wait(1);
        Assert.Equal(0, Game.Player.position.y);
        Stamina stamina = Game.Find<Stamina>();
        GameObject bar = Game.Named("Stamina Bar");
        Game.Place(40, 60, 90);
        int steps = Engine.Lines.Count(l => l.StartsWith("sound: step"));
        // Game.Heading measures from +z toward +x, so heading 90 faces +x and W changes x alone.
        // One second of walking must add 11 to 12.5 units and log two or three footstep lines.
        Game.Hold(1, KeyCode.W);
        Assert.InRange(Game.Player.position.x, 51, 52.5f);
        Assert.InRange(Engine.Lines.Count(l => l.StartsWith("sound: step")) - steps, 2, 3);

        float x = Game.Player.position.x;
        // Two seconds of sprinting cover 46 to 49 units, about twice the walk. They take stamina
        // from 100 to about 90, near 5 per second.
        Game.Hold(2, KeyCode.W, KeyCode.LeftShift);
        Assert.InRange(Game.Player.position.x - x, 46, 49);
        Assert.InRange(stamina.currentStamina, 89, 91);
        Assert.True(bar.activeSelf);

        // At that rate 19 s more brings stamina from about 90 to at most 1, and the exhausted
        // sound must play exactly once rather than on each frame at zero.
        Game.Hold(19, KeyCode.W, KeyCode.LeftShift);
        Assert.True(stamina.currentStamina <= 1);
        Assert.Equal(1, Game.Count("sound: exhausted (Player)"));
        x = Game.Player.position.x;
        // While exhausted, W moves nothing for a full second; after 5 s of rest, walking works
        // again.
        Game.Hold(1, KeyCode.W);
        Assert.Equal(x, Game.Player.position.x);
        Game.Wait(5);
        Game.Hold(1, KeyCode.W);
        Assert.True(Game.Player.position.x > x);
        // A minute of rest must refill stamina to exactly 100 and hide the bar that showed during
        // the sprint.
        Game.Wait(60);
        Assert.Equal(100, stamina.currentStamina);
        Assert.False(bar.activeSelf);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraWithinFortyFive()
    {
        Game.StartLevel();
        PlayerPrefs.SetFloat("Mouse", 50);
        float heading = Game.Heading(Game.Player);
        // One second at axis 1 with sensitivity 50 turns the body 50°, and the % 360 keeps the
        // expected heading in the 0..360 range that Game.Heading returns.
        Game.Look(1, 0, 1);
        Assert.Equal((heading + 50) % 360, Game.Heading(Game.Player), 1);
        // Upward, 10 × 50 would be 500° of pitch, so forward.y of 0.707 (sin 45°) shows the camera
        // clamped at 45° up while the body stays level.
        Game.Look(0, 10, 1);
        Assert.Equal(0.707f, Camera.main.transform.forward.y, 2);
    }

    [Fact]
    public void LampsAreThinnedAndThePlayerStartsAtOne()
    {
        Game.Load(1);
        SafeLamp[] lamps = Game.All<SafeLamp>(true);
        Assert.False(lamps.Single(l => l.name == "Lamp B").gameObject.activeSelf);
        Assert.Equal(2, lamps.Count(l => l.gameObject.activeSelf));
        List<SafeLamp> spawns = LampManager.instance.SpawnPoints();
        // Three spawn points come back while only two lamps stay active. The player matches one of
        // them in x and z only, since it starts at height 2.
        Assert.Equal(3, spawns.Count);
        Vector3 start = Game.Player.position;
        Assert.Contains(spawns, l => l.transform.position.x == start.x && l.transform.position.z == start.z);
        Assert.Equal(2, start.y);
        float heading = Game.Heading(Game.Player);
        // The start heading must be a whole number of degrees from 0 to 179; the 179.01 bound and
        // the two-place match allow for float error.
        Assert.InRange(heading, 0, 179.01f);
        Assert.Equal(heading, (float)System.Math.Round(heading), 2);
    }

    [Fact]
    public void PickupsAreThinnedAndAimingThenPressingTakesOne()
    {
        Game.StartLevel();
        Assert.Equal((24, 15), (Game.All<GlowstickPickup>(true).Length, Game.All<HealthPickup>(true).Length));
        Assert.InRange(Game.All<GlowstickPickup>().Length, 1, 20);
        Assert.InRange(Game.All<HealthPickup>().Length, 1, 12);

        GlowstickPickup stick = Game.Find<GlowstickPickup>();
        // Standing 20 units south and facing heading 0 (+z) aims at the stick. The extra frame
        // lets the aim show the stick's selectable before E is pressed.
        Game.Place(stick.transform.position.x, stick.transform.position.z - 20, 0);
        Engine.Frame();
        Assert.True(stick.selectable.activeSelf);
        Game.Press(KeyCode.E);
        // The HUD starts at " x 10" glowsticks and " x 3" health boxes, so this pickup adds 2
        // glowsticks and the health box below adds 1. The == null checks rely on a destroyed
        // object comparing equal to null.
        Assert.Equal(12, InteractionSettings.GlowstickPickupCount);
        Assert.Equal(1, Game.Count("sound: pickup (Interaction)"));
        Assert.True(stick == null);

        HealthPickup box = Game.Find<HealthPickup>();
        Game.Place(box.transform.position.x, box.transform.position.z + 20, 180);
        // There is no extra frame here: Press runs one frame (Hold rounds up to at least one), and
        // the test expects both aiming and taking by mouse within it.
        Game.Press(KeyCode.Mouse0);
        Assert.Equal(4, InteractionSettings.HealthPickupCount);
        Assert.True(box == null);
    }

    [Fact]
    public void FThrowsAGlowstickForwardAndItsSoundFollows()
    {
        Game.StartLevel();
        Game.Press(KeyCode.F);
        Transform thrown = GameObject.Find("Glowstick(Clone)").transform;
        // The thrown stick starts at 1.9 to 2 units high. Its crack sound is absent at once and
        // logged within 0.5 s. By 1.5 s the stick lies on the floor 3 to 5 units straight ahead,
        // within 1° of the player's facing.
        Assert.InRange(thrown.position.y, 1.9f, 2);
        Assert.Equal(9, InteractionSettings.GlowstickPickupCount);
        Assert.Equal(0, Game.Count("sound: glowstick crack (Player)"));
        Game.Wait(0.5f);
        Assert.Equal(1, Game.Count("sound: glowstick crack (Player)"));
        Game.Wait(1);
        Vector3 ahead = thrown.position - Game.Player.position;
        Assert.Equal(0, thrown.position.y);
        Assert.InRange(Vector3.Angle(Game.Player.forward, new Vector3(ahead.x, 0, ahead.z)), 0, 1);
        Assert.InRange(Vector3.Distance(new Vector3(ahead.x, 0, ahead.z), Vector3.zero), 3, 5);
    }

    [Fact]
    public void HHealsWithAHealthBoxUpToFullHealth()
    {
        Game.StartLevel();
        Health health = Game.Find<Health>();
        health.TakeDamage(50);
        Game.Press(KeyCode.H);
        // From 50 health, one box heals 25: 50 → 75 and boxes 3 → 2. The next press reaches 100
        // with 1 box left. The third press at full health uses no box and plays no heal sound,
        // which is why two heal lines are counted.
        Assert.Equal((75, 2), (health.currentHealth, InteractionSettings.HealthPickupCount));
        Game.Press(KeyCode.H);
        Game.Press(KeyCode.H);
        Assert.Equal((100, 1), (health.currentHealth, InteractionSettings.HealthPickupCount));
        Assert.Equal(2, Game.Count("sound: heal (Player)"));
    }

    [Fact]
    public void HudShowsTheCountsAndKeepsThemCurrent()
    {
        Game.StartLevel();
        // One more frame lets the HUD write its texts. The strings are compared exactly, including
        // the spaces around "%" and "x".
        Engine.Frame();
        Assert.Equal(("100 % ", " x 3", " x 10", "x 5"), (Game.Text("Health"), Game.Text("Health Boxes"), Game.Text("Glowsticks"), Game.Text("Effigies")));
        Game.Find<Health>().TakeDamage(25);
        Game.Press(KeyCode.F);
        Engine.Frame();
        Assert.Equal(("75 % ", " x 9"), (Game.Text("Health"), Game.Text("Glowsticks")));
    }

    [Fact]
    public void RadioPlaysStaticAndBroadcastsAndSwapsWithTheLighter()
    {
        Game.StartLevel();
        RadioManager radio = RadioManager.instance;
        ZippoManager zippo = ZippoManager.instance;
        // Equal bounds make the wait before a broadcast exactly 5 s, which the 5.1 s wait below
        // relies on.
        radio.minTime = radio.maxTime = 5;
        Light radioLight = GameObject.Find("Radio Light").GetComponent<Light>();
        Assert.True(radio.enabled && !zippo.enabled && GameObject.Find("Zippo") == null);
        Game.Press(KeyCode.Mouse1);
        Assert.True(radio.IsOn);
        Assert.Equal((1, 1), (Game.Count("sound: static (Inventory)"), Game.Count("sound: click (Inventory)")));
        // The light colour is checked only after a further frame, so it is set during a frame
        // rather than by the press itself.
        Engine.Frame();
        Assert.Equal(Color.green, radioLight.color);
        Game.Wait(5.1f);
        Assert.Contains(Engine.Lines, l => l.StartsWith("sound: broadcast"));
        // After 36 s more, static is logged at least twice, so static returns after the broadcast
        // while the radio stays on.
        Game.Wait(36);
        Assert.True(Game.Count("sound: static (Inventory)") >= 2);
        Game.Press(KeyCode.Mouse1);
        Engine.Frame();
        Assert.False(radio.IsOn);
        Assert.True(radio.GetComponent<AudioSource>().mute);
        Assert.Equal(Color.red, radioLight.color);

        Game.Press(KeyCode.Mouse1);
        // The radio is on before Q, and after the swap it is both disabled and off, so switching
        // back later must turn it on again by hand.
        Game.Press(KeyCode.Q);
        Assert.True(!radio.enabled && !radio.IsOn && zippo.enabled && GameObject.Find("Radio") == null);
        Light flame = Game.Named("Flame").GetComponent<Light>();
        Game.Press(KeyCode.Mouse1);
        Engine.Frame();
        Assert.True(zippo.IsOn && flame.enabled);
        Game.Press(KeyCode.Mouse1);
        Engine.Frame();
        Assert.False(zippo.IsOn || flame.enabled);
        Game.Press(KeyCode.Q);
        Assert.True(radio.enabled && !zippo.enabled && GameObject.Find("Zippo") == null && GameObject.Find("Radio") != null);
        Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("error"));

        // A second manager is dropped without showing its item.
        radio.gameObject.AddComponent<ZippoManager>();
        Assert.Null(GameObject.Find("Zippo"));

        // Deactivated while a broadcast waits, the radio broadcasts again once back and on.
        radio.gameObject.SetActive(false);
        radio.gameObject.SetActive(true);
        // The swap to the lighter and back left the radio off, so this press turns it on. Exactly
        // one more broadcast must follow within 5.1 s.
        Game.Press(KeyCode.Mouse1);
        int broadcasts = Engine.Lines.Count(l => l.StartsWith("sound: broadcast"));
        Game.Wait(5.1f);
        Assert.Equal(broadcasts + 1, Engine.Lines.Count(l => l.StartsWith("sound: broadcast")));
    }

    [Fact]
    public void HoldingEWithTheLighterLitBurnsAnEffigyAndBringsAGhost()
    {
        Game.StartLevel();
        Game.Wait(11);
        Effigy effigy = GameObject.Find("Effigy 1").GetComponent<Effigy>();
        AudioSource crackle = effigy.GetComponent<AudioSource>();
        Game.Place(110, 0, 90);
        // With the radio on, the effigy's crackle is unmuted. After Q swaps to the lighter, the
        // crackle is muted again, as checked after the hold.
        Game.Press(KeyCode.Mouse1);
        Assert.False(crackle.mute);
        Game.Press(KeyCode.Q);
        Game.Press(KeyCode.Mouse1);
        Game.Hold(30, KeyCode.E);
        Assert.True(effigy.selectable.activeSelf && GameObject.Find("Effigy Fill") != null && crackle.mute);
        // Thirty seconds of holding E with the lighter lit fill 58 to 62, near 2 per second. The
        // 21 s more below pass the 50 s this rate needs to reach 100.
        Assert.InRange(effigy.currentFill, 58, 62);
        Game.Hold(21, KeyCode.E);
        // The crackle plays on awake, then again with the burn.
        Assert.Equal((2, 1), (Game.Count("sound: burning (Effigy 1)"), Game.Count("sound: scream (Inventory) muted")));
        Assert.True(effigy.GetComponentInChildren<ParticleSystem>().isPlaying);
        Game.Wait(3.1f);
        Assert.False(effigy.gameObject.activeSelf);
        Assert.Equal("x 4", Game.Text("Effigies"));
        // All Yurei are counted, inactive ones included: three after the burn, against the two the
        // other tests find after 10 s.
        Assert.Equal(3, Game.All<Yurei>(true).Length);
    }

    [Fact]
    public void EffigiesNearAnotherOrNearALitLampAreDroppedAndTheRestTrimmed()
    {
        Game.Load(1);
        Assert.Equal(8, Game.All<Effigy>(true).Length);
        // Of the 8 effigies in the scene, 5 stay active, and Effigy 7 and Effigy 8 are among those
        // turned off.
        Assert.Equal(5, Game.All<Effigy>().Length);
        Assert.False(Game.Named("Effigy 7").activeSelf);
        Assert.False(Game.Named("Effigy 8").activeSelf);
    }

    [Fact]
    public void TheLastEffigyShowsTheWinScreenAndContinueEndsTheGame()
    {
        Game.StartLevel();
        Game.Wait(11);
        Game.Press(KeyCode.Mouse1);
        AudioSource radio = RadioManager.instance.GetComponent<AudioSource>();
        for (int i = 0; i < 5; i++)
        {
            // The level keeps 5 active effigies, so five removals take the count to zero and the
            // last one brings the win screen.
            EffigySpawner.instance.RemoveEffigy(1);
        }
        Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));
        Assert.NotNull(GameObject.Find("Win Screen"));
        Assert.Null(GameObject.Find("HUD"));
        Assert.False(Game.Find<InventoryManager>().enabled || radio.isPlaying);
        Assert.Equal(0, Game.Count("sound: death scream (Win Screen)"));
        // Escape on the win screen must not open the pause panel.
        Game.Press(KeyCode.Escape);
        Assert.Null(GameObject.Find("Pause Panel"));

        ContinueLoadsTheEndAfterThirtyRealSeconds();
    }

    [Fact]
    public void GhostsWaitThenRoamChaseAndAttackHeardOnlyOverTheRadio()
    {
        // Seed 0 gives two ghosts and a room list without Room 5. Sorting by avoidancePriority
        // fixes which ghost is ghosts[0] for the steps below.
        Game.StartLevel(0);
        Assert.Empty(Game.All<Yurei>());
        Game.Wait(10.1f);
        Yurei[] ghosts = Game.All<Yurei>().OrderBy(g => g.agent.avoidancePriority).ToArray();
        Assert.Equal(2, ghosts.Length);
        List<Room> open = SpawnManager.instance.GetRooms();
        Assert.DoesNotContain(open, r => r.name == "Room 5");
        bool InRoom(Yurei g) => open.Any(r => Vector3.Distance(r.transform.position, g.transform.position) < 0.01f);
        Assert.All(ghosts, g => Assert.True(InRoom(g)));

        ghosts[0].transform.position = ghosts[1].transform.position + new Vector3(5, 0, 0);
        // After one frame, a ghost set 5 units from the other is back on a room position.
        Engine.Frame();
        Assert.True(InRoom(ghosts[0]));
        Assert.All(ghosts, g => Assert.Equal(States.Idle, g.current));
        Game.Wait(5.1f);
        Assert.All(ghosts, g => Assert.Equal(States.Roam, g.current));
        // Idle again, as a ghost brought back is, it waits at least 3 s anew.
        ghosts[0].current = States.Idle;
        Game.Wait(2.9f);
        Assert.Equal(States.Idle, ghosts[0].current);

        Yurei hunter = ghosts[1];
        // The player stands 15 units east of the hunter, facing away. Within 0.1 s the hunter
        // chases and the other ghost is turned off, and 3 s later it attacks facing the player
        // within 5°.
        Game.Place(hunter.transform.position.x + 15, hunter.transform.position.z, 90);
        Game.Wait(0.1f);
        Assert.Equal(States.Chase, hunter.current);
        Assert.False(ghosts[0].gameObject.activeSelf);
        Game.Wait(3);
        Assert.Equal(States.Attack, hunter.current);
        Assert.InRange(Vector3.Angle(hunter.transform.forward, Game.Player.position - hunter.transform.position), 0, 5);
        AudioSource voice = hunter.GetComponent<AudioSource>();
        // The hunter's voice stays disabled until the radio is turned on.
        Assert.False(voice.enabled);
        Game.Press(KeyCode.Mouse1);
        Assert.True(voice.enabled);
    }

    [Fact]
    public void AttacksHurtShowTheHitAndKillThenContinueEndsTheGame()
    {
        Game.StartLevel();
        Game.Wait(16);
        Assert.Contains("sound: heartbeat (Yurei Model)", Engine.Lines);
        Yurei ghost = Game.Find<Yurei>();
        // Two units east and heading 270 (−x) put the player facing the ghost. After 1.5 s exactly
        // one hit of 25 has landed, with one chop sound.
        Game.Place(ghost.transform.position.x + 2, ghost.transform.position.z, 270);
        Game.Wait(1.5f);
        Health health = Game.Find<Health>();
        Assert.Equal(75, health.currentHealth);
        Assert.Single(Engine.Lines, l => l.StartsWith("sound: chop"));
        Assert.True(GameObject.Find("Hit Overlay").GetComponent<Animator>().GetBool("Hit"));

        // Three seconds more take health from 75 to 0, which brings the death screen and freezes
        // time.
        Game.Wait(3);
        Assert.Equal(0, health.currentHealth);
        Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));
        Assert.NotNull(GameObject.Find("Death Screen"));
        Assert.Equal(1, Game.Count("sound: death scream (Death Screen)"));
        ContinueLoadsTheEndAfterThirtyRealSeconds();
    }

    [Fact]
    public void WalkingIntoALitLampHidesTheGhostsForTenSeconds()
    {
        Game.StartLevel();
        Game.Wait(11);
        Assert.Equal(2, Game.All<Yurei>().Length);
        Assert.True(Game.Named("Lamp A").GetComponent<NavMeshObstacle>().enabled);
        Assert.False(Game.Named("Lamp D").GetComponent<NavMeshObstacle>().enabled);
        Game.Place(0, -6, 0);
        // At the walk speed checked above, half a second from (0, -6) heading +z covers about six
        // units. The ghosts vanish at once, stay gone 9 s later, and are back by 10.5 s.
        Game.Hold(0.5f, KeyCode.W);
        Assert.Empty(Game.All<Yurei>());
        Game.Wait(9);
        Assert.Empty(Game.All<Yurei>());
        Game.Wait(1.5f);
        Assert.Equal(2, Game.All<Yurei>().Length);
    }

    [Fact]
    public void EachRoomTurnsOnItsObjectsToSpawn()
    {
        Game.Load(1);
        // Every active room turns on exactly objectsToSpawn of its objects.
        Assert.All(Game.All<Room>(), room => Assert.Equal(room.objectsToSpawn, room.objects.Count(o => o.activeSelf)));
    }

    [Fact]
    public void EscapePausesAndResumesButNotWhileLoading()
    {
        Game.Load(1);
        GameObject panel = Game.Find<Pause>().pausePanel;
        Game.Press(KeyCode.Escape);
        // While loading, Escape leaves the panel hidden. Only after E starts the level does Escape
        // pause, freeing the cursor and stopping time, and a second Escape undoes both.
        Assert.False(panel.activeSelf);
        Game.Press(KeyCode.E);
        Game.Press(KeyCode.Escape);
        Assert.Equal((0f, CursorLockMode.None, true), (Time.timeScale, Cursor.lockState, panel.activeSelf));
        Game.Press(KeyCode.Escape);
        Assert.Equal((1f, CursorLockMode.Locked, false), (Time.timeScale, Cursor.lockState, panel.activeSelf));
    }

    [Fact]
    public void HangingBodyTurnsCreaksAndSwings()
    {
        Game.StartLevel();
        BodyAnimatior body = Game.Find<BodyAnimatior>();
        // The body's heading must differ from 0 at start.
        Assert.NotEqual(0, Game.Heading(body.transform), 1);
        Game.Wait(4.9f);
        // No Rope sound is logged by 4.9 s, but a creak is logged by 15.9 s. Swing is still off at
        // 295.9 s and on by 615.9 s.
        Assert.DoesNotContain(Engine.Lines, l => l.EndsWith("(Rope)"));
        Game.Wait(11);
        Assert.Contains(Engine.Lines, l => l.StartsWith("sound: creak") && l.EndsWith("(Rope)"));
        Animator anim = body.GetComponent<Animator>();
        Game.Wait(280);
        Assert.False(anim.GetBool("Swing"));
        Game.Wait(320);
        Assert.True(anim.GetBool("Swing"));
    }

    [Fact]
    public void OverlayCameraFollowsTheMainCameraOneDepthAbove()
    {
        Game.StartLevel();
        Camera main = Camera.main;
        Camera overlay = GameObject.Find("Overlay Camera").GetComponent<Camera>();
        main.fieldOfView = 75;
        main.depth = 2;
        Game.Hold(1, KeyCode.W);
        Assert.Equal(main.transform, overlay.transform.parent);
        // Field of view is copied from the main camera and depth is set one higher (2 → 3). The
        // overlay also clears nothing and sits at the main camera's position after a second of
        // walking.
        Assert.Equal((75f, 3f, CameraClearFlags.Nothing), (overlay.fieldOfView, overlay.depth, overlay.clearFlags));
        Assert.Equal(0, Vector3.Distance(main.transform.position, overlay.transform.position), 3);
    }

    [Fact]
    public void WinCameraMovesToARandomRoomEveryMinute()
    {
        Game.StartLevel();
        Transform view = GameObject.Find("Win Camera").transform;
        Room[] rooms = Game.All<Room>();
        Vector3 first = view.position;
        Assert.Contains(rooms, r => Vector3.Distance(r.transform.position, first) < 0.01f);
        Game.Wait(59);
        // The win camera starts on a room, has not moved by 59 s, and by 61 s sits on a different
        // room.
        Assert.Equal(0, Vector3.Distance(first, view.position));
        Game.Wait(2);
        Assert.Contains(rooms, r => Vector3.Distance(r.transform.position, view.position) < 0.01f);
        Assert.NotEqual(0, Vector3.Distance(first, view.position));
    }
}

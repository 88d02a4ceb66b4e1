/*
 * Each test loads a scene through the Game helpers and moves simulated time forward with Wait,
 * Hold and Press. It then checks ghost state and position, the time scale, the cursor lock, and
 * which named objects Find still returns. Because Game.Load calls Engine.Reset first, every test
 * starts from a fresh engine.
 */
using UnityEngine;
using Xunit;

/// <summary>Scene 3, the end, and scene 4, the cryptic screen.</summary>
public class EndTests
{
    [Fact]
    public void OneEndGhostAppearsWaitsWalksToTheCameraAndAttacksUntilEEndsIt()
    {
        Game.Load(3);
        Assert.Empty(Game.All<EndGameGhost>());
        // The ghost is missing at load and present by 5.1 s. At 9.9 s it still holds Start and has
        // not moved at all, and by 10.3 s it is in Go, so its wait after appearing ends between
        // those two times.
        Game.Wait(5.1f);
        EndGameGhost ghost = Assert.Single(Game.All<EndGameGhost>());
        Vector3 start = ghost.transform.position;
        Game.Wait(4.8f);
        Assert.Equal((EndStates.Start, 0f), (ghost.current, Vector3.Distance(start, ghost.transform.position)));
        Game.Wait(0.4f);
        Assert.Equal(EndStates.Go, ghost.current);
        Game.Wait(15);
        Assert.Equal(EndStates.Attack, ghost.current);
        Assert.True(ghost.GetComponentInChildren<Animator>().GetBool("Attack"));
        Assert.InRange(Vector3.Distance(ghost.transform.position, Camera.main.transform.position), 0, 3);

        Game.Press(KeyCode.E);
        Assert.Equal((0f, CursorLockMode.None), (Time.timeScale, Cursor.lockState));
        Assert.NotNull(GameObject.Find("End Panel"));
        Assert.Null(GameObject.Find("End Game Manager"));
    }

    [Fact]
    public void MouseLookTurnsTheCameraWithinItsClamps()
    {
        Game.Load(3);
        PlayerPrefs.SetFloat("Mouse", 50);
        Transform eyes = Camera.main.transform;
        // With sensitivity 50, one second at axis 1 turns the view 50°. Ten seconds' worth at axis
        // 10 would reach 550°, so the asserted 180 shows the yaw clamp. A forward.y of -0.707 is
        // -sin 45°, which is the pitch held at 45° down.
        Game.Look(1, 0, 1);
        Assert.Equal(50, Game.Heading(eyes), 1);
        Game.Look(10, 0, 1);
        Assert.Equal(180, Game.Heading(eyes), 1);
        Game.Look(0, -10, 1);
        Assert.Equal(-0.707f, eyes.forward.y, 2);
    }

    [Fact]
    public void CrypticScreenFreezesNineRealSecondsThenNextLoadsTheLevelAfterTheClip()
    {
        Game.Load(4);
        Assert.Equal(0, Time.timeScale);
        // timeScale is 0 here, so Time.deltaTime is 0 and the screen's removal between 8.8 s and
        // 9.1 s of waiting cannot come from scaled time.
        Game.Wait(8.8f);
        Assert.NotNull(GameObject.Find("Cryptic Screen"));
        Game.Wait(0.3f);
        Assert.Null(GameObject.Find("Cryptic Screen"));
        Assert.Equal(1, Time.timeScale);

        Game.Click("Next");
        Assert.NotNull(GameObject.Find("Fade Panel"));
        Engine.Frame();
        Assert.Equal(1, Game.Count("sound: whispers (Cryptic Events)"));
        Game.SceneChangesAfter(4, 4, 1);
    }
}

/*
 * Tests that start the level and check its rules through public fields and static state: the
 * pickup counters in InteractionSettings, Health values, Effigy fill, the EffigySpawner and
 * SpawnManager instances, and Yurei states. Each test calls Game.StartLevel first and then works
 * through key presses, waits and player placement.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the level's jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void EmptyOrNeedlessUsesOnlyLogAndSpendNothing()
    {
        Game.StartLevel();
        Health health = Game.Find<Health>();
        Game.Press(KeyCode.H);
        // At full health, H only logs, and the pickup count stays at 3 with no heal sound.
        Assert.Equal((1, 3, 0), (Game.Count("log: At Full Health"), InteractionSettings.HealthPickupCount, Game.Count("sound: heal (Player)")));
        health.TakeDamage(90);
        for (int i = 0; i < 4; i++)
        {
            Game.Press(KeyCode.H);
        }
        // After 90 damage the player has 10 health, and three heals of 25 bring it to 85. The
        // fourth press finds no box and logs once.
        Assert.Equal((1, 0, 85), (Game.Count("log: No Healthboxes"), InteractionSettings.HealthPickupCount, health.currentHealth));

        for (int i = 0; i < 11; i++)
        {
            Game.Press(KeyCode.F);
        }
        Assert.Equal((1, 0), (Game.Count("log: No more Glowsticks"), InteractionSettings.GlowstickPickupCount));
        // Ten presses spend every glowstick, and the eleventh only logs, so the scene is left with
        // 10 Rigidbodies.
        Assert.Equal(10, Game.All<Rigidbody>().Length);
    }

    [Fact]
    public void FillNeedsTheLighterAndDrainsWhenLetGo()
    {
        Game.StartLevel();
        Effigy effigy = GameObject.Find("Effigy 1").GetComponent<Effigy>();
        Game.Place(110, 0, 90);
        Game.Hold(5, KeyCode.E);
        // Holding E at the effigy without the lighter out adds no fill.
        Assert.Equal(0, effigy.currentFill);
        Game.Press(KeyCode.Q);
        Game.Press(KeyCode.Mouse1);
        Game.Hold(10, KeyCode.E);
        float fill = effigy.currentFill;
        // Ten seconds of holding with the lighter gives about 20, roughly 2 per second.
        Assert.InRange(fill, 19, 21);
        Game.Wait(2);
        // Two seconds after release, the fill drops by 6, about 3 per second.
        Assert.Equal(fill - 6, effigy.currentFill, 1);
    }

    [Fact]
    public void BurnsAddGhostsOnlyUpToYureiCount()
    {
        Game.StartLevel();
        // The wait goes past the 10 seconds after which the ghosts are present.
        Game.Wait(11);
        for (int i = 0; i < 4; i++)
        {
            EffigySpawner.instance.RemoveEffigy(1);
        }
        // Four removals leave 1 effigy, so the level starts with 5.
        Assert.Equal(1, EffigySpawner.instance.RemainingEffigy);
        // Burns never push the ghost count, inactive ones included, past yureiCount.
        Assert.Equal(SpawnManager.instance.yureiCount, Game.All<Yurei>(true).Length);
    }

    [Fact]
    public void DamageStopsCountingAtZero()
    {
        Game.StartLevel();
        Health health = Game.Find<Health>();
        health.TakeDamage(100);
        health.TakeDamage(25);
        // 125 damage from 100 health stops at 0 instead of going to -25.
        Assert.Equal(0, health.currentHealth);
    }

    [Fact]
    public void AChaseIsGivenUpOnlyOutOfSightAndBringsTheOtherGhostsBack()
    {
        Game.StartLevel();
        Game.Wait(10.1f);
        Yurei[] ghosts = Game.All<Yurei>();
        Yurei hunter = ghosts[0];
        Game.Place(hunter.transform.position.x + 15, hunter.transform.position.z, 90);
        Game.Wait(0.1f);
        // While the hunter chases the player 15 units away, the other ghost is hidden.
        Assert.False(ghosts[1].gameObject.activeSelf);
        Game.Place(hunter.transform.position.x + 40, hunter.transform.position.z, 90);
        Engine.Frame();
        // At 40 units, out of sight, one frame is enough for the hunter to return to roaming and
        // for the other ghost to come back idle.
        Assert.Equal(States.Roam, hunter.current);
        Assert.True(ghosts[1].gameObject.activeSelf);
        Assert.Equal(States.Idle, ghosts[1].current);

        // Seen in its cone beyond chaseRange, the player is chased steadily, the others kept hidden.
        Vector3 seen = hunter.transform.position + hunter.transform.forward * 25;
        Game.Place(seen.x, seen.z, 90);
        // The first frame lets the sighting start the chase, and the next three frames check that
        // it holds.
        Engine.Frame();
        for (int i = 0; i < 3; i++)
        {
            Engine.Frame();
            Assert.Equal(States.Chase, hunter.current);
            Assert.False(ghosts[1].gameObject.activeSelf);
        }
    }
}

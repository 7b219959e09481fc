/*
 * Drives the level's enemies and its moving platform with Run, then checks the state left behind:
 * positions, velocities, flags, player health and how often a line was logged. Each test finds its
 * subject with Find and moves the player with Place. It then alternates Run calls with assertions,
 * so each later check depends on the state the earlier Runs left.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : PlayTest
{
    /// <summary>
    /// Gives the x of the component's object from its transform, for the position checks below.
    /// </summary>
    static float X(Component component) => component.transform.position.x;

    [Fact]
    public void MovingPlatformLoopsAndCarriesThePlayerStandingOnIt()
    {
        StickyPlatform platform = Find<StickyPlatform>();
        // Being carried is checked as parenting: after the first Run, playerOn must hold and the
        // player's transform must sit under the platform's.
        Place(Player, 16, 4);
        Run("20");
        Assert.True(platform.playerOn);
        Assert.True(Player.transform.IsChildOf(platform.transform));

        // Both bounds must hold at once: the platform below x 22 while the player it carries is
        // still past 19.
        Run("200");
        Assert.True(X(platform) < 22 && X(Player) > 19);
        // Moving off with right clears playerOn and the parent, and the platform sound must have
        // been logged exactly once over the whole test.
        Run("40 right");
        Assert.False(platform.playerOn);
        Assert.Null(Player.transform.parent);
        Assert.Equal(1, Logged("sound: Platform Sound"));
    }

    [Fact]
    public void BullWalksTurnsAtAWallAndChargesAtThePlayer()
    {
        BullController bull = Find<BullController>();
        Run("10");
        // Velocities are compared exactly: -3 while it walks at first, 10 once it has a target.
        Assert.Equal(-3, bull.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, Logged("sound: Trample Sound"));

        // The turn is read from two things together: a Right walk direction and a negative x
        // scale.
        Run("200");
        Assert.Equal(BullController.WalkableDirection.Right, bull.WalkDirection);
        Assert.True(bull.transform.localScale.x < 0);

        // The player is placed 4 units to the bull's right at height 1, and within three Runs
        // HasTarget must hold.
        Place(Player, X(bull) + 4, 1);
        Run("3");
        Assert.True(bull.HasTarget);
        Assert.Equal(10, bull.GetComponent<Rigidbody2D>().velocity.x);
        Place(Player, X(bull), 3);
        Run("30");
        Assert.Equal(1, Logged("sound: Huff Sound"));
    }

    [Fact]
    public void CrabPatrolsChasesAttacksAndHitsThePlayer()
    {
        EnemyCrab crab = Find<EnemyCrab>();
        // The patrol checks compare against start + 3 both ways, so the crab must first get past
        // that mark and then come back before it.
        float start = X(crab);
        Run("100");
        Assert.True(X(crab) > start + 3);
        Run("150");
        Assert.True(X(crab) < start + 3);

        // With the player 8 units to its left, the crab must move more than 0.5 left within ten.
        // Once the player comes right, IsAttacking must be set and the player's health must be
        // down from 10 to 9.
        Place(Player, X(crab) - 8, 1);
        float chaseFrom = X(crab);
        Run("10");
        Assert.True(X(crab) < chaseFrom - 0.5f);
        Run("40 right");
        Assert.True(crab.GetComponent<Animator>().GetBool("IsAttacking"));
        Assert.Equal(9, Health(Player));
    }

    [Fact]
    public void ChaserComesAtThePlayerOnlyInsideItsRangeAndLogsTheBump()
    {
        EnemyBehavior chaser = Find<EnemyBehavior>();
        float start = X(chaser);
        // At 4 units away the chaser stays exactly at start, and at 2.5 it moves more than 0.5
        // left, so its range lies between the two.
        Place(Player, start - 4, 1);
        Run("20");
        Assert.Equal(start, X(chaser));

        Place(Player, start - 2.5f, 1);
        Run("10");
        Assert.True(X(chaser) < start - 0.5f);
        Run("50");
        // The bump line must appear exactly once over all the Runs of contact.
        Assert.Equal(1, Logged("Enemy collided with the player!"));
    }

    [Fact]
    public void SpearThrowerShootsOnlyWhileThePlayerIsInItsBand()
    {
        RangedEnemy thrower = Find<RangedEnemy>();
        // Neither 5 nor 15 units to the left gets a shot. At 10 units it shoots once, the spear
        // exists, and 50 later it is gone after taking one health from the player.
        Place(Player, X(thrower) - 5, 1);
        Run("150");
        Place(Player, X(thrower) - 15, 1);
        Run("150");
        Assert.Equal(0, Logged("sound: Shoot Sound"));

        Place(Player, X(thrower) - 10, 1);
        Run("110");
        Assert.Equal(1, Logged("sound: Shoot Sound"));
        Assert.NotNull(Find<EnemyProjectile>());
        Run("50");
        Assert.Null(Find<EnemyProjectile>());
        Assert.Equal(9, Health(Player));
    }
}

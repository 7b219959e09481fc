/*
 * Tests the shooting enemy found by its DetectionZone, and the player's sword against it and the
 * spear thrower. xUnit builds a new instance per test, so the constructor finds the zone afresh
 * each time. Each test places the player at a set distance and reads the animator state, health,
 * logged lines and the count of detected colliders.
 */
using UnityEngine;
using Xunit;

public class KevinTests : PlayTest
{
    readonly DetectionZone kevin;

    public KevinTests()
    {
        kevin = Find<DetectionZone>();
    }

    [Fact]
    public void KevinShootsWhenTwoZonesHoldThePlayerAndTheShotHitsHim()
    {
        // At 11 units to the left, the animator must already be in shoot after ten.
        Place(Player, kevin.transform.position.x - 11, 1);
        Run("10");
        Assert.Equal("shoot", kevin.GetComponent<Animator>().current.name);

        Run("40");
        Projectile shot = Find<Projectile>();
        // A negative x scale and a position over 2 units left of Kevin show the shot heading
        // toward the player on the left.
        Assert.True(shot.transform.localScale.x < 0);
        Assert.True(shot.transform.position.x < kevin.transform.position.x - 2);

        Run("200");
        Assert.True(Health(Player) < 10);
        // The hit must log "Current Health: 8" exactly once.
        Assert.Equal(1, Logged("Current Health: 8"));
    }

    [Fact]
    public void SwordHitsKevinOnlyWhileMoreThanSixZonesHoldThePlayer()
    {
        // At 2.2 units the zone holds 6 colliders and the sword leaves Kevin at 10. At 1.5 units
        // it holds 7 and the same attack takes him to 0.
        Place(Player, kevin.transform.position.x - 2.2f, 1);
        Run("1 attack");
        Run("10");
        Assert.Equal(6, kevin.detectedColliders.Count);
        Assert.Equal(10, Health(kevin));

        Place(Player, kevin.transform.position.x - 1.5f, 1);
        Run("20");
        Run("1 attack");
        Run("10");
        Assert.Equal(7, kevin.detectedColliders.Count);
        Assert.Equal(0, Health(kevin));
        Assert.Equal(1, Logged("Insert hit functionality"));

        // Three attacks are made in this test, but the sword sound must be logged only twice.
        RangedEnemy thrower = Find<RangedEnemy>();
        Place(Player, thrower.transform.position.x - 1.5f, 1);
        Run("20");
        Run("1 attack");
        Run("10");
        Assert.Equal(0, Health(thrower));
        Assert.Equal(2, Logged("sound: Sword Sound"));
    }

    /// <summary>
    /// Puts the player that many units to Kevin's left at height 1; a negative distance puts the
    /// player on the right, as the last check uses.
    /// </summary>
    void PlaceAt(float distance) => Place(Player, kevin.transform.position.x - distance, 1);

    [Fact]
    public void KevinPreparesAttacksAndStopsAsThePlayerComesAndGoes()
    {
        Animator animator = kevin.GetComponent<Animator>();
        Vector2 knockback = Vector2.zero;
        // The listener keeps the knockback of the last hit on the player, checked below as -3 in
        // x.
        Player.GetComponent<Damageable>().damagableHit.AddListener((damage, pushed) => knockback = pushed);
        PlaceAt(11);
        Run("2");
        // Coming in from 11 to 7 units must put Kevin in preparingAttack and log its sound once.
        PlaceAt(7);
        Run("2");
        Assert.Equal("preparingAttack", animator.current.name);
        Assert.Equal(1, Logged("sound: Prepare Attack Sound"));

        float start = kevin.transform.position.x;
        // At 2.2 units Kevin attacks, moves left of start, and costs the player 3 health, from 10
        // to 7.
        PlaceAt(2.2f);
        Run("10");
        Assert.Equal("attack", animator.current.name);
        Assert.True(kevin.transform.position.x < start);
        Assert.Equal(7, Health(Player));
        Assert.Equal(-3, knockback.x);

        // Backing off to 11 gives stopAttack after one Run, and at 30 Kevin returns to idle.
        PlaceAt(11);
        Run("1");
        Assert.Equal("stopAttack", animator.current.name);
        PlaceAt(30);
        Run("2");
        Assert.Equal("idle", animator.current.name);

        PlaceAt(-11);
        Run("2");
        Assert.True(kevin.IsFacingRight);
    }

    [Fact]
    public void KevinFadesOutAndIsRemovedWhenKilled()
    {
        Run("1");
        // Hit is called directly with 10 damage and no push. The fade is read as sprite alpha
        // below 1, and after 30 more Runs the zone is gone from the scene.
        kevin.GetComponent<Damageable>().Hit(10, Vector2.zero);
        Run("10");
        Assert.Equal("death", kevin.GetComponent<Animator>().current.name);
        Assert.True(kevin.GetComponent<SpriteRenderer>().color.a < 1);
        Run("30");
        Assert.Null(Find<DetectionZone>());
    }
}

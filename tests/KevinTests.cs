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
        Place(Player, kevin.transform.position.x - 11, 1);
        Run("10");
        Assert.Equal("shoot", kevin.GetComponent<Animator>().current.name);

        Run("40");
        Projectile shot = Find<Projectile>();
        Assert.True(shot.transform.localScale.x < 0);
        Assert.True(shot.transform.position.x < kevin.transform.position.x - 2);

        Run("200");
        Assert.True(Health(Player) < 10);
        Assert.True(Logged("Current Health: 8"));
    }

    [Fact]
    public void SwordHitsKevinOnlyWhileMoreThanSixZonesHoldThePlayer()
    {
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
        Assert.True(Logged("Insert hit functionality"));

        RangedEnemy thrower = Find<RangedEnemy>();
        Place(Player, thrower.transform.position.x - 1.5f, 1);
        Run("20");
        Run("1 attack");
        Run("10");
        Assert.Equal(0, Health(thrower));
        Assert.True(Logged("sound: Sword Sound"));
    }
}

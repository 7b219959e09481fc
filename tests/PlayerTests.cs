/*
 * Drives the player through typed input lines on scene 1 and checks movement, animation states,
 * ground pound, grappling, facing and damage, reading results from transforms, components and the
 * captured console. xUnit builds a new test class instance for each test, so the base constructor
 * reloads the scene and starts a fresh console capture every time.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : PlayTest
{
    [Fact]
    public void PlayerRunsJumpsWithSoundAndLandsAgain()
    {
        Run("10 right");
        Assert.True(Player.transform.position.x > 1);
        Assert.Equal("running", Player.GetComponent<Animator>().current.name);

        Run("5 jump");
        Assert.True(Player.transform.position.y > 1.5f);
        Assert.Contains("sound: Jump Sound", console.ToString());

        // A line with no command lets time pass, so the jump ends and the player settles back at
        // height 1.
        Run("60");
        // Compared to two decimal places, so a small settling error still passes.
        Assert.Equal(1, Player.transform.position.y, 2);
        Assert.Equal("idle", Player.GetComponent<Animator>().current.name);
    }

    [Fact]
    public void GroundPoundOntoAnEnemyHurtsItThroughStompAttack()
    {
        BullController bull = Find<BullController>();
        // Starting directly above the bull at height 4 makes the pound fall onto it.
        Place(Player, bull.transform.position.x, 4);
        GroundPound groundPound = Player.GetComponent<GroundPound>();

        Run("2 pound");
        Assert.True(groundPound.isPlummetting);
        Run("8");

        Assert.False(groundPound.isPlummetting);
        Assert.True(groundPound.isStomping);
        Assert.Equal("stomping", Player.GetComponent<Animator>().current.name);
        Assert.False(bull.GetComponent<Damageable>().IsAlive);
        Assert.Contains("Bull hit for 10", console.ToString());
    }

    [Fact]
    public void GrapplingOntoTheMovingPlatformCarriesThePlayerUntilRelease()
    {
        GrappleStick platform = Find<GrappleStick>();
        GrapplingGun gun = Player.GetComponent<GrapplingGun>();
        Place(Player, 14, 1);
        Vector3 point = platform.transform.position;

        Run($"20 grapple {point.x} {point.y}");
        Assert.True(gun.grapplingToMP);
        Assert.True(Player.transform.IsChildOf(platform.transform));
        Assert.True(Player.GetComponent<LineRenderer>().enabled);
        Assert.True(Vector2.Distance(Player.transform.position, gun.grapplePoint) < 2);

        // Two more steps with no grapple command are expected to end the grapple, undoing the
        // parenting and hiding the rope line.
        Run("2");
        Assert.False(gun.grapplingToMP);
        Assert.False(Player.transform.IsChildOf(platform.transform));
        Assert.False(Player.GetComponent<LineRenderer>().enabled);
    }

    [Fact]
    public void TurningFlipsThePlayerAndMovesTheAttackAreaOnce()
    {
        // Taken before any turn, from the first object of the animator's attack state, so its
        // local x can be seen to flip from 1 to -1.
        Transform attackArea = Player.GetComponent<Animator>().states.Find(s => s.name == "attack").objects[0].transform;
        Run("10 right");
        Assert.True(Player.IsFacingRight);
        Assert.Equal(1, attackArea.localPosition.x, 3);

        Run("10 left");
        Assert.False(Player.IsFacingRight);
        Assert.True(Player.transform.localScale.x < 0);
        Assert.Equal(-1, attackArea.localPosition.x, 3);
        Assert.Equal(180, attackArea.rotation.eulerAngles.y);
    }

    [Fact]
    public void AHitPushesThePlayerAndTheHealthBarFollows()
    {
        Damageable damageable = Player.GetComponent<Damageable>();
        Run("1");
        // The second hit right after the first is expected to be refused, so the slider reads 7
        // after only the 3-point hit.
        Assert.True(damageable.Hit(3, new Vector2(0, 8)));
        Assert.False(damageable.Hit(3, Vector2.zero));
        Run("5");
        Assert.True(Player.transform.position.y > 1.5f);
        Assert.Equal(7, Find<UnityEngine.UI.Slider>().value);

        Run("10");
        // Health goes from 7 to 4 here, healing 5 gives 9, and a second heal of 5 stops at 10.
        Assert.True(damageable.Hit(3, Vector2.zero));
        damageable.Heal(5);
        Assert.Equal(9, damageable.Health);
        damageable.Heal(5);
        Assert.Equal(10, damageable.Health);
    }
}

/*
 * Checks the spikes and the spinning saw by what a kill leaves behind: zero health, a logged death
 * sound and the player's components set to their dead state. The spike test then runs on until the
 * level is rebuilt, and checks a new player object with full health.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HazardTests : PlayTest
{
    [Fact]
    public void SpikesKillThePlayerAndTheLevelRestarts()
    {
        // The old reference is kept so that the dead player can be compared with the one read from
        // Player after the restart.
        PlayerController player = Player;
        Run("60 left");
        Assert.Equal(0, Health(player));
        Assert.Equal(1, Logged("sound: Spikes Death Sound"));
        // A kill must also empty the slider, disable the grappling gun, make the body static and
        // set the animator to death with isAlive false.
        Assert.Equal(0, Find<Slider>().value);
        Assert.False(player.GetComponent<GrapplingGun>().enabled);
        Assert.Equal(RigidbodyType2D.Static, player.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal("death", player.GetComponent<Animator>().current.name);
        Assert.False(player.GetComponent<Animator>().GetBool("isAlive"));

        Run("60");
        // NotSame shows that a fresh player was built in Level 1, not the old one healed back to
        // 10.
        Assert.NotSame(player, Player);
        Assert.Equal(10, Health(Player));
        Assert.Equal("Level 1", Scene);
    }

    [Fact]
    public void TheSpinningSawKillsThePlayer()
    {
        Rotate saw = Find<Rotate>();
        Place(Player, saw.transform.position.x + 2, 1);
        Run("20 left");
        // The nonzero z angle shows that the saw has turned while the player walked into it.
        Assert.NotEqual(0, saw.transform.rotation.eulerAngles.z);
        Assert.Equal(1, Logged("sound: Saw Death Sound"));
        Assert.False(Player.GetComponent<Damageable>().IsAlive);
    }
}

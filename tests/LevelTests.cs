/*
 * Moves the player through the gems to the finish line and checks the counter text, the logged
 * sounds, the spawned effect and the switch to the end menu.
 */
using UnityEngine;
using Xunit;

public class LevelTests : PlayTest
{
    [Fact]
    public void GemsCountDownAndTheLastOneOpensTheFinishLine()
    {
        // Standing at x 10 while gems remain must neither log the finish sound nor change the
        // scene.
        Place(Player, 10, 1);
        Run("150");
        Assert.Equal(0, Logged("sound: Finish Line"));
        Assert.Equal("Level 1", Scene);

        Place(Player, 0, 1);
        Run("30 left");
        Assert.Equal("1 gems left", Find<TMPro.TMP_Text>().text);
        Assert.Equal(1, Logged("sound: Collect Sound"));
        // The gem left of x 0 must be gone, and a "Gem Effect(Clone)" object must be present.
        Assert.Contains(Engine.Active(), o => o.name == "Gem Effect(Clone)");
        Assert.DoesNotContain(Engine.Active(), o => o.name == "Gem" && o.transform.position.x < 0);

        // The last gem changes the text and logs the finish sound once; the End Menu scene follows
        // only after the further Run.
        Run("100 right");
        Assert.Equal("Collected All Gems!", Find<TMPro.TMP_Text>().text);
        Assert.Equal(1, Logged("sound: Finish Line"));
        Run("100");
        Assert.Equal("End Menu", Scene);
    }
}

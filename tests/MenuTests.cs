/*
 * Drives the menus by button clicks and the escape key. Each test starts from build index 0
 * through the base constructor, and other scenes are reached with GameHost.Load.
 */
using UnityEngine;
using Xunit;

public class MenuTests : PlayTest
{
    public MenuTests() : base(0) { }

    [Fact]
    public void StartMenuQuitsAndStartsTheLevel()
    {
        Run("click Quit");
        Assert.Equal(1, Logged("quit"));
        Run("click Start");
        Assert.Equal("Level 1", Scene);
    }

    [Fact]
    public void EndMenuQuitsAndGoesBackToTheStartMenu()
    {
        GameHost.Load(2);
        Run("click Quit");
        Assert.Equal(1, Logged("quit"));
        Run("click Main Menu");
        Assert.Equal("Start Menu", Scene);
    }

    [Fact]
    public void EscapePausesAndResumesAndThePauseMenuButtonsWork()
    {
        GameHost.Load(1);
        Run("1 escape");
        // While paused, timeScale is 0 and the player's x stays exactly 0 through a Run with
        // right.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(Engine.Active(), o => o.name == "Pause Menu");
        Run("20 right");
        Assert.Equal(0, Player.transform.position.x);

        // Escape toggles: a second press restores timeScale 1 and removes the Pause Menu object,
        // and Resume does the same.
        Run("1 escape");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(Engine.Active(), o => o.name == "Pause Menu");

        Run("1 escape");
        Run("click Resume");
        Assert.Equal(1, Time.timeScale);

        Run("1 escape");
        Run("click Quit");
        Assert.Equal(1, Logged("quit"));
        Run("click Main Menu");
        Assert.Equal("Start Menu", Scene);
        // Leaving through Main Menu from the pause menu must also restore timeScale 1, not keep
        // the paused 0.
        Assert.Equal(1, Time.timeScale);
    }
}

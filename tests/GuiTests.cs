/*
 * Checks the example's GUI through the draws it records: window titles fade in, the login window
 * shows later than the others, its toggle fades it out, a click selects a radio row, and a
 * percentage label follows the animation time.
 */
using UnityEngine;
using Xunit;

public class GuiTests
{
    [Fact]
    public void WindowsFadeInAndTheLoginWindowWaitsItsSecond()
    {
        Scene.Run("15");
        // Alpha reads the last draw of that text, so it reflects the latest frame, and precision 1
        // compares both values after rounding to one decimal.
        Assert.Equal(0.5f, Scene.Alpha("WINDOW TITLE"), 1);
        Scene.Then("25");
        Assert.Equal(1, Scene.Alpha("WINDOW TITLE"));
        Assert.Equal(1, Scene.Alpha("THIRD WINDOW"));
        Assert.Equal(0, Scene.Alpha("Username"));
        Scene.Then("60");
        Assert.Equal(1, Scene.Alpha("Username"));
    }

    [Fact]
    public void LoginToggleFadesTheLoginWindowOut()
    {
        Scene.Run("100", "1 click=80,420");
        Assert.Contains(GUI.drawn, d => d.text == "[ ]" && d.rect.y == 409);
        Scene.Then("40");
        Assert.Equal(0, Scene.Alpha("Username"));
        Assert.Equal(1, Scene.Alpha("SECOND WINDOW"));
    }

    [Fact]
    public void ClickOnARadioRowSelectsIt()
    {
        Scene.Run("40", "1 click=540,640", "1");
        Assert.Contains(GUI.drawn, d => d.text == "[x]" && d.rect.x == 532 && d.rect.y == 628);
        Assert.Contains(GUI.drawn, d => d.text == "[ ]" && d.rect.x == 532 && d.rect.y == 550);
    }

    [Fact]
    public void PercentageFollowsTheAnimationFrame()
    {
        Example.Build();
        for (int i = 0; i < 5; i++) Engine.Step(0.5f);
        Assert.Contains(GUI.drawn, d => d.text == "26%");
    }
}

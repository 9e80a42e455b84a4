/*
 * Drives the player through the example's input lines and checks where the CharacterController
 * leaves it, which clips play on the Model and Head children, the UpdateMyAnimation flags and the
 * printed prompts. Standing, the player rests at y 1 because the stub floor stops the capsule at
 * height / 2 - center.y = 2 / 2 - 0. Ledge, vault, rail and zipline are reached through input such
 * as enter=Ledge.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MovementTests
{
    [Fact]
    public void ComesToRestThenWalksWithTheWalkClipAndFootsteps()
    {
        // Scene.Run returns only the output of the last line it runs, so the position text comes
        // from that line.
        Assert.Contains("player (0.00, 1.00, 0.00)", Scene.Run("30"));
        string output = Scene.Then("30 W");
        Assert.Contains("player (0.00, 1.00, 2.00)", output);
        Assert.Contains("clips Model Walk", output);
        Assert.Contains("footsteps playing pitch 1.0", output);
    }

    [Fact]
    public void ShiftRunsAtTheRunSpeed()
    {
        Scene.Run("30", "30 LeftShift W");
        // The stub sets velocity to the last Move's displacement divided by Time.deltaTime, so 8
        // is the speed per second of that one move, checked to three decimals.
        Assert.Equal(8, Scene.Find("Player").GetComponent<CharacterController>().velocity.magnitude, 3);
        Assert.True(Scene.Playing("Model", "Run"));
        Assert.True(Scene.Flags.run);
        Assert.Equal(1.5f, Scene.Find("Player").GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void CrouchesAndCrawls()
    {
        Scene.Run("30", "10 C W");
        CharacterController controller = Scene.Find("Player").GetComponent<CharacterController>();
        Assert.True(Scene.Flags.crouch);
        Assert.False(Scene.Flags.crawling);
        Assert.Equal(2, controller.velocity.magnitude, 3);
        Scene.Then("30 LeftControl LeftShift W");
        Assert.True(Scene.Flags.crawling);
        Assert.Equal(2, controller.velocity.magnitude, 3);
    }

    [Fact]
    public void JumpsAndLandsHardWithImpact()
    {
        Scene.Run("30", "1 Space", "10");
        // In mid-jump the player is above 1.5 and Impact has not begun, so Impact is tied to the
        // landing.
        Assert.True(Scene.PlayerPosition.y > 1.5f);
        Assert.False(Scene.Playing("Head", "Impact"));
        Scene.Then("60");
        Assert.Equal(1, Scene.PlayerPosition.y, 3);
        Assert.True(Scene.Playing("Head", "Impact"));
        // The stub's IsPlaying also counts a clip that is still fading out, so Idle may be either
        // the current clip or the one being faded from.
        Assert.True(Scene.Playing("Model", "Idle"));
    }

    [Fact]
    public void NewPrefsPositionOverridesTheSpeeds()
    {
        Example.Build();
        new GameObject("NewPrefs(Clone)").transform.position = new Vector3(2, 6, 3);
        Scene.Then("30", "60 W");
        Assert.Equal(2, Scene.PlayerPosition.z, 2);
    }

    [Fact]
    public void CinematicModeMovesOnlyForward()
    {
        Example.Build();
        new GameObject("isCinematic");
        Scene.Then("30", "30 A", "30 S");
        // Subtracting the resting point (0, 1, 0) shows that A and S did not move the player at
        // all.
        Assert.Equal(Vector3.zero, Scene.PlayerPosition - new Vector3(0, 1, 0));
        Scene.Then("30 W");
        Assert.Equal(2, Scene.PlayerPosition.z, 2);
    }

    [Fact]
    public void UnreadableWalkspeedThrowsInStartAndTheFrameGoesOn()
    {
        Example.Build();
        Scene.Find("Events/Player Start Point").GetComponent<PlayerProperties>().walkspeed = "fast";
        // The console is captured to find the exception's text, and it is restored in finally so
        // later tests write to the real console.
        TextWriter console = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        try
        {
            Scene.Then("1");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("FormatException", written.ToString());
        Assert.True(Scene.Flags.idle);
    }

    [Fact]
    public void LedgeHangsShimmiesAndClimbs()
    {
        string output = Scene.Run("30", "30 enter=Ledge");
        Assert.Contains("Press space to drop Press W to climb", output);
        // Hanging holds the player at y 1.5 and z 2.6, above the floor, so the stub floor is not
        // what holds it there.
        Assert.Equal(1.5f, Scene.PlayerPosition.y, 2);
        Assert.Equal(2.6f, Scene.PlayerPosition.z, 2);
        Assert.True(Scene.Playing("Model", "Hang"));
        Scene.Then("30 D");
        Assert.True(Scene.PlayerPosition.x > 0.5f);
        Assert.True(Scene.Playing("Model", "StrafeLeft"));
        Scene.Then("40 W");
        Assert.True(Scene.Playing("Model", "Climb"));
        Assert.True(Scene.Playing("Head", "CamVault"));
        output = Scene.Then("60");
        Assert.DoesNotContain("Press W to climb", output);
        Assert.True(Scene.Flags.idle);
        Assert.True(Scene.Playing("Model", "Idle"));
        // Entering the ledge again brings the prompt back, so a finished climb leaves the ledge
        // usable.
        Assert.Contains("Press W to climb", Scene.Then("1 enter=Ledge", "60"));
    }

    [Fact]
    public void SpaceDropsFromTheLedge()
    {
        string output = Scene.Run("30", "30 enter=Ledge", "1 Space", "60");
        Assert.DoesNotContain("Press W to climb", output);
        // After the drop, the stub floor stops the player at the standing y of 1.
        Assert.Equal(1, Scene.PlayerPosition.y, 3);
    }

    [Fact]
    public void VaultsOverTheObstacleWithE()
    {
        Assert.Contains("Press E to vault", Scene.Run("30", "1 enter=Vault"));
        Scene.Then("5 E");
        Assert.True(Scene.Playing("Model", "Vault"));
        Assert.True(Scene.Playing("Head", "CamVault"));
        Assert.True(Scene.Flags.vault);
        string output = Scene.Then("60");
        Assert.DoesNotContain("Press E to vault", output);
        Assert.True(Scene.Playing("Model", "Idle"));
        Assert.True(Scene.Flags.idle);
    }

    [Fact]
    public void MonkeyRailCarriesThePlayerAlongItAndSpaceDrops()
    {
        Scene.Run("30", "30 enter=Rail");
        Assert.Equal(2.3f, Scene.PlayerPosition.y, 2);
        Assert.Equal(6, Scene.PlayerPosition.z, 2);
        Assert.True(Scene.Playing("Model", "MonkeyHang"));
        Assert.True(Scene.Flags.onrope);
        Scene.Then("30 W");
        // Only the size of the x change is checked, not its sign, while z must stay at 6.
        Assert.True(Math.Abs(Scene.PlayerPosition.x) > 0.5f);
        Assert.Equal(6, Scene.PlayerPosition.z, 2);
        Assert.True(Scene.Playing("Model", "MonkeyForward"));
        Scene.Then("1 Space", "60");
        Assert.Equal(1, Scene.PlayerPosition.y, 3);
    }

    [Fact]
    public void ZiplineSpeedsUpAlongItsForwardAxisUntilTheTriggerIsLeft()
    {
        Scene.Run("30", "10 enter=Zipline");
        Assert.Equal(0.2f * 45 / 60, Scene.PlayerPosition.x, 3);
        Scene.Then("100");
        Assert.Equal(90, Scene.Find("Player").transform.rotation.eulerAngles.y, 0);
        float x = Scene.PlayerPosition.x;
        Assert.Contains("Press space to drop", Scene.Then("60"));
        // The gain over these 60 lines must be at least 15 and at most 15.2, with 1e-3 added as
        // slack for float rounding.
        Assert.InRange(Scene.PlayerPosition.x - x, 15, 15.2f + 1e-3f);
        // Leaving the trigger takes the prompt away, and the player falls back to the floor.
        Assert.DoesNotContain("Press space to drop", Scene.Then("1 exit=Zipline", "60"));
        Assert.Equal(1, Scene.PlayerPosition.y, 3);
    }
}

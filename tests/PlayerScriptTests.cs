/*
 * Checks the player scripts through the example's input: crouching resizes the controller and
 * lowers the head, the mouse turns the body and pitches the head within limits and not while
 * paused, MouseLook1 clamps both axes, the weapon copies the head's pose, and a platform carries
 * the player.
 */
using UnityEngine;
using Xunit;

public class PlayerScriptTests
{
    [Fact]
    public void CrouchButtonHalvesTheHeightAndLowersTheHeadThenRestores()
    {
        Scene.Run("1", "1 Crouch");
        CharacterController controller = Scene.Find("Player").GetComponent<CharacterController>();
        Transform head = Scene.Find("Player/Head").transform;
        // Crouched, the stub floor rests the capsule at height / 2 - center.y = 0.5 + 0.5 = 1, the
        // same y as standing, while the head drops by 1, from 0.8 to -0.2.
        Assert.Equal(1, controller.height);
        Assert.Equal(-0.5f, controller.center.y);
        Assert.Equal(-0.2f, head.localPosition.y, 5);
        Scene.Then("1", "1 Crouch");
        Assert.Equal(2, controller.height);
        Assert.Equal(0, controller.center.y);
        Assert.Equal(0.8f, head.localPosition.y, 5);
    }

    [Fact]
    public void MouseTurnsThePlayerAndPitchesTheHeadClampedAndNotWhilePaused()
    {
        Scene.Run("1", "10 mouse=2,3");
        Transform player = Scene.Find("Player").transform;
        Transform head = Scene.Find("Player/Head").transform;
        Assert.Equal(100, player.rotation.eulerAngles.y, 2);
        // 300 is the same pitch as -60 degrees.
        Assert.Equal(300, head.localEulerAngles.x, 2);
        Scene.Then("10 mouse=2,-3 pause");
        Assert.Equal(100, player.rotation.eulerAngles.y, 2);
        Assert.Equal(300, head.localEulerAngles.x, 2);
    }

    [Fact]
    public void MouseXAndYClampsBothAxesAndFreezesTheRigidbody()
    {
        Example.Build();
        PlayerPrefs.DeleteKey("sensitivity");
        GameObject look = new GameObject("Look");
        Rigidbody body = look.AddComponent<Rigidbody>();
        MouseLook1 mouseLook = look.AddComponent<MouseLook1>();
        Scene.Then("10 mouse=50,-50");
        Assert.True(body.freezeRotation);
        // The next line of mouse -1,1 moves rotationX from 360 to 345 and rotationY from -60 to
        // -45, 15 degrees each way off the clamped values.
        Assert.Equal(360, mouseLook.rotationX);
        Assert.Equal(-60, mouseLook.rotationY);
        Scene.Then("1 mouse=-1,1");
        Assert.Equal(345, mouseLook.rotationX);
        Assert.Equal(-45, mouseLook.rotationY);
    }

    [Fact]
    public void WeaponFollowsTheHead()
    {
        Scene.Run("1", "30 W mouse=0,2");
        Transform head = Scene.Find("Player/Head").transform;
        Transform weapon = Scene.Find("Weapon").transform;
        Assert.Equal(head.position, weapon.position);
        Assert.Equal(head.rotation, weapon.rotation);
        Assert.Equal(2, weapon.position.z, 1);
        Scene.Then("1 mouse=3,0");
        Assert.Equal(head.rotation, weapon.rotation);
        Assert.Equal(15, weapon.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void PlatformCarriesThePlayerUntilAnotherBodyIsTouched()
    {
        Scene.Run("30", "1 touch=Platform");
        Assert.Equal("Platform", Scene.Find("Player").transform.parent.name);
        // The player moves with the platform because a child's world position is worked out
        // through its parent.
        Scene.Find("Platform").transform.position = new Vector3(3, 0, 0);
        Assert.Equal(3, Scene.PlayerPosition.x, 5);
        Scene.Then("1 touch=Floor");
        // Leaving the platform keeps the world x of 3, since setting the parent keeps the world
        // pose.
        Assert.Null(Scene.Find("Player").transform.parent);
        Assert.Equal(3, Scene.PlayerPosition.x, 5);
        // Jumping after touching the platform also leaves the player with no parent.
        Scene.Then("1 touch=Platform", "1 Space");
        Assert.Null(Scene.Find("Player").transform.parent);
    }
}

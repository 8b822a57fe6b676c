/*
 * Runs the House level with the platform set to Android and works the on-screen joystick, touch
 * field and buttons through touch commands. The tests check movement, turning, that the Interact
 * button matches E, and that pause, drop, light and control visibility follow the game. The
 * intro's end overrides touch input, putting the player back at the spawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MobileTests
{
    [Fact]
    public void JoystickMovesThePlayerAndTheTouchFieldTurnsTheViewUntilTheIntroEnds()
    {
        Play.Start("House", RuntimePlatform.Android);
        Transform player = Play.Find("Player").transform;
        // Dragging the joystick 100 pixels up moves the player about 3 units forward in one
        // second.
        Play.Do("touch Joystick 150 150", "drag Joystick 150 250", "wait 1");
        Assert.Equal(3, player.position.z, 1);
        // Releasing the joystick stops movement, so z stays near 3.
        Play.Do("lift Joystick", "wait 1");
        Assert.Equal(3, player.position.z, 1);

        // A 10-pixel horizontal drag turns the player 10 degrees, and holding still afterwards
        // adds no more turn.
        Play.Do("touch Touch Field 500 300", "drag Touch Field 510 300");
        Assert.Equal(10, player.eulerAngles.y, 1);
        Play.Do("wait 1");
        Assert.Equal(10, player.eulerAngles.y, 1);
        Play.Do("lift Touch Field");

        // The intro ends during the 6-second wait. The touch delta resets to zero and the player
        // is moved to the spawn with yaw 0, whatever input came before.
        Play.Do("touch Joystick 150 150", "drag Joystick 150 250", "wait 0.3", "lift Joystick", "touch Touch Field 500 300", "drag Touch Field 501 300", "wait 6");
        Assert.Equal(Vector2.zero, FixedTouchField.TouchDist);
        Assert.Equal(Scenes.Spawn, player.position);
        Assert.Equal(0, player.eulerAngles.y, 1);
    }

    [Fact]
    public void TheInteractButtonShowsOnWhatCanBeUsedAndDoesWhatEDoes()
    {
        Play.Start("House", RuntimePlatform.Android);
        Play.EnterHouse();
        GameObject button = Play.Find("Interact Button");
        // The camera is pitched straight up so nothing usable is in view, and the button hides.
        Play.Find("Player Camera").transform.localRotation = Quaternion.Euler(-90, 0, 0);
        Play.Do("wait 0.1");
        Assert.False(button.activeSelf);

        // Looking at any usable object shows the button, and clicking it does what E does on
        // desktop.
        Play.Do("look Door");
        Assert.True(button.activeSelf);
        Play.Do("click Interact Button");
        Assert.True(Play.Get<Animator>("Door").GetBool("Open"));
        Play.Do("look Symbol", "click Interact Button");
        Assert.Equal(1, Code.symbols);
        Play.Do("look Wardrobe", "click Interact Button");
        Assert.Equal("Collect all the Symbols to open", Play.Text("Info Text"));
        Play.Do("look Hideable", "click Interact Button");
        Assert.True(Play.Get<Hide>("Player Camera").isHidden);
        // A second click while hidden leaves the hiding place.
        Play.Do("click Interact Button");
        Assert.False(Play.Get<Hide>("Player Camera").isHidden);
        Play.Do("look Crowbar", "click Interact Button");
        Assert.True(ObjectPickUp.hasCrowbar);
        Play.Do("look Plank", "click Interact Button");
        Assert.False(ExitDoor.plank);
        Play.Do("wait 6", "look Exit Door", "click Interact Button");
        Assert.Equal("I can't open the door yet", Play.Text("Info Text"));

        // With the count forced to 3, the wardrobe gives the key and the exit door then opens.
        Code.symbols = 3;
        Play.Do("look Wardrobe", "click Interact Button", "look Exit Door", "click Interact Button");
        Assert.True(Code.hasKey);
        Assert.True(Play.Get<Animator>("Exit Door Frame").GetBool("Open"));
        Play.Do("wait 1");
        Assert.Equal("Win", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseAndDropButtonsLightsAndControlsFollowTheGame()
    {
        Play.Start("House", RuntimePlatform.Android);
        Play.EnterHouse();
        // On Android, the pause button shows, the drop button waits for a held item and Extra
        // Light 1 is off.
        Assert.True(Play.Find("Pause Button").activeSelf);
        Assert.False(Play.Find("Drop Button").activeSelf);
        Assert.False(Play.Find("Extra Light 1").activeSelf);
        Assert.True(Play.Find("Joystick").activeSelf);

        Play.Do("look Crowbar", "key E");
        Assert.True(Play.Find("Drop Button").activeSelf);
        // The drop button releases the crowbar and hides itself within 0.1 seconds.
        Play.Do("click Drop Button");
        Assert.False(ObjectPickUp.hasCrowbar);
        Assert.Null(Play.Find("Crowbar(Clone)").transform.parent);
        Play.Do("wait 0.1");
        Assert.False(Play.Find("Drop Button").activeSelf);

        // Pausing hides the joystick and touch field, and resuming shows them again.
        Play.Do("click Pause Button");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Find("Joystick").activeSelf);
        Assert.False(Play.Find("Touch Field").activeSelf);
        Play.Do("click Pause Button");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Find("Joystick").activeSelf);
        Assert.True(Play.Find("Touch Field").activeSelf);
    }
}

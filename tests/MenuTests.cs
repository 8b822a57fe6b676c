/*
 * Checks the main menu's House, Hospital and Quit buttons and the return from the Win and Lose
 * screens, timing each scene change against scripted waits. The Hospital button depends on the
 * saved Coins value and updates while the menu is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void HouseOpensTheDoorAndLoadsTheLevelThreeSecondsLaterAndQuitQuits()
    {
        Play.Start("Main Menu");
        // Choosing House plays the transition and door sounds once, opens the door, moves the
        // camera, hides the UI and fades the music to about half.
        Play.Do("click House", "wait 0.5");
        Assert.Equal(1, Play.Played("Transition"));
        Assert.Equal(1, Play.Played("Door"));
        Assert.True(Play.Get<Animator>("Door").GetBool("Open"));
        Assert.True(Play.Get<Animator>("Main Camera").GetBool("State"));
        Assert.False(Play.Find("UI").activeSelf);
        Assert.InRange(Play.Get<AudioSource>("Music").volume, 0.4f, 0.6f);
        // The wait totals 2.9 seconds, so the level is still unloaded; it loads at 3.0 seconds.
        Play.Do("wait 2.4");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Play.Do("wait 0.1");
        Assert.Equal("House", SceneManager.GetActiveScene().name);

        Play.Start("Main Menu");
        bool quit = false;
        // Quitting is detected through Application.quitting, which must fire at 3 seconds and not
        // before.
        Application.quitting += () => quit = true;
        Play.Do("click Quit", "wait 2.9");
        Assert.False(quit);
        Play.Do("wait 0.1");
        Assert.True(quit);
    }

    [Fact]
    public void HospitalUnlocksAtFiftyCoins()
    {
        Play.Start("Main Menu");
        // With 45 coins, clicking the Hospital does nothing: the button stays disabled and grey
        // with its price shown.
        PlayerPrefs.SetInt("Coins", 45);
        Play.Do("click Hospital", "wait 3.5");
        Assert.Equal("Coins: 45", Play.Text("Coins"));
        Assert.False(Play.Get<Button>("Hospital").enabled);
        Assert.Equal(Color.grey, Play.Get<Image>("Hospital").color);
        Assert.True(Play.Find("Hospital Price").activeSelf);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);

        // Exactly 50 coins unlocks it within 0.1 seconds, without reloading the menu.
        PlayerPrefs.SetInt("Coins", 50);
        Play.Do("wait 0.1");
        Assert.True(Play.Get<Button>("Hospital").enabled);
        Assert.Equal(Color.white, Play.Get<Image>("Hospital").color);
        Assert.False(Play.Find("Hospital Price").activeSelf);
        Play.Do("click Hospital", "wait 3");
        Assert.Equal("Hospital", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("Win")]
    [InlineData("Lose")]
    public void AnyKeyOnWinOrLoseOpensTheDoorOnceAndReturnsToTheMenu(string scene)
    {
        Play.Start(scene);
        // The key is held for a whole second, but the door opens and its sound plays only once.
        Play.Do("hold Space 1", "wait 1", "hold Space 0");
        Assert.True(Play.Get<Animator>("Door").GetBool("Open"));
        Assert.Equal(1, Play.Played("Door"));
        // The menu loads 3 seconds after the key press.
        Play.Do("wait 1.9");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Play.Do("wait 0.1");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }
}

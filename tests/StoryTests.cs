/*
 * Plays the story scenes one by one: the car crash, Act 1's repair, the hospital entrance, the Act
 * 2 hospital and the first symbol. Each test checks dialogue, objectives, cinematic camera states
 * and the exact time each scene hands over to the next. Waits are chained, so each timing in a
 * test is counted from the previous command.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// Name of the active scene, read on each access.
    /// </summary>
    static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    [Fact]
    public void TheCarHittingTheTreeLeadsToActOne()
    {
        // The crash fades in, plays the car sound and shows its line, then loads Act 1 at 5
        // seconds.
        Play.Start("Car Crash");
        Assert.True(FadeImage.fadeIn);
        Assert.Equal(1, Play.Played("Car"));
        Assert.Equal("AGH!", Play.Text("Dialogue"));
        Play.Do("wait 4.9");
        Assert.Equal("Car Crash", Scene);
        Play.Do("wait 0.1");
        Assert.Equal("Act 1 Car Fix", Scene);
    }

    [Fact]
    public void ActOneRepairsTheCarCrossesTheFenceAndLeavesByTheExitDoor()
    {
        Play.Start("Act 1 Car Fix");
        // During the opening cinematic in state 0 the player is disabled; control returns by 8
        // seconds.
        Assert.Equal(0, Play.Get<Animator>("Cinematic Camera").GetInteger("State"));
        Assert.False(Play.Find("Player").activeSelf);
        Assert.Equal("Ough... My head... What happened?", Play.Text("Dialogue"));
        Play.Do("wait 8");
        Assert.True(Play.Find("Player").activeSelf);

        // A part cannot be collected before the car is inspected, so the count stays 0 while the
        // car's dialogue starts.
        Play.Do("look Part", "key E", "look Car");
        Assert.Equal(0, PickUp.amount);
        Assert.StartsWith("Crap! The car's broken", Play.Text("Dialogue"));
        Play.Do("wait 14");
        Assert.Equal("Objective: Find: Battery, Wheel, Fuel", Play.Text("Objective"));

        // Using the car with only two parts does nothing and leaves the dialogue empty.
        Play.Do("look Part", "key E", "look Part", "key E", "look Car", "key E");
        Assert.Equal(2, PickUp.amount);
        Assert.Equal("", Play.Text("Dialogue"));
        // The third part brings the count to 3, and the Battery, Wheel and Fuel objects are gone.
        Play.Do("look Part", "key E");
        Assert.Equal(3, PickUp.amount);
        Assert.Null(Play.Find("Battery") ?? Play.Find("Wheel") ?? Play.Find("Fuel"));

        // Using the car with every part plays Footsteps 1 once; the new objective appears about 28
        // seconds later.
        Play.Do("look Car", "key E", "wait 3");
        Assert.Equal(1, Play.Played("Footsteps 1"));
        Play.Do("wait 25");
        Assert.Equal("Objective: Investigate the shuffling", Play.Text("Objective"));

        // The fence starts a fade. Within 8 seconds the Hospital is shown, the player is at Point
        // and the walk speed is 3.
        Play.Do("look Hospital Fence", "key E");
        Assert.True(FadeImage.fadeIn);
        Play.Do("wait 8");
        Assert.True(Play.Find("Hospital").activeSelf);
        Assert.Equal(Play.Find("Point").transform.position, Play.Find("Player").transform.position);
        Assert.Equal(3, Play.Get<FirstPersonController>("Player").m_WalkSpeed);

        // The exit door switches the cinematic camera to state 1, and Act 2 loads 8 seconds later.
        Play.Do("look Exit Door", "key E");
        Assert.Equal(1, Play.Get<Animator>("Cinematic Camera").GetInteger("State"));
        Assert.True(Play.Find("Cinematic Camera").activeSelf);
        Assert.True(Play.Get<Animator>("Exit Door").GetBool("Open"));
        Play.Do("wait 8");
        Assert.Equal("Act 2 The Hospital", Scene);
    }

    [Fact]
    public void ANoteStopsTheGameUntilClosedAndTheNewspaperBringsFootsteps()
    {
        Play.Start("Act 1 Car Fix");
        // Reading a note shows the Paper image, freezes time, disables the controller and destroys
        // the Note. E closes it and resumes play.
        Play.Do("wait 8", "look Note", "key E");
        Assert.True(Play.Find("Paper").activeSelf);
        Assert.Equal("Note Page", Play.Get<UnityEngine.UI.Image>("Paper").sprite.name);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Get<FirstPersonController>("Player").enabled);
        Assert.Null(Play.Find("Note"));
        Play.Do("key E");
        Assert.False(Play.Find("Paper").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Play.Played("Footsteps 2"));

        // The newspaper is opened and closed with two presses, and only then does Footsteps 2
        // play.
        Play.Do("look Medlia Hospital Newspaper", "key E", "key E");
        Assert.Equal(1, Play.Played("Footsteps 2"));
    }

    [Fact]
    public void ActTwoNeedsTheCrowbarToOpenTheDoorToTheEnemy()
    {
        Play.Start("Act 2 The Hospital");
        // The opening cinematic runs in state 2 and hands control back between 30.4 and 30.6
        // seconds.
        Assert.Equal(2, Play.Get<Animator>("Cinematic Camera").GetInteger("State"));
        Play.Do("wait 30.4");
        Assert.False(Play.Find("Player").activeSelf);
        Play.Do("wait 0.2");
        Assert.True(Play.Find("Player").activeSelf);
        Play.Do("wait 9");
        Assert.Equal("Objective: !!Run for the door!!", Play.Text("Objective"));

        // Without the crowbar the door is locked, and 12 seconds later the objective asks for it.
        Play.Do("look Exit Door", "key E");
        Assert.StartsWith("It's locked", Play.Text("Dialogue"));
        Play.Do("wait 12");
        Assert.Equal("Objective: Find: Crowbar", Play.Text("Objective"));
        Play.Do("look Crowbar", "key E");
        Assert.Equal(Play.Find("Hold Point").transform, Play.Find("Crowbar").transform.parent);

        // With the crowbar the player freezes and the door opens. The enemy attacks at 1 second,
        // the effect plays at 2, the fade starts at 4 and the next scene loads 4 seconds later.
        Play.Do("look Exit Door", "key E");
        Assert.Equal(0, Play.Get<FirstPersonController>("Player").m_WalkSpeed);
        Assert.True(Play.Get<Animator>("Exit Door Frame").GetBool("Open"));
        Assert.All(Play.Find("Enemy").GetComponents<AudioSource>(), a => Assert.True(a.enabled));
        Play.Do("wait 1");
        Assert.True(Play.Get<Animator>("Enemy").GetBool("Attack"));
        Play.Do("wait 1");
        Assert.True(Play.Get<ParticleSystem>("Soul Sucker Effect").isPlaying);
        Play.Do("wait 2");
        Assert.True(FadeImage.fadeIn);
        Play.Do("wait 4");
        Assert.Equal("Act 2 The First Symbol", Scene);
    }

    [Fact]
    public void TheFirstSymbolCutsceneAndLinesPlayBeforeTheMenuReturns()
    {
        Play.Start("Act 2 The First Symbol");
        // State 3 plays the symbol cutscene. Its sound comes at 7 seconds, control returns at 15
        // and the Escape objective shows at 22.
        Assert.Equal(3, Play.Get<Animator>("Cinematic Camera").GetInteger("State"));
        Play.Do("wait 7");
        Assert.Equal(1, Play.Played("Cinematic Camera"));
        Play.Do("wait 8");
        Assert.True(Play.Find("Player").activeSelf);
        Play.Do("wait 7");
        Assert.Equal("Objective: Escape", Play.Text("Objective"));

        // Just looking at the symbol, without pressing E, starts the line.
        Play.Do("look Symbol");
        Assert.Equal("Uhh...", Play.Text("Dialogue"));
        Play.Do("wait 15");
        Assert.Equal("Objective: Take a picture (walk close and press [E])", Play.Text("Objective"));
        Assert.Equal("Act 2 The First Symbol", Scene);
        // The scene returns to the main menu within 25 seconds of the photo objective.
        Play.Do("wait 25");
        Assert.Equal("Main Menu", Scene);
    }
}

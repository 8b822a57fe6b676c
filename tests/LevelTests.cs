/*
 * Drives the House level, and the Hospital in one case, through typed input commands and checks
 * game state after each step. The areas covered are saved settings, the intro chase, doors,
 * symbols, the wardrobe key, the crowbar and plank, the exit door, hiding, enemy pursuit, pausing,
 * culling, the flashlight and best times. Each test begins with Play.Start, which resets static
 * flags such as PauseMenu.isPaused and PickUp.amount before the scene starts, so one test's
 * statics do not leak into the next. Play.EnterHouse walks into the intro trigger and waits out
 * the chase. Several tests assign statics such as Code.symbols directly to skip collecting items.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The exact position the player is moved to once the intro ends; tests compare against it with
    /// exact equality.
    /// </summary>
    static Vector3 Spawn = Scenes.Spawn;

    /// <summary>
    /// Writes one integer preference after the menu starts and before the level loads, so the level
    /// sees it when it starts up.
    /// </summary>
    static void EnterWithSaved(string key, int value)
    {
        Play.Start("Main Menu");
        PlayerPrefs.SetInt(key, value);
        Level.Load("House");
        Play.EnterHouse();
    }

    /// <summary>
    /// Every preference is written while the menu is active, and the level then reads them on load.
    /// </summary>
    [Fact]
    public void LevelStartRestoresTheSavedSettingsAndStartsTiming()
    {
        Play.Start("Main Menu");
        PlayerPrefs.SetInt("GraphicsDropdown", 1);
        PlayerPrefs.SetInt("Quality", 1);
        PlayerPrefs.SetFloat("3DResolution", 0.5f);
        PlayerPrefs.SetInt("EnviromentDetailDropdown", 2);
        PlayerPrefs.SetFloat("Sensitivity", 2.5f);
        Level.Load("House");
        // While the player is still outside, the far clip, fog end and shadow distance are 18, 16
        // and 16; entering the house shrinks them to 8, 7 and 7.
        Assert.True(RenderSettings.fog);
        Assert.Equal(18, Play.Get<Camera>("Player Camera").farClipPlane);
        Assert.Equal(16, RenderSettings.fogEndDistance);
        Assert.Equal(16, QualitySettings.shadowDistance);
        Assert.False(Play.Find("House").activeSelf);
        Assert.True(Play.Find("Outside").activeSelf);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(0.5f, QualitySettings.resolutionScalingFixedDPIFactor);
        // An EnviromentDetailDropdown value of 2 shows the High Detail group and hides Medium
        // Detail.
        Assert.True(Play.Find("High Detail").activeSelf);
        Assert.False(Play.Find("Medium Detail").activeSelf);
        Assert.Equal(2.5f, MouseLook.XSensitivity);
        // After two seconds the clock reads minutes and seconds with unpadded seconds, "0:2". The
        // running time is also saved to HouseCurrentTime, compared to one decimal place.
        Play.Do("wait 2");
        Assert.Equal("Your Time: 0:2", Play.Text("Clock"));
        Assert.Equal(2, PlayerPrefs.GetFloat("HouseCurrentTime"), 1);

        // Fog is on unless the Fog key holds 0; the setting takes effect on the next load.
        PlayerPrefs.SetInt("Fog", 0);
        Level.Load("House");
        Assert.False(RenderSettings.fog);
    }

    [Fact]
    public void TheIntroChaserBringsThePlayerIntoTheHouse()
    {
        Play.Start("House");
        // Walking forward for 1.5 seconds reaches the intro trigger, which spawns Chaser(Clone).
        Play.Do("hold Vertical 1", "wait 1.5", "hold Vertical 0");
        Transform chaser = Play.Find("Chaser(Clone)").transform;
        Transform player = Play.Find("Player").transform;
        float before = Vector3.Distance(chaser.position, player.position);
        Play.Do("wait 1");
        // The chaser must close at least 3 units on the player within one second.
        Assert.True(Vector3.Distance(chaser.position, player.position) < before - 3);
        Play.Do("wait 2");
        Assert.True(FadeImage.fadeIn);

        // Six seconds after the walk in total, which matches the wait in Play.EnterHouse, the fade
        // has ended and the player stands inside the house.
        Play.Do("wait 3");
        Assert.False(FadeImage.fadeIn);
        Assert.True(Play.Find("House").activeSelf);
        Assert.False(Play.Find("Outside").activeSelf);
        Assert.Equal(Spawn, player.position);
        Assert.Equal(8, Play.Get<Camera>("Player Camera").farClipPlane);
        Assert.Equal(7, RenderSettings.fogEndDistance);
        Assert.Equal(7, QualitySettings.shadowDistance);
        Vector3 crowbar = Play.Find("Crowbar(Clone)").transform.position;
        // The crowbar is placed on one of the spawner's points, so its position must equal one of
        // them exactly.
        Assert.Contains(Play.Find("Usable Object Spawner").GetComponent<UsableObjectSpawner>().spawnpoints, p => p.position == crowbar);
        Assert.True(Play.Find("Enemy").activeInHierarchy);
        // The chaser is destroyed once the intro is over.
        Assert.Null(Play.Find("Chaser(Clone)"));
    }

    [Fact]
    public void EOpensADoorAndClosesItAfterTheDebounce()
    {
        Play.Start("House");
        Play.EnterHouse();
        // Opening the door plays the door and smoke sounds once each and turns its collider into a
        // trigger, so the player can walk through.
        Play.Do("look Door", "key E");
        Animator door = Play.Get<Animator>("Door");
        BoxCollider collider = Play.Get<BoxCollider>("Door");
        Assert.True(door.GetBool("Open"));
        Assert.Equal(1, Play.Played("Door"));
        Assert.Equal(1, Play.Played("Smoke"));
        Assert.True(collider.isTrigger);

        // A second E straight away is ignored by the debounce. After 0.75 seconds, E is accepted
        // and closes the door.
        Play.Do("key E");
        Assert.True(door.GetBool("Open"));
        Play.Do("wait 0.75", "key E");
        Assert.False(door.GetBool("Open"));
        // The collider stays a trigger while the door swings shut and is solid again within 0.6
        // seconds.
        Assert.True(collider.isTrigger);
        Play.Do("wait 0.6");
        Assert.False(collider.isTrigger);
    }

    /// <summary>
    /// The enemy's speed after a symbol is collected depends on the level: 6 in the House and 4 in
    /// the Hospital.
    /// </summary>
    [Theory]
    [InlineData("House", 6)]
    [InlineData("Hospital", 4)]
    public void CollectingASymbolSendsTheEnemyAtItsFasterSpeed(string level, float speed)
    {
        Play.Start(level);
        Play.EnterHouse();
        GameObject[] symbols = Host.Objects.Where(o => o.activeInHierarchy && o.CompareTag("Symbol")).ToArray();
        // Three active symbols must sit on three distinct Symbol Spawnpoint positions.
        Assert.Equal(3, symbols.Select(s => s.transform.position).Distinct().Count());
        Vector3[] spawnpoints = Host.Objects.Where(o => o.name == "Symbol Spawnpoint").Select(o => o.transform.position).ToArray();
        Assert.All(symbols, s => Assert.Contains(s.transform.position, spawnpoints));

        // Collecting a symbol increments Code.symbols, deactivates that symbol, plays its sound
        // once and shows the warning line.
        Play.Do("look Symbol", "key E");
        Assert.Equal(1, Code.symbols);
        Assert.Equal(2, Host.Objects.Count(o => o.activeInHierarchy && o.CompareTag("Symbol")));
        Assert.Equal(1, Play.Played("Symbol Collect Sound(Clone)"));
        Assert.Equal("He's coming! I have to hide!", Play.Text("Dialogue"));
        // About 0.1 seconds later the enemy has switched to the faster speed and heads for the
        // player camera's position.
        Play.Do("wait 0.1");
        NavMeshAgent enemy = Play.Get<NavMeshAgent>("Enemy");
        Assert.Equal(speed, enemy.speed);
        Assert.Equal(Play.Find("Player Camera").transform.position, enemy.destination);
    }

    [Fact]
    public void TheWardrobeOpensOnlyWithThreeSymbols()
    {
        Play.Start("House");
        Play.EnterHouse();
        // Without three symbols, the wardrobe shows the info text and gives no key.
        Play.Do("look Wardrobe", "key E");
        Assert.Equal("Collect all the Symbols to open", Play.Text("Info Text"));
        Assert.True(Play.Get<Animator>("Info Text").GetBool("State"));
        Assert.False(Code.hasKey);
        // The info text animator switches off after 5 seconds, and the text is cleared 0.75
        // seconds after that.
        Play.Do("wait 5");
        Assert.False(Play.Get<Animator>("Info Text").GetBool("State"));
        Play.Do("wait 0.75");
        Assert.Equal("", Play.Text("Info Text"));

        // With the count forced to 3, a second E on the wardrobe grants the key, destroys the Key
        // object and opens the wardrobe door.
        Code.symbols = 3;
        Play.Do("key E");
        Assert.True(Code.hasKey);
        Assert.Null(Play.Find("Key"));
        Assert.True(Play.Get<Animator>("Wardrobe Door").GetBool("Open"));
    }

    [Fact]
    public void TheCrowbarIsTakenToTheHoldPointAndDroppedThere()
    {
        Play.Start("House");
        Play.EnterHouse();
        // Picking up the crowbar parents it to the Hold Point at that point's position. Its
        // collider is disabled and its body made kinematic so physics cannot pull it away.
        Play.Do("look Crowbar", "key E");
        Transform crowbar = Play.Find("Crowbar(Clone)").transform;
        Transform holdPoint = Play.Find("Hold Point").transform;
        Assert.True(ObjectPickUp.hasCrowbar);
        Assert.Equal(holdPoint, crowbar.parent);
        Assert.Equal(holdPoint.position, crowbar.position);
        Assert.False(crowbar.GetComponent<CapsuleCollider>().enabled);
        Assert.True(crowbar.GetComponent<Rigidbody>().isKinematic);

        // Q drops the crowbar where it is held and restores its collider and physics so it can
        // fall.
        Play.Do("key Q");
        Assert.False(ObjectPickUp.hasCrowbar);
        Assert.Null(crowbar.parent);
        Assert.Equal(holdPoint.position, crowbar.position);
        Assert.True(crowbar.GetComponent<CapsuleCollider>().enabled);
        Assert.False(crowbar.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ThePlankComesOffOnlyWithTheCrowbar()
    {
        Play.Start("House");
        Play.EnterHouse();
        // Without the crowbar, pressing E on the plank leaves it in place and kinematic.
        Play.Do("look Plank", "key E");
        Assert.True(ExitDoor.plank);
        Assert.True(Play.Get<Rigidbody>("Plank").isKinematic);

        // Holding the crowbar, E removes the plank and lets it fall under physics.
        Play.Do("look Crowbar", "key E", "look Plank", "key E");
        Assert.False(ExitDoor.plank);
        Assert.False(Play.Get<Rigidbody>("Plank").isKinematic);
    }

    [Fact]
    public void TheExitDoorOpensWithKeySymbolsAndPlankAndWinsTheRound()
    {
        // Ten coins are saved before the round so the win reward can be measured.
        EnterWithSaved("Coins", 10);
        Play.Do("look Exit Door", "key E");
        Assert.Equal("I can't open the door yet", Play.Text("Info Text"));
        Assert.False(Play.Get<Animator>("Exit Door Frame").GetBool("Open"));

        Code.symbols = 3;
        // The key comes from the wardrobe, then the crowbar removes the plank. The two-second wait
        // passes before the exit door is used.
        Play.Do("look Wardrobe", "key E", "look Crowbar", "key E", "look Plank", "key E", "wait 2", "look Exit Door", "key E");
        Assert.True(Play.Get<Animator>("Exit Door Frame").GetBool("Open"));
        Assert.Equal(1, Play.Played("Exit Door"));
        HighScore timer = Play.Get<HighScore>("High Score");
        Assert.False(timer.isTiming);
        // On a win the timer stops and the finishing seconds are stored as HouseBestTime.
        Assert.Equal(timer.seconds, PlayerPrefs.GetFloat("HouseBestTime"));
        // A win raises the saved coins from 10 to 15.
        Assert.Equal(15, PlayerPrefs.GetInt("Coins"));
        Play.Do("wait 0.75", "wait 0.1");
        Assert.Equal("Win", SceneManager.GetActiveScene().name);
        // The Win screen shows the time rounded to whole seconds with "f0", e.g. 41.6 becomes
        // "42".
        string seconds = timer.seconds.ToString("f0");
        Assert.Equal("Your Time: " + seconds, Play.Text("Your Time"));
        Assert.Equal("Best Time: " + seconds, Play.Text("Best Time"));
    }

    [Fact]
    public void HidingSwitchesToTheHidingCameraAndTheEnemyGivesUp()
    {
        Play.Start("House");
        Play.EnterHouse();
        // Only looking at a hideable object turns on the prompt; no key is pressed yet.
        Play.Do("look Hideable");
        Assert.True(Play.Get<Animator>("Hide Text").GetBool("State"));
        // Hiding swaps to the closet camera and sets walk and run speed to zero.
        Play.Do("key E");
        FirstPersonController controller = Play.Get<FirstPersonController>("Player");
        Assert.True(Play.Get<Camera>("Closet Camera").enabled);
        Assert.False(Play.Get<Camera>("Player Camera").enabled);
        Assert.Equal(0, controller.m_WalkSpeed);
        Assert.Equal(0, controller.m_RunSpeed);

        Transform enemy = Play.Find("Enemy").transform;
        // The enemy is placed 3.5 units along negative x from the spawn. Two seconds later the
        // round is not lost, and the enemy's destination is back on a patrol spot.
        enemy.position = Spawn + new Vector3(-3.5f, 0, 0);
        Play.Do("wait 2");
        Assert.Equal("House", SceneManager.GetActiveScene().name);
        Assert.Contains(Play.Get<EnemyController>("Enemy").moveSpots, s => s.position == Play.Get<NavMeshAgent>("Enemy").destination);

        // Any horizontal input leaves the hiding place, restoring the player camera and a walk
        // speed of 3.
        Play.Do("hold Horizontal 1", "hold Horizontal 0");
        Assert.True(Play.Get<Camera>("Player Camera").enabled);
        Assert.Equal(3, controller.m_WalkSpeed);
    }

    [Fact]
    public void TheEnemyPatrolsOpensDoorsButNotTheExitAndCatchesThePlayer()
    {
        Play.Start("House");
        Play.EnterHouse();
        NavMeshAgent agent = Play.Get<NavMeshAgent>("Enemy");
        // At the start, the enemy's destination is one of its move spots, Door 2 is already open
        // and the walk blend is above half.
        Assert.Contains(Play.Get<EnemyController>("Enemy").moveSpots, s => s.position == agent.destination);
        Assert.True(Play.Get<OpenAndClose>("Door 2").isOpen);
        Assert.True(Play.Get<Animator>("Enemy Model").GetFloat("speedPercent") > 0.5f);

        Transform player = Play.Find("Player").transform;
        // With the player far away, the enemy is placed beside Door. Within 0.1 seconds it opens
        // that door, but never the exit door.
        player.position = new Vector3(30, 0, 40);
        agent.transform.position = Spawn + new Vector3(0.8f, 0, 3.3f);
        Play.Do("wait 0.1");
        Assert.True(Play.Get<Animator>("Door").GetBool("Open"));
        Assert.False(Play.Get<OpenAndClose>("Exit Door").isOpen);
        Assert.False(Play.Get<Animator>("Exit Door Frame").GetBool("Open"));

        // The enemy finds a replaced player again.
        GameObject replaced = player.gameObject;
        player = Object.Instantiate(replaced, player.position, player.rotation).transform;
        Object.Destroy(replaced);
        Play.Do("wait 0.1");
        // Four units from the enemy, within 0.2 seconds the replaced player is chased, the
        // vignette rises above 0.4 and the see trigger is targeting.
        player.position = agent.transform.position + new Vector3(4, 0, 0);
        VignetteAndChromaticAberration vignette = Play.Get<VignetteAndChromaticAberration>("Player Camera");
        Play.Do("wait 0.2");
        Assert.Equal(player.position, agent.destination);
        Assert.True(vignette.intensity > 0.4f);
        Assert.True(Play.Get<SeeTrigger>("See Trigger").isTargeting);
        // Staying caught for 1.5 seconds loads the Lose scene.
        Play.Do("wait 1.5");
        Assert.Equal("Lose", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapePausesAndResumesAndMainMenuLeavesWithTimeRunning()
    {
        Play.Start("House");
        // Pausing freezes time, disables the controller, and unlocks and shows the cursor.
        Play.Do("key Escape");
        Assert.True(Play.Find("Pause Menu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Get<FirstPersonController>("Player").enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);

        // A second Escape resumes and locks the cursor again.
        Play.Do("key Escape");
        Assert.False(Play.Find("Pause Menu").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Get<FirstPersonController>("Player").enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Leaving through Main Menu must restore the time scale; otherwise the menu would start
        // frozen.
        Play.Do("key Escape", "click Main Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachSettingSetsWhatItSetsAndIsSaved()
    {
        Play.Start("House");
        // All settings are changed in one paused session through the menu's controls.
        Play.Do("key Escape", "set Sensitivity 3", "set Music Volume -20", "set Sound Volume -10", "set Graphics 1", "set Environment Detail 0", "set Resolution 0.7", "set Fog 0");
        PauseMenu pause = Play.Get<PauseMenu>("Pause Manager");
        Assert.Equal(3, MouseLook.YSensitivity);
        // Both mixers expose a Volume parameter that takes the slider value as is.
        Assert.True(pause.musicMixer.GetFloat("Volume", out float music) && music == -20);
        Assert.True(pause.soundMixer.GetFloat("Volume", out float sound) && sound == -10);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.True(Play.Find("Low Detail").activeSelf);
        Assert.False(Play.Find("Medium Detail").activeSelf);
        Assert.Equal(0.7f, QualitySettings.resolutionScalingFixedDPIFactor);
        Assert.False(RenderSettings.fog);
        // Turning fog off also swaps the Fog LOD objects for the No Fog LOD ones.
        Assert.True(Play.Find("No Fog LOD").activeSelf);
        Assert.False(Play.Find("Fog LOD").activeSelf);

        Assert.Equal(3, PlayerPrefs.GetFloat("Sensitivity"));
        Assert.Equal(1, PlayerPrefs.GetInt("GraphicsDropdown"));
        Assert.Equal(0, PlayerPrefs.GetInt("EnviromentDetailDropdown"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("3DResolution"));
        // The default of 1 means a missing Fog key would fail this check instead of reading as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Fog", 1));
    }

    [Fact]
    public void FarRenderersAreCulledAndDesktopHidesTheMobileButtons()
    {
        // The desktop platform is the default, so every mobile control is hidden. The wall near
        // the spawn renders, while the far wall and the distant enemy model do not.
        Play.Start("House");
        Play.EnterHouse();
        Assert.True(Play.Get<MeshRenderer>("Wall").enabled);
        Assert.False(Play.Get<MeshRenderer>("Far Wall").enabled);
        Assert.False(Play.Get<SkinnedMeshRenderer>("Enemy Model").enabled);
        Assert.False(Play.Find("Interact Button").activeSelf);
        Assert.False(Play.Find("Pause Button").activeSelf);
        Assert.False(Play.Find("Drop Button").activeSelf);
        Assert.False(Play.Find("Joystick").activeSelf);
        // Desktop keeps Extra Light 1 on and the main light at intensity 2; the Android test
        // expects that light to be off.
        Assert.True(Play.Find("Extra Light 1").activeSelf);
        Assert.Equal(2, Play.Get<Light>("Main Light").intensity);
    }

    [Fact]
    public void FlashlightDustClampCursorAndClock()
    {
        Play.Start("House");
        Play.Do("wait 0.1");
        Assert.True(Play.Find("Flashlight").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Transform flashlight = Play.Find("Flashlight").transform;
        Transform cam = Play.Find("Player Camera").transform;
        // Turning the view up for half a second leaves the flashlight lagging by more than 0.1.
        // Two seconds later it has caught up to within 0.01.
        Play.Do("hold Mouse Y 1", "wait 0.5", "hold Mouse Y 0");
        float behind = (flashlight.forward - cam.forward).magnitude;
        Play.Do("wait 2");
        Assert.True(behind > 0.1f && (flashlight.forward - cam.forward).magnitude < 0.01f);

        Play.Do("hold Mouse Y -1", "wait 0.5", "hold Mouse Y 0", "hold Vertical 1", "wait 1", "hold Vertical 0");
        Assert.False(Play.Find("Flashlight").activeSelf);

        Play.EnterHouse();
        Assert.True(Play.Find("Dust").activeSelf);
        Assert.False(Play.Find("Far Dust").activeSelf);
        // A player placed at (150, -120, 0) is clamped to (100, -100, 0): x is capped at 100 and y
        // floored at -100.
        Play.Find("Player").transform.position = new Vector3(150, -120, 0);
        Play.Do("wait 60");
        Assert.Equal(new Vector3(100, -100, 0), Play.Find("Player").transform.position);
        // After a minute the clock's minute field reads 1.
        Assert.StartsWith("Your Time: 1:", Play.Text("Clock"));
    }

    [Fact]
    public void ASecondRoundTimesFromZeroWithThePlankBackAndNoCrowbar()
    {
        Play.Start("House");
        Play.EnterHouse();
        Code.symbols = 3;
        // After the exit door opens, one second reaches Win and E there counts as any key. The
        // 3.1-second wait returns to the menu.
        Play.Do("look Wardrobe", "key E", "look Crowbar", "key E", "look Plank", "key E", "look Exit Door", "key E", "wait 1", "key E", "wait 3.1");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);

        // Play.Start is not called between rounds, so the timer reset, the plank's return and the
        // dropped crowbar come from the game itself. Five seconds after the click, the new timer
        // shows about 2 seconds.
        Play.Do("click House", "wait 3.1", "wait 2");
        Assert.Equal("House", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Play.Get<HighScore>("High Score").seconds, 0);
        Assert.True(ExitDoor.plank);
        Assert.False(ObjectPickUp.hasCrowbar);
    }

    /// <summary>
    /// A saved best of 5 beats any run and stays. A saved best of 1000 is replaced; -1 marks that
    /// case, where the expected value is the run's own time.
    /// </summary>
    [Theory]
    [InlineData(5f, 5f)]
    [InlineData(1000f, -1f)]
    public void OnlyAFasterRunReplacesTheBestTime(float savedBest, float expectedBest)
    {
        Play.Start("Main Menu");
        PlayerPrefs.SetFloat("HouseBestTime", savedBest);
        Level.Load("House");
        Play.EnterHouse();
        // The statics are set directly, so the exit door opens on the first press.
        Code.symbols = 3;
        Code.hasKey = true;
        ExitDoor.plank = false;
        Play.Do("look Exit Door", "key E");
        float seconds = Play.Get<HighScore>("High Score").seconds;
        Assert.Equal(expectedBest < 0 ? seconds : expectedBest, PlayerPrefs.GetFloat("HouseBestTime"));
    }
}

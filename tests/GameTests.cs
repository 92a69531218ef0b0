/*
 * Drives the game's scripts end to end under xUnit. Each test loads a scene, feeds it input and
 * calls as command lines through Program.Run, then reads game objects and components back by name
 * with G, C and Sound. The engine, Time, Input, PlayerPrefs and the pause flags are static and
 * shared by every test, so the constructor resets them before each test and parallel runs are
 * switched off. PlayerPrefs go to a new temporary file per test, which Dispose deletes. Console
 * output is captured in output, so printed lines can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using EZCameraShake;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene with the example's builders and drives it with the example's commands.
public class GameTests : IDisposable
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Every field the game reads between tests is static, so this runs before each test to undo
    /// whatever the previous test left behind.
    /// </summary>
    public GameTests()
    {
        // Debug.Log writes to Console, so redirecting it here lets a test search what the game
        // printed.
        Console.SetOut(output);
        // The path setter also drops the cached dictionary, so each test starts with no saved
        // values, even from an earlier run.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Time.timeScale = 1;
        Input.ResetInputAxes();
        // A fixed seed makes Random.Range give the same sequence in every test.
        UnityEngine.Random.InitState(1);
        // These static flags would otherwise carry a pause or a death screen over from the
        // previous test.
        PauseMenu.gameIsPaused = PauseMenu.pauseDisabled = false;
        Application.isPlaying = true;
        Scenes.Register();
    }

    /// <summary>
    /// File.Delete does not throw when the file was never written, which is the case for most
    /// tests.
    /// </summary>
    public void Dispose() => File.Delete(PlayerPrefs.path);

    static void Run(params string[] lines)
    {
        // Lines run in order, each finishing before the next starts.
        foreach (var line in lines) Program.Run(line);
    }

    /// <summary>
    /// Each load also runs one frame before the test inspects the scene.
    /// </summary>
    static void Load(string scene) => Run("load " + scene, "frames 1");
    /// <summary>
    /// Holding for one frame and then releasing for one frame gives both GetButtonDown and
    /// GetButtonUp a frame in which to be seen, because Input reports a change only on the frame
    /// after it.
    /// </summary>
    static void Press(string button) => Run($"hold {button}", "frames 1", $"release {button}", "frames 1");
    /// <summary>
    /// Unlike GameObject.Find, this also matches inactive objects, which tests need when they check
    /// that something is hidden. It throws if no object has the name.
    /// </summary>
    static GameObject G(string name) => Engine.objects.First(g => g.name == name);
    static T C<T>(string name) => G(name).GetComponent<T>();
    /// <summary>
    /// Objects carry several AudioSources, so the one to check is picked by the name of its clip.
    /// </summary>
    static AudioSource Sound(string name, string clip) => G(name).GetComponents<AudioSource>().First(a => a.clip.name == clip);
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The camera's offset from its holder: a shake moves it away, and the tests read exactly zero
    /// as no shake.
    /// </summary>
    static Vector3 Shake => G("Camera").transform.localPosition;

    [Fact]
    public void PlayGameLoadsTheSceneNamedByGameToPlay()
    {
        Load("MainMenu");
        Run("call PlayButton PlayGame");
        Assert.Equal("MainGame", Scene);
    }

    [Fact]
    public void WalkingMovesAtSpeedOnANormalisedDiagonalAndFacesTheWay()
    {
        Load("MainGame");
        Run("axis Horizontal 1", "axis Vertical 1", "frames 60");
        var p = G("Player").transform.position;
        // Equal x and y show the diagonal. The range puts the distance after 60 frames near 5,
        // whereas unnormalised input at the same per-axis speed would cover about 1.41 times as
        // much.
        Assert.Equal(p.x, p.y, 3);
        Assert.InRange(p.magnitude, 4.7f, 5.1f);
        // Moving right flips the model to x scale -1; moving left sets it back to 1.
        Assert.Equal(-1, G("Model").transform.localScale.x);
        Assert.True(Sound("Player", "running").enabled);
        Run("axis Horizontal -1", "axis Vertical 0", "frames 1");
        Assert.Equal(1, G("Model").transform.localScale.x);
        // Pausing must also silence the running sound.
        Run("call Player PauseGame", "frames 1");
        Assert.False(Sound("Player", "running").enabled);
    }

    [Fact]
    public void CameraClosesPartOfTheGapEachStep()
    {
        Load("MainGame");
        Run("place Player 10 0", "frames 6");
        var c = G("CameraHolder").transform.position;
        // With the player 10 units away, six frames move the camera only 3 to 5 units: it follows
        // gradually and does not jump, and it keeps its z of -10.
        Assert.InRange(c.x, 3, 5);
        Assert.Equal(-10, c.z);
    }

    [Fact]
    public void AimingTurnsTheWeaponAndPicksTheCursor()
    {
        Load("MainGame");
        var hand = G("WeaponHolder").transform;
        // The screen centre is (960, 540) at the stub's 1920 x 1080. This point lies above it, so
        // the pistol draws at order 0 and the hand flips.
        Run("mouse 960 800", "frames 1");
        Assert.Equal(0, C<SpriteRenderer>("Pistol").sortingOrder);
        Assert.Equal(-1, hand.localScale.x);
        Run("mouse 960 200", "frames 1");
        // Aiming below the centre turns the hand to 180 degrees and raises the pistol's order to
        // 2.
        Assert.Equal(180, hand.eulerAngles.z, 1);
        Assert.Equal(2, C<SpriteRenderer>("Pistol").sortingOrder);
        Run("mouse 1400 540", "frames 1");
        // Aiming to the right gives 270 degrees and an unflipped hand. The damage area then sits
        // at about x 4.07.
        Assert.Equal(270, hand.eulerAngles.z, 1);
        Assert.Equal(1, hand.localScale.x);
        Assert.Equal(4.07f, G("DamageRadius").transform.position.x, 2);
        Assert.True(G("ShootCursor").activeSelf);
        Run("place Player 2 1", "frames 1");
        // The hit range follows the player to x 2.
        Assert.Equal(2, G("HitRange").transform.position.x, 3);
        Assert.Equal(3, G("Circle").transform.localScale.x);
        // Switching the attack method swaps the shoot cursor for the interact cursor.
        Run("call Player ChangeAttackMethod false false");
        Assert.True(G("InteractCursor").activeSelf);
        Assert.False(G("ShootCursor").activeSelf);
    }

    [Fact]
    public void ShootingFiresAlongTheMuzzleAndHitsAnEnemy()
    {
        Load("MainGame");
        Run("place MeleeEnemy 4 0", "mouse 1400 540", "frames 1", "hold Fire1", "frames 20", "release Fire1");
        // The label reads reserve / magazine: one shot has left 5 of 6 in the magazine, with the
        // reserve still at 20.
        Assert.Equal("20 / 5", C<TextMeshProUGUI>("MunitionText").text);
        // The melee enemy starts at 50 health (see EnemyDiesOnceAtZeroHealth), so one bullet dealt
        // 25.
        Assert.Equal(25, C<BasicEnemy>("MeleeEnemy").health);
        var bullet = G("Bullet(Clone)");
        // After the hit the bullet is hidden but stays in the scene; 61 more frames remove it.
        Assert.False(bullet.GetComponent<Renderer>().enabled);
        Run("frames 61");
        Assert.DoesNotContain(bullet, Engine.objects);
        Run("mouse 960 800", "hold Fire1", "frames 1", "release Fire1", "frames 60");
        // A bullet fired upward that hits nothing is still flying after 60 frames and is gone 65
        // frames later.
        Assert.True(G("Bullet(Clone)").transform.position.y > 5);
        Run("frames 65");
        Assert.DoesNotContain(Engine.objects, g => g.name == "Bullet(Clone)");
    }

    [Fact]
    public void NothingFiresWithAnEmptyMagazineWhileReloadingOrPaused()
    {
        Load("MainGame");
        var shot = C<CreateShot>("Player");
        Run("call Player PauseGame", "hold Fire1", "frames 40", "release Fire1");
        // While paused, holding fire for 40 frames leaves all 6 rounds.
        Assert.Equal(6, shot.magazine);
        Run("call PauseMenu Resume", "frames 1", "hold Fire1", "frames 2", "release Fire1", "frames 30");
        Press("reloading");
        Run("hold Fire1", "frames 40", "release Fire1");
        // After one shot (6 to 5), holding fire during the reload fires nothing.
        Assert.Equal(5, shot.magazine);
        Run("frames 30");
        shot.magazine = 0;
        Run("hold Fire1", "frames 40", "release Fire1");
        // An empty magazine stays at 0 and never goes negative.
        Assert.Equal(0, shot.magazine);
    }

    [Fact]
    public void ReloadingFillsTheMagazineOnceTheClipHasPlayed()
    {
        Load("MainGame");
        // Seventy frames of firing leave 3 rounds, as the later "17 / 6" shows.
        Run("hold Fire1", "frames 70", "release Fire1");
        Press("reloading");
        var label = C<TextMeshProUGUI>("MunitionText");
        Assert.Equal("20 / reloading", label.text);
        Run("frames 30");
        // Thirty frames into the reload it is still running; the magazine fills only after 70
        // frames in all.
        Assert.Equal("20 / reloading", label.text);
        Run("frames 40");
        // Three rounds came out of the reserve of 20, refilling the magazine to 6.
        Assert.Equal("17 / 6", label.text);
    }

    [Fact]
    public void ReloadingTakesOnlyWhatIsLeft()
    {
        Load("MainGame");
        var shot = C<CreateShot>("Player");
        shot.magazine = 3;
        shot.munition = 2;
        Press("reloading");
        Run("frames 70");
        // With only 2 in reserve, the reload adds both and stops at 5, not the full magazine size.
        Assert.Equal(5, shot.magazine);
        Assert.Equal(0, shot.munition);
    }

    [Fact]
    public void MeleeDamagesEnemiesInRangeOncePerAttackSpeed()
    {
        Load("MainGame");
        Press("ChangeWeapon");
        Run("place MeleeEnemy 1.5 0", "place RangedEnemy 5 0", "mouse 1400 540", "frames 1");
        Press("Fire1");
        // The enemy at 1.5 is in reach and takes 25; the one at 5 is out of reach.
        Assert.Equal(25, C<BasicEnemy>("MeleeEnemy").health);
        Assert.Equal(50, C<BasicEnemy>("RangedEnemy").health);
        Assert.Equal("Attack", C<Animator>("Axe").trigger);
        Run("frames 10");
        Press("Fire1");
        // A second press about 12 frames after the first deals nothing, because the attack is
        // still cooling down.
        Assert.Equal(25, C<BasicEnemy>("MeleeEnemy").health);
        Run("frames 30");
        Press("Fire1");
        // A press some 44 frames after the first lands again and takes the remaining 25.
        Assert.Equal(0, C<BasicEnemy>("MeleeEnemy").health);
    }

    [Fact]
    public void ChangeWeaponTogglesRangedAndMelee()
    {
        Load("MainGame");
        Press("ChangeWeapon");
        Assert.True(G("Axe").activeSelf);
        Assert.False(G("Pistol").activeSelf);
        // Melee damage is 25 until another weapon is chosen from the box menu.
        Assert.Equal(25, C<MeleeScript>("Player").damage);
        Assert.True(C<MeleeScript>("Player").meleeON);
        Assert.False(C<CreateShot>("Player").shootON);
        Assert.True(G("AttackCursor").activeSelf);
        Press("ChangeWeapon");
        Assert.True(G("Pistol").activeSelf);
        Assert.False(G("Axe").activeSelf);
        Assert.True(C<CreateShot>("Player").shootON);
        Assert.True(G("ShootCursor").activeSelf);
    }

    [Fact]
    public void ItemBoxOpensTheWeaponMenuWhichAppliesBothChoices()
    {
        Load("MainGame");
        Run("place Player 4 3.5", "frames 2");
        // Standing by the box at (4, 3.5) shows the prompt, with the mouse variant because mouse
        // play is on.
        Assert.True(G("InteractUI").activeSelf);
        Assert.True(G("MouseInt").activeSelf);
        Press("Interact");
        Assert.True(G("WeaponMenu").activeSelf);
        // The open menu stops time.
        Assert.Equal(0, Time.timeScale);
        Run("select MeleeDropdown 1", "select RangedDropdown 1", "call ItemSwitchCanvas Exit");
        Assert.Equal(1, Time.timeScale);
        Assert.True(G("Rifle").activeSelf);
        Assert.Equal(30, C<CreateShot>("Player").magazineSize);
        // Option 1 in each dropdown gives the rifle, with a magazine of 30, and a melee damage of
        // 40.
        Assert.Equal(40, C<MeleeScript>("Player").damage);
        Run("place Player 0 0", "frames 2");
        Assert.False(G("InteractUI").activeSelf);
        Run("call ItemBox SetPauseTrue");
        // SetPauseTrue stops time on its own as well.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EnemyPatrolsChasesAndHitsOncePerInterval()
    {
        Load("MainGame");
        var agent = C<NavMeshAgent>("MeleeEnemy");
        Assert.Equal(1, agent.speed);
        // While patrolling, the enemy walks at speed 1 toward a point with x between 9 and 15.
        Assert.InRange(agent.destination.x, 9, 15);
        Run("place MeleeEnemy -6 0", "frames 30");
        Assert.Equal(2.5f, agent.speed);
        // Seeing the player at the origin, it speeds up to 2.5 and heads for x 0, flipping its
        // sprite to face right.
        Assert.Equal(0, agent.destination.x);
        Assert.True(G("MeleeEnemy").transform.position.x > -6);
        Assert.Equal(-1, G("Sprite").transform.localScale.x);
        Assert.True(Sound("MeleeEnemy", "running").enabled);
        var score = C<GlobalScore>("Player");
        Run("place MeleeEnemy 1 0", "frames 1");
        Assert.Equal(90, score.playerhealth);
        Run("frames 40");
        // One hit takes 10. The next does not come within 40 frames but does come by 70, which
        // bounds the interval between hits.
        Assert.Equal(90, score.playerhealth);
        Run("frames 30");
        Assert.Equal(80, score.playerhealth);
    }

    [Fact]
    public void RangedEnemyShootsBulletsThatDamageThePlayer()
    {
        Load("MainGame");
        Run("place RangedEnemy -4 0", "frames 40");
        Assert.Equal(90, C<GlobalScore>("Player").playerhealth);
        // A bullet hit the player for 10 and was removed on the hit.
        Assert.DoesNotContain(Engine.objects, g => g.name == "EnemyBullet(Clone)");
    }

    [Fact]
    public void EnemyDiesOnceAtZeroHealth()
    {
        Load("MainGame");
        Run("call MeleeEnemy TakeDamage 20");
        // The slider shows the health left: 50 - 20 = 30.
        Assert.Equal(30, C<Slider>("HealthUI").value);
        Run("call MeleeEnemy TakeDamage 40", "call MeleeEnemy TakeDamage 10");
        // Health goes below zero and a further hit follows, yet the kill is counted only once.
        Assert.Equal(1, C<GlobalScore>("Player").kills);
        Assert.Equal("dead", C<SpriteRenderer>("Sprite").sprite.name);
        Assert.False(C<NavMeshAgent>("MeleeEnemy").enabled);
        Assert.False(C<BasicEnemy>("MeleeEnemy").enabled);
        Assert.False(C<PolygonCollider2D>("MeleeEnemy").enabled);
    }

    [Fact]
    public void PlayerDiesOnTheHitThatTakesHealthToZero()
    {
        Load("MainGame");
        var score = C<GlobalScore>("Player");
        Run("call Player TakeDamage 80 false", "frames 2");
        // At 20 health the fill's red is 0.8 and the low-health sound is playing, but there is no
        // death screen yet.
        Assert.Equal(20, C<Slider>("HealthBar").value);
        Assert.Equal(0.8f, C<Image>("Fill").color.r, 3);
        Assert.True(Sound("Player", "lowHp").enabled);
        Assert.False(G("DeathScreen").activeSelf);
        Run("call Player TakeDamage 20 false");
        // The hit that reaches exactly 0 kills: the death screen opens, movement stops and time
        // halts.
        Assert.Equal(0, score.playerhealth);
        Assert.True(G("DeathScreen").activeSelf);
        Assert.False(C<Movement>("Player").enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DamageOverTimeDealsRoundedTicksThenStops()
    {
        Load("MainGame");
        Run("call Player StartProcess 10 0.5 2", "frames 150");
        // Over 150 frames the player lost 40 in all; 60 more frames change nothing, so the ticks
        // have ended.
        Assert.Equal(60, C<GlobalScore>("Player").playerhealth);
        Run("frames 60");
        Assert.Equal(60, C<GlobalScore>("Player").playerhealth);
    }

    [Fact]
    public void DamageOverTimeDoesNotStartAtZeroHealth()
    {
        Load("MainGame");
        Run("call Player TakeDamage 100 false", "call Player StartProcess 10 0.5 2", "frames 60");
        // Starting the effect on a dead player neither ticks nor takes health below 0.
        Assert.Equal(0, C<GlobalScore>("Player").playerhealth);
    }

    [Fact]
    public void PauseMenuPausesOpensItsPanelsAndResumes()
    {
        Load("MainGame");
        Press("pausebutton");
        Assert.True(G("PauseMenuUI").activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Opening the menu selects Resume, so a controller has a button in focus.
        Assert.Equal("ResumeButton", EventSystem.current.currentSelectedGameObject.name);
        Run("call PauseMenu SettingsButton");
        Assert.True(G("SettingsMenu").activeSelf);
        Assert.False(G("PauseMenuUI").activeSelf);
        Run("call PauseMenu SettingsBackButton", "call PauseMenu SoundsButton");
        Assert.True(G("SoundsMenu").activeSelf);
        Assert.Equal("SoundsBackButton", EventSystem.current.currentSelectedGameObject.name);
        Run("call PauseMenu SoundsBackButton");
        Press("pausebutton");
        Assert.False(G("PauseMenuUI").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Once the death screen is up, the pause button no longer opens the menu.
        Run("call PauseMenu ActivateDeathscreen");
        Assert.True(G("DeathScreen").activeSelf);
        Press("pausebutton");
        Assert.False(G("PauseMenuUI").activeSelf);
    }

    [Fact]
    public void SettingsSetTheMixerResolutionAndQuality()
    {
        Load("MainGame");
        var dropdown = C<Dropdown>("ResolutionDropdown");
        // Five options, the stub's fixed list of resolutions, with the current 1920 x 1080 as the
        // caption.
        Assert.Equal(5, dropdown.options.Count);
        Assert.Equal("1920 x 1080", dropdown.caption);
        Run("select MasterSlider 0.5", "call PauseMenu SetMasterVolume", "select MusicSlider 0.1", "call PauseMenu SetMusicVolume");
        var mixer = C<PauseMenu>("PauseMenu").mixer;
        mixer.GetFloat("master", out var master);
        mixer.GetFloat("music", out var music);
        // Both values match 20 × log10 of the slider value: 20 × log10(0.5) ≈ -6.02 and 20 ×
        // log10(0.1) = -20.
        Assert.Equal(-6.02f, master, 2);
        Assert.Equal(-20, music, 3);
        Run("call PauseMenu SetRes 1", "call PauseMenu SetQuality 5");
        // Index 1 of the list is 1366 x 768.
        Assert.Equal(1366, Screen.currentResolution.width);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        // No assertion follows; this call only has to run without throwing.
        Run("call PauseMenu SetRes 3");
    }

    [Fact]
    public void RestartMainMenuReviveAndQuitRunTimeAgain()
    {
        Load("MainGame");
        Run("call Player PauseGame", "call PauseMenu Restart");
        Assert.Equal("MainGame", Scene);
        // Restarting from a pause, or leaving for the main menu, must set time running again.
        Assert.Equal(1, Time.timeScale);
        Run("frames 1", "call Player PauseGame", "call PauseMenu MainmenuButton");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, Time.timeScale);
        Load("MainGame");
        var score = C<GlobalScore>("Player");
        Run("call Player TakeDamage 50 false", "call PauseMenu ActivateDeathscreen", "call Player PauseGame", "call PauseMenu Revive");
        Assert.Equal(100, score.playerhealth);
        // Revive restores full health, sends the player to the hub and saves prefs, among them
        // "meleew".
        Assert.Equal("Hub-World", Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.True(PlayerPrefs.HasKey("meleew"));
        Run("frames 1");
        Press("pausebutton");
        // After a revive the pause menu works again, so the death state was cleared.
        Assert.True(G("PauseMenuUI").activeSelf);
        Run("call PauseMenu ApplicationQuit");
        Assert.False(Application.isPlaying);
        // ReadAllLines needs the file to exist, so Quit did save it, but empty: the prefs had been
        // cleared before that save.
        Assert.Empty(File.ReadAllLines(PlayerPrefs.path));
    }

    [Fact]
    public void PortalsSaveSettingsAndWeaponsAndPlayTheTeleportSound()
    {
        Load("MainGame");
        Press("ChangeWeapon");
        Run("select MeleeDropdown 1", "call ItemSwitchCanvas Exit", "call Player ControllerSwitch true");
        Run("place Player 0 -5.5", "frames 2");
        Assert.Equal("Hub-World", Scene);
        Assert.True(C<AudioSource>("Grid").isPlaying);
        // Weapon choice and controller mode survive the portal, and option 1 of the melee dropdown
        // shows as the Sword.
        Assert.True(C<GlobalScore>("Player").melee);
        Assert.False(C<GlobalScore>("Player").playingWithMouse);
        Assert.True(G("Sword").activeSelf);
        Run("place Player -8 -5.5", "frames 2");
        Assert.Equal("World_Snow", Scene);
        // The second portal, from the hub, leads to the snow world and plays its own sound.
        Assert.True(C<AudioSource>("Portal_Hub").isPlaying);
    }

    [Fact]
    public void CrystalsAreCountedAndTheCountFollowsThePlayer()
    {
        Load("World_Snow");
        Run("place Player 4 -4", "frames 2");
        Assert.Equal("1", C<TextMeshProUGUI>("CrysCount").text);
        Assert.False(G("Crystal1").activeSelf);
        // Picking up the crystal hides it, plays the pickup sound and counts it.
        Assert.True(Sound("Player", "crystal").isPlaying);
        Run("place Player 0 -5.5", "frames 2");
        Assert.Equal("Hub-World", Scene);
        // The count survives the trip to the hub, and the hub background stays shown below four
        // crystals.
        Assert.Equal("1", C<TextMeshProUGUI>("CrysCount").text);
        Assert.True(G("Background_HUB").activeSelf);
    }

    [Fact]
    public void TheFourthCrystalHidesTheHubBackground()
    {
        // The value types matter: the stub's getters return the default when a stored value has
        // another type, so one counter must be a float and the other a string.
        PlayerPrefs.SetFloat("CrystalcounterTOP", 3);
        PlayerPrefs.SetString("Crystalcounter", "3");
        Load("World_Jungle");
        Run("place Player 4 -4", "frames 2", "place Player 0 -5.5", "frames 3");
        Assert.Equal("4", C<TextMeshProUGUI>("CrysCount").text);
        // Reaching four crystals hides the hub background.
        Assert.False(G("Background_HUB").activeSelf);
    }

    [Fact]
    public void QuestTextShowsOnlyInsideTheQuestZone()
    {
        Load("MainGame");
        Assert.False(G("QuestText").activeSelf);
        Run("place Player -4 3", "frames 2");
        // The text shows while the player is at (-4, 3) and hides again back at the origin.
        Assert.True(G("QuestText").activeSelf);
        Run("place Player 0 0", "frames 2");
        Assert.False(G("QuestText").activeSelf);
    }

    [Fact]
    public void LeftShiftShakesOnceAndFades()
    {
        Load("MainGame");
        Assert.Equal(0, Shake.magnitude);
        Run("key LeftShift", "frames 2");
        Assert.True(Shake.magnitude > 0);
        Run("frames 310");
        // One key press shakes the camera, and after 310 frames it has settled to exactly zero.
        Assert.Equal(0, Shake.magnitude);
    }

    [Fact]
    public void QuakeShakesHarderTheNearerThePlayer()
    {
        Load("World_Boss");
        var quake = C<ShakeByDistance>("Quake");
        // The private shake instance is read by reflection to check its scale directly.
        var shake = (CameraShakeInstance)typeof(ShakeByDistance).GetField("_shakeInstance", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(quake);
        Assert.Equal(0.2f, shake.ScaleMagnitude, 3);
        Run("place Player 0 7", "frames 1");
        // The scale goes from 0.2 to 0.9 as the player moves near the quake at (0, 7); far away at
        // (-10, -10) the shake stops.
        Assert.Equal(0.9f, shake.ScaleMagnitude, 3);
        Assert.True(Shake.magnitude > 0);
        Run("place Player -10 -10", "frames 2");
        Assert.Equal(0, Shake.magnitude);
    }

    [Fact]
    public void TriggerZoneFadesAShakeInAndOut()
    {
        Load("World_Boss");
        Run("place Player -10 -10", "frames 2");
        Assert.Equal(0, Shake.magnitude);
        Run("place Player 4 -4", "frames 30");
        Assert.True(Shake.magnitude > 0);
        Run("frames 60");
        Run("place Player -10 -10", "frames 90");
        // Ninety frames after leaving the zone the shake is still fading out; by 100 more it has
        // stopped.
        Assert.True(Shake.magnitude > 0);
        Run("frames 100");
        Assert.Equal(0, Shake.magnitude);
        Run("place Player 4 -4", "frames 30");
        // Entering again starts a new shake, so the zone works more than once.
        Assert.True(Shake.magnitude > 0);
    }

    [Fact]
    public void ShakeCameraJittersItsObjectThenPutsItBack()
    {
        Load("MainGame");
        var canvas = G("Canvas").transform;
        Run("call Canvas Shake 0.5 0.3", "frames 10");
        var p = canvas.position;
        // Ten frames in, the canvas is off the origin but within 0.3 on each axis; 30 frames later
        // it is back exactly.
        Assert.True(p.magnitude > 0 && Math.Abs(p.x) <= 0.3f && Math.Abs(p.y) <= 0.3f);
        Run("frames 30");
        Assert.Equal(0, canvas.position.magnitude);
        // worldPositionStays defaults to true, so the canvas stays at the origin under its new
        // parent, and the shake must return it there.
        canvas.SetParent(G("CameraHolder").transform);
        Run("call Canvas Shake 0.5 0.3", "frames 40");
        Assert.Equal(0, canvas.position.magnitude);
    }

    [Fact]
    public void ControllerSwitchMovesAimAndPromptsToTheController()
    {
        Load("MainGame");
        Run("call Player ControllerSwitch true", "axis Horizontal -1", "axis HorizontalController 1", "frames 30");
        // In controller mode the mouse-side axis at -1 is ignored and the controller axis moves
        // the player right.
        Assert.True(G("Player").transform.position.x > 2);
        Assert.False(C<WeaponHolderScript>("WeaponHolder").playingWithMouse);
        Assert.True(G("AimThing").activeSelf);
        Assert.False(G("ShootCursor").activeSelf);
        Run("axis HorizontalController 0", "place Player 4 3.5", "frames 2");
        Assert.True(G("ControllerInt").activeSelf);
        // Prompts switch to the controller variant as well.
        Assert.False(G("MouseInt").activeSelf);
        Run("call Player ControllerSwitch false");
        Assert.True(G("ShootCursor").activeSelf);
    }

    [Fact]
    public void PhoneNumberFieldFormatsDigitsAndRefusesOthers()
    {
        // No scene is loaded; the field works without one.
        Run("type 555a5551234");
        Assert.Contains("refused 'a'", output.ToString());
        // Non-digits are refused and printed. The ten digits form "(555) 555-1234", 14 characters
        // long, with the caret at the end.
        Assert.EndsWith("\"(555) 555-1234\" caret 14", output.ToString().Trim());
    }

    [Fact]
    public void DropdownSampleWritesBothValuesOrAnError()
    {
        Load("MainMenu");
        Run("call DropdownSample OnButtonClick");
        // With no choice made, the label shows an error rather than values.
        Assert.Equal("Error: Please make a selection", C<TextMeshProUGUI>("SelectedValues").text);
        Run("select DropdownWithPlaceholder 2", "call DropdownSample OnButtonClick");
        // After picking index 2, the label lists both dropdowns' values, the other one still at 0.
        Assert.Equal("Selected values:\n0 - 2", C<TextMeshProUGUI>("SelectedValues").text);
    }
}

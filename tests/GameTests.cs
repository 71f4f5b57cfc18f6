/*
 * Drives the scenes from Scenes through Host and checks what the game leaves in objects,
 * PlayerPrefs, the native calls the Android stub records and the captured console. The constructor
 * resets the static state that every test shares: the prefs file, the native answers, the call
 * list and the console writer; because that state is shared, parallel runs are turned off. Load
 * plays one frame after building, so Awake and Start have run, and Run counts game time in frames
 * of 1/30 s rather than waiting on the clock.
 */
using System;
using System.IO;
using System.Linq;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene as the start does and plays it: frames, clicks, keys, triggers.
public class GameTests
{
    /// <summary>
    /// Receives all console output, Debug.Log included, so tests can search what the game and the
    /// stubs printed.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // The tests' own prefs file in the temp folder is emptied before each test, so each test
        // starts with no keys and the start's PlayerPrefs.txt is left alone.
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        // Back to an unverified minor, so a test gets past the gate only by setting these answers
        // itself.
        AndroidJavaObject.realNameAnswer = "not verified";
        AndroidJavaObject.adultAnswer = "minor";
        AndroidJavaObject.calls.Clear();
        Console.SetOut(log);
        Scenes.Register();
    }

    /// <summary>
    /// Builds the scene, then plays one frame so every active component has had Awake, Start and a
    /// first Update.
    /// </summary>
    static void Load(string scene)
    {
        Host.Load(scene);
        Host.Frame(1 / 30f);
    }

    /// <summary>
    /// Plays 30 frames per game second, so 5.5 s is 165 frames. Each frame's deltaTime is scaled by
    /// Time.timeScale, so frames played during a pause still count here but move no game time.
    /// </summary>
    static void Run(float seconds)
    {
        for (var frame = 0; frame < seconds * 30; frame++) Host.Frame(1 / 30f);
    }

    static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    static string TextOf(string name) => Get<Text>(name).text;
    static bool Active(string name) => Host.Find(name).activeSelf;
    static int Prefs(string key) => PlayerPrefs.GetInt(key);

    [Fact]
    public void Gate_AdultGoesToMenu()
    {
        // Empty answers mean verified and adult. The stub replies inside each call, so one frame
        // asks both questions in order, and the switch to Menu lands at the end of that frame.
        AndroidJavaObject.realNameAnswer = AndroidJavaObject.adultAnswer = "";
        Load("Launch");
        Assert.Equal("Menu", Host.scene);
        Assert.Equal(new[] { "IsRealName", "IsAdult" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void Gate_UnverifiedSeesNotRealNamePanelEvenWhenAdult()
    {
        // Adult but unverified: the gate stops at the real-name answer and never asks for the age.
        AndroidJavaObject.adultAnswer = "";
        Host.Load("Launch");
        var panel = Host.Find("notRealNamePanel");
        Host.Frame(1 / 30f);
        Assert.True(panel.activeSelf);
        Assert.Equal("Launch", Host.scene);
        Assert.Equal(new[] { "IsRealName" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void Gate_MinorPlaysOnlyInTheHolidayGameHour()
    {
        AndroidJavaObject.realNameAnswer = "";
        Host.Load("Launch");
        var gate = Get<Anti_addiction>("Anti_addiction");
        var panel = Host.Find("notAdultPanel");
        // The expected result is read from the gate's own calendar checks before the frame. The
        // test therefore passes on any day and only checks that the gate follows those checks.
        var open = gate.isHoliday() && gate.isGameTime();
        Host.Frame(1 / 30f);
        Assert.Equal(open, Host.scene == "Menu");
        Assert.Equal(!open, panel.activeSelf);
    }

    [Fact]
    public void Gate_ExitQuitsTheGame()
    {
        Load("Launch");
        // The QuitGame native call sets Host.quit, the flag the start's read loop stops on.
        Scenes.Click("Anti_addiction", "UnityExit");
        Assert.True(Host.quit);
        Assert.Equal("QuitGame", AndroidJavaObject.calls.Last());
    }

    [Fact]
    public void Menu_SeedsCoinsThenReadsThemAndUnlocksTheMapAt300()
    {
        Load("Menu");
        // With empty prefs the menu seeds and stores 100 coins, and a score under 300 keeps the
        // map locked.
        Assert.Equal("100", TextOf("CoinsText"));
        Assert.Equal(100, Prefs("coins"));
        Assert.True(Active("LockMapPanel"));
        Assert.False(Get<Button>("MapButton").interactable);

        // On the next load the stored values are used: 7 coins show as they are, and a score of
        // exactly 300 unlocks the map.
        PlayerPrefs.SetInt("coins", 7);
        PlayerPrefs.SetInt("score", 300);
        Load("Menu");
        Assert.Equal("7", TextOf("CoinsText"));
        Assert.False(Active("LockMapPanel"));
        Assert.True(Get<Button>("MapButton").interactable);
    }

    [Fact]
    public void Menu_FreeCoinsTimerShowsItsPanelOnceThenWaitsLonger()
    {
        Load("Menu");
        Run(1.1f);
        // At 1.1 s into a 30-second countdown, the text shows 0:29 left.
        Assert.Equal("剩余0:29获取金币", TextOf("TimeText"));
        Run(30);
        Assert.True(Active("FreeCoinsPanel"));
        Assert.Equal(new[] { "ChaPing" }, AndroidJavaObject.calls);

        // AddCoins gives 100 + 1000 = 1100 and hides the panel. The panel is still hidden 45 s
        // later, so the next wait is longer than that.
        Scenes.Click("GameManager", "AddCoins");
        Assert.Equal("1100", TextOf("CoinsText"));
        Assert.False(Active("FreeCoinsPanel"));
        Run(45);
        Assert.False(Active("FreeCoinsPanel"));
    }

    [Fact]
    public void Shop_SelectAndBuyAnItem()
    {
        Load("Menu");
        Assert.False(Active("a1Lock"));
        Assert.True(Active("a2Lock"));
        Assert.Equal("50", TextOf("a2Price"));

        // a2 is the second item, so its preview is Clothes2.
        Scenes.Click("a2", "ButtonSelected");
        Assert.Equal("Clothes2", Get<SkinnedMeshRenderer>("PlayerPreview").material.name);
        Assert.True(Active("BuyButton"));

        // Buying pays 50 of the 100 coins, shows a2's sprite and stores index 1 as the clothes to
        // wear. The sprite names need the game's Resources PNGs beside the test program, because
        // Resources.Load gives null without them.
        Scenes.Click("ItemsShop", "BuyItem");
        Assert.Equal("50", TextOf("CoinsText"));
        Assert.True(Active("PanelReward"));
        Assert.Equal("a2", Get<Image>("RewardImage").sprite.name);
        Assert.Equal(1, Prefs("PlayerClothes"));
        Assert.False(Active("a2Lock"));
        Assert.True(Active("SelectButton"));
    }

    [Fact]
    public void Shop_ShortOfCoinsSelectPurchaseAllAndDelete()
    {
        Load("Menu");
        // a3 costs 500, more than the 100 coins held, so the coins stay at 100.
        Scenes.Click("a3", "ButtonSelected");
        Scenes.Click("ItemsShop", "BuyItem");
        Assert.Equal("100", TextOf("CoinsText"));
        Assert.Equal(1, Prefs("a3"));

        Scenes.Click("ItemsShop", "selectitem");
        Assert.Equal(1, Prefs("a3selected"));
        Assert.Equal(0, Prefs("a1selected"));

        // Unlocks the remaining characters at once, shows the sprite named characters, and delet
        // then clears every pref, coins included.
        Scenes.Click("ItemsShop", "Purchase4Characters");
        Assert.Equal(1, Prefs("a2"));
        Assert.False(Active("a2Lock"));
        Assert.Equal("characters", Get<Image>("RewardImage").sprite.name);

        Scenes.Click("ItemsShop", "delet");
        Assert.False(PlayerPrefs.HasKey("coins"));
    }

    [Fact]
    public void Menu_RewardedVideoGives50Coins()
    {
        Load("Menu");
        // The ads stub completes the video at once: 100 + 50 = 150 coins, with the coin icon and
        // 50 shown in the reward panel.
        Scenes.Click("UnityAdsExample", "showunityrewardedAds");
        Assert.Equal("150", TextOf("CoinsText"));
        Assert.True(Active("PanelReward"));
        Assert.Equal("Icon_Coins_Large", Get<Image>("RewardImage").sprite.name);
        Assert.Equal("50", TextOf("RewardText"));
    }

    [Fact]
    public void Menu_TimedRewardCountsDownAndResets()
    {
        PlayerPrefs.SetInt("chacater", 0);
        // Saved 3540 s ago against the 3600 s period set in Scenes, which leaves 60 s. The value
        // 00:00:59 covers a second ticking over while the test runs.
        PlayerPrefs.SetString("time", DateTime.Now.AddSeconds(-3540).Ticks.ToString());
        Load("Menu");
        Assert.Contains(TextOf("SpongText"), new[] { "00:01:00", "00:00:59" });

        // Reset gives 100 + 1000 = 1100 coins and restarts the hour; the one frame lets the
        // countdown text update.
        Scenes.Click("RManager", "ResetReward");
        Host.Frame(1 / 30f);
        Assert.Contains(TextOf("SpongText"), new[] { "01:00:00", "00:59:59" });
        Assert.Equal("1100", TextOf("CoinsText"));
        foreach (var button in new[] { "KeFu", "MoreGame", "Hide", "zzzz" }) Scenes.Click("RManager", button);
        // The expected list has one ChaPing before the three button calls and one after them, made
        // by zzzz.
        Assert.Equal(new[] { "ChaPing", "KeFu", "MoreGame", "Hide", "ChaPing" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void Menu_StartAMatch()
    {
        Load("Menu");
        // Click turns "3" into the int parameter; the count is stored for the match, and loading
        // starts at 0%.
        Scenes.Click("GameManager", "loadSmalMap", "3");
        Assert.Equal(3, Prefs("numberOfEnemies"));
        Assert.True(Active("LoadingPanel"));
        Assert.Equal("Loading progress: 0%", TextOf("LoadingText"));
        // 0.2 s is 6 frames. The load reaches 0.9 on its fourth frame and switches at the end of
        // that frame.
        Run(0.2f);
        Assert.Equal("SWS_IslandDemo", Host.scene);
    }

    [Fact]
    public void Menu_RateUsOpensTheStore()
    {
        Load("Menu");
        Scenes.Click("RateUs", "OpenUrl");
        Assert.Contains("OpenURL: market://details?id=com.example.shooter", log.ToString());
    }

    [Fact]
    public void Drop_JumpOnKeyPThenLandAndStartTheBattleOnce()
    {
        // Clothes index 2 is the third material, Clothes3; the match is set to two enemies.
        PlayerPrefs.SetInt("PlayerClothes", 2);
        PlayerPrefs.SetInt("numberOfEnemies", 2);
        Load("SWS_IslandDemo");
        var player = Host.Find("Player");
        Assert.Equal("Clothes3", Get<SkinnedMeshRenderer>("Clothes").material.name);
        Assert.False(player.activeSelf);
        Assert.False(Active("ButtonParachut"));
        Run(5.5f);
        Assert.True(Active("ButtonParachut"));

        // Holding P for one frame makes the jump: the plane camera is destroyed at the end of that
        // frame, the player, input and gun-lock panel show, and an interstitial is requested.
        Host.Hold(KeyCode.P);
        Host.Frame(1 / 30f);
        Assert.Null(Host.Find("PlaneCamera"));
        Assert.True(player.activeSelf);
        Assert.True(Active("Input"));
        Assert.True(Active("LockGunPanel"));
        Assert.Equal("ChaPing", AndroidJavaObject.calls.Last());
        Assert.False(Active("Ground"));

        // Within 8.5 s the player lands at y = 0 and the ground shows; 4 s later both of the two
        // enemies are active Actors.
        Run(8.5f);
        Assert.True(Active("Ground"));
        Assert.Equal(0, player.transform.position.y);
        Run(4);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Actor>().Length);
    }

    [Fact]
    public void Drop_EndOfTheRouteMakesTheJump()
    {
        Load("SWS_IslandDemo");
        // Without a key, the flight ends on its own within 18.5 s and the jump happens anyway.
        Run(18.5f);
        Assert.True(Get<scaneManager>("scaneManager").isfly);
        Assert.True(Active("Player"));
    }

    [Fact]
    public void Enemies_SpawnOneASecondAwayFromThePlayerOnTheirOwnSides()
    {
        PlayerPrefs.SetInt("numberOfEnemies", 3);
        Load("SWS_IslandDemo");
        Scenes.Click("scaneManager", "Parachut");
        Run(10.5f);
        var player = Host.Find("Player").transform.position;
        // One enemy after 10.5 s and three after 2 s more. FindObjectsOfType returns them in
        // creation order, so their Sides read 0, 1, 2.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Actor>());
        Run(2);
        var enemies = UnityEngine.Object.FindObjectsOfType<Actor>();
        Assert.Equal(new[] { 0, 1, 2 }, enemies.Select(enemy => enemy.Side));
        // Each enemy, flattened to the ground, is more than 5 units from where the player stood at
        // the first check.
        Assert.All(enemies, enemy =>
            Assert.True(Vector3.Distance(new Vector3(enemy.transform.position.x, 0, enemy.transform.position.z), player) > 5));
    }

    [Fact]
    public void Match_KillsPauseAndTheLastOneWinsAndPays()
    {
        PlayerPrefs.SetInt("numberOfEnemies", 2);
        PlayerPrefs.SetInt("coins", 5);
        PlayerPrefs.SetInt("score", 40);
        Load("SWS_IslandDemo");
        Assert.Equal("2", TextOf("EnemiesAlive"));
        Assert.Equal("2", TextOf("EnemiesMax"));

        // A kill that leaves enemies alive shows the kill panel and pauses the game with timeScale
        // 0; Close resumes it.
        Scenes.Click("GamePlay", "addKilled");
        Assert.Equal("1", TextOf("Killed"));
        Assert.Equal("1", TextOf("EnemiesAlive"));
        Assert.True(Active("KillPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Active("WinPanel"));
        Scenes.Click("GamePlay", "Close");
        Assert.Equal(1, Time.timeScale);

        // The last kill wins and pays 20 coins and 200 score, added to the stored values: 5 + 20 =
        // 25 and 40 + 200 = 240.
        Scenes.Click("GamePlay", "addKilled");
        Assert.True(Active("WinPanel"));
        Assert.Equal("20", TextOf("MatchCoins"));
        Assert.Equal("200", TextOf("MatchScore"));
        Assert.Equal(25, Prefs("coins"));
        Assert.Equal(240, Prefs("score"));
        Scenes.Click("GamePlay", "Close");
        // The finish panel replaces the win panel about 2 s after closing: it is not shown at 1.9
        // s but is shown by 2.1 s.
        Run(1.9f);
        Assert.False(Active("FinishPanel"));
        Run(0.2f);
        Assert.True(Active("FinishPanel"));
        Assert.False(Active("WinPanel"));
    }

    [Fact]
    public void Match_LossBranchAfterTheMatchIsOverWithEnemiesLeft()
    {
        PlayerPrefs.SetInt("numberOfEnemies", 3);
        Load("SWS_IslandDemo");
        Scenes.Click("GamePlay", "EnemiesDeath");
        Assert.Equal("2", TextOf("EnemiesAlive"));
        Assert.False(Active("FinishPanel"));

        // With the match marked over and enemies left, the next death is a loss: the finish panel
        // shows without the win panel, followed by the ChaPing2 call.
        Get<GamePlayManager>("GamePlay").isFineshed = true;
        Scenes.Click("GamePlay", "EnemiesDeath");
        Assert.True(Active("FinishPanel"));
        Assert.False(Active("WinPanel"));
        Assert.Equal("ChaPing2", AndroidJavaObject.calls.Last());
    }

    [Fact]
    public void Match_LockGunUnlocksTheGunForGood()
    {
        Load("SWS_IslandDemo");
        Scenes.Click("scaneManager", "Parachut");
        // The Android stub answers GameVideo1 at once with AdSuccessCallBack, which unlocks
        // GunLock2 and hides the panel.
        Scenes.Click("GamePlay", "LockGun", "2");
        Assert.Contains("GameVideo1", AndroidJavaObject.calls);
        Assert.False(Active("GunLock2"));
        Assert.False(Active("LockGunPanel"));

        // After a new load, gun 2 stays unlocked through the prefs while gun 1 stays locked;
        // Close_ hides the panel without a video.
        Load("SWS_IslandDemo");
        Assert.False(Active("GunLock2"));
        Assert.True(Active("GunLock1"));
        Scenes.Click("scaneManager", "Parachut");
        Scenes.Click("GamePlay", "Close_");
        Assert.False(Active("LockGunPanel"));
    }

    [Fact]
    public void SafeZone_SirenNextRingPauseAndShrink()
    {
        Load("SWS_IslandDemo");
        Run(1);
        Assert.Equal("00:28", TextOf("ZoneTimer"));
        // By 11 s into the first 30-second countdown the siren plays, the first ring shows and the
        // timer turns red.
        Run(10);
        Assert.True(Get<AudioSource>("Siren").isPlaying);
        Assert.True(Active("Ring60"));
        Assert.Equal(Color.red, Get<Text>("ZoneTimer").color);

        // At 30 s the game pauses on the time panel, hides the ring and requests an interstitial.
        Run(19);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("TimePanel"));
        Assert.False(Active("Ring60"));
        Assert.Equal("ChaPing", AndroidJavaObject.calls.Last());
        Scenes.Click("SafeZone", "Close");
        // One second after closing, the zone is shrinking from 100 toward 60 but has not reached
        // it, and the siren is off.
        Run(1);
        var scale = Host.Find("SafeZone").transform.localScale.x;
        Assert.InRange(scale, 60.1f, 99);
        Assert.False(Get<AudioSource>("Siren").isPlaying);
    }

    [Fact]
    public void SafeZone_EndsQuietlyAfterTheLastRing()
    {
        Load("SWS_IslandDemo");
        for (var ring = 0; ring < 3; ring++)
        {
            Run(30.1f);
            Assert.True(Active("TimePanel"));
            Scenes.Click("SafeZone", "Close");
        }
        // Each of the three rings ends in a pause that is closed before the next countdown; after
        // the last ring nothing counts down again.
        Run(25);
        Assert.Equal("", TextOf("ZoneTimer"));
        Assert.False(Get<AudioSource>("Siren").isPlaying);
        Assert.False(Active("TimePanel"));
    }

    [Fact]
    public void Minimap_FollowsThePlayerOrShowsTheBigMap()
    {
        Load("SWS_IslandDemo");
        var player = Host.Find("Player").transform.position;
        var camera = Host.Find("MapCamera").transform;
        Assert.Equal(new Vector3(player.x, 100, player.z), camera.position);

        // Alpha1, held for one frame, moves the camera to the big map at (0, 300, 0), and it stays
        // there after release. Alpha2 brings the height back to 100.
        Host.Hold(KeyCode.Alpha1);
        Run(0.1f);
        Assert.Equal(new Vector3(0, 300, 0), camera.position);
        Host.Hold(KeyCode.Alpha2);
        Run(0.1f);
        Assert.Equal(100, camera.position.y);
    }

    [Fact]
    public void Pickups_MedkitHealsThePlayerOnceAndTheKillZoneKills()
    {
        Load("SWS_IslandDemo");
        var health = Get<CharacterHealth>("Player");
        // The Plane is not the player, so nothing heals. The Player's health rises from 100 and
        // stops at MaxHealth 300, where CharacterHealth clamps it.
        Host.Touch("Medical", "Plane");
        Assert.Equal(100, health.Health);
        Host.Touch("Medical", "Player");
        Assert.Equal(300, health.Health);
        // The medkit destroys itself, and its object leaves at the end of the frame.
        Host.Frame(1 / 30f);
        Assert.Null(Host.Find("Medical"));

        Host.Touch("KillZone", "Player");
        Assert.Equal(0, health.Health);
    }

    [Fact]
    public void Match_ShowsTheSelectedOutfitAndHolstersUnequippedWeapons()
    {
        // With a2 selected, only a2's outfit shows; the equipped pistol is in hand and the
        // unequipped rifle sits in its holster.
        PlayerPrefs.SetInt("a2selected", 1);
        Load("SWS_IslandDemo");
        Assert.False(Active("a1Outfit"));
        Assert.True(Active("a2Outfit"));
        Assert.True(Active("Pistol"));
        Assert.False(Active("PistolHolster"));
        Assert.False(Active("Rifle"));
        Assert.True(Active("RifleHolster"));
    }

    [Fact]
    public void Menu_ShowsOneRandomCharacterAndOutfitAndTheCursor()
    {
        // The cursor is hidden first, so the later check shows that the menu made it visible.
        // Which character and outfit stay is random, so only the count of one each is checked.
        Cursor.visible = false;
        Load("Menu");
        Assert.Single(new[] { "Character1", "Character2" }.Where(Active));
        Assert.Single(new[] { "Outfit1", "Outfit2" }.Where(Active));
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void AndroidTool_RewardCallbacksAreRegisteredAndRemoved()
    {
        var rewards = 0;
        AndroidTool.AdCallBack reward = () => rewards++;
        AndroidTool.single.CallAdEvent(AndroidToolEnum.unityAdsMod, reward);
        Assert.Equal(1, rewards);

        // After removal, the native reply "1", the integer of unityAdsMod, makes AdSuccessCallBack
        // throw. Assert.Throws passes only for exactly Exception, not a subclass.
        AndroidTool.single.RemoveEvent(AndroidToolEnum.unityAdsMod, reward);
        Assert.Throws<Exception>(() => Host.SendMessage("AndroidObj", "AdSuccessCallBack", "1"));
    }

    [Fact]
    public void Ads_InterstitialOnlyWithTheAdsKeyAndRewardedGives50Coins()
    {
        Load("Menu");
        // Without the Ads key no interstitial is shown; with Ads set to 1 the ads stub closes it
        // at once and logs it.
        Scenes.Click("AdsInitialize", "ShowInterstitial");
        Assert.DoesNotContain("Interstitial closed", log.ToString());
        PlayerPrefs.SetInt("Ads", 1);
        Scenes.Click("AdsInitialize", "ShowInterstitial");
        Assert.Contains("Interstitial closed from: ", log.ToString());

        // True in the log is the ads stub's initialized flag, so the menu must have initialized
        // the ads before the reward of 100 + 50 = 150.
        Scenes.Click("AdsInitialize", "ShowRewarded");
        Assert.Equal("150", TextOf("CoinsText"));
        Assert.Contains("-> Completed True", log.ToString());
        Assert.Contains("Rewarded ad has completed.", log.ToString());
    }
}

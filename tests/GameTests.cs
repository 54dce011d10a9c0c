// Plays the jobs through the example's host, as a player's commands would, and checks what the game leaves behind.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests instance for every test, so each test gets its own Host.
    /// Writing to TextWriter.Null throws away the host's output, and the tests check state and
    /// Engine.Log instead.
    /// </summary>
    readonly Host host = new Host(TextWriter.Null);

    /// <summary>
    /// Commands run in the given order, so each one sees what the earlier ones changed. The forms
    /// used below are "wait seconds", "click Type.Method [argument]", "touch objectName" and "drag
    /// dx dy".
    /// </summary>
    void Do(params string[] commands)
    {
        foreach (var command in commands)
            host.Do(command);
    }

    /// <summary>
    /// Last picks the most recently listed object with that name, which matters once a scene has
    /// been loaded again. It throws when no object has the name, so the Active checks below also
    /// require the object to exist.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.Last(o => o.name == name);
    /// <summary>
    /// Reads the string a TextMeshPro component shows, so the assertions compare what the player
    /// sees rather than the saved values.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;
    /// <summary>
    /// activeInHierarchy is false when any parent is inactive. Tests that care only about an
    /// object's own flag use activeSelf instead.
    /// </summary>
    static bool Active(string name) => Find(name).activeInHierarchy;
    /// <summary>
    /// First throws when no sound has that name, so a misspelt sound fails the test rather than
    /// reading false.
    /// </summary>
    static bool Playing(string sound) => AudioManager.instance.sounds.First(s => s.name == sound).source.isPlaying;
    /// <summary>
    /// Matching only the start lets callers skip the generated tail of a log line, such as the
    /// order number in a payment URL.
    /// </summary>
    static bool Logged(string start) => Engine.Log.Any(line => line.StartsWith(start));

    /// <summary>
    /// The splash moves to scene 1 after 2 seconds, as the first test shows, and the extra 0.1 s is
    /// margin.
    /// </summary>
    void Menu() => Do("wait 2.1");

    /// <summary>
    /// The level is saved after the menu is up and before OpenGame. The game scene that OpenGame
    /// builds then starts with that level, and the 0.1 s wait lets it finish loading.
    /// </summary>
    void Game(int level)
    {
        Menu();
        SaveLoadManager.setLevel(level);
        Do("click Menu.OpenGame", "wait 0.1");
    }

    /// <summary>
    /// OpenToy leads to scene 4, the shop screen.
    /// </summary>
    void Shop()
    {
        Menu();
        Do("click Menu.OpenToy", "wait 0.1");
    }

    [Fact]
    public void SplashOpensTheMenuAfterTwoSeconds()
    {
        // At 1.9 s the splash (scene 0) is still showing. The further 0.2 s makes 2.1 s in total,
        // past the 2 s switch.
        Do("wait 1.9");
        Assert.Equal(0, Engine.Scene);
        Do("wait 0.2");
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void MenuShowsTheCountsInitialisesAdsAndPlaysItsSound()
    {
        SaveLoadManager.setLevel(3);
        SaveLoadManager.setHighScore(40);
        SaveLoadManager.setBlueGem(2);
        Menu();
        // The labels are read in this order, so level 3, score 40 and two blue gems must appear as
        // "3", "40", "2", and vip_ticket_fa must repeat the blue gem count of 2.
        Assert.Equal(new[] { "3", "40", "2", "2" }, new[] { "lvl_fa", "gem1_fa", "gem2_fa", "vip_ticket_fa" }.Select(Text));
        Assert.True(Playing("menuload"));
        Assert.True(Logged("Tapsell Plus: initialized"));
        // At level 3 the rate panel "parant" stays hidden. The rate tests use level 4 to make it
        // appear.
        Assert.False(Active("parant"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ScreensFollowTheLanguage(int language)
    {
        SaveLoadManager.setLangStatus(language);
        SaveLoadManager.setLevel(4);
        Menu();
        // Language 1 turns on the English objects and language 2 the _fa ones. Each && group is
        // true only if all three of its objects are active.
        bool english = language == 1;
        Assert.Equal(english, Active("lvl") && Active("txt1") && Active("txt11"));
        Assert.Equal(!english, Active("lvl_fa") && Active("txt6") && Active("txt12"));
        // In English the button label is empty. Only language 2 fills it.
        Assert.Equal(english ? "" : Fa.faConvert("ثبت إمتیاز"), Text("btn_txt"));
        Do("click Menu.OpenGame", "wait 0.1");
        Assert.Equal(english ? "Next Level" : Fa.faConvert("مرحله بعدی"), Text("txtui1"));
        Assert.Equal(english ? "Level 4" : Fa.faConvert("مرحله 4"), Text("TextLevelNumber"));
        // At level 4 the next-level label reads 5. Language 2 shows the digit in Eastern
        // Arabic-Indic form.
        Assert.Equal(english ? "5" : "۵", Text("lvl_txt2"));
        Do("touch diamond");
        Assert.Equal(english ? "1" : "۱", Text("text_counter"));
    }

    [Fact]
    public void RatePanelIsOfferedOnceAfterLevelThree()
    {
        SaveLoadManager.setLevel(4);
        Menu();
        Assert.True(Active("parant"));
        // Going to settings and back to the menu must not bring the panel back: it is offered only
        // on the first menu visit.
        Do("click Menu.OpenSettings", "click Menu.OpenMenu", "wait 0.1");
        Assert.False(Active("parant"));
    }

    [Fact]
    public void HighRatingOpensTheStoreRatingPage()
    {
        SaveLoadManager.setLevel(4);
        Menu();
        // The 0.2 s wait lets the panel close and the store page open. r5 is the fifth star, and
        // activeSelf checks only its own flag.
        Do("click MenuLoader.star5", "click MenuLoader.Set_Star", "wait 0.2");
        Assert.False(Active("parant"));
        Assert.True(Find("r5").activeSelf);
        Assert.True(Logged("startActivity: android.content.Intent setAction(ACTION_EDIT) setData(android.net.Uri.parse(bazaar://details?id=com.norbefen.wball)) setPackage(com.farsitel.bazaar)"));
    }

    [Fact]
    public void LowRatingOrCloseOnlyHidesThePanelAndMarkRates()
    {
        SaveLoadManager.setLevel(4);
        Menu();
        // Three stars light no fourth star and open nothing. Leaving and coming back, then closing
        // the panel, must not log any startActivity. Only the explicit Mark button opens the
        // rating page.
        Do("click ratemanager.star3", "click ratemanager.Set_Star", "wait 0.2");
        Assert.False(Active("parant"));
        Assert.False(Find("r4").activeSelf);
        Do("click Menu.OpenSettings", "click Menu.OpenMenu", "click MenuLoader.close");
        Assert.False(Logged("startActivity"));
        Do("click Menu.Mark", "wait 0.2");
        Assert.True(Logged("startActivity: android.content.Intent setAction(ACTION_EDIT)"));
    }

    [Fact]
    public void ButtonsOpenEachScreen()
    {
        Menu();
        // Each pair gives a button and the scene index it must load. OpenGame comes last so that
        // PlayGame below runs inside the game scene.
        foreach (var (button, scene) in new[] { ("OpenSettings", 3), ("OpenToy", 4), ("OpenMenu", 1), ("OpenGame", 2) })
        {
            Do("click Menu." + button);
            Assert.Equal(scene, Engine.Scene);
        }
        var game = GameManager.singleton;
        Do("click Menu.PlayGame", "wait 0.1");
        // PlayGame reloads the game scene, which brings a new GameManager singleton that is
        // already started.
        Assert.NotSame(game, GameManager.singleton);
        Assert.True(GameManager.singleton.GameStarted);
    }

    [Fact]
    public void VipGameCostsABlueGemAndKeepsTheLevel()
    {
        Menu();
        // The level and gem count are set after the menu is shown, just before the VIP button
        // reads them.
        SaveLoadManager.setLevel(5);
        SaveLoadManager.setBlueGem(1);
        Do("click Menu.OpenVipGame", "wait 0.1");
        Assert.Equal(2, Engine.Scene);
        // The VIP game costs one blue gem, so 1 goes to 0. It plays its own music and hides the
        // level number.
        Assert.Equal(0, SaveLoadManager.getBlueGem());
        Assert.True(Playing("bgmusicbeauty"));
        Assert.True(Active("vipgame(Clone)"));
        Assert.False(Active("TextLevelNumber"));
        Do("touch goal");
        // Winning the VIP game leaves the saved level at 5.
        Assert.Equal(5, SaveLoadManager.getLevel());
        Do("click Menu.OpenMenu", "click Menu.OpenVipGame");
        // With no blue gems left, the same button sends the player to scene 4, the shop, instead
        // of the game.
        Assert.Equal(4, Engine.Scene);
    }

    [Fact]
    public void LevelOneLoadsWithHelp()
    {
        Game(1);
        // The level prefab is found by its path plus the "(Clone)" suffix that Unity's Instantiate
        // adds. Level 1 is the only one shown with the help texts.
        Assert.Contains(Engine.Objects, o => o.name == "complatelevel/lvl1(Clone)");
        Assert.True(Active("HelpTextes"));
    }

    [Fact]
    public void LevelsUpTo170LoadTheirOwnPrefab()
    {
        Game(170);
        Assert.Contains(Engine.Objects, o => o.name == "complatelevel/lvl170(Clone)");
        // The "vipgame" object must exist here, since Find throws on a missing name, but it is
        // inactive in a normal level.
        Assert.False(Active("HelpTextes"));
        Assert.False(Active("vipgame"));
    }

    [Fact]
    public void LevelsAbove170KeepTheirRandomLevel()
    {
        Game(171);
        // Above level 170 a random existing level from 30 to 168 inclusive is saved under "grl"
        // plus the level number. Replaying must load that same saved choice rather than draw a new
        // one.
        int kept = PlayerPrefs.GetInt("grl171", 0);
        Assert.InRange(kept, 30, 168);
        Do("click Menu.PlayGame", "wait 0.1");
        Assert.Equal(kept, PlayerPrefs.GetInt("grl171", 0));
        Assert.Contains(Engine.Objects, o => o.name == "complatelevel/lvl" + kept + "(Clone)");
    }

    [Fact]
    public void PlayStartsAndTheBallIsSteeredBetweenTheWalls()
    {
        Game(2);
        Assert.True(Playing("bgmusic"));
        Assert.True(Active("PanelTop"));
        Assert.False(Active("PanelHeart"));
        Assert.True(Logged("Tapsell Plus: banner shown"));
        var controller = GameManager.singleton.cameraController;
        // Both the camera background and the floor material must have a green channel of 0.5.
        Assert.Equal(0.5f, Find("camera").GetComponent<Camera>().backgroundColor.g);
        Assert.Equal(0.5f, controller.FloorMaterial.color.g);
        // The expected forward speed is 108 × 1.955 × 0.02 = 4.2228, compared to 3 decimal places.
        Assert.Equal(108f * 1.955f * 0.02f, controller.rigid.velocity.z, 3);
        var ball = Find("ball").transform;
        // A drag of 100 moves the ball right but stays inside the walls. Drags of 3000 and -6000
        // clamp it to exactly ±4.5.
        Do("drag 100 0");
        Assert.InRange(ball.position.x, 0.1f, 4.4f);
        Do("drag 3000 0");
        Assert.Equal(4.5f, ball.position.x);
        // After the 1 s wait the camera has moved forward past z 4. The ball must stay 4 to 22
        // units ahead of it, and the progress bar must have started filling.
        Do("drag -6000 0", "wait 1");
        Assert.Equal(-4.5f, ball.position.x);
        float camera = Find("camera").transform.position.z;
        Assert.True(camera > 4);
        Assert.InRange(ball.position.z, camera + 4, camera + 22);
        Assert.True(Find("fillbar").GetComponent<UnityEngine.UI.Image>().fillAmount > 0);
    }

    [Fact]
    public void DiamondsBlueDiamondsAndJumpersAreCollected()
    {
        Game(2);
        Do("touch diamond", "touch diamond", "touch bluediamond");
        var ball = Find("ball");
        // Two diamonds and one blue diamond give counter 2 and bluecounter 1. Eaten diamonds are
        // removed from Engine.Objects.
        Assert.Equal((2, 1), (ball.GetComponent<BallController>().counter, ball.GetComponent<BallController>().bluecounter));
        Assert.True(Active("blue_counter"));
        Assert.True(Playing("eat"));
        Assert.DoesNotContain(Engine.Objects, o => o.name == "diamond");
        Do("touch jumper");
        Assert.True(Playing("jump"));
        // A jumper lifts the ball above y 0. After 2.1 s it is back at 0 with Y movement and
        // rotation frozen again.
        Assert.True(ball.transform.position.y > 0);
        Do("wait 2.1");
        Assert.Equal(0, ball.transform.position.y);
        Assert.Equal(RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY, ball.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void FirstDeathOffersTheHeartInSlowMotionThenRestarts()
    {
        Game(2);
        var game = GameManager.singleton;
        Do("touch Death");
        // On the first death, time slows to a tenth, the heart offer appears, the game music stops
        // and the banner is hidden.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(Active("PanelHeart"));
        Assert.True(Playing("heart"));
        Assert.False(Playing("bgmusic"));
        Assert.True(Logged("Tapsell Plus: banner hidden"));
        // After 4.9 s of host waiting the same GameManager is still there. Another 0.2 s passes
        // the 5 s limit, reloads the game and sets timeScale back to 1.
        Do("wait 4.9");
        Assert.Same(game, GameManager.singleton);
        Do("wait 0.2");
        Assert.NotSame(game, GameManager.singleton);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RewardedVideoContinuesAndASecondDeathRestartsAtOnce()
    {
        Game(2);
        var game = GameManager.singleton;
        // A rewarded video that succeeds closes the offer, keeps the game running at normal speed
        // and deactivates the enemy.
        Do("touch Death", "click GameManager.ShowVideoForByRequest");
        Assert.False(Active("PanelHeart"));
        Assert.False(game.GameEnded);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("enemy").activeSelf);
        // Waiting 6 s, past the 5 s restart, shows that no delayed restart fires after continuing.
        // The second death then reloads at once.
        Do("wait 6");
        Assert.Same(game, GameManager.singleton);
        Do("touch Death");
        Assert.NotSame(game, GameManager.singleton);
    }

    [Fact]
    public void AdErrorOrAnAdClosedBeforeItsRewardRestartsTheGame()
    {
        // Loading scene 2 directly skips the menu, where the menu test sees ads being initialised.
        // The video request therefore restarts the game instead of continuing it.
        SceneManager.LoadScene(2);
        Do("wait 0.1");
        var game = GameManager.singleton;
        Do("touch Death", "click GameManager.ShowVideoForByRequest");
        Assert.NotSame(game, GameManager.singleton);

        SceneManager.LoadScene(1);
        Do("wait 0.1", "click Menu.OpenGame", "wait 0.1");
        game = GameManager.singleton;
        // The ad is closed before it pays out, which ends in the same restart as an ad error.
        TapsellPlusSDK.TapsellPlus.ClosedBeforeReward = true;
        Do("touch Death", "click GameManager.ShowVideoForByRequest");
        Assert.NotSame(game, GameManager.singleton);
    }

    [Fact]
    public void WinBanksTheGemsAndReturnsToTheMenu()
    {
        Game(2);
        SaveLoadManager.setHighScore(10);
        Do("touch diamond", "touch diamond", "touch bluediamond", "touch goal");
        // A score of 10 plus 2 diamonds makes 12, the blue diamond makes 1 gem, and the level
        // moves from 2 to 3.
        Assert.Equal((12, 1, 3), (SaveLoadManager.getHighScore(), SaveLoadManager.getBlueGem(), SaveLoadManager.getLevel()));
        Assert.True(Playing("result"));
        Assert.True(Active("stars(Clone)"));
        Do("wait 1.5");
        Assert.Equal(1, Engine.Scene);
        // After 1.5 s the game is back at the menu, and at level 2 no interstitial was opened.
        Assert.False(Logged("onOpenAd"));
    }

    [Fact]
    public void InterstitialsFollowAWinAfterLevelFive()
    {
        Game(5);
        Do("touch goal", "wait 1.5");
        // A win at level 5 opens both interstitial zones before returning to the menu.
        Assert.True(Logged("onOpenAd YOUR_INTERSTITIAL_ZONE_ID_1"));
        Assert.True(Logged("onOpenAd YOUR_INTERSTITIAL_ZONE_ID_2"));
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void SkippingALevelCosts150Coins()
    {
        Game(2);
        // 149 coins is one short of the 150 price, so nothing changes and the error sound plays.
        // At exactly 150 the balance drops to 0 and the level moves to 3.
        SaveLoadManager.setHighScore(149);
        Do("click Menu.NextLevel");
        Assert.Equal((149, 2), (SaveLoadManager.getHighScore(), SaveLoadManager.getLevel()));
        Assert.True(Playing("error"));
        SaveLoadManager.setHighScore(150);
        Do("click Menu.NextLevel");
        Assert.Equal((0, 3), (SaveLoadManager.getHighScore(), SaveLoadManager.getLevel()));
        Assert.True(Playing("usecoin"));
    }

    [Fact]
    public void RewardedVideoInTheMenuGives20Coins()
    {
        Menu();
        // The menu video adds 20 coins to the balance and to its label. The waiting screen is
        // hidden again afterwards.
        Do("click GetVideoAndWhiting.FreeGemByVideo");
        Assert.Equal(20, SaveLoadManager.getHighScore());
        Assert.Equal("20", Text("gem1_fa"));
        Assert.False(Active("waitscreen"));
    }

    [Fact]
    public void SettingsSwitchSoundAndLanguage()
    {
        Menu();
        Do("click Menu.OpenSettings", "wait 0.1");
        // By default sound is on and language 2 is selected, which is why t5 shows and t1 does
        // not.
        Assert.True(Active("soundicon1"));
        Assert.True(Active("t5") && !Active("t1"));
        Do("click Menu.ChangeSound");
        Assert.False(SaveLoadManager.soundActive());
        Assert.True(Active("soundicon2") && !Active("soundicon1"));
        // ChangeLang toggles between 2 and 1. Language 1 shows t1 to t4 and hides t5 to t8.
        Do("click Menu.ChangeLang");
        Assert.Equal(1, SaveLoadManager.getLangStatus());
        Assert.True(new[] { "t1", "t2", "t3", "t4" }.All(Active) && !new[] { "t5", "t6", "t7", "t8" }.Any(Active));
        Do("click Menu.ChangeLang");
        Assert.Equal(2, SaveLoadManager.getLangStatus());
    }

    [Fact]
    public void HelpTextFollowsTheLanguage()
    {
        Game(1);
        Assert.True(Active("t2") && !Active("t1"));
        SaveLoadManager.setLangStatus(1);
        // The help text is read from the saved language when the level loads, so the change only
        // shows after PlayGame reloads it.
        Do("click Menu.PlayGame", "wait 0.1");
        Assert.True(Active("t1") && !Active("t2"));
    }

    [Fact]
    public void BazaarPurchaseUnpaidGrantsNothing()
    {
        Shop();
        // Without a paid purchase from the market, both buttons grant nothing and the confirmation
        // panel stays hidden.
        Do("click InAppStore.BuyBazaarD1", "click InAppStore.BuyBazaarB3");
        Assert.Equal((0, 0), (SaveLoadManager.getHighScore(), SaveLoadManager.getBlueGem()));
        Assert.False(Active("panel"));
    }

    /// <summary>
    /// The expected result of each product suffix: coins and blue gems. The store test and the web
    /// payment test both use this table.
    /// </summary>
    static readonly (string product, int coins, int gems)[] Products =
        { ("D1", 350, 0), ("D2", 3500, 0), ("D3", 8000, 0), ("B1", 0, 1), ("B2", 0, 5), ("B3", 0, 25) };

    [Fact]
    public void EachBazaarProductGrantsItsAmountWhenPaid()
    {
        Shop();
        var market = StoreHandler.Market;
        // The market delegate is swapped for one that answers every request as a purchase of the
        // asked-for id. The finally block puts the original back even if an assertion fails.
        StoreHandler.Market = productId => new Purchase { productId = productId };
        try
        {
            foreach (var (product, coins, gems) in Products)
            {
                SaveLoadManager.setHighScore(0);
                SaveLoadManager.setBlueGem(0);
                // The panel is closed before each buy so that Active("panel") proves this buy
                // opened it. Balances are reset to 0 each round, so each product's amount is
                // checked on its own.
                Do("click InAppStore.closepanelmsg", "click InAppStore.BuyBazaar" + product);
                Assert.Equal((coins, gems), (SaveLoadManager.getHighScore(), SaveLoadManager.getBlueGem()));
                Assert.True(Active("panel"));
            }
        }
        finally
        {
            StoreHandler.Market = market;
        }
    }

    [Fact]
    public void WebPaymentOpensTheOrderPageAndAnUnpaidCheckGrantsNothing()
    {
        Shop();
        Do("click ZarinpalExample.BuyD1");
        Assert.True(Active("payment panel"));
        Assert.True(Logged("OpenURL: http://payments.example/wballgame/ru/index.php?p1="));
        // The order URL carries a generated order number in p1 and ends with p2=1 for D1.
        Assert.EndsWith("&p2=1", Engine.Log.Last(l => l.StartsWith("OpenURL")));
        // With the default server answer the check counts as unpaid: the panel closes and no coins
        // are added.
        Do("click ZarinpalExample.CheckThatAction", "wait 0.1");
        Assert.False(Active("payment panel"));
        Assert.Equal(0, SaveLoadManager.getHighScore());
    }

    [Fact]
    public void EachWebProductGrantsItsAmountWhenPaid()
    {
        Shop();
        var server = PaymentServer.Answer;
        string order = null;
        // The server answers "1" only for the check URL of the current order and "0" for anything
        // else. order is read through the closure, so each round's answer follows the order number
        // set after that buy.
        PaymentServer.Answer = address => address == "http://payments.example/wballgame/ru/ad.php?p1=" + order ? "1" : "0";
        try
        {
            foreach (var (product, coins, gems) in Products)
            {
                SaveLoadManager.setHighScore(0);
                SaveLoadManager.setBlueGem(0);
                Do("click ZarinpalExample.Buy" + product);
                // Takes the p1 value from the latest OpenURL line: the text after "p1=" up to the
                // first '&'.
                order = Engine.Log.Last(l => l.StartsWith("OpenURL")).Split("p1=")[1].Split('&')[0];
                Do("click ZarinpalExample.CheckThatAction", "wait 0.1");
                Assert.Equal((coins, gems), (SaveLoadManager.getHighScore(), SaveLoadManager.getBlueGem()));
            }
        }
        finally
        {
            PaymentServer.Answer = server;
        }
    }

    [Fact]
    public void ShareDeveloperAndRewardsPagesOpen()
    {
        Menu();
        Do("click Menu.ShareTXT");
        // Share sends a plain-text intent with the store link. The developer page and the rewards
        // page are opened as URLs.
        Assert.True(Logged("startActivity: android.content.Intent setAction(ACTION_SEND) setType(text/plain) putExtra(EXTRA_SUBJECT, Hi My Friend) putExtra(EXTRA_TEXT, Check out This Amazing Game : https://cafebazaar.ir/app/com.norbefen.wball/)"));
        Do("click Menu.devpage");
        Assert.True(Logged("OpenURL: bazaar://collection?slug=by_author&aid=DEVELOPER_ID"));
        Do("click Menu.Diamond1");
        Assert.True(Logged("OpenURL: https://rewards.example/questionapp/ru/index.php?p1="));
    }

    [Fact]
    public void SoundOffKeepsEverySoundSilent()
    {
        // Sound is turned off before the game loads, so neither eating a diamond nor dying may
        // start any audio source.
        SaveLoadManager.setSoundStatus(false);
        Game(2);
        Do("touch diamond", "touch Death");
        Assert.DoesNotContain(AudioManager.instance.sounds, s => s.source.isPlaying);
    }

    [Fact]
    public void VibrateHonoursTheSettingAndTheDevice()
    {
        Do("click VibrationManager.Vibrate LightImpact");
        // With the device values as they start, one LightImpact call gives exactly one haptic
        // line.
        Assert.Single(Engine.Log, "haptic: LightImpact");
        AndroidJavaObject.Fields["android.os.Build$VERSION.SDK_INT"] = 24;
        try
        {
            // At SDK_INT 24 only the Success call adds a line, so all haptic lines are the earlier
            // LightImpact followed by Success.
            Do("click VibrationManager.Vibrate LightImpact", "click VibrationManager.Vibrate Warning", "click VibrationManager.Vibrate Success");
            Assert.Equal(new[] { "haptic: LightImpact", "haptic: Success" }, Engine.Log.Where(l => l.StartsWith("haptic")));
        }
        finally
        {
            // The finally block sets SDK_INT to 29 so the later calls run with that value even if
            // an assertion fails.
            AndroidJavaObject.Fields["android.os.Build$VERSION.SDK_INT"] = 29;
        }
        // Once vibration is turned off in settings, Success adds nothing and the count stays at 2.
        Do("click SaveLoadManager.setVibrationStatus false", "click VibrationManager.Vibrate Success");
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("haptic")));
    }
}

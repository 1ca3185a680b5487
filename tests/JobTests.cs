/*
 * Drives the game's scripts through the engine classes and checks what a player would see: each
 * test loads a scene with LoadLevel plus a Frame, sends messages as clicks and trigger touches,
 * steps game time with Frame or Run, and then reads visibility, positions, UI text, PlayerPrefs
 * and the captured console. Scripts and prefs keep static state from one test to the next, so the
 * constructor resets it, and parallel runs are turned off because the tests also share the
 * redirected Console. Dispose fails any test whose log mentions an exception, since message calls
 * log script errors instead of throwing them.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, on the scenes that example/ builds, then the rules they rest on.
/// </summary>
public class JobTests : IDisposable
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        // Static state outlives a test, and GameObject.all keeps the last test's objects until the
        // next Load kills them.
        PlayerPrefs.DeleteAll();
        GameManager.selectedlevel = 1;
        GameManager.selectedbike = 1;
        CheckPointController.Reset();
        Fail.failplayonce = false;
        UIManager.Externalload = UIManager.DefaultPage.none;
        Application.sceneBuilder = Scenes.Build;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        // An exception that MonoBehaviour.Call caught is printed with its type name, such as
        // System.NullReferenceException, so a script error that was only logged still fails the
        // test.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>
    /// The load happens inside this Frame after the Ticks, so the new scene's Start and Update
    /// first run on the following Frame, which is why many tests call Frame again.
    /// </summary>
    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Application.Frame();
    }

    /// <summary>
    /// Reaches hidden objects too, and returns null once an object is destroyed, because Kill
    /// removes it from GameObject.all.
    /// </summary>
    static GameObject Get(string name) { return Scenes.Find(name); }
    static bool Shown(string name) { return Get(name) != null && Get(name).activeInHierarchy; }
    static string Text(string name) { return Get(name).GetComponent<Text>().text; }
    static Vector3 Position(string name) { return Get(name).transform.position; }

    /// <summary>
    /// Stands in for a physics trigger by sending OnTriggerEnter with the Collider of the named
    /// object, char_anim unless another is given.
    /// </summary>
    static void Touch(string name, string collider = "char_anim")
    {
        Get(name).SendMessage("OnTriggerEnter", Get(collider).GetComponent<Collider>());
        Application.Frame();
    }

    /// <summary>
    /// The number reaches the method only when the method declares a parameter; the Frame
    /// afterwards lets any load or Start that the click caused run.
    /// </summary>
    static void Click(string name, string method, object number = null)
    {
        Get(name).SendMessage(method, number);
        Application.Frame();
    }

    int Count(string text)
    {
        // Counts occurrences in the whole log so far: two "plays fail" lines split it into three
        // pieces, giving 2.
        return log.ToString().Split(text).Length - 1;
    }

    static void Near(float expected, float actual)
    {
        // Tweened values move in 0.02 s steps along eased curves, so they are checked within 0.1
        // instead of exactly.
        Assert.InRange(actual, expected - 0.1f, expected + 0.1f);
    }

    /// <summary>
    /// Garage is built hidden; SetActive outside a load wakes its scripts at once, and the Frame
    /// runs their Start.
    /// </summary>
    static void OpenGarage()
    {
        Load("Menu");
        Get("Garage").SetActive(true);
        Application.Frame();
    }

    [Fact]
    public void CheckPointRecordsRaisesMarkerAndHidesEffect()
    {
        Load("Level 1");
        Application.Frame();
        // CheckPoint1 is touched first, so the recorded index follows the point that was touched,
        // not the order the points come in; the log line is expected to name the bike's root
        // object.
        Touch("CheckPoint1");
        Assert.Equal(1, CheckPointController.obj.TriggeredIndex());
        Assert.Contains("CheckPoint Triggered 1 name:rigid_bike", log.ToString());
        // 1.1 s is 55 frames; CheckPoint1 sits at y 2, so Top1 is expected at y 7 while Effect1 is
        // still visible, and Effect1 is expected hidden 2 s later.
        Application.Run(1.1f);
        Assert.Equal(Position("CheckPoint1").y + 5, Position("Top1").y);
        Assert.True(Shown("Effect1"));
        Application.Run(2);
        Assert.False(Shown("Effect1"));
    }

    [Fact]
    public void CheckPointIgnoresASecondTouchAndOtherColliders()
    {
        Load("Level 1");
        Application.Frame();
        // rider gets its own Collider so that the touch comes from something other than char_anim,
        // which must leave the index at -1; a repeat touch of CheckPoint1 must later leave it at
        // 0.
        Get("rider").AddComponent<Collider>();
        Touch("CheckPoint1", "rider");
        Assert.Equal(-1, CheckPointController.obj.TriggeredIndex());
        Touch("CheckPoint1");
        Touch("CheckPoint0");
        Touch("CheckPoint1");
        Assert.Equal(0, CheckPointController.obj.TriggeredIndex());
    }

    [Fact]
    public void RestartStandsTheBikeAtTheCheckPointUntilReset()
    {
        Load("Level 1");
        Application.Frame();
        Touch("CheckPoint1");
        // Reloading without Reset keeps the static checkpoint, so the bike is expected at (200, 2,
        // 0) with CheckPoint1's angles of (0, 20, 0).
        Load("Level 1");
        Application.Frame();
        Assert.Equal(Position("CheckPoint1"), Position("rigid_bike"));
        Assert.Equal(Get("CheckPoint1").transform.eulerAngles, Get("rigid_bike").transform.eulerAngles);
        CheckPointController.Reset();
        Load("Level 1");
        Application.Frame();
        Assert.Equal(new Vector3(0, 0, 0), Position("rigid_bike"));
    }

    [Fact]
    public void CrashWithNoCheckPointShowsTheFailPageOnce()
    {
        Load("Level 1");
        Application.Frame();
        // With no checkpoint touched, showing Fail goes straight to the fail page; 10 coins is
        // what the test expects with empty prefs.
        Get("Fail").SetActive(true);
        Application.Frame();
        Assert.True(Shown("FailPage"));
        Assert.False(Shown("InstantPage"));
        Assert.Equal("10", Text("FailCoins"));
        Assert.Equal(1, Count("plays fail"));
        Assert.True(Get("FailTitle").transform.localPosition.x > 0);
        // LfAdDelay is 1, so this runs 1.1 s, or 55 frames, by which point the title is expected
        // to have slid in to x 0.
        Application.Run(AdManager.instance.LfAdDelay + 0.1f);
        Assert.Equal(0, Get("FailTitle").transform.localPosition.x);
        Assert.Contains("Ad: interstitial LF level 0 coins 10", log.ToString());
        Get("Fail").SetActive(false);
        Get("Fail").SetActive(true);
        Application.Frame();
        Assert.Equal(1, Count("plays fail"));
    }

    [Fact]
    public void CrashAfterCheckPointCountsDownToTheFailPage()
    {
        Load("Level 1");
        Application.Frame();
        Touch("CheckPoint0");
        Get("Fail").SetActive(true);
        Application.Frame();
        Assert.True(Shown("InstantPage"));
        Assert.False(Shown("FailPage"));
        Assert.True(Shown("WatchVideoButton"));
        Assert.False(Shown("FreeResumesButton"));
        Assert.False(Shown("ResumeNowButton"));
        Assert.Equal(1, Count("plays crash"));
        // 5.6 s is 280 frames and 0.2 s is 10 more, so the countdown must end between 5.6 and 5.8
        // s, leaving the ring's fill at 0.
        Application.Run(5.6f);
        Assert.False(Shown("FailPage"));
        Application.Run(0.2f);
        Assert.True(Shown("FailPage"));
        Assert.Equal(0, Get("Ring").GetComponent<Image>().fillAmount);

        // Cleared so that the second crash can play the fail sound; OnCloseIns is expected to open
        // the fail page at once, and the count of 2 includes the sound from the first part.
        Fail.failplayonce = false;
        Load("Level 1");
        Get("Fail").SetActive(true);
        Click("Fail", "OnCloseIns");
        Assert.True(Shown("FailPage"));
        Application.Run(6f);
        Assert.Equal(2, Count("plays fail"));
    }

    [Fact]
    public void ResumeByVideoReloadsTheLevelAtTheCheckPoint()
    {
        Load("Level 1");
        Application.Frame();
        Touch("CheckPoint1");
        Get("Fail").SetActive(true);
        // ShowRewardVideoWithCallback calls back with true at once; the extra Frame runs the
        // reloaded scene's Start before the bike's position is read.
        Click("Fail", "ResumeOnVideoInsClick");
        Application.Frame();
        Assert.Equal("Level 1", Application.loadedLevelName);
        Assert.Equal(Position("CheckPoint1"), Position("rigid_bike"));
        Get("Fail").SetActive(true);
        Application.Frame();
        Assert.True(Shown("InstantPage"));
    }

    [Fact]
    public void FailPageButtons()
    {
        Load("Level 1");
        Get("Fail").SetActive(true);
        Click("Fail", "WatchVideo_200coinsClick");
        Assert.Equal(210, GameManager.SavedCoins);
        Assert.Equal("210", Text("FailCoins"));
        Click("Fail", "OnReplayClick");
        Assert.Equal("Menu", Application.loadedLevelName);
        Application.Frame();
        Assert.True(Shown("Levels"));
        Load("Level 1");
        Get("Fail").SetActive(true);
        Click("Fail", "OnHomeClick");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(Fail.failplayonce);
    }

    [Fact]
    public void FinishShowsTheCompletePageOnceAndUnlocksTheNextLevel()
    {
        Load("Level 1");
        // The second touch of Finish must add nothing: 10 + 100 = 110 coins and one completion
        // sound.
        Touch("Finish");
        Touch("Finish");
        Assert.True(Shown("Complete"));
        Assert.Equal(110, GameManager.SavedCoins);
        Assert.Equal("110", Text("CompleteCoins"));
        Assert.Equal(1, Count("plays levelcomplete"));
        Assert.Equal(2, GameManager.selectedlevel);
        Assert.Equal("1100000000000000000000000", PlayerPrefs.GetString("BMXRACERLEVELLOCKS"));
        Assert.True(Get("GreatJob").transform.localPosition.x > 0);
        Application.Run(AdManager.instance.LcAdDelay + 0.1f);
        Assert.Equal(0, Get("GreatJob").transform.localPosition.x);
        Assert.Contains("Ad: interstitial LC level 1 coins 110", log.ToString());
    }

    [Fact]
    public void FinishAtLevel25AdvancesNothingAndHidesNext()
    {
        // Finishing with selectedlevel at 25 is expected to leave it at 25, save no level locks
        // and keep Next hidden; replay then reloads Level 25.
        GameManager.selectedlevel = 25;
        Load("Level 25");
        Touch("Finish");
        Assert.Equal(25, GameManager.selectedlevel);
        Assert.False(PlayerPrefs.HasKey("BMXRACERLEVELLOCKS"));
        Assert.False(Shown("CompleteNext"));
        Click("Complete", "OnReplayClick");
        Application.Frame();
        Assert.Equal("Level 25", Application.loadedLevelName);
    }

    [Fact]
    public void CompletePageButtons()
    {
        Load("Level 1");
        Application.Frame();
        // CheckPoint0 is touched before the finish so that the replay can be seen to clear it,
        // leaving index -1 and the bike back at the origin.
        Touch("CheckPoint0");
        Touch("Finish");
        Click("Complete", "watchvid_200");
        Assert.Equal(310, GameManager.SavedCoins);
        Assert.Equal("310", Text("CompleteCoins"));
        Click("Complete", "OnReplayClick");
        Application.Frame();
        Assert.Equal("Level 1", Application.loadedLevelName);
        Assert.Equal(-1, CheckPointController.obj.TriggeredIndex());
        Assert.Equal(new Vector3(0, 0, 0), Position("rigid_bike"));
        Touch("Finish");
        Click("Complete", "OnNextClick");
        Application.Frame();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Shown("Levels"));
        Load("Level 2");
        Touch("Finish");
        Click("Complete", "OnHomeClick");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void BreakTriggerDropsTheBodyOnceAndCutsTheRopeEachTouch()
    {
        Load("Level 1");
        Get("rider").AddComponent<Collider>();
        Touch("Obstacle", "rider");
        Assert.True(Shown("Rope"));
        Touch("Obstacle");
        Assert.False(Shown("Rope"));
        Rigidbody body = Get("Wall1").GetComponent<Rigidbody>();
        Assert.True(body.useGravity);
        Assert.Equal(1, body.mass);
        // Run(1) is 50 frames; falling from rest, the body drops 9.81 * 0.02 * 0.02 * (1 + 2 + ...
        // + 50) = 9.81 * 0.0004 * 1275, about 5.0, in those frames alone, well below -1.
        Application.Run(1);
        Assert.True(Position("Wall1").y < -1);
        // Reactivating the rope shows that a later touch still cuts it; 6 s later both walls are
        // destroyed, so Get finds neither.
        Get("Rope").SetActive(true);
        Touch("Obstacle");
        Assert.False(Shown("Rope"));
        Application.Run(6);
        Assert.Null(Get("Wall1"));
        Assert.Null(Get("Wall2"));
    }

    [Fact]
    public void CraneSwingsAboutItsAxis()
    {
        Load("Level 1");
        Application.Frame();
        // After Start the arm is expected at 5 degrees about z, near -5 one second later and near
        // 5 after one more.
        Assert.Equal(5, Get("CraneArm").transform.localEulerAngles.z);
        Application.Run(1);
        Near(-5, Get("CraneArm").transform.localEulerAngles.z);
        Application.Run(1);
        Near(5, Get("CraneArm").transform.localEulerAngles.z);
    }

    [Fact]
    public void BikePaintTakesItsColor()
    {
        Load("Level 1");
        Application.Frame();
        Assert.Equal(Color.red, Get("BikePaint").GetComponent<UpgradeColors>().mat.color);
    }

    [Fact]
    public void PulseScalesTo1Point2AndBack()
    {
        Load("Level 1");
        Application.Frame();
        // Pulse is expected to reach 1.2 times its size in one second and to be back at 1 after
        // the next.
        Application.Run(1);
        Near(1.2f, Get("Pulse").transform.localScale.x);
        Application.Run(1);
        Near(1, Get("Pulse").transform.localScale.y);
    }

    [Fact]
    public void GarageShowsBikeOneUnlocked()
    {
        OpenGarage();
        Assert.Equal("10", Text("GarageCoins"));
        Assert.True(Shown("Bike1"));
        Assert.False(Shown("Bike2"));
        Assert.True(Shown("Unlocked1"));
        Assert.False(Shown("Locked1"));
        Assert.False(Get("Prev").GetComponent<Button>().interactable);
        Assert.True(Get("Next").GetComponent<Button>().interactable);
        Assert.False(Shown("HiddenInapp"));
        // Back starts above its place and is expected at y 0 within 2 s, which is 100 frames.
        Assert.True(Get("Back").transform.localPosition.y > 0);
        Application.Run(2);
        Assert.Equal(0, Get("Back").transform.localPosition.y);
        Assert.Contains("Ad: interstitial Upgrade level 0 coins 0", log.ToString());
    }

    [Fact]
    public void BrowseBikesOneAtATime()
    {
        OpenGarage();
        Click("Garage", "OnNextBikeClick");
        Assert.True(Shown("Bike2"));
        Assert.False(Shown("Bike1"));
        Assert.True(Shown("Locked2"));
        Assert.False(Shown("Lock1"));
        Assert.True(Shown("HiddenInapp"));
        Assert.Equal(1, Count("plays click"));
        // From bike 2, 18 clicks would reach 20, so the last click is expected to stay on bike 19,
        // where Next is disabled; 18 Prev clicks then return to bike 1.
        for (int i = 0; i < 18; i++) Click("Garage", "OnNextBikeClick");
        Assert.True(Shown("Bike19"));
        Assert.False(Get("Next").GetComponent<Button>().interactable);
        for (int i = 0; i < 18; i++) Click("Garage", "OnPrevBikeClick");
        Assert.True(Shown("Bike1"));
        Assert.False(Get("Prev").GetComponent<Button>().interactable);
        Assert.False(Shown("HiddenInapp"));
    }

    [Fact]
    public void BuyBikeWithTheExactPrice()
    {
        GameManager.SavedCoins = 500;
        OpenGarage();
        // The bike number arrives as the method's parameter; with exactly 500 coins the buy must
        // spend them all and set character 1 of the bike unlock string to '1'.
        Click("Garage", "OnBuyClick", 2);
        Assert.Equal(0, GameManager.SavedCoins);
        Assert.Equal('1', PlayerPrefs.GetString("BMXBIKEUNLOCKERSKEY")[1]);
        Assert.True(Shown("Unlocked2"));
        Assert.Equal("0", Text("GarageCoins"));
    }

    [Fact]
    public void BuyBikeWithTooFewCoinsOpensThePurchaseAndTakesNothing()
    {
        GameManager.SavedCoins = 1499;
        OpenGarage();
        // With 1499 coins the buy must fall through to BuyItem, which unlocks nothing, so the
        // coins and the saved unlocks stay as they were.
        Click("Garage", "OnBuyClick", 4);
        Assert.Equal(1499, GameManager.SavedCoins);
        Assert.False(PlayerPrefs.HasKey("BMXBIKEUNLOCKERSKEY"));
        Assert.Contains("Billing: item 1 not paid", log.ToString());
        Assert.Equal("1499", Text("GarageCoins"));
    }

    [Fact]
    public void SharingUnlocksBikesTwoAndFourThreeSecondsLater()
    {
        OpenGarage();
        Click("Garage", "ShareSecondBike");
        // 2.9 s is 145 frames and the next 0.2 s is 10 more, so the unlock must land between 2.9
        // and 3.1 s after the click.
        Application.Run(2.9f);
        Assert.False(Shown("Bike2"));
        Application.Run(0.2f);
        Assert.True(Shown("Unlocked2"));
        Click("Garage", "ShareFourthBike");
        Application.Run(3.1f);
        Assert.True(Shown("Unlocked4"));
        Assert.StartsWith("11010", PlayerPrefs.GetString("BMXBIKEUNLOCKERSKEY"));
    }

    [Fact]
    public void UnlockAllBikesUnlocksOneToFiveAndRedraws()
    {
        OpenGarage();
        Click("Garage", "OnNextBikeClick");
        // Called directly instead of by message, so no Frame follows; the redraw must happen
        // inside the call, while bike 2 is on show.
        Get("Garage").GetComponent<Upgrade>().UnlockAllBikes_int();
        Assert.StartsWith("111110", PlayerPrefs.GetString("BMXBIKEUNLOCKERSKEY"));
        Assert.True(Shown("Unlocked2"));
    }

    [Fact]
    public void RideLoadsHelpThenTheLevel()
    {
        OpenGarage();
        Click("Garage", "UsingBike", 3);
        Assert.Equal(3, GameManager.selectedbike);
        Assert.Equal("Help", Application.loadedLevelName);
        PlayerPrefs.SetString("bmxracerhelpkey", "keysetted");
        OpenGarage();
        Click("Garage", "UsingBike", 2);
        // With the help key set, the Loading page shows and the level loads after about 1 s: still
        // Menu at 0.9 s and Level 1 by 1.1 s.
        Assert.True(Shown("Loading"));
        Application.Run(0.9f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Application.Run(0.2f);
        Assert.Equal("Level 1", Application.loadedLevelName);
        GameManager.selectedlevel = 4;
        OpenGarage();
        Click("Garage", "UsingBike", 1);
        Assert.Equal("Level 4", Application.loadedLevelName);
    }

    [Fact]
    public void HelpFadesInThenSavesTheKeyAndLoadsTheLevel()
    {
        Load("Help");
        // After 1 s the image is expected to be partly visible with no key saved; by 2.5 s the key
        // is saved and Level 1 is loaded.
        Application.Run(1);
        Assert.True(Get("HelpImage").GetComponent<Image>().color.a > 0);
        Assert.False(PlayerPrefs.HasKey("bmxracerhelpkey"));
        Application.Run(1.5f);
        Assert.True(PlayerPrefs.HasKey("bmxracerhelpkey"));
        Assert.Equal("Level 1", Application.loadedLevelName);
    }

    [Fact]
    public void GarageBackAndCoinsButtons()
    {
        OpenGarage();
        Click("Garage", "OnBackClick");
        Assert.False(Shown("Garage"));
        Assert.True(Shown("Levels"));
        OpenGarage();
        Click("Garage", "OnCoinsClick");
        Assert.False(Shown("Garage"));
        Assert.True(Shown("Shop"));
        Assert.Same(Get("Garage"), UIManager.Instance.PrevPage);
    }

    [Fact]
    public void MenuOpensOnTheLevelListOnlyOnceAfterExternalload()
    {
        UIManager.Externalload = UIManager.DefaultPage.showLevels;
        Load("Menu");
        Application.Frame();
        Assert.True(Shown("Levels"));
        // UIManager.Start sets Externalload back to none before it opens the list, so a second
        // menu load opens with the list hidden.
        Load("Menu");
        Application.Frame();
        Assert.False(Shown("Levels"));
    }
}

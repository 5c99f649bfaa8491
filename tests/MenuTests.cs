/*
 * Drives the menu scene through SceneTest: each test sets the platform and saved values, opens
 * Scenes.Menu, fires click handlers by name, then checks the captured console text, scene objects,
 * GameData and the sign-in and store state. The base constructor resets that state before every
 * test. Time passes only through Host.Run, so the seconds given to Open and Click decide which
 * delayed effects have happened when an assertion runs.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Each row gives a platform, a saved login flag, the login sprite name expected on that device
    /// and a console line only that device's setup writes; on the Linux row no sprite is set, so
    /// the null-conditional yields null.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.Android, 0, "loginGoogleBTN", "[play games] activated")]
    [InlineData(RuntimePlatform.IPhonePlayer, 1, "logoutGameCenterBTN", "completion banner on")]
    [InlineData(RuntimePlatform.LinuxPlayer, 1, null, "[music]")]
    public void MenuOpensWithSavedVolumeAndLoginSpriteForDevice(RuntimePlatform device, int loggedIn, string sprite, string deviceLine)
    {
        // Platform and saved values must be in place before Open, because the scene reads them
        // while it starts.
        Application.platform = device;
        PlayerPrefs.SetFloat("audioVolume", 0.5f);
        Saved("isLoggedIn", loggedIn);
        Open(Scenes.Menu);

        Assert.Contains("[animation] MainMenu: MainMenuSlideOn", Shown);
        Assert.Contains("[music] musicIntro looping at volume 0.5", Shown);
        Assert.Contains(deviceLine, Shown);
        Assert.Equal(0.5f, Find<Slider>("AudioSlider").value);
        Assert.Equal(sprite, Find<Image>("LoginButton").sprite?.name);
    }

    [Fact]
    public void PanelsOpenScrollCreditsAndBackParksThemAll()
    {
        Open(Scenes.Menu);
        Click("SelectClick");
        Assert.True(OnScreen("SelectMenu"));
        Assert.False(OnScreen("MainMenu"));

        // The 0.4 s wait leaves the credit scroll unstarted and the next 0.1 s starts it, so the
        // scroll begins between 0.4 and 0.5 s after the click.
        Click("OptionsClick", 0.4f);
        Assert.DoesNotContain("CreditScroll", Shown);
        Host.Run(0.1f);
        Assert.Contains("[animation] CreditText: CreditScroll", Shown);

        Click("BackClick");
        // OnScreen counts an object as off screen once its x is -1000 or less.
        Assert.False(OnScreen("SelectMenu") || OnScreen("AchievMenu") || OnScreen("OptionsMenu"));
        Assert.True(OnScreen("MainMenu"));
    }

    [Fact]
    public void AchievementListShowsEachAchievementOnceWhenOpenedAgain()
    {
        // A saved value of 5 on index 0 shows as "Achievement 1: 5/10 (50%)", so the list numbers
        // entries from 1.
        Saved("achievValue0", 5);
        Open(Scenes.Menu);
        Click("AchievClick");
        Transform list = GameObject.Find("AchievScrollPanel").transform;
        Assert.Equal(35, list.childCount);
        Assert.Equal("Achievement 1: 5/10 (50%)", list.GetChild(0).GetComponent<Text>().text);

        // After Back the list is emptied within 0.2 s, so opening it again gives 35 rows rather
        // than 70.
        Click("BackClick", 0.2f);
        Assert.Equal(0, list.childCount);
        Click("AchievClick");
        Assert.Equal(35, list.childCount);
    }

    [Fact]
    public void SliderSetsMusicVolumeATenthOfASecondLater()
    {
        Open(Scenes.Menu);
        // After 0.05 s the volume is still 1; after another 0.1 s it is 0.4, so the slider value
        // takes effect between 0.05 and 0.15 s.
        Click("AudioSlide=0.4", 0.05f);
        Assert.Equal(1f, Find<AudioSource>("MainCanvas").volume);
        Host.Run(0.1f);
        Assert.Equal(0.4f, gd.audioVolume);
        Assert.Equal(0.4f, Find<AudioSource>("MainCanvas").volume);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "https://play.google.com/store/apps/details?id=com.")]
    [InlineData(RuntimePlatform.IPhonePlayer, "https://itunes.apple.com/us/app/")]
    [InlineData(RuntimePlatform.LinuxPlayer, "https://www.CysaDex.com")]
    public void StoreLinksOpenThePageForTheDevice(RuntimePlatform device, string page)
    {
        Application.platform = device;
        Open(Scenes.Menu);
        foreach (string link in new[] { "CosmicClick", "CandyClick", "PCClick", "PicClick" }) Click(link);
        // Splitting on a marker gives one more piece than it has matches, so four matches mean
        // each store link opened the device's page once.
        Assert.Equal(4, Shown.Split("[url] " + page).Length - 1);

        foreach (string link in new[] { "WebClick", "FBClick", "TwitterClick", "GoogleClick" }) Click(link);
        // The four social links add four more url lines to the four from the store links, for
        // eight.
        Assert.Equal(8, Shown.Split("[url] ").Length - 1);
    }

    [Fact]
    public void LoginSyncsAchievementsByTheirRulesAndLogoutSignsOut()
    {
        // Steps 7 on index 0 are reported as steps, 1 on index 6 and 100 on index 31 unlock, 0 on
        // index 9 does not, and index 30 is not sent at all.
        foreach (var (index, value) in new[] { (0, 7), (6, 1), (9, 0), (30, 9), (31, 100) }) Saved("achievValue" + index, value);
        Open(Scenes.Menu);
        Click("LoginClick");
        var achievements = PlayGamesPlatform.Instance.achievements;
        Assert.True(gd.isLoggedIn);
        Assert.Equal("logoutGoogleBTN", Find<Image>("LoginButton").sprite.name);
        Assert.Equal(7, achievements["achievement_0"].CurrentSteps);
        Assert.True(achievements["achievement_6"].IsUnlocked);
        Assert.False(achievements["achievement_9"].IsUnlocked);
        Assert.False(achievements.ContainsKey("achievement_30"));
        Assert.True(achievements["achievement_31"].IsUnlocked);

        // A second LoginClick while signed in signs out and restores the login sprite.
        Click("LoginClick");
        Assert.False(gd.isLoggedIn);
        Assert.Contains("[sign-in] signed out", Shown);
        Assert.Equal("loginGoogleBTN", Find<Image>("LoginButton").sprite.name);
    }

    [Fact]
    public void IosSyncReportsPercentsAndUnlocksOnlyWhatIsDone()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        // Percents are derived from saved values: 5 on index 0 gives 50, 10 on index 30 gives 100,
        // 0 on index 6 gives 0, and 99 on index 31 is not reported.
        foreach (var (index, value) in new[] { (0, 5), (6, 0), (30, 10), (31, 99) }) Saved("achievValue" + index, value);
        Open(Scenes.Menu);
        Click("LoginClick");
        Assert.Equal("logoutGameCenterBTN", Find<Image>("LoginButton").sprite.name);
        Assert.Equal(50.0, Social.progress["0"]);
        Assert.Equal(0.0, Social.progress["6"]);
        Assert.Equal(100.0, Social.progress["30"]);
        Assert.False(Social.progress.ContainsKey("31"));
    }

    [Fact]
    public void FailedSignInChangesNothing()
    {
        Social.signInFails = true;
        Open(Scenes.Menu);
        Click("LoginClick");
        Click("ShowOnlineAchievClick");
        Assert.False(gd.isLoggedIn);
        Assert.Equal("loginGoogleBTN", Find<Image>("LoginButton").sprite.name);
        Assert.Empty(PlayGamesPlatform.Instance.achievements);
    }

    [Fact]
    public void ShowOnlineAchievementsSignsInFirstThenShowsTheList()
    {
        Open(Scenes.Menu);
        // The first click only signs in; the achievements screen opens on the second click.
        Click("ShowOnlineAchievClick");
        Assert.True(gd.isLoggedIn);
        Assert.Equal("logoutGoogleBTN", Find<Image>("LoginButton").sprite.name);
        Assert.DoesNotContain("[achievements screen]", Shown);
        Click("ShowOnlineAchievClick");
        Assert.Contains("[achievements screen]", Shown);
    }

    [Fact]
    public void RestorePurchaseSavesWhatTheStoreAnswers()
    {
        Open(Scenes.Menu);
        Click("RestorePurchase");
        Assert.False(gd.purchaseMade);
        // The file itself is read so the value is shown to be written to disk, not only held in
        // memory.
        Assert.Contains("purchaseMade=0", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));

        Store.bought = true;
        Click("RestorePurchase");
        Assert.True(gd.purchaseMade);
        // Restart moves the save folder, so the new run sees only what reached the file.
        Restart(Scenes.Menu);
        Assert.True(gd.purchaseMade);
    }

    [Fact]
    public void CoinCounterShowsTheCoinsEveryFrame()
    {
        Saved("ChaosCoinAmount", 42);
        Open(Scenes.Menu);
        Assert.Equal("42", Find<Text>("CoinAmount").text);
        // Changing the in-memory amount without saving shows the label reads GameData each frame.
        gd.ChaosCoinAmount = 7;
        Host.Run(0.05f);
        Assert.Equal("7", Find<Text>("CoinAmount").text);
    }

    [Fact]
    public void CoinTwinklesFromFaintToBrighter()
    {
        Open(Scenes.Menu);
        Image coin = Find<Image>("GoldCoinImage");
        Assert.Equal(0.3f, coin.color.a, 3);
        float brightest = 0;
        // 210 frames of 0.05 s give 10.5 s for the alpha to rise from 0.3 to its peak of 0.45.
        for (int frame = 0; frame < 210; frame++)
        {
            Host.Run(0.05f);
            brightest = System.Math.Max(brightest, coin.color.a);
        }
        Assert.Equal(0.45f, brightest, 3);
    }
}

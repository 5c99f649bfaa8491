/*
 * Drives the game scene through its button handlers and checks GameData, the on-screen texts and
 * the console lines. Every test here opens a game scene, many after a Saved call, then clicks and
 * inspects the result. Ad readiness and result, the logged-in flag and the game mode are switched
 * directly between clicks.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : SceneTest
{
    /// <summary>
    /// Reads the tiles in LetterWindow's child order; GameObject.Find reaches LetterWindow only
    /// while it is active.
    /// </summary>
    SelectLetterBTN[] Tiles()
    {
        Transform row = GameObject.Find("LetterWindow").transform;
        return Enumerable.Range(0, row.childCount).Select(i => row.GetChild(i).GetComponent<SelectLetterBTN>()).ToArray();
    }

    [Fact]
    public void TilesCarryTheAnswerPaddedToSixteenInOrder()
    {
        // LevelDone 2 selects LevelAnswers[2], ICE CREAM, through WhichPic (2 % 5 = 2).
        Saved("LevelDone", 2);
        Open(Scenes.Game);
        SelectLetterBTN[] tiles = Tiles();
        Assert.Equal(Enumerable.Range(1, 16), tiles.Select(t => t.letOrderNum));
        var padding = tiles.Select(t => t.whichLetter).ToList();
        // Each answer character, the space included, is struck from the list once; the seven tiles
        // left over must be capital letters.
        foreach (char c in "ICE CREAM") Assert.True(padding.Remove(c));
        Assert.All(padding, c => Assert.InRange(c, 'A', 'Z'));
        foreach (SelectLetterBTN tile in tiles)
        {
            // A space expects sprite slot 26 and a letter its alphabet index, so 'C' expects
            // LetterImages[2].
            int index = tile.whichLetter == ' ' ? 26 : tile.whichLetter - 'A';
            Assert.Same(gd.LetterImages[index], tile.GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void HintPanelOpensAndCloses()
    {
        Open(Scenes.Game);
        Click("HintOpenClick");
        Assert.True(OnScreen("HintPanel"));
        Click("HintCloseClick");
        Assert.False(OnScreen("HintPanel"));
    }

    [Fact]
    public void HintForTenCoinsRevealsLettersFromTheSecondAndIsSaved()
    {
        Saved("ChaosCoinAmount", 25);
        Open(Scenes.Game);
        Click("HintCoinClick");
        Assert.Equal(15, gd.ChaosCoinAmount);
        Assert.True(gd.hintUsed1);
        // One coin hint counts a step on each of achievements 18, 19 and 20.
        Assert.Equal(new[] { 1, 1, 1 }, gd.achievValue.Skip(18).Take(3));
        Assert.Equal("", Find<Text>("AnswerRow").text);

        Click("HintCoinClick");
        // With two hint flags set, AnswerWrong shows SUNFLOWER's first two letters padded with
        // underscores to its nine characters.
        Assert.Equal("SU_______", Find<Text>("AnswerRow").text);

        Restart(Scenes.Game);
        // Two hints at ten coins each: 25 - 20 = 5, and the flags and counts come back after the
        // restart.
        Assert.Equal(5, gd.ChaosCoinAmount);
        Assert.True(gd.hintUsed2);
        Assert.Equal(2, gd.achievValue[20]);

        // Five coins are too few for a third hint: an error sound plays and nothing is spent or
        // set.
        Click("HintCoinClick");
        Assert.Contains("[sound] sfxError", Shown);
        Assert.Equal(5, gd.ChaosCoinAmount);
        Assert.False(gd.hintUsed3);
    }

    [Fact]
    public void HintReportsAchievementsOnlyWhenLoggedIn()
    {
        Saved("ChaosCoinAmount", 20);
        Open(Scenes.Game);
        Click("HintCoinClick");
        // Not logged in, so no achievement record is created.
        Assert.Empty(PlayGamesPlatform.Instance.achievements);

        gd.isLoggedIn = true;
        Click("HintCoinClick");
        Assert.True(PlayGamesPlatform.Instance.achievements["achievement_18"].IsUnlocked);
        Assert.Equal(1, PlayGamesPlatform.Instance.achievements["achievement_19"].CurrentSteps);
    }

    [Fact]
    public void AnswerForFiftyCoinsShowsTheAnswer()
    {
        Saved("ChaosCoinAmount", 50);
        Open(Scenes.Game);
        Assert.Null(GameObject.Find("AnswerText"));
        Click("HintAnswerClick");
        Assert.Equal("SUNFLOWER", Find<Text>("AnswerText").text);
        Assert.Equal(0, gd.ChaosCoinAmount);
    }

    [Fact]
    public void VideoHintRewardsOnlyAFinishedVideo()
    {
        Advertisement.ready = false;
        Open(Scenes.Game);
        Assert.Equal("Waiting to Find Video", Find<Text>("VideoHintText").text);
        Click("HintVideoClick");
        Assert.DoesNotContain("[ad]", Shown);

        Advertisement.ready = true;
        Advertisement.result = ShowResult.Skipped;
        // Two frames of 0.05 s let the label follow the ad becoming ready.
        Host.Run(0.1f);
        Assert.Equal("Watch a Video for a Free Hint", Find<Text>("VideoHintText").text);
        Click("HintVideoClick");
        Assert.False(gd.hintUsed1);

        Advertisement.result = ShowResult.Finished;
        Click("HintVideoClick");
        Assert.True(gd.hintUsed1);
    }

    [Fact]
    public void TimeForTenCoinsOnlyInTimedMode()
    {
        Saved("ChaosCoinAmount", 20);
        Open(Scenes.Game);
        Click("TimeCoinClick");
        Assert.Equal(20, gd.ChaosCoinAmount);
        Assert.Equal(2, Find<GameUiSetup>("Main Canvas").Minutes);

        gd.GameMode = 2;
        // Scenes.Click delivers the click without running a frame, so Update's countdown has not
        // yet taken anything and Seconds is exactly 0 + 30.
        Scenes.Click("TimeCoinClick");
        Assert.Equal(10, gd.ChaosCoinAmount);
        Assert.Equal(30f, Find<GameUiSetup>("Main Canvas").Seconds);
    }

    [Fact]
    public void TimeForAVideoOnlyInTimedMode()
    {
        Open(Scenes.Game);
        Click("TimeVideoClick");
        Assert.DoesNotContain("[ad]", Shown);

        gd.GameMode = 2;
        Scenes.Click("TimeVideoClick");
        Assert.Contains("[ad] rewardedVideo video: Finished", Shown);
        Assert.Equal(30f, Find<GameUiSetup>("Main Canvas").Seconds);
    }

    [Fact]
    public void ClockCountsDownInTimedModeAndStopsAtZero()
    {
        Saved("GameMode", 2);
        Open(Scenes.Game);
        GameUiSetup clock = Find<GameUiSetup>("Main Canvas");
        // On the first counting frame from 2:00, 0 - 0.05 is below zero, so Minutes drops to 1 and
        // Seconds becomes 59.95.
        Host.Run(1f);
        Assert.Equal("1:58", clock.timerText.text);
        // With no minutes left, Seconds is held at 0 once it drops below zero, so the clock stays
        // at 0:00.
        clock.Minutes = 0;
        Host.Run(60f);
        Assert.Equal("0:00", clock.timerText.text);
    }
}

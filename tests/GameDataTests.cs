/*
 * Checks GameData's percent cap (20 of 10 gives 100) and the puzzle index wrap (level 5, with five
 * answers, gives 0).
 */
using Xunit;

public class GameDataTests : SceneTest
{
    [Fact]
    public void AchievementPercentIsCappedAtAHundred()
    {
        Open(Scenes.Menu);
        Assert.Equal(50.0, gd.GetAchievPer(5, 10));
        Assert.Equal(100.0, gd.GetAchievPer(20, 10));
    }

    [Fact]
    public void PuzzlesStartOverAfterTheLastAnswer()
    {
        Open(Scenes.Game);
        Assert.Equal(1, gd.WhichPic(1));
        Assert.Equal(0, gd.WhichPic(gd.LevelAnswers.Length));
    }
}

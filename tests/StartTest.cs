/*
 * Starts a fresh Host on the title screen, presses Start and expects the main game with its texts.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTest
{
    [Fact]
    public void TitleStartButtonOpensMainGameWithItsTexts()
    {
        var host = new Host();
        Assert.Contains("texts: HIGH SCORE 0 | START | END", host.Screen());

        Assert.True(host.Run("button Start"));
        string screen = host.Screen();
        Assert.StartsWith("== MainGame", screen);
        Assert.Contains("texts: LEVEL : 0 | SCORE : 0 (yellow) | HIGH SCORE : 0", screen);
    }
}

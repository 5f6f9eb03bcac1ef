/*
 * Checks Formula's helpers directly, without a running game: the per-level growth step, the
 * minute:second timer text, and coin text with unit codes and commas.
 */
using Xunit;

/// <summary>
/// The number and time strings every panel shows, and the level formula prices, attack and
/// ranks rest on.
/// </summary>
public class FormulaTests
{
    [Fact]
    public void CalculateAppliesTheStepOncePerLevelAndTruncates()
    {
        // Each level multiplies by the step and adds the last argument: 10, then 10·2+1 = 21, then
        // 21·2+1 = 43. With no addition, 100·1.07·1.07 = 114.49 truncates to 114.
        Assert.Equal(10, Formula.Calculate(0, 10, 2, 1));
        Assert.Equal(21, Formula.Calculate(1, 10, 2, 1));
        Assert.Equal(43, Formula.Calculate(2, 10, 2, 1));
        Assert.Equal(114, Formula.Calculate(2, 100, 1.07f, 0));
    }

    [Fact]
    public void TimeStringsPadSecondsAndSplitMinutes()
    {
        // Seconds are truncated and padded to two digits, so 5.7 gives 0:05.
        Assert.Equal("0:05", Formula.GetStringTime(5.7f));
        Assert.Equal("0:45", Formula.GetStringTime(45f));
        Assert.Equal("2:00", Formula.GetStringTime(120f));
        Assert.Equal("2:05", Formula.GetStringTime(125f));
    }

    [Fact]
    public void MoneyStringsStepThroughTheUnitCodes()
    {
        Assert.Equal("999", Formula.GetStringMoney(999));
        // Each thousandfold step moves one unit code: 1500 is 1.5a and 1500000 is 1.5b. Below 1000
        // there is no code.
        Assert.Equal("1.5a", Formula.GetStringMoney(1500));
        Assert.Equal("1.5b", Formula.GetStringMoney(1500000));
        Assert.Equal("", Formula.GetStringMoneyCodes(999));
        Assert.Equal("b", Formula.GetStringMoneyCodes(1500000));
        Assert.Equal("1,500", Formula.AddCommaMoney(1500));
        Assert.Equal("2,000", Formula.AddCommaMoney(2000));
        Assert.Equal("1,234", Formula.AddCommaMoney(1234567));
    }
}

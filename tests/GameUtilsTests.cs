/*
 * Tests GameUtils, which holds amounts as List<int> of base-1000 parts, lowest part first. The
 * tests cover conversion to and from numbers and digit strings, carry and borrow, a negative
 * result, scaling by a factor, comparison, and the short text form with units.
 */
using System.Collections.Generic;
using Xunit;

public class GameUtilsTests
{
    [Fact]
    public void NumbersAndDigitStringsSplitIntoPartsOfThreeDigitsLowestFirst()
    {
        Assert.Equal(new List<int> { 567, 234, 1 }, GameUtils.NumToList(1234567));
        Assert.Equal(1234567, GameUtils.ListToNum(new List<int> { 567, 234, 1 }));
        Assert.Equal(new List<int> { 0 }, GameUtils.NumToList(0));
        // config money columns: digit strings, some with a trailing space
        Assert.Equal(new List<int> { 0, 1 }, GameUtils.StrToList("1000 "));
        // Fourteen digits split from the right into 000, 000, 000, 700 and 99.
        Assert.Equal(new List<int> { 0, 0, 0, 700, 99 }, GameUtils.StrToList("99700000000000 "));
    }

    [Fact]
    public void AddCarriesAndSubBorrowsAcrossParts()
    {
        Assert.Equal(new List<int> { 0, 0, 1 }, GameUtils.Add(GameUtils.NumToList(999999), new List<int> { 1 }));
        Assert.Equal(new List<int> { 999, 999 }, GameUtils.Sub(GameUtils.NumToList(1000000), new List<int> { 1 }));
        Assert.Equal(new List<int> { 0 }, GameUtils.Sub(new List<int> { 5, 1 }, new List<int> { 5, 1 }));
    }

    [Fact]
    public void SubBelowZeroGivesANegativeMostSignificantPart()
    {
        // 500 minus 2000 leaves the sign on the top part; the total reads -1500 and shows as
        // "-1.50K".
        List<int> result = GameUtils.Sub(new List<int> { 500 }, GameUtils.NumToList(2000));
        Assert.True(result[result.Count - 1] < 0);
        Assert.Equal(-1500, GameUtils.ListToNum(result));
        Assert.Equal("-1.50K", GameUtils.ListToStr(result));
    }

    [Fact]
    public void MultScalesByAFactorAndRoundsDown()
    {
        Assert.Equal(new List<int> { 468 }, GameUtils.Mult(GameUtils.StrToList("520"), 1 - 0.1f));
        Assert.Equal(61728, GameUtils.ListToNum(GameUtils.Mult(GameUtils.NumToList(123456), 0.5f)));
        Assert.Equal(new List<int> { 0, 0, 1 }, GameUtils.Mult(GameUtils.NumToList(500000), 2));
        // 1001 times 1.0003 is about 1001.3, and rounding down gives 1001.
        Assert.Equal(1001, GameUtils.ListToNum(GameUtils.Mult(GameUtils.NumToList(1001), 1.0003f)));
    }

    [Fact]
    public void CompareIsTrueWhenTheFirstIsAtLeastTheSecond()
    {
        Assert.True(GameUtils.Compare(GameUtils.NumToList(1000), new List<int> { 999 }));
        // The second argument may be a long, and equal values count as true: {0, 1} is 1000.
        Assert.True(GameUtils.Compare(new List<int> { 0, 1 }, 1000));
        // {999, 1} is 1999, which is less than 2000.
        Assert.False(GameUtils.Compare(new List<int> { 999, 1 }, new List<int> { 0, 2 }));
        Assert.False(GameUtils.Compare(new List<int> { 0 }, new List<int> { 1 }));
    }

    /// <summary>
    /// The short form keeps the top part plus the next part's first two digits, truncated, so
    /// 123456 gives 123.45K. Units go K, M, B, T, then aa, ab.
    /// </summary>
    [Theory]
    [InlineData("0", "0")]
    [InlineData("999", "999")]
    [InlineData("1000", "1.00K")]
    [InlineData("123456", "123.45K")]
    [InlineData("1234567", "1.23M")]
    [InlineData("2500000000", "2.50B")]
    [InlineData("99700000000000", "99.70T")]
    [InlineData("1000000000000000", "1.00aa")]
    [InlineData("12345000000000000000", "12.34ab")]
    public void ShortFormKeepsTheTopPartTwoDecimalsAndAUnit(string digits, string str)
    {
        Assert.Equal(str, GameUtils.StrToStr(digits));
        long num;
        // The 20-digit row is larger than long.MaxValue, so TryParse fails and only StrToStr is
        // checked for it.
        if (long.TryParse(digits, out num))
        {
            Assert.Equal(str, GameUtils.NumToStr(num));
        }
    }
}

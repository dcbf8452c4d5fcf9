/*
 * Checks Constants' rules on fresh prefs: coins start at 100 and a negative amount reads back as
 * 0, sound defaults on, every ItemId has a name, RemoveAdds starts false, only level 0 starts
 * open, UnlockNextLevel returns true only the first time, and stars are capped at three.
 */
using System;
using Xunit;

public class ConstantsTests : Fresh
{
    [Fact]
    public void CoinsSoundNamesAndAdsKeepTheirRules()
    {
        Assert.Equal(100, Constants.Coins);
        Constants.Coins = -5;
        Assert.Equal(0, Constants.Coins);
        Assert.True(Constants.IsSound);
        Constants.IsSound = false;
        Assert.False(Constants.IsSound);
        Assert.Equal(Enum.GetNames(typeof(Constants.ItemId)).Length, Constants.itemName.Count);
        Assert.False(Constants.RemoveAdds);
        Constants.RemoveAdds = true;
        Assert.True(Constants.RemoveAdds);
    }

    [Fact]
    public void LevelZeroIsOpenAndTheNextUnlocksOnce()
    {
        Assert.False(Constants.isLevelLocked(0));
        Assert.True(Constants.isLevelLocked(1));
        Assert.True(Constants.UnlockNextLevel(0));
        Assert.False(Constants.UnlockNextLevel(0));
        Assert.False(Constants.isLevelLocked(1));
        Assert.True(Constants.isLevelLocked(2));
    }

    [Fact]
    public void StarsAreCappedAtThree()
    {
        Constants constants = new Constants();
        Assert.Equal(3, constants.setLevelStars(4, 5));
        Assert.Equal(3, constants.GetLevelStars(4));
    }

    [Fact]
    public void AssigningXpAddsAndRaisesTheRank()
    {
        Assert.Equal(1, Constants.playerLevel);
        // Assigning playerXP adds to it: 150 gives rank 2, adding 160 more makes 310 and rank 3,
        // and 5,000,000 gives rank 11.
        Constants.playerXP = 150;
        Assert.Equal(2, Constants.playerLevel);
        Constants.playerXP = 160;
        Assert.Equal(310, Constants.playerXP);
        Assert.Equal(3, Constants.playerLevel);
        Constants.playerXP = 5000000;
        Assert.Equal(11, Constants.playerLevel);
    }
}

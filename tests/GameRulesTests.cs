using System.Linq;
using UnityEngine;
using Xunit;
using Pack = GameScript.eLvlPack;

public class GameRulesTests : World
{
    readonly GameScript game = new GameObject("Scripts").AddComponent<GameScript>();

    [Fact]
    public void StarsFollowEachPacksThresholds()
    {
        Assert.Equal(0, game.GetLevelRating(Pack.eAPack, 0, 150));
        PlayerPrefs.SetInt("ALV0", 1);
        PlayerPrefs.SetInt("ALV9", 1);
        PlayerPrefs.SetInt("BLV2", 1);
        Assert.Equal(new[] { 0, 3, 2, 1, 0 }, new[] { 0, 199, 200, 400, 600 }.Select(t => game.GetLevelRating(Pack.eAPack, 0, t)));
        Assert.Equal(new[] { 3, 1 }, new[] { 1099, 2499 }.Select(t => game.GetLevelRating(Pack.eAPack, 9, t)));
        Assert.Equal(2, game.GetLevelRating(Pack.eBPack, 2, 700));
        Assert.Equal(0, game.GetLevelRating(Pack.eBPack, 0, 100));
        Assert.Equal(0, game.GetLevelRating(Pack.eAPack, 2, 700));

        // Without a time given, the saved best is rated.
        PlayerPrefs.SetInt("ATIME9", 1500);
        Assert.Equal(2, game.GetLevelRating(Pack.eAPack, 9));
        Assert.Equal(0, game.GetLevelRating(Pack.eAPack, 0));
        Assert.Equal(0, game.GetLevelRating(Pack.eCPack, 0, 100));
        Assert.Equal(0, game.GetLevelRating(Pack.eDPack, 0, 100));
    }

    [Fact]
    public void WinningUnlocksTheNextLevelOfItsOwnPackOnly()
    {
        game.currentLevel = 3;
        game.UnlockNextLevel();
        Assert.Equal(1, PlayerPrefs.GetInt("ALV4"));
        Assert.Equal(0, PlayerPrefs.GetInt("BLV4"));

        game.currentPack = Pack.eBPack;
        game.currentLevel = 0;
        game.UnlockNextLevel();
        Assert.Equal(1, PlayerPrefs.GetInt("BLV1"));

        game.currentLevel = 9;
        game.UnlockNextLevel();
        Assert.Equal(-1, PlayerPrefs.GetInt("BLV10", -1));
    }
}

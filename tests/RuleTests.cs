/*
 * Checks the rules the jobs rest on: the weighted rarity pick, loading and resizing an old save,
 * box payment and the lock across restarts, ads that end early or fail to load, and achievement
 * tiers. Some tests restart or start again partway through to see what is kept.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void RandomRarityWalksTheRunningSumAndGivesMinusOneAboveAShortTotal()
    {
        float[] weights = { 50, 30, 15 };
        for (int seed = 0; seed < 300; seed++)
        {
            // Each seed is set twice: once to read the roll and again so that the pick draws the
            // same roll. The weights 50, 30 and 15 sum to only 95, so a roll of 96 gives -1.
            Random.InitState(seed);
            float roll = Random.Range(0f, 100);
            Random.InitState(seed);
            int expected = roll <= 50 ? 0 : roll <= 80 ? 1 : roll <= 95 ? 2 : -1;
            Assert.Equal(expected, RandomRarity.GetRandomRarity(weights));
        }
        // The two zero weights are passed over and the whole 100 falls to index 2.
        Assert.Equal(2, RandomRarity.GetRandomRarity(new float[] { 0, 0, 100 }));
    }

    [Fact]
    public void DateSystemResizesAnOldSaveAndWritesItOnPause()
    {
        // An old save with 20 brawlers is padded with zeros to 26 at start. The file written then
        // holds 20 achievements of 3 states each.
        var old = new information { version = 1, name = "Old", brawlers = Enumerable.Range(1, 20).ToArray() };
        File.WriteAllText(SaveFile, JsonUtility.ToJson(old));
        Start();
        var written = JsonUtility.FromJson<information>(File.ReadAllText(SaveFile));
        Assert.Equal(Enumerable.Range(1, 20).Concat(new int[6]), Save.brawlers);
        Assert.Equal(("Old", 26, 20), (written.name, written.brawlers.Length, written.achive.Count));
        Assert.All(written.achive, achive => Assert.Equal(3, achive.state.Count));
        Save.coins = 4321;
        // Pausing writes the current save to disk.
        Host.Pause();
        Assert.Equal(4321, JsonUtility.FromJson<information>(File.ReadAllText(SaveFile)).coins);
    }

    [Fact]
    public void OpenBoxChargesOnlyWhatIsThereCountsByKindAndKeepsTheLock()
    {
        Enter();
        Save.gems = 20;
        Tap("BIG BOX");
        Assert.True(Notified("Rowan, you do not have enough gems in your account"));
        Assert.Equal((20, 0, false), (Save.gems, Save.AllBoxes, Shown("BoxPanel")));
        Tap("BOX");
        Assert.True(Notified("Rowan, you do not have enough coins in your account"));
        Save.gems = 200;
        Tap("MEGA BOX");
        Assert.Equal((120, 1, 1, 0, 0), (Save.gems, Save.AllBoxes, Save.MegaBoxes, Save.BigBoxes, Save.DefaultBoxes));
        // A second Open while a box is in progress charges no gems and counts no box.
        Find<OpenBox>("BoxOpening").Open(Assets.boxes[1]);
        Assert.Equal((120, 1), (Save.gems, Save.AllBoxes));

        // The lock survives restarts: 4 at start, 1 after 2.5 s and a restart, then gone with the
        // preference at 0 after 2.5 s more.
        PlayerPrefs.SetInt("Box", 4);
        Restart();
        Assert.Equal("4", Text("BoxLock"));
        Host.Wait(2.5f);
        Restart();
        Assert.Equal("1", Text("BoxLock"));
        Host.Wait(2.5f);
        Assert.Equal((false, 0), (Shown("BoxLock"), PlayerPrefs.GetInt("Box")));
    }

    [Fact]
    public void AVideoClosedEarlyOrNotLoadedPaysNothingAndFreesTheAdBox()
    {
        Enter();
        Tap("ADS");
        Host.Frames(2);
        // Closing the video early pays nothing and sends a notice. Asking again and closing again
        // still adds no box.
        Tap("Close ad");
        Host.Frames(2);
        Assert.True(Notified("Rowan, You have not watched the ad until the end, the chest will not be issue!"));
        Tap("ADS");
        Assert.True(Shown("Rewarded video"));
        Tap("Close ad");
        Host.Frames(2);
        Assert.Equal((0, 0), (Save.AdsBoxes, Save.AllBoxes));

        Tap("free coins");
        Host.Frames(2);
        Tap("Close ad");
        Host.Frames(2);
        Assert.True(Notified("Rowan, You have not watched the ad until the end, the gold will not be issue!"));
        int coins = Save.coins;
        Tap("free gems");
        Host.Wait(6);
        Assert.Equal(50, Save.gems);
        Assert.InRange(Save.coins - coins, 18, 21);

        // With no ads, the request fails with a notice and no box stays marked open, so the basic
        // box can still be bought.
        Start(noAds: true);
        Enter();
        Tap("ADS");
        Assert.True(Notified("Rowan, An error occurred while trying to download ads"));
        Assert.False(Find<OpenBox>("BoxOpening").isOpenBox);
        Save.coins = 100;
        Tap("BOX");
        Assert.Equal(1, Save.DefaultBoxes);
    }

    [Fact]
    public void AchievementTiersNotifyOnceCapTheValueAndStayGiven()
    {
        Enter();
        (Save.DefaultBoxes, Save.BigBoxes) = (1, 60);
        Host.Frames(3);
        Assert.Equal("2", Text("Achievements badge"));
        Tap("Achievements");
        Tap("Claim 7");
        Assert.Equal("1", Text("Achievements badge"));
        Assert.False(Find<UnityEngine.UI.Button>("Claim 7").interactable);
        Tap("Claim 8");
        Assert.Equal(("Open 10 big boxes", "50/10"), (Text("Achievement 8 text"), Text("Achievement 8 value")));

        // After a restart the claimed tier stays Given and the reached one Done, and one frame
        // later the badge shows 1 again.
        Restart();
        Assert.Equal((AState.Given, "Open 10 boxes", "1/10"), (Save.achive[7].state[0], Text("Achievement 7 text"), Text("Achievement 7 value")));
        Assert.Equal((AState.Given, AState.Done), (Save.achive[8].state[0], Save.achive[8].state[1]));
        Host.Frames(1);
        Assert.Equal("1", Text("Achievements badge"));
    }
}

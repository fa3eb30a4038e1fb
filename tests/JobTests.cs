/*
 * Plays each game job end to end through the Play base. Every test starts in a fresh temporary
 * save folder and enters a name with typed text and taps. It then checks the saved state, label
 * text, sprite names and which objects are shown. Time passes only through the host's Frames and
 * Wait calls, so the waits decide which timers, spins, ads and count-up animations have finished
 * before each check. Restart quits the host and starts again on the same folder, which is how the
 * tests check what survives between runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test for each job in JOBS.md, played by taps from a first start.</summary>
public class JobTests : Play
{
    [Fact]
    public void Job01_StartsFromTheDefaultsAndKeepsTheSaveBetweenRuns()
    {
        // By the time the test body runs, a first start has already written the save file. The
        // version read from disk differs from the in-memory one, which the test expects to be 1.
        Assert.Equal(0, JsonUtility.FromJson<information>(File.ReadAllText(SaveFile)).version);
        Assert.Equal(1, Save.version);
        // After the Main scene is loaded again, the object tagged json must be the same instance
        // and only one active Music object may exist, so a reload adds no duplicates.
        var date = GameObject.FindGameObjectWithTag("json");
        SceneManager.LoadScene("Main");
        Host.Frames(1);
        Assert.Same(date, GameObject.FindGameObjectWithTag("json"));
        Assert.Single(Object.FindObjectsOfType<Music>(false));

        Enter();
        (Save.coins, Save.gems, Save.brawlers[3], Save.AllBoxes) = (1234, 56, 2, 7);
        // The expected 1237 is the 1234 set here plus 3, the same step by which Job13 sees the
        // balance grow each second. The other values come back unchanged.
        Restart();
        Assert.Equal(("Rowan", 1237, 56, 2, 7), (Save.name, Save.coins, Save.gems, Save.brawlers[3], Save.AllBoxes));
    }

    [Fact]
    public void Job02_AFirstNameIsAskedForAndAnEmptyOneIgnored()
    {
        Assert.True(Shown("NameWindow"));
        // An empty name keeps the window up and leaves the save name at its reset value, so
        // entering nothing never replaces the name.
        Enter("");
        Assert.True(Shown("NameWindow"));
        Assert.Equal("resetname", Save.name);
        Enter("Rowan");
        Assert.False(Shown("NameWindow"));
        Assert.Equal(("Rowan", "Rowan", "Rowan"), (Save.name, Text("Player name"), Text("Profile name")));
        // Once a name is saved, the prompt stays hidden after a restart.
        Restart();
        Assert.False(Shown("NameWindow"));
        Assert.Equal("Rowan", Text("Player name"));
    }

    [Fact]
    public void Job02_TheCodeNameWorksAsWritten()
    {
        Save.coins = 5;
        // The code name is entered in place of a real name. Coins are added to the existing 5,
        // giving 100005, while the other fields and every brawler count are checked as exact
        // values.
        Enter("chocopie");
        Assert.Equal(("Donater", 100005, 100000, 800, 300, 38), (Save.name, Save.coins, Save.gems, Save.AllBoxes, Save.DefaultBoxes, Save.profileicon));
        Assert.All(Save.brawlers, count => Assert.Equal(1000, count));
        Assert.Equal("Icon 38", Sprite("Player icon"));
    }

    [Fact]
    public void Job03_TheProfileSetsTheIconRenamesAndCountsTheStatistics()
    {
        Enter();
        Tap("Profile");
        Tap("Icons");
        Tap("Icon 5");
        Assert.Equal((5, "Icon 5", "Icon 5"), (Save.profileicon, Sprite("Player icon"), Sprite("Profile icon")));
        Tap("Back");
        // An empty rename is ignored and the old name is kept. A non-empty one updates the save
        // and both name labels.
        Host.Type("rename", "");
        Tap("Apply name");
        Assert.Equal("Rowan", Save.name);
        Host.Type("rename", "Sky");
        Tap("Apply name");
        Assert.Equal(("Sky", "Sky", "Sky"), (Save.name, Text("Player name"), Text("Profile name")));

        (Save.AllBoxes, Save.CollectedGems) = (40, 300);
        // The All boxes label counts up toward the new value. After 0.1 s it shows something from
        // 1 to 39, and after a further 1.1 s both statistics show their exact values.
        Host.Wait(0.1f);
        Assert.InRange(int.Parse(Text("All boxes")), 1, 39);
        Host.Wait(1.1f);
        Assert.Equal(("40", "300"), (Text("All boxes"), Text("Collected gems")));
    }

    [Fact]
    public void Job04_MenusShowOnePageAndBackReturns()
    {
        Enter();
        // The click source is read from the Canvas controller so that each tap's clip can be
        // checked: menu click on opening a page, exit click on Back, and plain click on choosing
        // an icon.
        var sound = Find<MainController>("Canvas").sfxSource;
        Tap("Shop");
        Assert.Equal((false, true, true, "menu click"), (Shown("MainMenu"), Shown("ShopMenu"), Shown("InfoBar"), sound.clip.name));
        Tap("Back");
        Assert.Equal((true, false, "exit click"), (Shown("MainMenu"), Shown("ShopMenu"), sound.clip.name));
        Tap("Brawlers");
        Assert.False(Shown("InfoBar"));
        Tap("Back");
        Tap("Achievements");
        // The achievements page is shown by its scale rather than by activation: scale 1 while it
        // is open and 0 after Back.
        Assert.Equal((1f, true, false), (Find<Transform>("AchievementsMenu").localScale.x, Shown("InfoBar"), Shown("MainMenu")));
        Tap("Back");
        Assert.Equal(0f, Find<Transform>("AchievementsMenu").localScale.x);

        Tap("Profile");
        Tap("Icons");
        Tap("Icon 1");
        Assert.Equal("click", sound.clip.name);
        Tap("Back");
        Assert.True(Shown("ProfileMenu"));
        // Back from the icon page returns to the profile page, and Back again returns to the main
        // menu.
        Tap("Back");
        Assert.Equal((true, false, false), (Shown("MainMenu"), Shown("IconsMenu"), Shown("ProfileMenu")));
    }

    [Fact]
    public void Job05_OpeningABoxPaysCountsAndLocksTheBasicBox()
    {
        Enter();
        // The basic box costs 100 coins, so 150 leaves 50. The prize, read from the Coins won
        // label after its first character, lies between 25 and 149 and is added on top.
        Save.coins = 150;
        Tap("BOX");
        int won = int.Parse(Text("Coins won").Substring(1));
        Assert.InRange(won, 25, 149);
        Assert.Equal((50 + won, 1, 1), (Save.coins, Save.AllBoxes, Save.DefaultBoxes));
        Assert.Equal((true, "BOX"), (Shown("BoxPanel"), Sprite("Opened box")));
        Tap("Open");
        Assert.Equal((false, true, "few coins"), (Shown("BoxPanel"), Shown("CoinsPanel"), Sprite("Coins icon")));
        Tap("Collect");
        Assert.True(Shown("RouletteWindow"));
        // Collecting starts the roulette and stores a lock of 10 under the Box preference.
        Assert.Equal(10, PlayerPrefs.GetInt("Box"));

        // The lock counts from the Close and not from the Collect, because after the 14-second
        // spin it still shows 10. While shown it covers the box, so a tap hits the lock. After 11
        // more seconds it is gone and a second basic box opens.
        Host.Wait(14);
        Tap("Close");
        Assert.Equal((true, "10"), (Shown("BoxLock"), Text("BoxLock")));
        Assert.Equal("BOX is covered by BoxLock", Host.Tap("BOX"));
        Host.Wait(11);
        Assert.False(Shown("BoxLock"));
        Tap("BOX");
        Assert.Equal(2, Save.DefaultBoxes);
    }

    [Fact]
    public void Job06_TheRoulettePaysTheCellsOverTheMarkers()
    {
        Enter();
        Save.gems = 80;
        Tap("MEGA BOX");
        Tap("Open");
        Tap("Collect");
        // After collecting, all 26 brawler counts are set to 2 and a copy is kept, so the single
        // roulette payout can be measured exactly.
        Save.brawlers = Enumerable.Repeat(2, 26).ToArray();
        var before = (int[])Save.brawlers.Clone();
        Assert.Equal((40, 40), (Find<Transform>("BrawlerStrip").childCount, Find<Transform>("CoefficientStrip").childCount));
        Host.Wait(14);
        Assert.True(Shown("Drop"));

        // The payout is read from the cells under the two markers: the brawler id from the brawler
        // strip, and the count from the coefficient cell's sprite name. Only that one slot may
        // grow, and by exactly that count.
        int id = Cell("BrawlerStrip", "BrawlerMarker").GetComponent<b_roullete>().ID;
        int count = int.Parse(Cell("CoefficientStrip", "CoefficientMarker").GetComponent<Image>().sprite.name);
        Assert.Equal((Assets.brawlers[id].name, "x" + count), (Sprite("Dropped brawler"), Text("Dropped count")));
        Assert.Equal(before[id] + count, Save.brawlers[id]);
        Assert.Equal(before.Sum() + count, Save.brawlers.Sum());

        Tap("Close");
        Assert.False(Shown("RouletteWindow"));
        Tap("Brawlers");
        Assert.Equal("x" + Save.brawlers[id], Text(Assets.brawlers[id].BrawlerName + " count"));
    }

    /// <summary>
    /// Returns the first strip child whose world x lies within 5 units of the marker's x. First
    /// throws when no cell is that close, so the test fails instead of reading a wrong cell.
    /// </summary>
    static Transform Cell(string strip, string marker)
    {
        float x = Find<Transform>(marker).position.x;
        var cells = Find<Transform>(strip);
        return Enumerable.Range(0, cells.childCount).Select(cells.GetChild).First(c => System.Math.Abs(c.position.x - x) <= 5);
    }

    [Fact]
    public void Job07_RewardedVideosPayAfterAFullView()
    {
        Enter();
        Tap("ADS");
        Assert.True(Shown("Rewarded video"));
        // At 5.3 s the video has closed but the box panel is not up yet. By 5.9 s the ad box has
        // been counted and its panel shown.
        Host.Wait(5.3f);
        Assert.Equal((false, false), (Shown("Rewarded video"), Shown("BoxPanel")));
        Host.Wait(0.6f);
        Assert.Equal((true, 1, "ADS"), (Shown("BoxPanel"), Save.AdsBoxes, Sprite("Opened box")));
        Tap("Open");
        Tap("Collect");
        Host.Wait(14);
        Tap("Close");

        int coins = Save.coins;
        Tap("free coins");
        Host.Wait(6);
        // Free coins pay 600. The 6-second wait adds the per-second growth of 3 on top, 18, and
        // the range allows one more tick, up to 21.
        Assert.InRange(Save.coins - coins - 600, 18, 21);
        Assert.True(Notified("Rowan, 600 coins credited to your account"));
        Tap("free gems");
        Host.Wait(6);
        Assert.Equal(50, Save.gems);
        Assert.True(Notified("Rowan, 50 gems credited to your account"));
    }

    [Fact]
    public void Job08_GemPacksTurnCoinsIntoGemsAfterConfirming()
    {
        Enter();
        Tap("Shop");
        Assert.Equal(("1000", "50"), (Text("Pack 1 price"), Text("Pack 1 gems")));
        Tap("Pack 1");
        // While coins are short, the confirm button shows its off sprite and a tap does nothing:
        // the window stays open and no gems are given.
        Assert.Equal((true, "50", "1000", "button off"), (Shown("ConfirmWindow"), Text("Confirm gems"), Text("Confirm price"), Sprite("Confirm")));
        Tap("Confirm");
        Assert.Equal((true, 0), (Shown("ConfirmWindow"), Save.gems));
        Tap("Exit");
        Assert.False(Shown("ConfirmWindow"));

        // With 1500 coins the 1000 price leaves 500, and the 50 gems also count toward Collected
        // gems.
        Save.coins = 1500;
        Tap("Pack 1");
        Assert.Equal("button on", Sprite("Confirm"));
        Tap("Confirm");
        Assert.Equal((500, 50, 50, false), (Save.coins, Save.gems, Save.CollectedGems, Shown("ConfirmWindow")));
        Assert.True(Notified("Rowan, 50 gems are credited to your account"));
    }

    [Fact]
    public void Job09_TheCollectionShowsCountsAndSellsCards()
    {
        Enter();
        Save.brawlers[0] = 5;
        Tap("Brawlers");
        // Only owned brawlers are open. Agate shows its count, while Basalt keeps its lock, a
        // disabled button, no count label and a sprite named after itself.
        Assert.Equal(("x5", false, true), (Text("Agate count"), Shown("Agate lock"), Shown("Basalt lock")));
        Assert.Equal((false, false, "Basalt"), (Find<Button>("Basalt").interactable, Shown("Basalt count"), Sprite("Basalt")));
        Tap("Agate");
        // The sell window opens at the full count, priced at 10 coins a card, so 5 cards show 50.
        Assert.Equal((true, "5", "50"), (Shown("SellWindow"), Text("Sell count"), Text("Sell price")));
        // + cannot pass the owned count and - stops at 1, so five taps from 5 leave 1.
        Tap("+");
        Assert.Equal("5", Text("Sell count"));
        for (int i = 0; i < 5; i++)
            Tap("-");
        Assert.Equal(("1", "10"), (Text("Sell count"), Text("Sell price")));
        Tap("+");
        int coins = Save.coins;
        // Selling 2 of the 5 cards leaves 3 and pays 2 x 10 = 20 coins.
        Tap("Sell");
        Assert.Equal((3, coins + 20, "x3", false), (Save.brawlers[0], Save.coins, Text("Agate count"), Shown("SellWindow")));
        Tap("Agate");
        Tap("Exit");
        Assert.False(Shown("SellWindow"));
    }

    [Fact]
    public void Job10_AReachedTierIsClaimedAndTheNextShown()
    {
        Enter();
        // Achievement 7 starts on its first tier, open 1 box for 100 coins, with Claim disabled.
        Assert.Equal(("Open 1 boxes", "0/1", "100", false), (Text("Achievement 7 text"), Text("Achievement 7 value"), Text("Achievement 7 coins"), Find<Button>("Claim 7").interactable));
        (Save.brawlers[0], Save.brawlers[25], Save.CollectedGems, Save.DefaultBoxes) = (1, 1, 7, 1);
        // Two frames let the achievement values refresh from the save. The badge then shows 3, one
        // for each reached tier.
        Host.Frames(2);
        Assert.Equal(("1/1", "0/1", "1/1", "2/5", "7/100"), (Text("Achievement 0 value"), Text("Achievement 1 value"), Text("Achievement 5 value"), Text("Achievement 6 value"), Text("Achievement 12 value")));
        Assert.Equal((true, "3"), (Shown("Achievements badge"), Text("Achievements badge")));
        Tap("Achievements");
        int coins = Save.coins;
        // Claiming pays the tier's coins, marks state 0 as Given and moves on to the next tier:
        // open 10 boxes for 300 coins and 10 gems. Its value of 1/10 cannot be claimed yet.
        Tap("Claim 7");
        Assert.Equal((coins + 100, AState.Given), (Save.coins, Save.achive[7].state[0]));
        Assert.Equal(("Open 10 boxes", "1/10", "300", "10"), (Text("Achievement 7 text"), Text("Achievement 7 value"), Text("Achievement 7 coins"), Text("Achievement 7 gems")));
        Assert.False(Find<Button>("Claim 7").interactable);

        // With 60 boxes, the remaining tiers are claimed one frame apart. The value then shows
        // 50/50, the final goal, and the done mark replaces the Claim button.
        Save.DefaultBoxes = 60;
        Host.Frames(1);
        Tap("Claim 7");
        Host.Frames(1);
        Tap("Claim 7");
        Assert.Equal((true, false, "50/50"), (Shown("Achievement 7 done"), Shown("Claim 7"), Text("Achievement 7 value")));
        Assert.All(Save.achive[7].state, state => Assert.Equal(AState.Given, state));
    }

    [Fact]
    public void Job11_ABonusOpensItsPagePaysAndStaysComplete()
    {
        Enter();
        Tap("Shop");
        Assert.Equal(("Community page", "500", "coins", "Community page"), (Text("Community page name"), Text("Community page reward"), Sprite("Community page currency"), Sprite("Community page")));
        int coins = Save.coins;
        // A bonus tap opens its page, pays 500 coins, sets its bonuses entry to 1 and shows the
        // complete cover, which takes any later tap. The cover is back after a restart, while
        // other bonuses stay open.
        Tap("Community page");
        Assert.Contains("page opened: https://example.org/community", Host.screen);
        Assert.Equal((coins + 500, 1, true), (Save.coins, Save.bonuses[0], Shown("Community page complete")));
        Assert.True(Notified("Thanks for Community page"));
        Assert.Equal("Community page is covered by Community page complete", Host.Tap("Community page"));
        Restart();
        Tap("Shop");
        Assert.Equal((true, false), (Shown("Community page complete"), Shown("News channel complete")));
    }

    [Fact]
    public void Job12_SettingsSwitchTheSoundOpenLinksAndDeleteAll()
    {
        Enter();
        Tap("Setting");
        Tap("Sound settings");
        Assert.True(Shown("SettingsWindow"));
        Tap("Sound");
        // Sound off sets the mixer's soundSFx to -80 and saves off. Two taps on Music bring
        // soundMusic back to 0 and on.
        Assets.mixer.GetFloat("soundSFx", out var sfx);
        Assert.Equal((-80f, "OFF", "off", "off"), (sfx, Text("Sound state"), Sprite("Sound"), Save.sfx));
        Tap("Music");
        Tap("Music");
        Assets.mixer.GetFloat("soundMusic", out var music);
        Assert.Equal((0f, "ON", "on", "on"), (music, Text("Music state"), Sprite("Music"), Save.music));
        Tap("Close settings");
        Assert.False(Shown("SettingsWindow"));
        Tap("Video channel");
        Assert.Contains("page opened: https://example.org/videos", Host.screen);

        // The mixer is set back to 0 by hand, and the restart restores -80 from the saved setting.
        Assets.mixer.SetFloat("soundSFx", 0);
        Restart();
        Assets.mixer.GetFloat("soundSFx", out sfx);
        Assert.Equal((-80f, "OFF"), (sfx, Text("Sound state")));

        // Delete all resets the name and sound and clears the Box preference. It also hides the
        // lock, shows the name prompt again and writes the reset save to disk.
        PlayerPrefs.SetInt("Box", 5);
        Tap("Setting");
        Tap("Delete all");
        Assert.Equal(("resetname", "on", true, false, 0), (Save.name, Save.sfx, Shown("NameWindow"), Shown("BoxLock"), PlayerPrefs.GetInt("Box")));
        Assert.Equal("resetname", JsonUtility.FromJson<information>(File.ReadAllText(SaveFile)).name);
    }

    [Fact]
    public void Job13_TheBalanceCountsUpAndGrowsEverySecond()
    {
        Enter();
        (Save.coins, Save.gems) = (1000, 200);
        // One frame in, the coin label is still counting up below 1000. By 0.3 s both labels show
        // the exact balance.
        Host.Frames(1);
        Assert.InRange(int.Parse(Text("Coins")), 0, 999);
        Host.Wait(0.3f);
        Assert.Equal(("1000", "200"), (Text("Coins"), Text("Gems")));
        int collected = Save.CollectedCoins;
        // Ten seconds add 30 coins, 3 per second, to both the balance and Collected coins.
        Host.Wait(10);
        Assert.Equal((1030, collected + 30), (Save.coins, Save.CollectedCoins));
    }

    [Fact]
    public void Job14_BackgroundElementsAppearInTurnFloatUpAndGo()
    {
        // Collects the x position of each active background element.
        float[] Bubbles() => Object.FindObjectsOfType<BgElement>(false).Select(b => b.transform.position.x).ToArray();
        // Elements appear in turn at -300 and 300: one at start, a second by 6 s, the first gone
        // by 8 s, and a new one at -300 by 12 s.
        Assert.Equal(new[] { -300f }, Bubbles());
        Host.Wait(6);
        Assert.Equal(new[] { -300f, 300f }, Bubbles());
        Host.Wait(2);
        Assert.Equal(new[] { 300f }, Bubbles());
        Assert.True(Find<Transform>("Background").GetChild(2).localPosition.y <= 900);
        Host.Wait(4);
        Assert.Equal(new[] { 300f, -300f }, Bubbles());
    }
}

/*
 * Builds the boot scene and the Main scene in code from GameObjects and the game's components: it
 * wires each field and attaches each button's onClick to a game method. Make, Label, Picture and
 * Tap create named children, and those names are what Host.Tap and the report use. Window makes a
 * hidden panel that Animator clip entries show and hide, and registers it with Host.Cover, so
 * buttons outside the panel cannot be tapped while it shows. BuildMain keeps the canvas inactive
 * while wiring it, activates it at the end, and then registers the ad screen as an overlay.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the Unity scenes would hold them: every component on
/// its object and every field wired. Animator clips are art, so each trigger gets what its clip
/// does in the scene: showing or hiding a panel, or calling an animation event.
/// </summary>
public static class Scenes
{
    /// <summary>The boot scene; DateSystem.Awake then loads Main.</summary>
    public static void BuildBoot()
    {
        var date = new GameObject("DateSystem") { tag = "json" };
        date.AddComponent<DateSystem>();
        var music = new GameObject("Music");
        var source = music.AddComponent<AudioSource>();
        source.clip = Assets.Sound("music");
        // The music source is already playing when the Music component is added.
        source.Play();
        music.AddComponent<Music>();
    }

    public static void BuildMain()
    {
        // Runs before any Cover or Quiet call below, so that only this scene's overlays remain. It
        // also marks a new scene for Frames and Report.
        Host.SceneLoaded();
        var canvas = new GameObject("Canvas");
        // Canvas stays inactive while it is built, so its components wake, as with Unity's
        // inactive objects, only after every field below is set.
        canvas.SetActive(false);
        // Holds the bubble and roulette cell templates. Because Prefabs is inactive, the templates
        // are never on screen.
        var prefabs = Make("Prefabs", canvas, false);

        var background = Make("Background", canvas);
        var bubble = Make("Bubble", prefabs);
        bubble.AddComponent<Image>().sprite = Assets.Art("bubble");
        bubble.AddComponent<BgElement>().speed = 150;
        var generator = background.AddComponent<GeneratorBgElements>();
        generator.prefab = bubble;
        // Bubbles spawn between two points level at y -200, 300 to either side of the background's
        // centre.
        generator.pos1 = Make("Spawn left", background).transform;
        generator.pos1.localPosition = new Vector3(-300, -200);
        generator.pos2 = Make("Spawn right", background).transform;
        generator.pos2.localPosition = new Vector3(300, -200);
        generator.genPanel = background;
        generator.isPos = true;

        var main = Make("MainMenu", canvas);
        var brawlersPage = Make("BrawlersMenu", canvas, false);
        var shopPage = Make("ShopMenu", canvas, false);
        var settingPage = Make("SettingMenu", canvas, false);
        var profilePage = Make("ProfileMenu", canvas, false);
        var iconsPage = Make("IconsMenu", canvas, false);
        // Unlike the other pages, this one stays active and is hidden by a zero x scale; OnScreen
        // treats it as hidden.
        var achievementsPage = Make("AchievementsMenu", canvas);
        achievementsPage.transform.localScale = new Vector3(0, 1, 1);
        var info = Make("InfoBar", canvas);

        var controller = canvas.AddComponent<MainController>();
        controller.MainMenu = main;
        controller.BrawlersMenu = brawlersPage;
        controller.ShopMenu = shopPage;
        controller.SettingMenu = settingPage;
        controller.ProfileMenu = profilePage;
        controller.IconsMenu = iconsPage;
        controller.achive = achievementsPage.transform;
        controller.infoMenu = info;
        controller.sfxSource = canvas.AddComponent<AudioSource>();
        controller.menuClick = Assets.Sound("menu click");
        controller.click = Assets.Sound("click");
        controller.exitClick = Assets.Sound("exit click");
        // A page's index here is the number passed to controller.Open. For example, i = 2 makes a
        // "Shop" button on MainMenu call Open(2). Main (0) gets no button, and Icons (5) is opened
        // from the profile page.
        string[] pages = { "Main", "Brawlers", "Shop", "Setting", "Profile", "Icons", "Achievements" };
        // The foreach variable is new in each iteration, so each lambda keeps its own index.
        foreach (int i in new[] { 1, 2, 3, 4, 6 })
            Tap(pages[i], main, () => { controller.Open(i); controller.MenuAudioClick(); });
        Tap("Icons", profilePage, () => { controller.Open(5); controller.MenuAudioClick(); });
        // Every page gets its own "Back" button; Host.Tap picks whichever one can be tapped.
        foreach (var page in new[] { brawlersPage, shopPage, settingPage, profilePage, iconsPage, achievementsPage })
            Tap("Back", page, () => { controller.Back(); controller.ExitAudioClick(); });

        var resources = canvas.AddComponent<ResourcesController>();
        resources.txtCoins = Label("Coins", info);
        resources.txtGems = Label("Gems", info);

        var noteObject = Make("Notification", canvas);
        var noteAnimator = noteObject.AddComponent<Animator>();
        var noteText = noteObject.AddComponent<Text>();
        var notification = noteObject.AddComponent<Notification>();
        // The "view" clip prints the notification text as a screen line. The Text is made quiet so
        // that it is not printed a second time as content.
        noteAnimator.clips["view"] = () => Host.Show("notification: " + noteText.text);
        Host.Quiet(noteText);

        var profile = profilePage.AddComponent<ProfielChange>();
        // One label and one picture on MainMenu, and one of each on the profile page.
        profile.DefaultName = new[] { Label("Player name", main), Label("Profile name", profilePage) };
        profile.DefaultIcon = new[] { Picture("Player icon", main), Picture("Profile icon", profilePage) };
        profile.inputName = Make("rename", profilePage).AddComponent<InputField>();
        profile.arrayIcons = Assets.icons;
        Tap("Apply name", profilePage, () => { profile.ApplyName(); controller.AudioClick(); });
        for (int i = 0; i < Assets.icons.Length; i++)
        {
            // Copied because the for variable is shared across iterations; without the copy, every
            // icon button would pass Assets.icons.Length.
            int id = i;
            // Each icon button is named after its sprite, "Icon 0" and so on, and passes its index
            // to SetIcon.
            Tap(Picture(Assets.icons[i].name, iconsPage, Assets.icons[i]).gameObject, () => { profile.SetIcon(id); controller.AudioClick(); });
        }
        var stats = profilePage.AddComponent<StatsController>();
        stats.AllBoxes = Label("All boxes", profilePage);
        stats.DefaultBoxes = Label("Basic boxes", profilePage);
        stats.BigBoxes = Label("Big boxes", profilePage);
        stats.MegaBoxes = Label("Mega boxes", profilePage);
        stats.CollectedGems = Label("Collected gems", profilePage);
        stats.CollectedCoins = Label("Collected coins", profilePage);

        // Roulette: two strips of cells scrolling past the markers, and the drop shown after.
        var rouletteObject = Make("Roulette", canvas);
        var roulette = rouletteObject.AddComponent<Roullete>();
        roulette.myAnimator = rouletteObject.AddComponent<Animator>();
        // No hide clip, so the "Open" trigger shows this window and no clip hides it.
        var rouletteWindow = Window("RouletteWindow", roulette.myAnimator, "Open", null);
        roulette.iconBox = Picture("Roulette box", rouletteWindow);
        // The brawler strip sits at y 100 and the coefficient strip at y 0; each marker below sits
        // 10 under its strip at x 50.
        roulette.Brawlers = Strip("BrawlerStrip", rouletteWindow, roulette, true, 100);
        roulette.Coefficients = Strip("CoefficientStrip", rouletteWindow, roulette, false, 0);
        roulette.stripBox = Make("BrawlerMarker", rouletteWindow).transform;
        roulette.stripBox.localPosition = new Vector3(50, 90);
        roulette.stripCof = Make("CoefficientMarker", rouletteWindow).transform;
        roulette.stripCof.localPosition = new Vector3(50, -10);
        roulette.prefab = Make("Cell", prefabs);
        roulette.prefabImage = roulette.prefab.AddComponent<Image>();
        roulette.prefab.AddComponent<b_roullete>();
        roulette.prefab.AddComponent<BoxCollider2D>().size = new Vector2(10, 10);
        roulette.iBrawler = Assets.brawlers;
        roulette.iCoff = Assets.coefficients;
        roulette.soundBox = rouletteObject.AddComponent<AudioSource>();
        roulette.effectSource = rouletteObject.AddComponent<AudioSource>();
        roulette.effectClick = Assets.Sound("click");
        roulette.effectDropRoullete = Assets.Sound("roulette");
        roulette.effectDropBrawler = Assets.Sound("brawler drop");
        roulette.bAnimator = rouletteWindow.AddComponent<Animator>();
        var drop = Make("Drop", rouletteWindow, false);
        // Drop stays inactive until the "In" clip shows it; its Close button calls RestartScene.
        roulette.bAnimator.clips["In"] = () => drop.SetActive(true);
        roulette.bPortrait = Picture("Dropped brawler", drop);
        roulette.bCount = Label("Dropped count", drop);
        Tap("Close", drop, roulette.RestartScene);
        var restartObject = Make("Restart", canvas);
        var restart = restartObject.AddComponent<Restart>();
        roulette.RestartAnimator = restartObject.AddComponent<Animator>();
        // The "Restart" clip calls Restart.RestartScene directly.
        roulette.RestartAnimator.clips["Restart"] = restart.RestartScene;

        var adsObject = Make("Ads", canvas);
        var ads = adsObject.AddComponent<ADSController>();
        ads.notificationPanel = notification;
        Tap("free coins", main, ads.GetCoins);
        Tap("free gems", main, ads.GetGems);

        // Opening a box: the box, then its coins, then the roulette.
        var openObject = Make("BoxOpening", canvas);
        var openBox = openObject.AddComponent<OpenBox>();
        // The ads controller and the box opener refer to each other, so both links are set here.
        ads.boxController = openBox;
        openBox.ads = ads;
        openBox.roullete = roulette;
        openBox.notificationPanel = notification;
        openBox.myAnimator = openObject.AddComponent<Animator>();
        // Both windows use the "Coins" key, and Window appends to an existing entry. A "Coins"
        // trigger therefore hides BoxPanel and then shows CoinsPanel, and "Close" hides
        // CoinsPanel.
        var boxPanel = Window("BoxPanel", openBox.myAnimator, "Box", "Coins");
        var coinsPanel = Window("CoinsPanel", openBox.myAnimator, "Coins", "Close");
        openBox.iconBox = Picture("Opened box", boxPanel);
        Tap("Open", boxPanel, openBox.CloseBoxPanel);
        openBox.countCoins = Label("Coins won", coinsPanel);
        openBox.iconReward = Picture("Coins icon", coinsPanel);
        Tap("Collect", coinsPanel, openBox.CloseCoinsPanel);
        openBox.spriteCoins = new[] { Assets.Art("few coins"), Assets.Art("some coins"), Assets.Art("many coins") };
        openBox.Source = openObject.AddComponent<AudioSource>();
        openBox.effectDropBox = Assets.Sound("box drop");
        openBox.effectDropCoin = Assets.Sound("coin drop");
        foreach (var box in Assets.boxes)
        {
            // Each box button is a picture on MainMenu named after BoxName and showing its sprite.
            // Each lambda captures that iteration's box.
            var boxButton = Tap(Picture(box.BoxName, main, box.BoxSprite).gameObject, () => openBox.Open(box));
            // The text is fixed at build time: a PriceBox of 100 with IsCoins set reads "100
            // coins".
            Label(box.BoxName + " price", main, box.PriceBox + (box.IsCoins ? " coins" : " gems"));
            // Only a box named "BOX" gets BoxLock. While BoxLock is on screen, it covers that
            // box's button, so tapping the box is refused.
            if (box.BoxName == "BOX")
            {
                openBox.boxOpenImage = Make("BoxLock", main);
                openBox.boxOpenText = openBox.boxOpenImage.AddComponent<Text>();
                Host.Cover(openBox.boxOpenImage, boxButton.gameObject);
            }
        }

        // The collection and its sell menu.
        var sellObject = Make("Sell", canvas);
        var sell = sellObject.AddComponent<SellBrawler>();
        sell.myAnimator = sellObject.AddComponent<Animator>();
        // Uses the default "In" and "Out" clips.
        var sellWindow = Window("SellWindow", sell.myAnimator);
        sell.sfxSource = sellObject.AddComponent<AudioSource>();
        sell.click = Assets.Sound("click");
        sell.portrait = Picture("Sell portrait", sellWindow);
        sell.numCard = Label("Sell count", sellWindow);
        sell.priceText = Label("Sell price", sellWindow);
        Tap("+", sellWindow, () => sell.AddCard(true));
        Tap("-", sellWindow, () => sell.AddCard(false));
        sell.blockButton = Tap("Sell", sellWindow, sell.sellBrawler);
        Tap("Exit", sellWindow, sell.Exit);
        // Every brawler cell adds its UpdateQuantity to this event, so one Invoke refreshes all
        // the cells.
        sell.updateStats = new UnityEvent();
        foreach (var brawler in Assets.brawlers)
        {
            // The button sits on the cell itself, so tapping a brawler's name calls sellCard for
            // that brawler.
            var cell = Make(brawler.BrawlerName, brawlersPage);
            var slot = cell.AddComponent<BrawlerController>();
            slot.info = brawler;
            slot.sell = sell;
            slot.portrait = cell.AddComponent<Image>();
            slot.button = Tap(cell, slot.sellCard);
            slot.numCard = Label(brawler.BrawlerName + " count", cell);
            slot.numCard_gm = slot.numCard.gameObject;
            // The lock picture always shows the "lock" sprite; its visibility is left to the
            // cell's controller.
            slot.lockIcon = Picture(brawler.BrawlerName + " lock", cell, Assets.Art("lock")).gameObject;
            slot.lockColor = Color.gray;
            slot.unlockColor = Color.white;
            sell.updateStats.AddListener(slot.UpdateQuantity);
        }

        // The shop: gem packs with their confirmation, and the bonuses.
        var confirmObject = Make("Confirm", canvas);
        var confirm = confirmObject.AddComponent<ConfirmPurchase>();
        confirm.myAnimator = confirmObject.AddComponent<Animator>();
        var confirmWindow = Window("ConfirmWindow", confirm.myAnimator);
        confirm.notificationPanel = notification;
        confirm.iconPack = Picture("Confirm pack", confirmWindow);
        confirm.countPack = Label("Confirm gems", confirmWindow);
        confirm.iconCountPack = Picture("Confirm gem icon", confirmWindow, Assets.Art("gems"));
        confirm.price = Label("Confirm price", confirmWindow);
        // The Confirm button object also carries the Image that bttnImage holds, for the on and
        // off sprites set below.
        confirm.bttnImage = Tap("Confirm", confirmWindow, confirm.Confirm).gameObject.AddComponent<Image>();
        confirm.bttnOn = Assets.Art("button on");
        confirm.bttnOff = Assets.Art("button off");
        Tap("Exit", confirmWindow, confirm.Exit);
        foreach (var pack in Assets.packs)
        {
            // Named by the pack's "name" key, which Assets.Load copies into the asset.
            var cell = Make(pack.name, shopPage);
            var seller = cell.AddComponent<GemsPackController>();
            seller.informationGemsPack = pack;
            seller.notificationPanel = notification;
            seller.confirmPur = confirm;
            seller.spriteGemsPack = cell.AddComponent<Image>();
            seller.priceGemsPack = Label(pack.name + " price", cell);
            seller.countGemsPack = Label(pack.name + " gems", cell);
            Tap(cell, seller.BuyGemsPack);
        }
        foreach (var bonus in Assets.bonuses)
        {
            var cell = Make(bonus.BonusName, shopPage);
            var bonusCell = cell.AddComponent<BonusCell>();
            bonusCell.informationBonus = bonus;
            bonusCell.notificationPanel = notification;
            bonusCell.spriteIcon = cell.AddComponent<Image>();
            bonusCell.nameBonus = Label(bonus.BonusName + " name", cell);
            bonusCell.countMoney = Label(bonus.BonusName + " reward", cell);
            bonusCell.spriteMoney = Picture(bonus.BonusName + " currency", cell);
            bonusCell.moneySprite = new[] { Assets.Art("coins"), Assets.Art("gems") };
            bonusCell.myAnimator = cell.AddComponent<Animator>();
            var done = Make(bonus.BonusName + " complete", cell, false);
            // The chained assignment gives "Done" and "Complete" the same action.
            bonusCell.myAnimator.clips["Done"] = bonusCell.myAnimator.clips["Complete"] = () => done.SetActive(true);
            // Under counts an object as its own descendant, so once the complete marker shows, it
            // covers the cell's own button, and the bonus can no longer be tapped.
            Host.Cover(done, cell);
            Tap(cell, bonusCell.Open);
        }

        // Settings: the panel with the sound toggles, and the page with the links and delete all.
        var settingsObject = Make("SettingsPanel", canvas);
        var settingsWindow = Window("SettingsWindow", settingsObject.AddComponent<Animator>());
        settingsObject.AddComponent<PanelController>();
        var settings = settingsObject.AddComponent<SettingController>();
        settings.mixer = Assets.mixer;
        settings.controller = controller;
        settings.spriteOn = Assets.Art("on");
        settings.spriteOff = Assets.Art("off");
        // The Music and Sound buttons also carry Images that show the on or off sprite.
        settings.buttonMusic = Tap("Music", settingsWindow, settings.ChangeMusic).gameObject.AddComponent<Image>();
        settings.textMusic = Label("Music state", settingsWindow);
        settings.buttonSFx = Tap("Sound", settingsWindow, settings.ChangeSFx).gameObject.AddComponent<Image>();
        settings.textSFx = Label("Sound state", settingsWindow);
        Tap("Close settings", settingsWindow, settings.CloseSetting);
        Tap("Sound settings", settingPage, settings.OpenSetting);
        Tap("Community", settingPage, () => settings.OpenURL("https://example.org/community"));
        Tap("Video channel", settingPage, () => settings.OpenURL("https://example.org/videos"));
        Tap("Delete all", settingPage, settings.DeleteAll);

        // Achievements: the manager, one row per achievement, and the badge on Main.
        var manager = achievementsPage.AddComponent<AchievementManager>();
        manager.notification = notification;
        manager.brawlers = Assets.brawlers;
        // The badge is a Text on MainMenu.
        manager.notifyGM = Make("Achievements badge", main);
        manager.countAchive = manager.notifyGM.AddComponent<Text>();
        foreach (var achievement in Assets.achievements)
        {
            var row = Make(achievement.name, achievementsPage);
            // Each row's done marker stays inactive until that row's "Done" clip runs.
            var done = Make(achievement.name + " done", row, false);
            row.AddComponent<Animator>().clips["Done"] = () => done.SetActive(true);
            var line = row.AddComponent<AchievementController>();
            line.manager = manager;
            line.achiveSO = achievement;
            line.progress = Make(achievement.name + " progress", row).AddComponent<Slider>();
            line.achiveName = Label(achievement.name + " text", row);
            line.progressText = Label(achievement.name + " value", row);
            // Three inactive tier objects named "tier 1" to "tier 3"; each gets its own Animator
            // in the same order in points.
            line.pointsGM = Enumerable.Range(1, 3).Select(i => Make(achievement.name + " tier " + i, row, false)).ToArray();
            line.points = line.pointsGM.Select(point => point.AddComponent<Animator>()).ToArray();
            line.coinsText = Label(achievement.name + " coins", row);
            line.coinsObject = line.coinsText.gameObject;
            line.gemsText = Label(achievement.name + " gems", row);
            line.gemsObject = line.gemsText.gameObject;
            // The claim button is named with the achievement's ID, giving each row its own tap
            // name.
            line.bttn = Tap("Claim " + achievement.ID, row, line.GetReward);
            line.bttnGM = line.bttn.gameObject;
            line.buttnText = line.bttnGM.AddComponent<Text>();
        }

        // Name entry at a first start.
        var nameObject = Make("NamePanel", canvas);
        var nameEnter = nameObject.AddComponent<NameEnter>();
        nameEnter.PanelAnimator = nameObject.AddComponent<Animator>();
        var nameWindow = Window("NameWindow", nameEnter.PanelAnimator);
        nameEnter.InputName = Make("name", nameWindow).AddComponent<InputField>();
        nameEnter.profile = profile;
        Tap("Enter", nameWindow, nameEnter.Enter);

        // Activated last, after every field is wired.
        canvas.SetActive(true);
        // The ad screen survives scene loads, but SceneLoaded clears the overlays, so it is
        // registered again on each build of Main. A null cover leaves only buttons inside it, such
        // as "Close ad", tappable. First throws if no object named "Rewarded video" exists yet.
        Host.Cover(Object.FindObjectsOfType<GameObject>(true).First(g => g.name == "Rewarded video"), null);
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var made = new GameObject(name);
        // worldPositionStays is false, so the child keeps its local position under the parent.
        made.transform.SetParent(parent.transform, false);
        // An active child of an inactive parent is still not active in the hierarchy.
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// The default empty text counts as no content in Host's report.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, Sprite sprite = null)
    {
        var picture = Make(name, parent).AddComponent<Image>();
        picture.sprite = sprite;
        return picture;
    }

    /// <summary>
    /// Adds the Button to an existing object and returns it, so callers can keep it or add an Image
    /// beside it.
    /// </summary>
    static Button Tap(GameObject owner, UnityAction action)
    {
        var button = owner.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    static Button Tap(string name, GameObject parent, UnityAction action) => Tap(Make(name, parent), action);

    /// <summary>A hidden panel over the screen that the animator's show and hide clips toggle.</summary>
    static GameObject Window(string name, Animator animator, string show = "In", string hide = "Out")
    {
        // The window is a child of the animator's object and starts inactive.
        var window = Make(name, animator.gameObject, false);
        // An existing entry for the key gains this action after its own; a missing one gives null,
        // and the sum is then just the new action.
        animator.clips[show] = animator.clips.GetValueOrDefault(show) + (() => window.SetActive(true));
        if (hide != null)
            animator.clips[hide] = animator.clips.GetValueOrDefault(hide) + (() => window.SetActive(false));
        // While shown, the window blocks every button outside it.
        Host.Cover(window, null);
        return window;
    }

    static GameObject Strip(string name, GameObject parent, Roullete roulette, bool isBox, float y)
    {
        var strip = Make(name, parent);
        strip.transform.localPosition = new Vector3(0, y);
        // Cells in the strip are laid out in a row, 10 apart.
        strip.AddComponent<HorizontalLayoutGroup>().spacing = 10;
        var scroll = strip.AddComponent<ScrollScript>();
        scroll.bs = roulette;
        scroll.isBox = isBox;
        return strip;
    }
}

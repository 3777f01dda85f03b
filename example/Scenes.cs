/*
 * Builds each scene the scripts load by creating named GameObjects and filling the scripts' fields
 * with them. Engine calls Build with a build index through BuildScene, and Host calls Splash once
 * at start. Every object is created through Make, so it joins the scene as soon as it is made.
 * Objects made inactive stay reachable through the fields that hold them, but tag and
 * FindObjectOfType lookups skip them. Some objects get a tag and no field, so the scripts can find
 * them by tag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the scripts expect, built in code as Unity would load them: each script's public
/// fields filled as the Inspector would, and the objects the scripts look up tagged.
/// </summary>
public static class Scenes
{
    public static void Build(int buildIndex)
    {
        // Any index other than 0, 1 or 11 builds nothing, so that scene holds only the objects
        // that were kept.
        if (buildIndex == 0)
        {
            MainMenu();
        }
        else if (buildIndex == 1)
        {
            Level();
        }
        else if (buildIndex == 11)
        {
            FreeMode();
        }
    }

    /// <summary>
    /// Host.RunSplash keeps running frames until this object is gone or inactive.
    /// </summary>
    public static void Splash() => Add<splashscreen>("splashscreen").splashimage = Image("splashimage");

    static void MainMenu()
    {
        var menu = Add<MainMenuScript>("MainMenuScript");
        menu.menupanel = Make("menupanel");
        // Mode1Levels starts inactive, so only scripts holding this reference can switch it on.
        menu.Mode1Levels = Make("Mode1Levels", active: false);
        menu.Mode2Levels = Make("Mode2Levels", active: false);
        menu.Mode2locker = Make("Mode2locker");
        // soundbtn is the Image's own object, which lets the GetComponent<Image> below find the
        // Image and give it the OnSound sprite.
        menu.soundbtn = Image("soundbtn").gameObject;
        menu.modes = Make("modes", active: false);
        menu.store = Make("store");
        menu.loadingimg = Make("loadingimg", active: false);
        menu.loadingbar = Image("loadingbar", fill: 0);
        menu.StoreNextBtn = Add<Button>("StoreNextBtn").gameObject;
        menu.StorePreBtn = Add<Button>("StorePreBtn").gameObject;
        menu.BuyBtn = Make("BuyBtn");
        menu.SelectBtn = Make("SelectBtn");
        menu.OnSound = Sprite("OnSound");
        menu.OffSound = Sprite("OffSound");
        menu.soundbtn.GetComponent<Image>().sprite = menu.OnSound;
        // GunNames and ItemPrices are paired by index: index 1 is "Shotgun" at 500 and index 6 is
        // "Health Pack" at 200. StoreItems and ItemPower also have seven entries, 0 to 6.
        menu.GunNames = new[] { "Pistol", "Shotgun", "SMG", "Assault Rifle", "Sniper", "Machine Gun", "Health Pack" };
        menu.ItemPrices = new[] { 0, 500, 1000, 1500, 2000, 3000, 200 };
        menu.StoreItems = Enumerable.Range(0, 7).Select(i => Make("StoreItem" + i, active: false)).ToArray();
        menu.ItemPower = Enumerable.Range(0, 7).Select(i => Make("ItemPower" + i, active: false)).ToArray();
        // Range(1, 24) yields 1 to 24, so the objects are lockedlevel1 to lockedlevel24.
        menu.lockedlevels = Enumerable.Range(1, 24).Select(i => Make("lockedlevel" + i)).ToArray();
        menu.audioSource = menu.gameObject.AddComponent<AudioSource>();
        menu.clickSound = new AudioClip { name = "click" };
        menu.TotalCoins = Text("TotalCoins");
        menu.CurrentItemPrice = Text("CurrentItemPrice");
        menu.GunNamesText = Text("GunNamesText");
        menu.iapMenu = Make("iapMenu", active: false);
        menu.mainMenuCoinsText = Text("mainMenuCoinsText");
        menu.jinbiPalne = Make("jinbiPalne", active: false);
        // Admanager is given an object of its own and no field refers to it. Its Awake runs as it
        // is added.
        Add<Admanager>("Admanager");
    }

    static void Level()
    {
        var game = Add<GameManager>("GameManager");
        // SpawnPoint3, for example, is placed at (30, 0, 5).
        game.Levels = Enumerable.Range(1, 24).Select(i => Make("Level" + i)).ToArray();
        game.InstantiatePoint = Enumerable.Range(1, 24).Select(i =>
        {
            var point = Make("SpawnPoint" + i).transform;
            point.position = new Vector3(10 * i, 0, 5);
            return point;
        }).ToArray();
        game.completepanel = Make("completepanel");
        game.pausepanel = Make("pausepanel");
        game.failedpanel = Make("failedpanel");
        game.enemytxt = Text("enemytxt");
        game.timetext = Text("timetext");
        // The second argument is the tag, which is how the scripts reach these objects.
        Text("TotalCoinsText", "TotalCoin");
        Text("LevelNumberText", "LevelNumber");
        Text("HeadShotsText", "TotalHeadShot");
        Image("HealthBar", "HealthBar");
        Image("WeaponIcon", "WeaponIcon");
        // The Player tag is what Host's enter and leave commands look up. The CharacterController
        // is added before FPSPlayer.
        game.Player = Make("Player", "Player");
        game.Player.AddComponent<CharacterController>();
        game.Player.AddComponent<FPSPlayer>();
        game.UIs = Make("UIs");
        game.Splash = Make("Splash", active: false);
        game.loadingpanel = Make("loadingpanel", active: false);
        game.loadingimg = Image("loadingimg", fill: 0);
        // There are six weapons with weaponIndex 0 to 5, and only Weapon0 starts active.
        Add<BoughtItemHolder>("BoughtItemHolder").items = Enumerable.Range(0, 6).Select(i =>
        {
            var weapon = Add<WeaponBehavior>("Weapon" + i);
            weapon.weaponIndex = i;
            weapon.gameObject.SetActive(i == 0);
            return weapon;
        }).ToArray();
        Add<HealthPackOnce>("HealthPackOnce").Packs = new[] { Sprite("NoPack"), Sprite("Pack30") };
        Image("HealthPackIcon", "HealthPack");
        var packs = Add<healthpack>("healthpack");
        packs.Icon = Image("TierPackIcon").gameObject;
        packs.Packs = new[] { Sprite("NoPack"), Sprite("Pack10"), Sprite("Pack20"), Sprite("Pack40") };
        var mine = Add<MineTrigger>("Mine");
        mine.gameObject.AddComponent<Collider>();
        mine.HoldUseButton = Text("HoldUseButton");
        mine.MineFillImage = Image("MineFillImage", fill: 0);
        Add<Rewards>("Rewards").rewardstxt = Text("rewardstxt");
        var timer = Add<TimeCountDown>("TimeCountDown");
        // The mission countdown starts at 120.
        timer.currCountdownValue = 120;
        Text("timerText", "Timer");
        timer.MissionTimetext = Text("MissionTimetext");
        timer.totalkills = Text("totalkills");
        timer.headshots = Text("headshots");
        timer.bomb = Make("bomb", active: false);
        Make("Headshot", "Headshot");
        Add<ZombieCounter>("ZombieCounter");
        var reload = Add<MyReloadScript>("MyReloadScript");
        reload.WeaponsIcon = new[] { Sprite("Rifle"), Sprite("Shotgun"), Sprite("Pistol") };
        reload.icon = Image("ReloadIcon").gameObject;
        // Zombie1 to Zombie3 carry only the Enemy tag and a Transform.
        for (int i = 1; i <= 3; i++)
        {
            Make("Zombie" + i, "Enemy");
        }
    }

    static void FreeMode()
    {
        Add<bl_Movement_EHS>("Player", "Player");
        Add<bl_MouseLook_EHS>("Camera");
        Add<rotation>("Pickup");
        Add<CountDown>("CountDown").timer = 60;
    }

    /// <summary>
    /// The constructor already adds the object to the scene, so an inactive object is briefly
    /// active before SetActive runs.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Every call makes a new GameObject, so each component sits alone on an object that shares its
    /// name.
    /// </summary>
    static T Add<T>(string name, string tag = "Untagged") where T : Component => Make(name, tag).AddComponent<T>();

    static Text Text(string name, string tag = "Untagged") => Add<Text>(name, tag);

    /// <summary>
    /// By default the fill is 1, meaning full. The loading bars pass 0 so they start empty.
    /// </summary>
    static Image Image(string name, string tag = "Untagged", float fill = 1)
    {
        var image = Add<Image>(name, tag);
        image.fillAmount = fill;
        return image;
    }

    /// <summary>
    /// This sprite has only a name and no image data.
    /// </summary>
    static Sprite Sprite(string name) => new Sprite { name = name };
}

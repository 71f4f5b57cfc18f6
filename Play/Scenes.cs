// The three scenes, built as their scene files build them: the objects, the game's components, and the
// inspector's values and references. The start and the tests both load them through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders run inside Host.Switch while Host.building is set, so every field below is
/// assigned before any game script gets Awake and reads it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One price per shop item. The array's length sets how many items and clothes materials are
    /// made, and index i gives the names a1 to a3 and Clothes1 to Clothes3.
    /// </summary>
    static readonly int[] prices = { 0, 50, 500 };

    /// <summary>
    /// Must run before Host.Load, since Switch looks up the builder by name and an unregistered
    /// name throws KeyNotFoundException. Registering again only replaces the same entries.
    /// </summary>
    public static void Register()
    {
        Host.Register("Launch", Launch);
        Host.Register("Menu", Menu);
        Host.Register("SWS_IslandDemo", Island);
    }

    // What a UI button's OnClick does: the public method, on the component of the named object that has it.
    public static void Click(string objectName, string method, string argument = null)
    {
        // An unknown object name gives null from Host.Find, and so a NullReferenceException here.
        foreach (var component in Host.Find(objectName).GetComponents<Component>())
        {
            // Finds public methods only, instance or static; a name with several public overloads
            // throws AmbiguousMatchException.
            var target = component.GetType().GetMethod(method);
            if (target == null) continue;
            var parameters = target.GetParameters();
            // Only the first parameter gets a value, converted from the text: "3" becomes the int
            // 3 for loadSmalMap. A value-type parameter with no argument throws
            // InvalidCastException.
            var arguments = parameters.Length == 0 ? null : new[] { Convert.ChangeType(argument, parameters[0].ParameterType) };
            // DoNotWrapExceptions lets the game's own exception reach the caller as itself rather
            // than as a TargetInvocationException, so the start prints its real type.
            target.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            // Only the first component that has the method, in the order the components were
            // added, is called.
            return;
        }
        throw new MissingMethodException(objectName, method);
    }

    static GameObject Go(string name, bool active = true)
    {
        var gameObject = new GameObject(name);
        // SetActive wakes the object only when no scene is being built; during a build, Switch
        // wakes every object after the builder returns.
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// One new object per component, named so that Click, Find and the tests can reach it by that
    /// name.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new() => Go(name, active).AddComponent<T>();

    static List<Material> Clothes() => prices.Select((price, i) => new Material { name = "Clothes" + (i + 1) }).ToList();

    /// <summary>
    /// Each call makes fresh, inactive preview objects named after the item and the part: "Outfit"
    /// gives a1Outfit to a3Outfit, priced 0, 50 and 500.
    /// </summary>
    static Items[] Items(string part) =>
        prices.Select((price, i) => new Items { name = "a" + (i + 1), price = price, character = Go("a" + (i + 1) + part, false) }).ToArray();

    /// <summary>
    /// Menu and Island each build their own loading screen, because Switch removes the previous
    /// scene's objects unless they are kept.
    /// </summary>
    static void Loading()
    {
        var load = Add<LoadScene>("LoadScene");
        load.panelLoadind = Go("LoadingPanel", false);
        load.m_Text = Add<Text>("LoadingText");
        load.scrollbar = Add<Slider>("LoadingSlider");
    }

    static void Launch()
    {
        // Both refusal panels start hidden; the gate shows one of them or moves on to Menu after
        // the native replies.
        var gate = Add<Anti_addiction>("Anti_addiction");
        gate.notRealNamePanel = Go("notRealNamePanel", false);
        gate.notAdultPanel = Go("notAdultPanel", false);
    }

    static void Menu()
    {
        var game = Add<GameManager>("GameManager");
        game.LockMapPanel = Go("LockMapPanel");
        game.lockpannel = Add<Button>("MapButton");
        game.scoretext = Add<Text>("ScoreText");
        game.coinstext = Add<Text>("CoinsText");
        game.TimeText = Add<Text>("TimeText");
        game.GetConObj = Go("FreeCoinsPanel", false);
        Loading();

        var reward = Add<RewardManager>("RewardManager");
        reward.image = Add<Image>("RewardImage");
        reward.text = Add<Text>("RewardText");
        // One reward panel shared by the shop and the ads component, so either can show the same
        // object.
        var panelReward = Go("PanelReward", false);

        var shop = Add<ItemsShop>("ItemsShop");
        shop.playerClothes = Add<SkinnedMeshRenderer>("PlayerPreview");
        shop.clothes = Clothes();
        shop.PurchaseCharacters = Add<Image>("PurchaseCharacters");
        shop.selected = Add<Image>("Selected");
        shop.rewardManager = reward;
        shop.PanelReward = panelReward;
        shop.PanelGetCoin = Go("PanelGetCoin", false);
        shop.purshaseButton = Go("BuyButton");
        shop.selelectButton = Go("SelectButton");
        shop.items = Items("Character");
        // The free first item starts owned and selected: the chained assignment sets both to 1.
        shop.items[0].shipped = shop.items[0].selected = 1;
        // One ButtonManager per item, on an object named like the item (a1, a2, a3), with its
        // lock, price and image objects named from it, such as a2Lock and a2Price.
        shop.buttonManager = shop.items.Select(item =>
        {
            var button = Add<ButtonManager>(item.name);
            button.shop = shop;
            button.Look = Go(item.name + "Lock");
            button.price = Add<Text>(item.name + "Price");
            button.image = Add<Image>(item.name + "Image");
            return button;
        }).ToArray();

        var ads = Add<AdsInitialize>("AdsInitialize");
        ads.panelReward = panelReward;
        ads.rewardManager = reward;
        ads.gameManager = game;
        Add<UnityAdsExample>("UnityAdsExample");

        var timed = Add<RManager>("RManager");
        timed.spong = Add<Button>("SpongButton");
        timed.timespong = Add<Text>("SpongText");
        // 3600 seconds: the one-hour period that the timed reward counts down.
        timed.spongtime = 3600;
        timed.rewardManager = reward;
        timed.gameManager = game;

        var rate = Add<RateUs>("RateUs");
        rate.URLAndoid = "market://details?id=com.example.shooter";
        rate.URLIos = "itms-apps://itunes.apple.com/app/id0";

        var choose = Add<choosecharacter>("choosecharacter");
        choose.characters = new[] { Go("Character1"), Go("Character2") };
        choose.cloats = new[] { Go("Outfit1"), Go("Outfit2") };
        Add<cursor>("cursor");
    }

    static void Island()
    {
        var player = Go("Player");
        player.tag = "Player";
        // Starts high above the ground; the CharacterMotor stub lowers y to 0 at FallSpeed per
        // second.
        player.transform.position = new Vector3(17, 100, -200);
        var motor = player.AddComponent<CharacterMotor>();
        motor.IsEquipped = true;
        // WeaponDescription is a struct, so the inventory's first entry is a copy of motor.Weapon
        // that points at the same Pistol objects.
        motor.Weapon = new WeaponDescription { RightItem = Go("Pistol"), RightHolster = Go("PistolHolster", false) };
        player.AddComponent<CharacterHealth>().MaxHealth = 300;
        player.AddComponent<CharacterInventory>().Weapons = new[]
        {
            motor.Weapon, new WeaponDescription { RightItem = Go("Rifle"), RightHolster = Go("RifleHolster", false) },
        };
        // Host.Touch passes the other object's Collider, so an object that touches a trigger needs
        // one.
        player.AddComponent<Collider>();

        var drop = Add<scaneManager>("scaneManager");
        drop.Player = player;
        drop.Plane = Go("Plane");
        drop.Plane.AddComponent<Collider>();
        drop.ButtonParachut = Go("ButtonParachut");
        drop.input = Go("Input");
        drop.ground = Go("Ground");
        drop.camera = Go("PlaneCamera");
        drop.Clothes = Add<SkinnedMeshRenderer>("Clothes");
        drop.playerClothes = Clothes();
        drop.LockGun = Go("LockGunPanel", false);
        drop.speed = 20;

        Add<MapManager>("MapManager").Camera = Go("MapCamera");
        Add<ThirdPersonCamera>("Camera");

        // The enemy template stays inactive, so frames skip it and FindObjectsOfType<Actor> does
        // not count it.
        var enemy = Go("Enemy", false);
        enemy.AddComponent<CharacterMotor>();
        enemy.AddComponent<CharacterHealth>();
        enemy.AddComponent<Actor>();
        enemy.AddComponent<Collider>();
        var spawn = Add<SpawnEnemies>("SpawnEnemies");
        spawn.EnemyPrefabs = new[] { enemy };
        spawn.MyPlayer = player.transform;

        var match = Add<GamePlayManager>("GamePlay");
        match.input = drop.input;
        match.finishPanel = Go("FinishPanel", false);
        match.WinPanel = Go("WinPanel", false);
        match.ZZZ = Go("KillPanel", false);
        match.enemiesAlive = Add<Text>("EnemiesAlive");
        match.enemiesMax = Add<Text>("EnemiesMax");
        match.Killed1 = Add<Text>("Killed");
        match.playerKilled = Add<Text>("PlayerKilled");
        match.coinstext = Add<Text>("MatchCoins");
        match.scoretext = Add<Text>("MatchScore");
        match._scaneManager = drop;
        match.Locks = Enumerable.Range(1, 4).Select(i => Go("GunLock" + i)).ToList();

        var zone = Add<safezone>("SafeZone");
        zone.transform.localScale = new Vector3(100, 1, 100);
        // The zone starts 100 wide; the rings, in array order, are 60, 30 and 10 wide, each an
        // inactive object scaled to its size.
        zone.transformtone = new[] { 60, 30, 10 }.Select(size =>
        {
            var ring = Go("Ring" + size, false);
            ring.transform.localScale = new Vector3(size, 1, size);
            return ring.transform;
        }).ToArray();
        zone.audiosiren = Add<AudioSource>("Siren");
        zone.TimePanel = Go("TimePanel", false);
        zone.text = Add<Text>("ZoneTimer");
        zone.speed = 0.05f;
        zone.startcounting = true;

        Add<Medical>("Medical");
        Add<Destroy>("KillZone");
        // The match's outfits, built fresh with the same names and prices as the shop's items.
        Add<iItemsManager>("iItemsManager").items = Items("Outfit");
        Loading();
    }
}

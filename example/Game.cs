/*
 * Builds the game's content in code. Setup puts 36 icon sprites and three prefabs into Resources
 * and registers builders for the Loading and Main scenes; SceneManager runs a builder when that
 * scene is loaded. BuildMain assembles the UI tree and wires the scripts' public fields and button
 * listeners to it, using Child, Label and MakeButton as the shared helpers. Panels that open
 * later, such as the store, the skins, the offline and tip panels and the tutorial masks, are made
 * inactive, so their scripts get Awake and OnEnable only when something activates them. Private
 * serialized fields are filled through SetField.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's Unity assets, built in code as the engine would load them: the prefabs and sprites
/// that the scripts load from Resources, and the scenes "Loading" and "Main".
/// </summary>
public static class Game
{
    public static void Setup()
    {
        // Blank placeholders for the knife art.
        for (int level = 1; level <= 36; level++)
        {
            // Each sprite is named by its Resources path, so Icon(N) loads level N and show lists
            // it as "[knife N icon]".
            Resources.Add(Icon(level), new Sprite { name = Icon(level) });
        }

        // Resources.Add takes each prefab out of the scene roots, so it exists only as a template
        // to clone, never as a live object.
        var item = new GameObject("sy_item");
        item.AddComponent<Image>();
        item.AddComponent<Sythetic_Item>();
        Label("Text", item.transform, "");
        Resources.Add("sy_item", item);

        var merge = new GameObject("SyntheticKnifeAni");
        Child("Left", merge.transform).AddComponent<Image>();
        Child("Right", merge.transform).AddComponent<Image>();
        Resources.Add("SyntheticKnifeAni", merge);

        var coin = new GameObject("sy_item_Coinadd");
        coin.AddComponent<Text>();
        Resources.Add("sy_item_Coinadd", coin);

        // The builders run later, in the frame after LoadScene, once the previous scene's objects
        // are destroyed.
        SceneManager.Register("Loading", BuildLoading);
        SceneManager.Register("Main", BuildMain);
    }

    static void BuildLoading()
    {
        var loading = new GameObject("Loading");
        var load = loading.AddComponent<LoadScence>();
        // The field name must match the script's private field exactly; otherwise GetField returns
        // null and SetValue throws a NullReferenceException.
        SetField(load, "WaitTime", 1f);
        SetField(load, "ScenceName", "Main");
        Label("Text", loading.transform, "Loading...");
    }

    static void BuildMain()
    {
        // "UI" is the single root of Main, so every command path starts with it, e.g.
        // "UI/Shop/Knife Shop/ShopPan/Buy".
        var ui = new GameObject("UI");
        var shop = Child("Shop", ui.transform);
        var knifeShop = Child("Knife Shop", shop.transform);
        var shopData = knifeShop.AddComponent<ShopDataManager>();
        var knifeBack = Child("knifeBack", knifeShop.transform);
        Child("Icon", knifeBack.transform).AddComponent<Image>();
        Label("Name", knifeBack.transform, "");

        var pan = Child("ShopPan", knifeShop.transform);
        var board = Child("Board", pan.transform).AddComponent<SytheticManager>();
        // Twelve slots, Hole_item0 to Hole_item11, each given its own index in m_index.
        for (int i = 0; i < 12; i++)
        {
            var slot = Child("Hole_item" + i, board.transform);
            slot.AddComponent<Image>();
            slot.AddComponent<Hole_Item>().m_index = i;
        }
        Child("Sale", pan.transform).AddComponent<Image>();
        // The lambda calls BuyItem with no arguments each time the button is clicked.
        board.defaultBuyBtn = MakeButton("Buy", pan.transform, "", () => board.BuyItem());
        Child("Icon", board.defaultBuyBtn.transform).AddComponent<Image>();
        // The Income label is the text that the board's coinCreatNortime field points to.
        board.coinCreatNortime = Label("Income", pan.transform, "");
        MakeButton("Add Coins", pan.transform, "+5000", shopData.TestAddCoins);
        // Store and Skins start inactive; only the Open Store and Open Skins buttons below turn
        // them on.
        var store = Child("Store", knifeShop.transform, false);
        var skins = Child("Skins", knifeShop.transform, false);
        MakeButton("Open Store", pan.transform, "Store", () => store.SetActive(true));
        MakeButton("Open Skins", pan.transform, "Skins", () => skins.SetActive(true));
        MakeButton("Close", pan.transform, "Close", () => knifeShop.SetActive(false));
        MakeButton("Open Shop", shop.transform, "Knife Shop", () => knifeShop.SetActive(true));

        // An interstitial each time the store opens.
        var interstitial = store.AddComponent<LifeShowAD>();
        interstitial.m_type = LifeType.ONENABLE;
        interstitial.m_ADIndex = 1;
        var rows = Child("Rows", store.transform);
        // One row per level, Item 1 to Item 36. Their Coin Buy and Video Buy buttons get no
        // listener here, because MakeButton skips a null action.
        for (int level = 1; level <= 36; level++)
        {
            var row = Child("Item " + level, rows.transform).AddComponent<SaleItem>();
            row.indexTxt = Label("Level", row.transform, "");
            row.image = Child("Icon", row.transform).AddComponent<Image>();
            row.des = Label("Name", row.transform, "");
            row.coinBuy = MakeButton("Coin Buy", row.transform, "", null);
            row.videoBuy = MakeButton("Video Buy", row.transform, "Video", null);
        }
        MakeButton("Close", store.transform, "Close", () => store.SetActive(false));

        var select = skins.AddComponent<SelectKnife>();
        select.curImage = Child("Icon", skins.transform).AddComponent<Image>();
        select.curState = Label("State", skins.transform, "");
        select.button = MakeButton("Select", skins.transform, "", null);
        select.last = MakeButton("Last", skins.transform, "<", null);
        select.next = MakeButton("Next", skins.transform, ">", null);
        MakeButton("Close", skins.transform, "Close", () => skins.SetActive(false));

        // The inner Child makes Player under UI, and the outer one makes Knife under Player,
        // giving the path UI/Player/Knife.
        var knife = Child("Knife", Child("Player", ui.transform).transform).AddComponent<Image>();
        knife.sprite = (Sprite)Resources.Load(Icon(1), typeof(Sprite));

        var offline = Child("Offline", ui.transform).AddComponent<offlineManager>();
        SetField(offline, "sytheticManager", board);
        // The offline object stays active while its Panel starts hidden.
        offline.CurPanel = Child("Panel", offline.transform, false);
        offline.offTxt = Label("Reward", offline.CurPanel.transform, "");
        offline.collect = MakeButton("Collect", offline.CurPanel.transform, "Collect", null);
        offline.collectx2 = MakeButton("Collect x2", offline.CurPanel.transform, "Video x2", null);

        var tip = Child("TIP", ui.transform).AddComponent<TIP>();
        tip.panel = Child("Panel", tip.transform, false);
        tip.message = Label("Message", tip.panel.transform, "");

        Child("ButtonAD", ui.transform).AddComponent<ButtonAD>();

        var first = Child("FirstPlay", ui.transform).AddComponent<FirstPlay>();
        // FirstPlayPan must be set before the Mask calls below, since Mask parents each mask under
        // it.
        first.FirstPlayPan = Child("FirstPlayPan", first.transform, false);
        first.mask1 = Mask(first, "mask1", "Tap Buy for a knife");
        first.mask2 = Mask(first, "mask2", "Buy one more");
        first.mask3 = Mask(first, "mask3", "Drag one knife onto the other");
        first.mask4 = Mask(first, "mask4", "Drag the new knife onto Sale");
        first.mask5 = Mask(first, "mask5", "Tap here to play");
        first.animator = first.mask3.AddComponent<Animator>();
        // mask5 is the only mask that is also a button; tapping it calls FirstPlay's OnComplete.
        first.mask5.AddComponent<Button>().onClick.AddListener(first.OnComplete);

        var knives = Child("KnifeShopManager", ui.transform).AddComponent<KnifeShopManager>();
        // skins[i] holds level i + 1, e.g. skins[0] takes the sprite at Icon(1), "knife 1 icon".
        knives.skins = new KnifeSkin[36];
        for (int i = 0; i < 36; i++)
        {
            knives.skins[i] = new KnifeSkin { Icon = (Sprite)Resources.Load(Icon(i + 1), typeof(Sprite)) };
        }
        // This is the same Image as UI/Player/Knife, which starts with the level-1 sprite.
        knives.playerKnifePos = knife;

        // A feed ad every 30 s.
        var feed = Child("Feed AD", ui.transform).AddComponent<LifeShowAD>();
        feed.m_type = LifeType.UPDATE;
        feed.m_ADTime = 30;
        feed.m_ADIndex = 0;
    }

    /// <summary>
    /// Icon(7) gives "knife 7 icon", the key for both Resources and the sprite's name.
    /// </summary>
    static string Icon(int level) => "knife " + level + " icon";

    /// <summary>
    /// The GameObject constructor makes every new object a root, and SetParent then moves it under
    /// parent.
    /// </summary>
    static GameObject Child(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        // Returns the Text component, not its object, so callers can assign it to a script's Text
        // field.
        var label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The caption goes on a child named "Text". A tap must name the button's own path;
    /// "…/Buy/Text" is answered "is not a button".
    /// </summary>
    static Button MakeButton(string name, Transform parent, string label, Action onClick)
    {
        var go = Child(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        Label("Text", go.transform, label);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Mask(FirstPlay first, string name, string hint)
    {
        // Hidden until the tutorial turns it on, with its hint in a Text child.
        var mask = Child(name, first.FirstPlayPan.transform, false);
        Label("Text", mask.transform, hint);
        return mask;
    }

    // A private [SerializeField] field, set as Unity's scene loader sets it.
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}

/*
 * The scenes, as the Unity editor would hold them: which of the game's scripts sit on which
 * objects, their inspector values and references, and the prefabs. Nothing here is game logic.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Slash.Unity.DataBind.Core.Presentation;
using SolbeTro;

/// <summary>
/// Builds the game's scenes and prefabs in code. Register passes the three builders (Loading, UI,
/// RunScene) to SceneManager under their scene names. Each builder creates objects by slash path
/// through Obj and Get, and fills the references it leaves unset through Wire. The nested
/// MonoBehaviours carry out the bindings a scene would hold: PageView shows one page per frame,
/// then runs every StateSetter kept in a static list that outlives scenes.
/// </summary>
public static class Scenes
{
    /// <summary>Page objects under Canvas and the ContextMgr field each one shows.</summary>
    public static readonly string[][] Pages =
    {
        new[] { "MainUI", "Main" }, new[] { "SelectLevelUI", "SelectLevel" }, new[] { "RoleUI", "Role" },
        new[] { "DressUI", "Dress" }, new[] { "PartnerUI", "Partner" }, new[] { "DressDiceUI", "DiceDress" },
        new[] { "PartnerDiceUI", "DicePartner" }, new[] { "GloryShopUI", "GloryShop" }, new[] { "BuyPlayUI", "OpenProp" },
        new[] { "FindGemUI", "FindGem" },
    };

    /// <summary>Sets the player's paths (project = the repository root) and registers the scenes.</summary>
    public static void Register(string project, string persistent)
    {
        // The player paths are set before any scene builder runs. Project is the repository root,
        // so streaming assets and Resources are read from its src folder, while saved data goes to
        // the folder the caller chose.
        Application.persistentDataPath = persistent;
        Application.streamingAssetsPath = Path.Combine(project, "src", "StreamingAssets");
        Resources.root = Path.Combine(project, "src", "Resources");
        // The ImageLoad prefab is wired and then registered under "ImageLoad/ImageLoad", so a
        // Resources lookup of that path returns this object.
        var images = Prefab("ImageLoad", typeof(ImageLoad));
        Wire(images);
        Resources.Register("ImageLoad/ImageLoad", images);
        // Each entry pairs a resource path with the script its prefab carries. The lamp item
        // carries only a Text, and every prefab also gets a RectTransform.
        foreach (var item in new[] { new { path = "Prefabs/PowerShopItem", script = typeof(PowerShopItem) }, new { path = "Prefabs/AwardItem", script = typeof(AwardItemMono) },
            new { path = "Prefabs/HourseRaceLampItem", script = typeof(Text) }, new { path = "Prefabs/ActivityEggAwradItem", script = typeof(ActivityEggAwardItemMono) } })
        {
            // The prefab is named after the last path segment, so "Prefabs/AwardItem" makes an
            // object called "AwardItem".
            GameObject prefab = Prefab(Path.GetFileName(item.path), typeof(RectTransform), item.script);
            // Only the power shop item gets a buy button. Its ButtonCommand has the item's own
            // script as target, so a tap calls ClickBuyBtn on that script directly instead of
            // going through a context.
            if (item.script == typeof(PowerShopItem))
            {
                var buy = NewChild(prefab, "BuyButton").AddComponent<ButtonCommand>();
                buy.target = prefab.GetComponent<PowerShopItem>();
                buy.method = "ClickBuyBtn";
            }
            // Wiring comes after the button child is added. Wire fills only fields that are still
            // null, so anything set above is kept.
            Wire(prefab);
            Resources.Register(item.path, prefab);
        }
        // Each name maps to a builder method. The host loads "Loading" first, and the other two
        // scenes run their builders when they are loaded by name.
        SceneManager.Register("Loading", Loading);
        SceneManager.Register("UI", UI);
        SceneManager.Register("RunScene", RunScene);
    }

    /// <summary>The object at a path from a scene root, made with its parents when missing, with the components added.</summary>
    public static GameObject Obj(string path, params Type[] components)
    {
        // The first segment must name a root. If GameObject.Find returns an object that has a
        // parent, a new root of that name is made instead of reusing the nested one.
        string[] names = path.Split('/');
        GameObject go = GameObject.Find(names[0]);
        if (go == null || go.transform.parent != null) go = new GameObject(names[0]);
        // Each later segment is a direct child, found by transform.Find or created with NewChild.
        // For example, "Canvas/MainUI/Main" makes whatever part of that chain is missing.
        foreach (string name in names.Skip(1))
        {
            Transform child = go.transform.Find(name);
            go = child != null ? child.gameObject : NewChild(go, name);
        }
        // Components are added on every call, even when the object already has one of that type.
        // Get is the helper that reuses an existing component.
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>The object at a path from a scene root (inactive ones too), or null; "name#N" is the N-th child of that name.</summary>
    public static GameObject Find(string path)
    {
        // This lookup never creates anything. A missing root or a missing segment anywhere gives
        // null, and the caller (Program.Existing, for example) decides whether that is an error.
        string[] names = path.Split('/');
        GameObject root = GameObject.Find(names[0]);
        Transform t = root == null ? null : root.transform;
        foreach (string name in names.Skip(1))
        {
            // "Name#N" picks the N-th child with that name, counting from 1. "Item#2" skips one
            // match and takes the next, and a plain name takes the first. Text after '#' that is
            // not a number makes int.Parse throw.
            string[] nth = name.Split('#');
            t = t == null ? null : Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == nth[0] && c.gameObject)
                .Skip(nth.Length > 1 ? int.Parse(nth[1]) - 1 : 0).FirstOrDefault();
        }
        return t == null ? null : t.gameObject;
    }

    static GameObject NewChild(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // A child gets a RectTransform when its parent already has one, or when the parent's name
        // ends in "Canvas". This makes every UI object under Canvas and GameUICanvas rect-based
        // from the first level down.
        if (parent.transform is RectTransform || parent.name.EndsWith("Canvas")) go.AddComponent<RectTransform>();
        // SetParent is called with worldPositionStays false, so the new child keeps a default
        // local position. The position assignments elsewhere in this class are therefore offsets
        // from the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The inspector references of the scripts on the object that the scene leaves unset: each gets a child
    /// object named after the field, carrying the referenced component; lists start empty.</summary>
    public static void Wire(GameObject go, int depth = 2)
    {
        // Only the scripts on this object are visited, not those on its children. Those children
        // are reached only through fields that Wire itself fills, or through separate Wire calls.
        foreach (var script in go.GetComponents<MonoBehaviour>())
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Fields are skipped when they are neither public nor [SerializeField], when they
                // are [HideInInspector], or when they already hold a value. Value-type fields are
                // never null, so numbers and structs are always left as they are.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsDefined(typeof(HideInInspector), true) || f.GetValue(script) != null) continue;
                Type t = f.FieldType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) { f.SetValue(script, Activator.CreateInstance(t)); continue; }
                if (t.IsArray) { f.SetValue(script, Array.CreateInstance(t.GetElementType(), 0)); continue; }
                // The && binds tighter than ||. Types that are neither GameObject nor a Component
                // are left alone, and so are abstract types. Strings and other plain classes
                // therefore stay null.
                if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
                GameObject child = NewChild(go, f.Name);
                if (t == typeof(GameObject)) { f.SetValue(script, child); continue; }
                // For Transform-derived types the child's existing transform is reused, for
                // example the RectTransform a child under a Canvas already has. Any other
                // component type is added new.
                f.SetValue(script, typeof(Transform).IsAssignableFrom(t) ? child.GetComponent(t) ?? child.AddComponent(t) : child.AddComponent(t));
                // Depth limits the recursion. Wire(go) with depth 2 fills fields on go, on the
                // children it creates (depth 1) and on their children (depth 0). Children made at
                // depth 0 are created but not wired, so references stop three levels below go.
                if (depth > 0) Wire(child, depth - 1);
            }
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        // Scene builders make their templates this way. These objects are the ones handed to pools
        // and Resources, and isPrefab is set on each.
        var go = new GameObject(name, components);
        go.isPrefab = true;
        return go;
    }

    /// <summary>A pool and its prefabs: each prefab an object carrying the given scripts.</summary>
    static void Pool(string name, params GameObject[] prefabs)
    {
        // The pool object is a scene root named after the pool, and poolName is set to the same
        // text. Each prefab is registered through its transform, in the order given.
        var pool = Obj(name, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>();
        pool.poolName = name;
        foreach (GameObject prefab in prefabs) pool.CreatePrefabPool(prefab.transform);
    }

    static GameObject[] Prefabs(Type script, params string[] names)
    {
        // With a null script the prefabs are bare objects. Each one is wired, so any script passed
        // here gets its unset references filled.
        return names.Select(n => { var p = script == null ? Prefab(n) : Prefab(n, script); Wire(p); return p; }).ToArray();
    }

    /// <summary>A role model: its first child holds the parts named *_head, *_body, *_hand and *_foot, and the dresses' parts (off).</summary>
    static GameObject Role(int id)
    {
        GameObject role = Prefab("Role" + id, typeof(RoleDressManager), typeof(Animator), typeof(AnimatorManager));
        GameObject model = NewChild(role, "Model");
        string[] parts = { "head", "body", "hand", "foot" };
        foreach (string part in parts) NewChild(model, "role" + id + "_" + part);
        // Sixteen dress parts cycle through the four part names with i % 4. For example, i = 0
        // gives dress1_head, i = 5 gives dress6_body and i = 15 gives dress16_foot. All of them
        // start inactive, while the role's own four parts stay active.
        for (int i = 0; i < 16; i++) NewChild(model, "dress" + (i + 1) + "_" + parts[i % 4]).SetActive(false);
        return role;
    }

    /// <summary>The windows that WinManager opens by index: a tip, two item tips, an item cost, an item turned into pieces.</summary>
    static void Windows(string canvas, WinManager wins)
    {
        // The list index is the window index: Win0 holds a TipContext, Win1 and Win2 hold
        // ItemTipContexts, and so on up to Win4.
        wins.Winss = new[] { typeof(TipContext), typeof(ItemTipContext), typeof(ItemTipContext), typeof(ItemCostContext), typeof(ItemToPieceContext) }
            .Select((t, i) => Window(canvas + "/Win" + i, t)).ToList();
        // Only Win0 has a text bound to its context's Text. Win0 also gets no buttons, because the
        // loop below starts at 1.
        Get<TextSetter>(canvas + "/Win0/Text").Data = new DataBinding { Type = DataBindingType.Context, Path = "Text" };
        for (int i = 1; i < wins.Winss.Count; i++)
        {
            // The sure button does two things on a tap. Its ButtonCommand runs ToGo on the
            // window's context, and the persistent listener hides the window. The close button
            // only hides it, with the window itself as the target.
            Bind(canvas + "/Win" + i + "/SureButton", "ToGo").onClick.AddPersistentListener(wins.Winss[i], "Hide");
            Bind(canvas + "/Win" + i + "/CloseButton", "Hide", wins.Winss[i]);
        }
    }

    /// <summary>The gift pack windows that PopWinManager shows the packs in, by the packs' PrefabId.</summary>
    static void GiftPacks(string canvas, PopWinManager pops)
    {
        // Fourteen gift pack windows, GiftPack1 to GiftPack14, sit at list indexes 0 to 13. Each
        // one has a bare ContextHolder, because Window gets no context type here.
        pops.GiftPacks = Enumerable.Range(1, 14).Select(i =>
        {
            string path = canvas + "/GiftPack" + i;
            var window = Window(path, null);
            var gift = Obj(path + "/Panel", typeof(GiftPackMono)).GetComponent<GiftPackMono>();
            gift.buyButtons = new[] { Bind(path + "/Panel/BuyButton", "ClickGetBtn") };
            gift.closeBtn = (RectTransform)Bind(path + "/Panel/CloseIcon", "ClickClose").transform;
            gift.closeBtnImg = gift.closeBtn.GetComponent<Image>();
            // Wired after the buy button, close icon and image are assigned, so Wire leaves those
            // fields as set. The CountDown child is wired separately, because Wire never walks
            // into children it did not create.
            Wire(gift.gameObject);
            Obj(path + "/Panel/CountDown", typeof(CountDownAndShow)).GetComponent<CountDownAndShow>().goShow = Bind(path + "/Panel/CloseButton", "ClickClose").gameObject;
            Wire(Obj(path + "/Panel/CountDown"));
            return window;
        }).ToList();
    }

    /// <summary>A pop-up window (hidden at start) with the context holder its context goes to.</summary>
    static Devdog.InventorySystem.UI.UIWindow Window(string path, Type context)
    {
        GameObject go = Obj(path);
        // With no context type, the window gets a ContextHolder that creates no context of its
        // own. With a type, Holder sets it to create that context.
        if (context == null) go.AddComponent<ContextHolder>(); else Holder(path, context);
        var window = go.AddComponent<Devdog.InventorySystem.UI.UIWindow>();
        window.hideOnStart = true;
        return window;
    }

    /// <summary>The object of the component shown (or, with interactable, its button enabled) only while the condition holds (see StateSetter).</summary>
    static Component When(Component c, string condition, bool interactable = false)
    {
        // The component passed in is returned, so When can wrap a Bind call inline. The
        // condition's syntax and its evaluation are in StateSetter.
        var setter = c.gameObject.AddComponent<StateSetter>();
        setter.condition = condition;
        setter.interactable = interactable;
        return c;
    }

    /// <summary>
    /// This returns the component already at the path when there is one, and adds one otherwise.
    /// Calling it twice on a path therefore gives the same component.
    /// </summary>
    static T Get<T>(string path) where T : Component { return Obj(path).GetComponent<T>() ?? Obj(path).AddComponent<T>(); }

    /// <summary>A button at PATH whose tap calls METHOD on the script given, or else (a Data Bind command) on the context of
    /// the nearest holder above it, with the value at the context path ARGUMENT when one is given.</summary>
    static Button Bind(string path, string method, Component target = null, string argument = null)
    {
        // ButtonCommand is reused through Get, so binding a path a second time overwrites the
        // target, method and argument. With a null target, the method is looked up on the nearest
        // holder's context when the button is tapped, not when it is bound.
        var command = Get<ButtonCommand>(path);
        command.target = target;
        command.method = method;
        command.argument = argument;
        // An Image is added when the object has none. ButtonTweenAndSound is added to every button
        // bound here.
        if (command.GetComponent<Image>() == null) command.gameObject.AddComponent<Image>();
        var button = Get<Button>(path);
        Get<ButtonTweenAndSound>(path);
        return button;
    }

    /// <summary>A list at PATH showing the collection at a path of the holder's context above it, each item in a copy of
    /// the template (a hidden sibling named PATH's last part + "Template") that carries the given scripts.</summary>
    static GameObject List(string path, string items, params Type[] scripts)
    {
        // The template is the sibling at the same path plus "Template". For example,
        // "Canvas/Shop/Panel/List" uses "Canvas/Shop/Panel/ListTemplate". It carries a
        // ContextHolder so that each copy can hold its item as context.
        var list = Get<ItemsView>(path);
        list.items = items;
        list.template = Obj(path + "Template", new[] { typeof(RectTransform), typeof(ContextHolder) }.Concat(scripts).ToArray());
        // The template is inactive, so only the copies ItemsView makes are shown. Buttons that
        // callers bind under the template are copied with it, and in each copy they resolve
        // against that copy's item.
        list.template.SetActive(false);
        return list.template;
    }

    static ContextHolder Holder(string path, Type context)
    {
        var holder = Get<ContextHolder>(path);
        // The context is named by its full type name and created by the holder itself. The holder
        // is fetched through Get, so a holder already at the path is reused.
        holder.ContextType = context.FullName;
        holder.CreateContext = true;
        return holder;
    }

    /// <summary>The first scene: what lives across scenes, and the loading screen.</summary>
    static void Loading()
    {
        Obj("ContextMgr", typeof(ContextMgr));
        Obj("SceneInMgr", typeof(SceneInMgr));
        Obj("AchievementCheckManager", typeof(AchievementCheckManager));
        Obj("AndroidIFConnecterInit", typeof(AndroidIFConnecterInit));
        // These Get calls create the Loading root and its widgets first. The Obj call for
        // "Loading" further down finds that root and adds the two control scripts to it once the
        // children exist.
        Get<Slider>("Loading/LoadingPanel/Slider");
        Get<Text>("Loading/LoadingPanel/Slider/Text");
        Get<RawImage>("Loading/Image");
        Get<AnimatorManager>("Loading/LoadingPanel/Slider/HandleSlideArea/Handle/dxm_MX");
        Get<Animator>("Loading/LoadingPanel/Slider/HandleSlideArea/Handle/dxm_MX");
        Get<RawImage>("Loading/LoadingPanel/ImageBg");
        Get<Image>("Loading/LoadingPanel/Image");
        Obj("Loading", typeof(LoadingUIControl), typeof(LoadingImgControl));
        Get<Image>("Loading/Cover/ImageCover/Logo");
        // The cover's logo transform is assigned before CoverControl is added to the same object.
        Get<CoverShowLogo>("Loading/Cover").tf = Obj("Loading/Cover/ImageCover/Logo").transform;
        Get<CoverControl>("Loading/Cover");
    }

    /// <summary>The UI scene: the managers, the pages and the pop-up windows.</summary>
    static void UI()
    {
        // Select passes each id from 1 to 5 to Role, giving Role1 to Role5. Six bare prefabs
        // follow them in the pool.
        Pool("CharactersPool", Enumerable.Range(1, 5).Select(Role)
            .Concat(Prefabs(null, "LuckyFairy", "zzx_enter_silk", "Partner1", "Partner2", "Partner3", "Partner4")).ToArray());
        Pool("UIModel", Prefabs(null, "Role1", "Partner1"));
        Pool("Camera2D", Prefabs(typeof(Camera), "Camera2D"));
        foreach (string[] page in Pages)
        {
            // Every page starts inactive with a ContextHolder and a ContextInit naming the
            // ContextMgr field to show. PageView then shows the one named by UI.Page each frame.
            GameObject go = Obj("Canvas/" + page[0], typeof(ContextHolder));
            go.AddComponent<ContextInit>().ContextMgrName = page[1];
            go.SetActive(false);
        }
        // These buttons have no target, so each command runs on the MainUI page's context, which
        // is the nearest holder above them.
        Bind("Canvas/MainUI/Main/RightPanel/btngo", "IntoGame");
        When(Bind("Canvas/MainUI/Main/RightPanel/btnwujin", "IntoWujin"), "IsOpenWujin");
        When(Bind("Canvas/MainUI/Main/RightPanel/btnfindgem", "IntoFindGem"), "IsOpenFindGem");
        Bind("Canvas/MainUI/Main/LeftButton", "liftBtn");
        Bind("Canvas/MainUI/Main/RightButton", "rightBtn");
        Bind("Canvas/MainUI/Main/BuyButton", "BuyBtn");
        Bind("Canvas/RoleUI/Role/LeftButton", "SelectLift");
        Bind("Canvas/RoleUI/Role/RightButton", "SelectRight");
        Bind("Canvas/RoleUI/Role/BuyButton", "BuyBtn");
        When(Bind("Canvas/RoleUI/Role/UpButton", "UpOne"), "CanUp");
        Bind("Canvas/RoleUI/Role/UpAllButton", "UpAll");
        // ContextMgr was created by the Loading scene. Obj finds it as an existing root and adds
        // no component, because no types are passed.
        var contexts = Obj("ContextMgr").GetComponent<ContextMgr>();
        foreach (string[] page in new[] { new[] { "Role", "RoleUI" }, new[] { "Dress", "DressUI" }, new[] { "Partner", "PartnerUI" }, new[] { "Dice", "DressDiceUI" } })
            Bind("Canvas/MainUI/Main/BottomPanel/" + page[0] + "Button", "UI.SetPage", contexts, page[1]);
        // Skip(1) leaves out MainUI. Each other page gets "Canvas/<object>/<field>/BackButton",
        // for example "Canvas/DressUI/Dress/BackButton".
        foreach (string[] page in Pages.Skip(1)) Bind("Canvas/" + page[0] + "/" + page[1] + "/BackButton", "UI.ReturnLastPage", contexts);
        Bind("Canvas/PartnerUI/Partner/TopPanel/CloseBtn", "UI.ReturnLastPage", contexts);
        // The dice tabs get a holder of their own. ToPartner and ToDress therefore run on a
        // DiceUIContext instead of the page's context, because ButtonCommand uses the nearest
        // holder above.
        Holder("Canvas/DressDiceUI/Tabs", typeof(DiceUIContext));
        Bind("Canvas/DressDiceUI/Tabs/PartnerTab", "ToPartner");
        Holder("Canvas/PartnerDiceUI/Tabs", typeof(DiceUIContext));
        Bind("Canvas/PartnerDiceUI/Tabs/DressTab", "ToDress");
        When(Obj("Canvas/MainUI/Main/BuyWin").transform, "BuyWin");
        Bind("Canvas/MainUI/Main/BuyWin/BuyButton", "BuyBtn");
        Bind("Canvas/MainUI/Main/BuyWin/CloseButton", "CloseBuyWin");
        foreach (string guide in new[] { "RoleUI/Button", "RoleUI/NodeGuide/Mask", "RoleUI/NodeGuide/Image", "RoleUI/NodeGuide/Effect", "PartnerUI/Button", "NewRoleUI/Button" })
            Obj("Canvas/Guide/" + guide, guide.EndsWith("Button") ? new[] { typeof(Button) } : new Type[0]);
        Obj("Canvas/Guide/RoleUI", typeof(GuideRoleLevelUpUI)).SetActive(false);
        Obj("Canvas/Guide/PartnerUI", typeof(GuidePartnerUI)).SetActive(false);
        Obj("Canvas/Guide/NewRoleUI", typeof(GuideNewRoleUI)).SetActive(false);
        List("Canvas/PartnerUI/Partner/Content", "ParterItems");
        // The template itself is the select button. The third argument makes the condition switch
        // the button's interactable state rather than hide it, so an item that is not open stays
        // visible.
        When(Bind("Canvas/PartnerUI/Partner/ContentTemplate", "SelectPartner"), "IsOpen", true);
        When(Bind("Canvas/PartnerUI/Partner/ContentTemplate/UpButton", "UpLevel"), "Level!=6");
        List("Canvas/DressUI/Dress/Items", "DressItems");
        Bind("Canvas/DressUI/Dress/ItemsTemplate", "TapDressItem");
        When(Bind("Canvas/DressUI/Dress/ItemsTemplate/UpButton", "UpLevel"), "Have&Level!=6");
        Bind("Canvas/DressUI/Dress/ItemsTemplate/TakeOffButton", "TapUnDressItem");
        // Part1 to Part4 pass "1" to "4" to TapDress. Each argument is tried as a context path
        // first, then converted to TapDress's parameter type.
        for (int part = 1; part <= 4; part++) Bind("Canvas/DressUI/Dress/Part" + part, "TapDress", null, part.ToString());
        foreach (string dice in new[] { "DressDiceUI/DiceDress/ItemList", "DressDiceUI/DiceDress/LuckitemList", "PartnerDiceUI/DicePartner/ItemList" })
        {
            // The last path segment is used as the items path, so
            // "DressDiceUI/DiceDress/LuckitemList" shows the context's LuckitemList. Only the two
            // dress lists get a condition: the luck list is shown while IsLuck holds and the other
            // while it does not.
            List("Canvas/" + dice, dice.Substring(dice.LastIndexOf('/') + 1));
            if (dice.StartsWith("DressDiceUI")) When(Obj("Canvas/" + dice).transform, dice.Contains("Luck") ? "IsLuck" : "!IsLuck");
            Bind("Canvas/" + dice + "Template/BuyButton", "ToBuy");
        }
        Bind("Canvas/DressDiceUI/DiceDress/LuckButton", "ToCheck");
        List("Canvas/GloryShopUI/GloryShop/DayItems", "DayItems");
        When(Bind("Canvas/GloryShopUI/GloryShop/DayItemsTemplate/BuyButton", "ClickBuyBtn"), "isNotGray&!isBrought");
        // A dotted method is resolved before the call. ButtonCommand resolves "weekItem" on the
        // page's context and then calls ClickBuyBtn on that object; the condition reads the same
        // member's flags.
        When(Bind("Canvas/GloryShopUI/GloryShop/WeekItem/BuyButton", "weekItem.ClickBuyBtn"), "weekItem.isNotGray&!weekItem.isBrought");
        Bind("Canvas/GloryShopUI/GloryShop/RefreshButton", "ClickDayRefreshBtn");
        Bind("Canvas/GloryShopUI/GloryShop/ToGo", "ToGo");
        List("Canvas/BuyPlayUI/OpenProp/Items", "Items");
        Bind("Canvas/BuyPlayUI/OpenProp/ItemsTemplate/BuyButton", "ClickBuyBtn");
        Bind("Canvas/BuyPlayUI/OpenProp/ItemsTemplate/UseButton", "ClickCheckIsUsingBtn");
        Bind("Canvas/BuyPlayUI/OpenProp/ToGame", "InToGame");
        List("Canvas/FindGemUI/FindGem/Items", "Items");
        Bind("Canvas/FindGemUI/FindGem/ItemsTemplate", "OnClickBtn");
        Get<GuideControl>("Canvas/GuideControl").partnerContent = Obj("Canvas/PartnerUI/Partner/Content");
        // HighlightMask is added to the GuideControl object that Get made just above. The object
        // is then wired with both scripts on it.
        Wire(Obj("Canvas/GuideControl", typeof(HighlightMask)));
        Holder("Canvas/UIManager", typeof(UIContext));
        var manager = Get<UIManager>("Canvas/UIManager");
        manager.ContextHolder = Get<ContextHolder>("Canvas/UIManager");
        manager.OpenMusic = true;
        // Obj finds the UIManager object that Get already made and adds these four scripts next to
        // UIManager.
        Obj("Canvas/UIManager", typeof(UIControllerMono), typeof(WinManager), typeof(PopWinManager), typeof(TimeCountMgr));
        var controller = Obj("Canvas/UIManager").GetComponent<UIControllerMono>();
        var selectLevel = controller.SelectLevelUIMono = Obj("Canvas/SelectLevelUI/SelectLevel").AddComponent<SelectLevelUIMono>();
        // The page's holder is the one made in the Pages loop, on "Canvas/SelectLevelUI", one
        // level above the script's own object.
        selectLevel.contextHolder = Obj("Canvas/SelectLevelUI").GetComponent<ContextHolder>();
        string sl = "Canvas/SelectLevelUI/SelectLevel/";
        selectLevel.LevelItems = Enumerable.Range(1, 20).Select(i =>
        {
            var item = Get<LevelItemMono>(sl + "LevelItemsContent/Level" + i);
            item.typeRect = (RectTransform)Obj(sl + "LevelItemsContent/Level" + i + "/Type").transform;
            // Each level button passes "Level" + i to SelectLevel. Because the argument is tried
            // as a path first, a context member named Level3 is passed as an object and the text
            // is used only if that resolves to null. The button shows while that level's IsOpen
            // holds.
            When(Bind(sl + "LevelItemsContent/Level" + i, "SelectLevel", null, "Level" + i), "Level" + i + ".IsOpen");
            Wire(item.gameObject);
            return (RectTransform)item.transform;
        }).ToList();
        selectLevel.LevelItemsContent = (RectTransform)Obj(sl + "LevelItemsContent").transform;
        selectLevel.ToGoBtn = (RectTransform)Bind(sl + "RightPanel/Bottom/ToGo", "ToGo").transform;
        selectLevel.Suggest = Bind(sl + "RightPanel/Bottom/Suggest", "CurLevel.ClickSuggestBtn").gameObject;
        selectLevel.HuangGuanParticle = Get<ParticleSystem>(sl + "HuangGuanParticle");
        // Two specs name the same child, so "Particle System" gets both a ParticleSystem and a
        // Renderer. Widgets adds each type only if it is missing.
        Widgets(sl + "HuangGuanParticle", "Particle System=ParticleSystem", "Particle System=Renderer");
        selectLevel.PartTargets = Obj(sl + "PartTargets").transform;
        // This button targets the SelectLevelUIMono directly. Its visibility still follows the
        // page's context, where CurPart.awardsState must read "1".
        When(Bind(sl + "PartTargets/GetAwardButton", "GetPartAwards", selectLevel), "CurPart.awardsState=1");
        Bind(sl + "SectionButton", "SectionOperation", selectLevel);
        selectLevel.AccountSkill = (RectTransform)Obj(sl + "AccountSkill").transform;
        Bind(sl + "AccountSkillButton", "AccountSkillOperation", selectLevel);
        for (int i = 1; i <= 3; i++) Bind(sl + "AccountSkill/Tab" + i, "accountSkillContext.ClickTab", null, i.ToString());
        Bind(sl + "AccountSkill/UpGradeButton", "accountSkillContext.ClickUpGradeBtn");
        var arrows = Get<SectionUpDownMono>(sl + "PartArrows");
        arrows.tfPre = Bind(sl + "PartArrows/Up", "SelectPartUp").gameObject;
        arrows.tfNext = Bind(sl + "PartArrows/Down", "SelectPartDown").gameObject;
        selectLevel.mask = Obj(sl + "mask", typeof(Image));
        // Wired last, so only the fields of SelectLevelUIMono not assigned above get new children.
        Wire(selectLevel.gameObject);
        controller.ActivityEggMono = Obj("Canvas/UIManager/ActivityEggMono", typeof(ActivityEggMono)).GetComponent<ActivityEggMono>();
        controller.GloryShopMono = Obj("Canvas/GloryShopUI/GloryShop", typeof(GloryShopMono)).GetComponent<GloryShopMono>();
        ((GloryShopMono)controller.GloryShopMono).contextHolder = Obj("Canvas/GloryShopUI").GetComponent<ContextHolder>();
        var eggs = (ActivityEggMono)controller.ActivityEggMono;
        eggs.GetButtonLeft = Bind("Canvas/UIManager/ActivityEggMono/GetButtonLeft", "ClickGetBtnLeft", eggs);
        eggs.GetButtonRight = Bind("Canvas/UIManager/ActivityEggMono/GetButtonRight", "ClickGetBtnRight", eggs);
        eggs.closeBtn = Bind("Canvas/UIManager/ActivityEggMono/closeBtn", "Hide", eggs).transform;
        eggs.mask = Obj("Canvas/UIManager/ActivityEggMono/mask", typeof(Image));
        Bind("Canvas/MainUI/Main/LeftPanel/EggButton", "ShowEgg", eggs);
        Wire(controller.ActivityEggMono.gameObject);
        Wire(controller.GloryShopMono.gameObject);
        Wire(Obj("Canvas/MainUI/Power", typeof(PowerMono)));
        controller.AwardsMono = Obj("Canvas/UIManager/AwardsMono", typeof(Image), typeof(AwardsMono)).GetComponent<AwardsMono>();
        Wire(controller.AwardsMono.gameObject);
        Windows("Canvas", Obj("Canvas/UIManager").GetComponent<WinManager>());
        var pops = Obj("Canvas/UIManager").GetComponent<PopWinManager>();
        pops.AccountLevelUpGoldenAward = Window("Canvas/AccountLevelUpGoldenAward", null);
        pops.AccountLevelUpPowerAward = Window("Canvas/AccountLevelUpPowerAward", null);
        pops.AccountLevelUpItemAward = Window("Canvas/AccountLevelUpItemAward", null);
        foreach (string award in new[] { "Golden", "Power", "Item" }) Bind("Canvas/AccountLevelUp" + award + "Award/GetButton", "ClickGetBtn");
        When(Obj("Canvas/AccountLevelUpItemAward/GetButton").transform, "isGetBtnVisible");
        Bind("Canvas/AccountLevelUpItemAward/BuyButton", "ClickBuyBtn");
        Bind("Canvas/AccountLevelUpItemAward/CloseButton", "ClickCloseBtn");
        GiftPacks("Canvas", pops);
        Widgets("Canvas/GameSetting", "Win/BtnNode/BtnAbout=Button", "Win/BtnNode/BtnMore=Button");
        var setting = Window("Canvas/GameSetting", typeof(GameSettingContext));
        Obj("Canvas/GameSetting", typeof(GameSettingControl));
        // A path with a dot is read from ContextMgr. "UI.Gameyinyue" resolves
        // ContextMgr.Instance.UI and binds its Gameyinyue property.
        Get<Slider>("Canvas/GameSetting/Win/MusicSlider").gameObject.AddComponent<ValueBinding>().path = "UI.Gameyinyue";
        Get<Slider>("Canvas/GameSetting/Win/SoundSlider").gameObject.AddComponent<ValueBinding>().path = "UI.Gameyinxiao";
        Bind("Canvas/GameSetting/Win/BtnNode/BtnExit", "Exit");
        Bind("Canvas/GameSetting/Win/BtnNode/BtnMore", "MoreGame");
        Bind("Canvas/GameSetting/Win/CloseButton", "Hide", setting);
        Bind("Canvas/MainUI/Main/BottomPanel/SettingButton", "Show", setting);
        Widgets("Canvas/GameAbout", "Win/Panel", "Win/PanelTongQu");
        var about = Window("Canvas/GameAbout", null);
        Obj("Canvas/GameAbout", typeof(GameAboutControl));
        Bind("Canvas/GameSetting/Win/BtnNode/BtnAbout", "Show", about);
        Bind("Canvas/GameAbout/Win/CloseButton", "Hide", about);
        var exchangeWindow = Window("Canvas/ExchangeCode", typeof(ExchangeCodeContext));
        var exchange = Obj("Canvas/ExchangeCode", typeof(ExchangeCodeMono)).GetComponent<ExchangeCodeMono>();
        exchange.contextHolder = Obj("Canvas/ExchangeCode").GetComponent<ContextHolder>();
        // A path without a dot is read from the nearest holder's context. Here that is the
        // ExchangeCodeContext created by Window, and the binding uses its enterText property.
        Get<InputField>("Canvas/ExchangeCode/InputField").gameObject.AddComponent<ValueBinding>().path = "enterText";
        Bind("Canvas/ExchangeCode/SureButton", "ClickSureBtn", exchange);
        Bind("Canvas/ExchangeCode/CloseButton", "Hide", exchangeWindow);
        Bind("Canvas/MainUI/Main/LeftPanel/ExchangeCodeButton", "Show", exchangeWindow);
        Wire(exchange.gameObject);
        // errorTf is the child Wire made for that field at the line above, when the script left it
        // unset. It is hidden at start.
        exchange.errorTf.gameObject.SetActive(false);
        // Wiring the UIManager object fills the unset fields of every script on it. This includes
        // UIControllerMono's PowerShopMono, which becomes a child named after the field, so the
        // next lines can reach it at "Canvas/UIManager/PowerShopMono".
        Wire(Obj("Canvas/UIManager"));
        Bind("Canvas/MainUI/Power/AddButton", "Show", controller.PowerShopMono);
        Bind("Canvas/UIManager/PowerShopMono/CloseButton", "ClickCloseBtn", controller.PowerShopMono);
        // These boxes start hidden, after their own wiring and buttons are in place.
        foreach (UIBoxMono box in new UIBoxMono[] { controller.PowerShopMono, eggs, controller.AwardsMono }) box.gameObject.SetActive(false);
        Bind("Canvas/MainUI/Main/LeftPanel/GiftButton1", "UI.ShowGiftPack", contexts, "1");
        Bind("Canvas/MainUI/Main/LeftPanel/GiftButton2", "UI.ShowGiftPack", contexts, "2");
        Bind("Canvas/MainUI/Main/LeftPanel/GiftButton3", "UI.ShowGiftPackThreeYuan", contexts);
        for (int i = 1; i <= 3; i++) Get<GiftPackGuideHandMono>("Canvas/MainUI/Main/LeftPanel/GiftButton" + i + "/Hand");
        Get<HourseRaceLampMono>("Canvas/MainUI/Main/News");
        Get<Image>("Canvas/MainUI/Main/RoleIcon").gameObject.AddComponent<SetRoleSprite>();
        var light = Get<BigSmallMono>("Canvas/MainUI/Main/RightPanel/btngo/Light");
        light.max = 1.2f;
        light.min = light.speed = 1;
        Get<MainBgControl>("Canvas/MainUI");
        Get<Image>("Canvas/MainUI/BG");
        Get<Camera>("UICamera").gameObject.AddComponent<CameraTexture>();
        // The RawImage takes its texture from the CameraTexture added to UICamera one line above.
        // Get finds that component instead of adding another.
        Get<RawImage>("Canvas/MainUI/Main/RoleView").gameObject.AddComponent<RawImageCameraTexture>().cameraTexture = Get<CameraTexture>("UICamera");
        Get<RawImage>("Canvas/RoleUI/Role/RoleView").gameObject.AddComponent<CameraTargetTexture>().RenCamera = Get<Camera>("UICamera");
        var bind = Get<ShowBind>("Canvas/RoleUI/Role/RoleModel");
        bind.BindTran = Obj("UICamera/Model").transform;
        bind.BindObj = Prefab("RoleModel");
        Get<MeshRenderer>("UICamera/Model/Effect").gameObject.AddComponent<Sword.UvAnimator>();
        foreach (var window in new[] { new { name = "EveryDayTask", context = typeof(EveryDayTaskContext) }, new { name = "Achievement", context = typeof(AchievementContext) },
            new { name = "Shop", context = typeof(ShopContext) } })
        {
            var shown = Window("Canvas/" + window.name, window.context);
            Bind("Canvas/" + window.name + "/CloseButton", "Hide", shown);
            Bind("Canvas/MainUI/Main/LeftPanel/" + window.name + "Button", "Show", shown);
        }
        // List returns the template, so the item script and its holder are on the template. The
        // get button shows only while the item's eveyDayTaskState reads FinishNotGeted.
        var task = List("Canvas/EveryDayTask/Panel/List", "Items", typeof(EveryDayTaskItemMono)).GetComponent<EveryDayTaskItemMono>();
        task.contextHolder = task.GetComponent<ContextHolder>();
        task.GetBtton = When(Bind("Canvas/EveryDayTask/Panel/ListTemplate/GetButton", "ClickGetBtn", task), "eveyDayTaskState=FinishNotGeted").transform;
        Bind("Canvas/EveryDayTask/Panel/ListTemplate/GoToButton", "ClickGoToBtn");
        Wire(task.gameObject);
        Bind("Canvas/EveryDayTask/Panel/RefreshButton", "Refresh");
        for (int i = 1; i <= 4; i++) Bind("Canvas/EveryDayTask/Panel/ActivityButton" + i, "ClickGetActivityBtn" + i);
        var achievement = List("Canvas/Achievement/Panel/List", "Items", typeof(AchievementItemMono)).GetComponent<AchievementItemMono>();
        achievement.contextHolder = achievement.GetComponent<ContextHolder>();
        When(Bind("Canvas/Achievement/Panel/ListTemplate/GetButton", "ClickGetBtn", achievement), "achievementState=FinishNotGeted");
        Bind("Canvas/Achievement/Panel/ListTemplate/GoToButton", "ClickGoToBtn");
        Wire(achievement.gameObject);
        List("Canvas/Shop/Panel/List", "shopItems");
        Bind("Canvas/Shop/Panel/ListTemplate/BuyButton", "ClickBuyBtn");
        for (int i = 0; i < 3; i++) Bind("Canvas/Shop/Panel/Tab" + i, "ClickTab", null, i.ToString());
        // Each context type gets a disabled holder under the "Contexts" root, named after the
        // type, for example "Contexts/MainUIContext".
        foreach (Type t in new[] { typeof(MainUIContext), typeof(RoleUIContext), typeof(SelectLevelUIContext),
            typeof(DressUIContext), typeof(PartnerUIContext), typeof(DicePartnerUIContext), typeof(DiceDressUIContext),
            typeof(AccountLevelUpGoldenAwardContext), typeof(AccountLevelUpPowerAwardContext), typeof(AccountLevelUpItemAwardContext),
            typeof(GloryShopContext), typeof(BuyPlayAccountSkillContext), typeof(OpenPropContext), typeof(FindGemContext) })
            Holder("Contexts/" + t.Name, t).enabled = false;
        // PageView is added after every page exists, so the paths its Start looks up can be found.
        Obj("Canvas/UIManager", typeof(ModelMgr), typeof(PageView));
        // Canvas is added to the root only after its children are built. Those children already
        // have RectTransforms because of the root's name.
        Obj("Canvas", typeof(Canvas));
        Stretch(manager.gameObject, controller.AwardsMono.gameObject, eggs.gameObject, eggs.mask,
            selectLevel.contextHolder.gameObject, selectLevel.gameObject, selectLevel.mask);
        // UIManager is moved to the end of Canvas's children.
        manager.transform.SetAsLastSibling();
    }

    /// <summary>The objects' RectTransforms stretched over their parents, as the full-screen overlays are in the editor.</summary>
    static void Stretch(params GameObject[] objects)
    {
        // Anchors from (0,0) to (1,1) make each rect follow its parent's full size. Offsets are
        // not touched.
        foreach (var rect in objects.Select(o => (RectTransform)o.transform)) { rect.anchorMin = Vector2.zero; rect.anchorMax = Vector2.one; }
    }

    /// <summary>UI children under a root: "path" or "path=Type" (Button (with its Image), Text, Image, RawImage, Slider, ParticleSystem, Renderer, UIDepth).</summary>
    static void Widgets(string root, params string[] specs)
    {
        foreach (string spec in specs)
        {
            // Each spec is either "path" or "path=Type". For example, "Panel/Button=Button" makes
            // Panel/Button under the root with an Image and a Button.
            string[] parts = spec.Split('=');
            // Type names are looked up in this order: ParticleSystem and UIDepth by name, then
            // UnityEngine.UI.<name>, then UnityEngine.<name>, both in Button's assembly. A name
            // none of these match gives null, and the object is made with no component.
            Type type = parts.Length < 2 ? null : parts[1] == "ParticleSystem" ? typeof(ParticleSystem) : parts[1] == "UIDepth" ? typeof(UIDepth)
                : typeof(Button).Assembly.GetType("UnityEngine.UI." + parts[1]) ?? typeof(Button).Assembly.GetType("UnityEngine." + parts[1]);
            GameObject go = Obj(root + "/" + parts[0]);
            if (type == typeof(Button) && go.GetComponent<Image>() == null) go.AddComponent<Image>();
            // A type is added only when the object lacks it. Listing one path twice with different
            // types, such as TextScore=UIDepth and TextScore=Text, puts both on one object.
            if (type != null && go.GetComponent(type) == null) go.AddComponent(type);
        }
    }

    /// <summary>A prefab of a run item: the script with its data id, a collider child tagged Item, and the named children.</summary>
    static GameObject Item(string name, Type script, int id = 0, params string[] children)
    {
        GameObject item = Prefab(name, script);
        var itemBase = item.GetComponent<ItemBase>();
        // The id is set only when the script derives from ItemBase. Other scripts keep their
        // defaults, whatever id is passed.
        if (itemBase != null) itemBase.id = id;
        // Every item gets a "BoxCollider" child tagged Item, made before any named children.
        Trigger(item, "BoxCollider", "Item");
        foreach (string child in children) NewChild(item, child);
        if (script == typeof(MonsterBossObs))
            item.GetComponent<MonsterBossObs>().monsBossAnimator = NewChild(item, "Model").AddComponent<Animator>().gameObject.AddComponent<MonsBossAnim>();
        if (typeof(MonsterObs).IsAssignableFrom(script))
        {
            var animator = NewChild(item, "Model").AddComponent<Animator>();
            animator.behaviours.Add(ScriptableObject.CreateInstance<MonsterAniCallBack>());
            // Each transition pairs a trigger name with a state name, separated by '='.
            animator.transitions.AddRange(new[] { "ParryTrriger=Parry", "AttackTrriger=Attack", "DieTrriger=Die", "MoveTrriger=Move" });
            item.GetComponent<MonsterObs>().monsterAnimator = animator.gameObject.AddComponent<MonsterAnimator>();
        }
        // Obstacles get one child per tag, each named after its tag and tagged with it. Monsters
        // get a third child, ItemGreat.
        if (typeof(ObstacleBase).IsAssignableFrom(script))
            foreach (string tag in typeof(MonsterObs).IsAssignableFrom(script) ? new[] { "ItemOutside", "ItemPrefect", "ItemGreat" } : new[] { "ItemOutside", "ItemPrefect" })
                Trigger(item, tag, tag);
        // Wired last, after the monster model, animator and trigger children exist, so Wire
        // creates only what is still unset.
        Wire(item);
        return item;
    }

    /// <summary>A collider under a prefab at a path, with its tag and scripts.</summary>
    static GameObject Trigger(GameObject parent, string path, string tag, params Type[] scripts)
    {
        GameObject go = parent;
        // The path is walked segment by segment, and missing segments are created.
        // "Trigger/AnimTrrigerPoint" makes Trigger and then AnimTrrigerPoint under it. A
        // BoxCollider is added on every call, even to an object that already has one.
        foreach (string name in path.Split('/')) go = go.transform.Find(name) != null ? go.transform.Find(name).gameObject : NewChild(go, name);
        go.AddComponent<BoxCollider>();
        go.tag = tag;
        // Scripts are added only when missing. This is why Point<Transform> adds nothing beyond
        // the collider.
        foreach (Type t in scripts) if (go.GetComponent(t) == null) go.AddComponent(t);
        return go;
    }

    /// <summary>The prefab with an inspector value set on its script.</summary>
    static GameObject With<T>(GameObject prefab, Action<T> set) where T : Component
    {
        set(prefab.GetComponent<T>());
        // The prefab is returned, so With can sit inline in the Pool argument list and set one
        // inspector value per entry.
        return prefab;
    }

    /// <summary>A path prop: its start trigger (holding the path's points, with the way the role goes along it), its end
    /// trigger and its model.</summary>
    static GameObject PathItem(string name, Type script, GoPathAnimationType animation = GoPathAnimationType.Slide)
    {
        GameObject item = Prefab(name, script);
        Trigger(item, "BoxCollider", "Item");
        // The start trigger's animation type says how the role travels the path. It is Slide
        // unless the caller passes HangProp or FlyProp.
        Trigger(item, "StartPathTriggerPoint", "RoadTriggerPoint", typeof(GoPathTriggerPoint)).GetComponent<GoPathTriggerPoint>().animationType = animation;
        Trigger(item, "PathEndTriggerPoint", "RoadTriggerPoint", typeof(GoPathEndTriggerPoint));
        NewChild(item, "Model");
        Wire(item);
        return item;
    }

    /// <summary>The run: the game controller, the role with its checks, the track, the in-run UI and the pools.</summary>
    static void RunScene()
    {
        Obj("DirectionalLight", typeof(Light));
        Obj("CameraMgr/MainCamera", typeof(Camera), typeof(CameraFollow));
        Obj("CameraMgr", typeof(CameraMgr));
        // Select(Partner) uses the overload that passes the index. The four skill names become
        // Partner1 to Partner4 in order, for example SkillThrowSpear on Partner1.
        Pool("CharactersPool", Enumerable.Range(1, 5).Select(Role).Concat(new[] { Skateboard(), Prefab("LuckyFairy", typeof(Animator), typeof(FairyAnimator)) })
            .Concat(new[] { "SkillThrowSpear", "SkillAttackMonster", "SkillCreateShieldOrMagnet", "SkillCreateLeidOrXiep" }.Select(Partner)).ToArray());
        GameObject giftBag = Item("GiftBagProp", typeof(GiftBagProp));
        giftBag.GetComponent<GiftBagProp>().Type = GiftBagProp.GiftType.Leishen;
        Pool("ItemsPool",
            Item("SmallCoinProp", typeof(CoinProp), 1), Item("MiddleCoinProp", typeof(CoinProp), 2), Item("ChangeToCoinProp", typeof(CoinProp), 2),
            Item("ScoreProp", typeof(ScoreProp), 3), Item("MiddleLoveScoreProp", typeof(ScoreProp), 4), Item("BloodProp", typeof(BloodProp)),
            Item("MagnetProp", typeof(MagnetProp)), Item("ShieldProp", typeof(ShieldProp)), Item("WinProp", typeof(WinProp)),
            Item("MonsterSpaceProp", typeof(MonsterSpaceProp)), With<MonsterSpaceExitProp>(Item("MonsterSpaceExitProp", typeof(MonsterSpaceExitProp)), p => p.holeTran.gameObject.AddComponent<ParticleSystem>()),
            With<SpringMonsObs>(Item("Monster_slm", typeof(SpringMonsObs), 1), Springs),
            With<StayMonsterObs>(Item("Monster_xrz", typeof(StayMonsterObs), 2), m => m.monsterType = MonsterModel.MonsterType.SmallCactus), Item("KillHelperSnowman", typeof(KillHelperObs), 3),
            Item("FlyCutter", typeof(FlyCutterObs), 4), Item("Monster_big_boss", typeof(MonsterBossObs)), Item("IceItem", typeof(SpecialSpaceItem), 0, "RoadCollider"), giftBag,
            Item("BiggerProp", typeof(BiggerProp)), Item("SilkProp", typeof(SilkProp)), Item("BigShipProp", typeof(BigShipProp)), Item("DoubleAtkProp", typeof(DoubleAtkProp)),
            Item("HongHuangProp", typeof(HongHuangProp)), Item("LeidianProp", typeof(LeidianProp)), Item("TianShenProp", typeof(TianShenProp)), Item("WinStopRunProp", typeof(WinStopRunProp)),
            With<NewPlayerGuideProp>(Item("GuideAttackProp", typeof(NewPlayerGuideProp)), p => p.Type = NewPlayerGuideProp.GuideType.Attack),
            With<NewPlayerGuideProp>(Item("GuideJumpProp", typeof(NewPlayerGuideProp)), p => p.Type = NewPlayerGuideProp.GuideType.Jump),
            With<NewPlayerGuideProp>(Item("GuideEndProp", typeof(NewPlayerGuideProp)), p => p.Type = NewPlayerGuideProp.GuideType.GuideEnd),
            With<SpringProp>(Item("SpringProp", typeof(SpringProp), 0, "Model"), p => { p.transform.Find("Model").gameObject.AddComponent<Animation>(); p.targetPosition.localPosition = new Vector3(8, 3, 0); }),
            With<ChangeProp>(Item("ChangeProp", typeof(ChangeProp)), p => p.changeType = ChangeToCheck.ChangeType.ToCoin),
            With<ChangeRoleProp>(Item("ChangeRoleProp", typeof(ChangeRoleProp)), p => p.roleName = RoleSkill.ChangeRoleName.Quanji),
            With<CollectionProp>(Item("CollectionProp", typeof(CollectionProp)), p => p.Type = CollectionProp.PropType.Basketball),
            With<GameSpaceEnterProp>(Item("GameSpaceEnterProp", typeof(GameSpaceEnterProp), 0, "Effect"), p => p.transform.Find("Effect").gameObject.AddComponent<ParticleSystem>()),
            PathItem("PathProp", typeof(PathProp)), PathItem("HangPathProp", typeof(HangPathProp), GoPathAnimationType.HangProp),
            With<FlyPathProp>(PathItem("FlyPathProp", typeof(FlyPathProp), GoPathAnimationType.FlyProp), p => p.Type = ChangeToCheck.ChangeType.ToCoin),
            With<AirShipObs>(Item("AirShipObs", typeof(AirShipObs), 1), p => p.gameObject.AddComponent<Animator>()),
            Item("CutterObs", typeof(CutterObs), 1), Item("DiciObs", typeof(DiciObs), 1), Item("FireObs", typeof(FireObs), 1), Item("TunnelDoorObs", typeof(TunnelDoorObs), 1),
            Tieci("TieciObs", typeof(TieciObs)), Tieci("TieciHangObs", typeof(TieciHangObs)),
            Item("AiLeiMonster", typeof(AiLeiMonsterObs), 4), Item("FlyMonster", typeof(FlyMonsterObs), 1), Item("MoveMonster", typeof(MoveMonsObs), 1),
            With<BounceMonsObs>(Item("BounceMonster", typeof(BounceMonsObs), 1), Springs), With<StandMonsObs>(Item("StandMonster", typeof(StandMonsObs), 1), Springs));
        // Every road is 30 units long, from StartPoint at 0 to EndPoint at 30. The trigger points
        // of each variant sit at distances along that span.
        Pool("RoadPool", Road("Road_Flat"), PlatformRoad(), SlideRoad(), PathRoad(), PitRoad());
        // For each role from 1 to 5 there are five effect names: three attacks, a skill and a
        // start. That gives 25 names, which come before the shared effects in the pool.
        string[] roleEffects = Enumerable.Range(1, 5).SelectMany(i => new[] { "Attack" + i + "_1", "Attack" + i + "_2", "Attack" + i + "_3", "Skill" + i, "Start" + i }).ToArray();
        Pool("ParticlePool", Prefabs(typeof(ParticleSystem), roleEffects.Concat(new[] { "ATM3_HuDun(xg)", "BianShen_C", "C_JB", "C_JF", "HuiChen_FX",
            "JN_bisha_fenxing", "JN_chonchi_FX", "JN_fire_huoban", "JN_leidi_baoza", "JN_leidi_feixing", "JN_leidi_guiji", "JN_leidi_xuqi", "JN_leidi_zhuantai",
            "JN_public_honghuangzhili", "JN_tianshenxiafang_zhuantai", "JiaSu_Chan", "JiaXue", "Js_FuHuo", "Role_Death_FX", "XiFu", "JN_chonjibo2", "Sw_xiaoguai" }).ToArray()));
        Pool("ItemEffectsPool", Prefabs(typeof(ParticleSystem), "E_P_danchuang_0029", "GuangKaWangCheng", "JN_bossshouji_da", "JN_chonjibo2", "JN_tianshenxiafang",
            "Role_BaoDian", "SW_ICE_efect(b)", "SW_ICE_efect(s)", "Sw_Xueren", "Sw_xiaoguai", "WanMeiTiShi"));
        // Each environment part runs from a StartPoint at its origin to an EndPoint 50 units along
        // x.
        var envParts = Enumerable.Range(1, 5).Select(i => { GameObject part = Prefab("Env" + i); NewChild(part, "StartPoint"); NewChild(part, "EndPoint").transform.localPosition = new Vector3(50, 0, 0); return part; }).ToArray();
        Pool("EnvironmentPool", envParts);
        GameObject collect = Prefab("ItemCollect", typeof(RectTransform), typeof(Image));
        NewChild(collect, "Image").AddComponent<Image>();
        NewChild(collect, "Text").AddComponent<Text>();
        Pool("GameUIPool", Prefabs(typeof(Text), "CountDown").Concat(Prefabs(null, "XinShouZhiYing", "JieSuanUI_ceshi(huang)", "JieSuanUI_ceshi(lan)")).Concat(new[] { collect }).ToArray());
        var role = Obj("Role", typeof(CharacterController), typeof(RoleController));
        role.tag = "Player";
        Obj("Role/L Hand"); Obj("Role/R Hand");
        // The role's values are set before Wire, because Wire touches only null references and
        // leaves numbers and these settings alone.
        role.GetComponent<CharacterController>().groundHeight = 0;
        var roleController = role.GetComponent<RoleController>();
        roleController.jumpValue = roleController.twiceJumpValue = roleController.multiJumpValue = roleController.treadValue = roleController.rebornSpeed = 10;
        roleController.jumpGraityValue = roleController.treadGraityValue = 8;
        roleController.jumpDownGraityChangeOrigSpeed = roleController.treadDownGraityChangeOriSpeed = 2;
        roleController.jumpUpGraityChangeSpeed = 1;
        roleController.hangDownGraityChangeSpeed = 1;
        Wire(role);
        // Obj finds this child whether Wire made it for a field of that name or not, and creates
        // it otherwise. It starts hidden.
        Obj("Role/HangPathBalloon").SetActive(false);
        // Each check is a child of the role named after its type, with its own BoxCollider.
        foreach (Type check in new[] { typeof(MonsterCheck), typeof(KillHelperCheck), typeof(MagnetCheck), typeof(ObsCheck), typeof(EnlargeSpaceCheck), typeof(SectionCheck) })
            Obj("Role/" + check.Name, typeof(BoxCollider), check);
        var change = Obj("ChangeToCheck", typeof(BoxCollider), typeof(ChangeToCheck)).GetComponent<ChangeToCheck>();
        change.goldCoinID = 14;
        change.sliverCoinID = 15;
        Wire(Obj("Partner", typeof(PartnerController)));
        foreach (string[] weapon in new[] { new[] { "Spear", "" }, new[] { "FireBird", "" }, new[] { "Shield", "ShieldProp" }, new[] { "Magnet", "MagnetProp" },
            new[] { "Xieping", "BloodProp" }, new[] { "Leidian", "LeidianProp" } })
            Get<PartnerSkillProp>("Partner/" + weapon[0]).PropPrefabName = weapon[1];
        Obj("Partner/PartnerSkillCheck", typeof(BoxCollider), typeof(PartnerSkillCheck));
        foreach (Type t in new[] { typeof(SectionMgr), typeof(DropItemMgr), typeof(PickupItemMgr), typeof(ItemEffect), typeof(EnvironmentControllor),
            typeof(BackgroundControllor), typeof(BossSpace), typeof(EnlargeSpace) })
            Wire(Obj(t.Name, t));
        // Wire gave this array field an empty array when it wired EnvironmentControllor. Here it
        // is replaced with the five environment prefabs' transforms.
        Obj("EnvironmentControllor").GetComponent<EnvironmentControllor>().envParts = envParts.Select(p => p.transform).ToArray();
        Obj("DropItemMgr/TempItem", typeof(SpriteRenderer));
        Obj("DropItemMgr/TempItem/ChipFlag", typeof(SpriteRenderer));
        Wire(Obj("DropItemMgr/ItemsListContainer", typeof(DropItemsList)));
        Wire(Obj("DropItemMgr/BossDropListContainer", typeof(BossDropItemsList)));
        Obj("PickupItemMgr/TempItem", typeof(SpriteRenderer));
        Obj("PickupItemMgr/TempItem/ChipFlag", typeof(SpriteRenderer));
        Obj("PickupItemMgr/ItemsListContainer");
        RunUI();
        // GameController is created and wired last, after the role, the partner, the pools, the
        // managers and the run UI exist.
        Wire(Obj("GameController", typeof(GameController)));
    }

    /// <summary>A monster that can be trodden and springs the role to its target ahead on the track.</summary>
    static void Springs(SpringMonsObs monster)
    {
        monster.isCanTread = true;
        // The spring target is 8 units ahead along x, level with the monster. SpringProp uses the
        // same 8 forward but also sets 3 up.
        monster.targetPosition.localPosition = new Vector3(8, 0, 0);
    }

    /// <summary>A partner of the run (Partner1.., in the order of their ids): its skill event calls the skill that its
    /// PartnerLevelData rows name (PropId3 19-22: spear, fire bird, shield or magnet, thunder or blood bottle).</summary>
    static GameObject Partner(string skill, int index)
    {
        GameObject partner = Prefab("Partner" + (index + 1), typeof(PartnerAnimManager), typeof(PartnerSkill));
        NewChild(partner, "Model").AddComponent<Animator>();
        var skillEvent = new PartnerSkillEvent();
        skillEvent.AddPersistentListener(partner.GetComponent<PartnerSkill>(), skill);
        // SkillEvent is a non-public field, set by reflection so that the event's persistent
        // listener calls the named skill method on the partner's own PartnerSkill.
        typeof(PartnerSkill).GetField("SkillEvent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(partner.GetComponent<PartnerSkill>(), skillEvent);
        return partner;
    }

    /// <summary>A spiked ball: its animation trigger point sits two levels below it.</summary>
    static GameObject Tieci(string name, Type script)
    {
        GameObject item = Item(name, script, 1);
        // The animation trigger point is two levels down, at Trigger/AnimTrrigerPoint, tagged
        // ItemTrrigerPoint.
        item.GetComponent<TieciObs>().animTrrigerPoint = Trigger(item, "Trigger/AnimTrrigerPoint", "ItemTrrigerPoint", typeof(TieciAnimTrrigerPoint)).transform;
        return item;
    }

    static GameObject Skateboard()
    {
        GameObject board = Prefab("Skateboard", typeof(Animator), typeof(SkateboardMgr));
        NewChild(board, "Board").AddComponent<SkinnedMeshRenderer>();
        Wire(board);
        return board;
    }

    static GameObject Road(string name, Type type = null)
    {
        // RoadBase is read through the base type, so a road of any subtype (StaticRoad by default,
        // AnimationRoad for platforms) gets the same start and end points.
        GameObject road = Prefab(name, type ?? typeof(StaticRoad));
        var script = road.GetComponent<RoadBase>();
        script.startPointTransform = NewChild(NewChild(road, "Start"), "StartPoint").transform;
        script.endPointTransform = NewChild(NewChild(road, "End"), "EndPoint").transform;
        script.endPointTransform.localPosition = new Vector3(30, 0, 0);
        NewChild(script.startPointTransform.parent.gameObject, "EnterCollider").AddComponent<BoxCollider>();
        NewChild(script.endPointTransform.parent.gameObject, "LeaveCollider").AddComponent<BoxCollider>();
        // The reborn point sits at 15, halfway between the start point at 0 and the end point at
        // 30.
        NewChild(road, "RoadSafeRebornPoint").transform.localPosition = new Vector3(15, 0, 0);
        Wire(road);
        return road;
    }

    /// <summary>A trigger point of a road at a distance along it, with its script.</summary>
    static T Point<T>(GameObject road, string path, float x, string tag = "RoadTriggerPoint") where T : Component
    {
        GameObject point = Trigger(road, path, tag, typeof(T));
        // Only x is set. y is kept from the object and z becomes 0, so callers that need a height
        // set localPosition themselves, as PitRoad does for the dead line.
        point.transform.localPosition = new Vector3(x, point.transform.localPosition.y, 0);
        return point.GetComponent<T>();
    }

    /// <summary>Platforms that fall, rise, move and slide left and right.</summary>
    static GameObject PlatformRoad()
    {
        GameObject road = Road("Road_Platform", typeof(AnimationRoad));
        Point<PlatformTriggerPoint>(road, "PlatformTriggerPoint", 3);
        Point<PlatformRiseTriggerPoint>(road, "PlatformRiseTriggerPoint", 8).rotateRoads = new[] { NewChild(road, "RiseRoad").transform };
        // The rise road is tilted 30 degrees about z. The rise trigger at x = 8 lists it as the
        // road to rotate.
        road.transform.Find("RiseRoad").localRotation = Quaternion.Euler(0, 0, -30);
        var platform = NewChild(road, "DynamicRoad").AddComponent<DynamicRoadPlatform>();
        platform.Platform = NewChild(platform.gameObject, "Platform").transform;
        platform.targetPos = new Vector3(0, -3, 0);
        platform.moveTime = platform.rotTime = 1;
        Point<DynamicRoadPoint>(road, "DynamicRoad/DynamicRoadPoint", 14);
        var leftRight = Point<LeftRightMoveTriggerPoint>(road, "LeftRightMoveTriggerPoint", 20);
        leftRight.moveObj = NewChild(road, "MovePlatform").transform;
        // The moving platform travels between local x 22 and 26, just after its trigger at 20.
        leftRight.leftX = 22;
        leftRight.rightX = 26;
        return road;
    }

    /// <summary>A slide, a sling, a hang bar, a rope, a stop and a fast lane.</summary>
    static GameObject SlideRoad()
    {
        GameObject road = Road("Road_Slide");
        Point<SlideStartTriggerPoint>(road, "SlideStartTriggerPoint", 2);
        Point<SlideEndTriggerPoint>(road, "SlideEndTriggerPoint", 4);
        Point<SlingStartTriggerPoint>(road, "Sling/SlingStartTriggerPoint", 6);
        Point<SlingTriggerPoint>(road, "Sling/SlingTriggerPoint", 7).jumpDelta = new Vector3(4, 3, 0);
        var down = Point<SlingVerticalDownPoint>(road, "SlingVerticalDownPoint", 9);
        down.startPosition = NewChild(road, "DownStart").transform;
        down.targetPosition = NewChild(road, "DownTarget").transform;
        down.targetPosition.localPosition = new Vector3(12, 0, 0);
        Point<HangTriggerPoint>(road, "HangTriggerPoint", 13).hangJumpDelta = new Vector3(2, 2, 0);
        Point<StropTriggerPoint>(road, "StropTriggerPoint", 16);
        Point<StropHelperPoint>(road, "StropHelperPoint", 17).roadBoxCollider = Trigger(road, "RoadBoxCollider", "Untagged");
        Point<StayTriggerPoint>(road, "StayTriggerPoint", 20);
        Point<FastRunTriggerPoint>(road, "FastRunTriggerPoint", 24);
        return road;
    }

    /// <summary>A path to follow, a spring, the door to a battle space and the camera's triggers.</summary>
    static GameObject PathRoad()
    {
        GameObject road = Road("Road_Path");
        var path = Point<GoPathTriggerPoint>(road, "StartPathTriggerPoint", 2);
        // The path points are local to the start trigger at x = 2. With x = 2 + 2i they sit at 2,
        // 4 and 6 locally, which is 4, 6 and 8 along the road, with only the middle one raised to
        // y = 2. The path ends before its end trigger at 9.
        for (int i = 0; i < 3; i++) NewChild(path.gameObject, "point_" + i).transform.localPosition = new Vector3(2 + 2 * i, i == 1 ? 2 : 0, 0);
        Point<GoPathEndTriggerPoint>(road, "PathEndTriggerPoint", 9);
        Point<GoToTargetTriggerPoint>(road, "GoToTargetTriggerPoint", 12).targetPoint = NewChild(road, "TargetPoint").transform;
        road.transform.Find("TargetPoint").localPosition = new Vector3(18, 2, 0);
        Point<ToBattleSpaceTriggerPoint>(road, "ToBattleSpaceTriggerPoint", 20).gameObject.AddComponent<Animation>();
        NewChild(Point<CameraAdjustTrrigerPoint>(road, "CameraAdjustTrrigerPoint", 22).gameObject, "Adjust").AddComponent<CameraAdjustPoint>().Delta = new Vector3(0, 2, -2);
        Point<RealtimeYAxisCameraTrriger>(road, "RealtimeYAxisCameraTrriger", 24);
        Point<NomalYAxisCameraTrriger>(road, "NomalYAxisCameraTrriger", 27);
        return road;
    }

    /// <summary>A pit: its sign over the gap, the dead line below, and an item trigger before it.</summary>
    static GameObject PitRoad()
    {
        GameObject road = Road("Road_Pit");
        Point<ItemTrrigerPoint>(road, "ItemTrrigerPoint", 5, "ItemTrrigerPoint");
        Point<Transform>(road, "RoadPitSign", 10, "RoadPitSign");
        // The dead line is moved to 12 along and 5 below the road, under the pit sign at 10.
        Point<Transform>(road, "RoadDeadLine", 12, "RoadDeadLine").localPosition = new Vector3(12, -5, 0);
        return road;
    }

    static void RunUI()
    {
        string ui = "GameUICanvas/GameUI";
        Widgets(ui + "/Game", "TopPanel/HpPanel/Layout", "TopPanel/EnergyPanel/Layout", "TopPanel/BGGold/Text=Text", "TopPanel/BGScore/Text=Text",
            "TopPanel/ButtonMenu=Button", "NodeAttackEffect/TextNum=Text", "NodeAttackEffect/TextScore=Text", "TopPanel/BGTarget/Panel1/TextDec=Text",
            "BottomPanel/ButtonProp1/Image=Image", "BottomPanel/ButtonProp2/Image=Image", "BottomPanel/ButtonProp3/Image=Image", "TopPanel/BGTarget/Panel1/Text=Text", "TopPanel/BGTarget/Panel1/TextFinish=Text", "TopPanel/BGTarget/Panel2/Text=Text",
            "TopPanel/BGTarget/Panel3/Text=Text", "TopPanel/BGTarget/PanelBoss/Text1=Text", "TopPanel/BGTarget/PanelBoss/Text2=Text", "RightPanel/NodeSpeak/ImageSprite", "RightPanel/NodeSpeak/ImageSpeak=Image",
            "RightPanel/LayoutCollect", "NodeAttackEffect", "NodeScoreAndCoin/TextScore=Text", "NodeScoreAndCoin/TextCoin=Text",
            "NodeMissionTips/Mask", "NodeMissionTips/Panel/Text1=Text", "NodeMissionTips/Panel/Text2=Text",
            "BottomPanel/ButtonAtt=Button", "BottomPanel/ButtonJump=Button", "BottomPanel/ButtonSkill=Button", "BottomPanel/ButtonSkill/Image=Image",
            "BottomPanel/ButtonProp1=Button", "BottomPanel/ButtonProp2=Button", "BottomPanel/ButtonProp3=Button", "BottomPanel/BossHp/Panel", "BottomPanel/BossHp/Temp/Image=Image", "BottomPanel/BossHp/Text=Text",
            "LeftPanel/ButtonShield=Button", "LeftPanel/ButtonShield/TextNum=Text", "LeftPanel/ButtonShield/TextGem=Text",
            "LeftPanel/ButtonMagnet=Button", "LeftPanel/ButtonMagnet/TextNum=Text", "LeftPanel/ButtonMagnet/TextGem=Text", "GuideMask", "GiftMask");
        // Hp0 to Hp4 and Mp0 to Mp4 give five slots each. Health slots have two images and energy
        // slots have one.
        for (int i = 0; i < 5; i++) Widgets(ui + "/Game/TopPanel/HpPanel/Layout/Hp" + i, "Image=Image", "ImageGreen=Image");
        for (int i = 0; i < 5; i++) Widgets(ui + "/Game/TopPanel/EnergyPanel/Layout/Mp" + i, "Image=Image");
        Widgets(ui + "/MenuPanel", "Panel/ButtonContinue=Button", "Panel/ButtonBack=Button");
        Widgets(ui + "/DeathPanel", "BGPanel/BGCountDown/Image=Image", "BGPanel/BGCountDown/TextCount=Text", "BGPanel/ButtonClose=Button",
            "BGPanel/ButtonUpgrade=Button", "BGPanel/ButtonReborn=Button", "BGPanel/ButtonReborn/Text=Text", "BGPanel/ButtonReborn/Text2=Text",
            "BGPanel/ButtonReborn/CostIcon=Image");
        Obj(ui + "/GameGuide", typeof(HighlightMask), typeof(GuideDeathControl));
        Widgets(ui + "/ResultLosePanel", "Panel/Button=Button");
        Widgets(ui + "/ResultXunBaoPanel", "Panel/TextScore=Text", "Panel/TextGold=Text", "Panel/Button=Button");
        Widgets(ui + "/ResultEndlessPanel", "Panel/NodeScore/TextScore=Text", "Panel/NodeScore/TextScorePercent=Text", "Panel/NodeMetre/TextMetre=Text",
            "Panel/NodeMetre/TextMetrePercent=Text", "Panel/ImageChaoYue=Image", "Panel/ImageChaoYue/TextTranscend=Text", "Panel/Button=Button",
            "Panel/LayoutItem/ItemGold/Text=Text", "Panel/LayoutItem/ItemGold/TextPercent=Text", "Panel/LayoutItem/ItemExp/Text=Text",
            "Panel/LayoutItem/ItemExp/TextPercent=Text", "Panel/LayoutItem/ItemTrophy/Text=Text", "Panel/LayoutItem/ItemTrophy/TextPercent=Text");
        // The same six widget specs are used for ten scroll rows, one scroll template item and
        // three player templates.
        string[] player = { "TextScore=Text", "ImageQuality=Image", "ImageIcon=Image", "TextName=Text", "ImageCrown=Image", "TextRanking=Text" };
        Widgets(ui + "/ResultWinPanel", "Panel/TextScore=UIDepth", "Panel/TextScore=Text", "Panel/NodeGold/TextGold=Text", "Panel/NodeGold/Text=Text", "Panel/JieSuanUI_Guangyun_SG",
            "Panel/JieSuanUI_Guangyun_XZ", "Panel/JieSuanUI_Guangyun&huangguang/Particle System=ParticleSystem", "Panel/JieSuanUI_Guangyun&huangguang/Particle System=Renderer");
        for (int i = 0; i < 5; i++) Widgets(ui + "/ResultWinPanel/Panel/LayoutPlus/Plus" + i, "Node/TextScore=Text", "Node/ImageTrue=Image", "Node/ImageFalse=Image");
        for (int i = 0; i < 10; i++) Widgets(ui + "/ResultWinPanel/Panel/ScrollViewPlayer/Viewport/Content/Player" + i, player);
        Widgets(ui + "/ResultWinPanel/Panel/ScrollViewPlayer/Viewport/Temp/Item", player);
        for (int i = 0; i < 3; i++) Widgets(ui + "/ResultWinPanel/Panel/PlayerTemp/Player" + i, player);
        Widgets(ui + "/RewardPanel", "Panel/ScrollView/Viewport/Content", "Panel/ImageSelete2=Image", "Panel/ButtonStop=Button",
            "Panel/ButtonReceive=Button", "Panel/ButtonReceive/Text=Text", "Panel/ButtonReceive/TextTips=Text", "Panel/ButtonSure=Button", "Panel/ButtonClose=Button",
            "EffectLeft", "EffectMid", "EffectRight", "TextBack=Text", "Mask=Button", "Panel/ImageSelete=Button");
        Obj(ui + "/RewardPanel/Panel/ImageSelete").transform.localPosition = new Vector3(400, 0, 0);
        for (int row = 0; row < 5; row++)
        {
            string path = ui + "/RewardPanel/Panel/ScrollView/Viewport/Content/Row" + row;
            for (int cell = 0; cell < 4; cell++) Widgets(path + "/Viewport/Content/Cell" + cell, "Icon=Image", "Icon/Text=Text");
            // Rows are spaced 60 apart downward: Row0 at 0, Row1 at -60, down to Row4 at -240.
            // Each row holds four cells.
            Obj(path).transform.localPosition = new Vector3(0, -60 * row, 0);
        }
        // The panel scripts are added after their widgets exist, on the panel objects that Widgets
        // created.
        Obj(ui + "/Game", typeof(PanelGameControl));
        Obj(ui + "/MenuPanel", typeof(PanelMenuControl));
        Obj(ui + "/DeathPanel", typeof(PanelDeathControl));
        Obj(ui + "/ResultLosePanel", typeof(PanelResultLoseControl));
        Obj(ui + "/ResultWinPanel", typeof(PanelResultWinControl));
        Obj(ui + "/ResultEndlessPanel", typeof(PanelEndlessControl));
        Obj(ui + "/ResultXunBaoPanel", typeof(PanelFindGemControl));
        Obj(ui + "/RewardPanel", typeof(PanelRewardControl));
        Obj(ui + "/TipMono", typeof(TipMono));
        Obj("GameUICanvas/GiftPack", typeof(GameUIGiftControl));
        // Every object under GameUICanvas that has a script is wired, inactive ones included, with
        // depth 1. An object with several scripts is visited once per script, and later visits
        // find the fields already set.
        foreach (var panel in Obj("GameUICanvas").GetComponentsInChildren<MonoBehaviour>(true)) Wire(panel.gameObject, 1);
        // These scripts are added after the wiring pass above, so Wire has not filled their
        // fields. Below, AwardsMono, WinManager's windows and PopWinManager's gift packs are set
        // by hand.
        Obj("GameUICanvas", typeof(GameUIControl), typeof(WinManager), typeof(PopWinManager), typeof(UIControllerMono));
        var awards = Obj("GameUICanvas").GetComponent<UIControllerMono>().AwardsMono = Obj("GameUICanvas/AwardsMono", typeof(Image), typeof(AwardsMono)).GetComponent<AwardsMono>();
        Wire(awards.gameObject);
        awards.gameObject.SetActive(false);
        Obj("GameUICanvas", typeof(Canvas));
        Stretch(awards.gameObject);
        Windows("GameUICanvas", Obj("GameUICanvas").GetComponent<WinManager>());
        GiftPacks("GameUICanvas", Obj("GameUICanvas").GetComponent<PopWinManager>());
    }

    /// <summary>What a button's persistent listener or Data Bind command binding did in the scene (kept when the button is copied).</summary>
    public class ButtonCommand : MonoBehaviour
    {
        /// <summary>
        /// HideInInspector makes Wire skip this field. A null target therefore stays null, and the
        /// command falls back to the holder's context.
        /// </summary>
        [HideInInspector] public Component target;
        public string method, argument;

        /// <summary>
        /// The listener is attached in Awake. A template copy made later gets its own listener when
        /// its Awake runs.
        /// </summary>
        void Awake() { (GetComponent<Button>() ?? gameObject.AddComponent<Button>()).onClick.AddListener(Run); }

        void Run()
        {
            // The holder is looked up on every tap, including on this object. A copy of a list
            // template therefore uses its own item's context.
            var holder = GetComponentInParent<ContextHolder>();
            object context = holder == null ? null : holder.Context;
            // When the dot is at position 0 or missing, the whole method name is used and the
            // object is not changed. "UI.SetPage" resolves UI on the target first and then calls
            // SetPage on it.
            int dot = method.LastIndexOf('.');
            object on = target != null ? target : context;
            if (dot > 0) on = Slash.Unity.DataBind.Core.Data.Context.Resolve(on, method.Substring(0, dot));
            // The argument is resolved as a path on the holder's context, not on the target. Only
            // a null result falls back to Convert.ChangeType into the parameter's type, with the
            // current culture.
            Call(on, method.Substring(dot + 1), argument == null ? null : (Func<Type, object>)(type => Slash.Unity.DataBind.Core.Data.Context.Resolve(context, argument) ?? Convert.ChangeType(argument, type)));
        }
    }

    /// <summary>A command: the method of that name on the object, its first parameter from the argument (when given), the others
    /// their defaults; an exception the method throws is logged, as the engine logs one thrown by a button's listener.</summary>
    public static void Call(object on, string name, Func<Type, object> argument)
    {
        // The first public method with that name is used, whatever its parameters. First throws
        // when no method matches.
        MethodInfo method = on.GetType().GetMethods().First(m => m.Name == name);
        object[] values = method.GetParameters().Select((p, i) =>
            argument != null && i == 0 ? argument(p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
        try { method.Invoke(on, values); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    /// <summary>What Data Bind's text setter did in the scene: the Text shows the value at a path of the context above.</summary>
    public class TextSetter : Slash.Unity.DataBind.Foundation.Setters.ComponentSingleSetter<Text, string>
    {
        /// <summary>
        /// A Text is added when missing, before the base Awake runs.
        /// </summary>
        protected override void Awake() { if (GetComponent<Text>() == null) gameObject.AddComponent<Text>(); base.Awake(); }
        protected override void OnValueChanged(string newValue) { Target.text = newValue; }
    }

    /// <summary>What Data Bind's items setter did in the scene: one copy of the template for each item of the collection,
    /// holding the item as its context.</summary>
    public class ItemsView : MonoBehaviour
    {
        public string items;
        public GameObject template;

        void LateUpdate()
        {
            // The search starts at the parent, so a holder on the list object itself is never
            // used. The collection comes from the context above.
            var holder = transform.parent.GetComponentInParent<ContextHolder>();
            var list = holder == null || holder.Context == null ? null : Slash.Unity.DataBind.Core.Data.Context.Resolve(holder.Context, items) as Slash.Unity.DataBind.Core.Data.Collection;
            int count = list == null ? 0 : list.Count;
            // The loop runs over whichever is larger, items or children. With 3 items and 5
            // children, children 0 to 2 are shown and 3 to 4 are hidden. A later count of 6 makes
            // Item5 from the template.
            for (int i = 0; i < Math.Max(count, transform.childCount); i++)
            {
                if (i >= count) { transform.GetChild(i).gameObject.SetActive(false); continue; }
                // Copies are appended when i equals childCount. GetChild(i) is then the new copy,
                // so children stay in item order.
                if (i >= transform.childCount) Instantiate(template, transform).name = "Item" + i;
                var view = transform.GetChild(i);
                var itemHolder = view.GetComponent<ContextHolder>();
                if (!view.gameObject.activeSelf) view.gameObject.SetActive(true);
                // The context is set only when the item changed. This runs every LateUpdate, so
                // the list follows the collection frame by frame.
                if (itemHolder.Context != list.GetItem(i)) itemHolder.Context = list.GetItem(i);
            }
        }
    }

    /// <summary>What Data Bind's active and interactable setters did in the scene: the object is shown (or, with interactable,
    /// its button enabled) while each condition holds on the context of the holder above: "Path" (true), "!Path" (false),
    /// "Path=Value" or "Path!=Value", joined by '&'. PageView applies them every frame.</summary>
    public class StateSetter : MonoBehaviour
    {
        public string condition;
        public bool interactable;
        /// <summary>
        /// The holder is found once, in Awake, on this object or above it.
        /// </summary>
        ContextHolder holder;
        /// <summary>The condition read once: each part's path, the value wanted and whether it must differ.</summary>
        Tuple<string, string, bool>[] checks;
        /// <summary>
        /// This static list keeps every setter across scenes. ApplyAll drops entries whose objects
        /// compare to null.
        /// </summary>
        static readonly System.Collections.Generic.List<StateSetter> all = new System.Collections.Generic.List<StateSetter>();

        void Awake()
        {
            holder = GetComponentInParent<ContextHolder>();
            // Each '&' part becomes a path, a wanted value and a flag for "must differ".
            // "Level!=6" gives ("Level", "6", true), "!IsLuck" gives ("IsLuck", "False", false)
            // and "Have" gives ("Have", "True", false).
            checks = condition.Split('&').Select(c =>
            {
                string[] parts = c.TrimStart('!').Split('=');
                string wanted = parts.Length > 1 ? parts[1] : c.StartsWith("!") ? "False" : "True";
                return Tuple.Create(parts[0].TrimEnd('!'), wanted, parts[0].EndsWith("!"));
            }).ToArray();
            all.Add(this);
        }

        public static void ApplyAll()
        {
            all.RemoveAll(s => s == null);
            // The loop runs over a copy. Showing an object can run other setters' Awake, which
            // adds to the list while it is being walked.
            foreach (var setter in all.ToArray()) setter.Apply();
        }

        void Apply()
        {
            object context = holder == null ? null : holder.Context;
            // Values are compared as invariant text, so bools read "True" or "False" and enums
            // read their names. When there is no context, the condition fails and the object is
            // hidden. The != against Item3 inverts the match for "!=" parts.
            bool holds = context != null && checks.All(c => (Convert.ToString(Slash.Unity.DataBind.Core.Data.Context.Resolve(context, c.Item1),
                System.Globalization.CultureInfo.InvariantCulture) == c.Item2) != c.Item3);
            // Interactable setters need a Selectable on the object. The others hide the object
            // itself, and PageView keeps applying them because a hidden object's own updates do
            // not run.
            if (interactable) GetComponent<Selectable>().interactable = holds;
            else if (gameObject.activeSelf != holds) gameObject.SetActive(holds);
        }
    }

    /// <summary>What a two-way Data Bind binding of a slider or an input field did in the scene: when shown, the widget shows
    /// the value at a path (of ContextMgr's contexts, or a member of the holder's context above), and a change of it sets that value.</summary>
    public class ValueBinding : MonoBehaviour
    {
        public string path;

        void Awake()
        {
            var slider = GetComponent<Slider>();
            // The slider passes its float boxed. The input field passes its text only when editing
            // ends, not on each keystroke.
            if (slider != null) slider.onValueChanged.AddListener(v => Set(v));
            else GetComponent<InputField>().onEndEdit.AddListener(Set);
        }

        void OnEnable()
        {
            object owner;
            // The value is read again every time the widget is shown, so it picks up changes made
            // while the widget was hidden.
            object value = Property(out owner).GetValue(owner);
            var slider = GetComponent<Slider>();
            if (slider != null) slider.value = Convert.ToSingle(value);
            else GetComponent<InputField>().text = Convert.ToString(value);
        }

        void Set(object value)
        {
            object owner;
            Property(out owner).SetValue(owner, value);
        }

        PropertyInfo Property(out object owner)
        {
            int dot = path.LastIndexOf('.');
            // With no dot, the owner is the nearest holder's context and the whole path is a
            // property name. With a dot, the part before it is resolved from ContextMgr.Instance,
            // so "UI.Gameyinyue" reads Gameyinyue on ContextMgr.UI.
            owner = dot < 0 ? GetComponentInParent<ContextHolder>().Context : Slash.Unity.DataBind.Core.Data.Context.Resolve(ContextMgr.Instance, path.Substring(0, dot));
            return owner.GetType().GetProperty(path.Substring(dot + 1));
        }
    }

    /// <summary>What the pages' bindings did in the scene: the page object named by UI.Page is the one shown.</summary>
    public class PageView : MonoBehaviour
    {
        GameObject[] pages;

        void Start()
        {
            // The pages are looked up once by path, in the order of Pages. Find also sees the
            // pages while they are inactive.
            pages = Pages.Select(p => Find("Canvas/" + p[0])).ToArray();
        }

        void LateUpdate()
        {
            string page = ContextMgr.Instance.UI == null ? null : ContextMgr.Instance.UI.Page;
            for (int i = 0; i < pages.Length; i++)
            {
                // Exactly the page named by UI.Page is shown and all others are hidden. When UI is
                // null, every page is hidden.
                bool shown = Pages[i][0] == page;
                if (pages[i].activeSelf != shown) pages[i].SetActive(shown);
            }
            // State setters run after the page switch, so conditions inside a newly shown page
            // apply in the same frame.
            StateSetter.ApplyAll();
        }
    }
}

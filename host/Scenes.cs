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
        Application.persistentDataPath = persistent;
        Application.streamingAssetsPath = Path.Combine(project, "src", "StreamingAssets");
        Resources.root = Path.Combine(project, "src", "Resources");
        var images = Prefab("ImageLoad", typeof(ImageLoad));
        Wire(images);
        Resources.Register("ImageLoad/ImageLoad", images);
        foreach (var item in new[] { new { path = "Prefabs/PowerShopItem", script = typeof(PowerShopItem) }, new { path = "Prefabs/AwardItem", script = typeof(AwardItemMono) },
            new { path = "Prefabs/HourseRaceLampItem", script = typeof(Text) }, new { path = "Prefabs/ActivityEggAwradItem", script = typeof(ActivityEggAwardItemMono) } })
        {
            GameObject prefab = Prefab(Path.GetFileName(item.path), typeof(RectTransform), item.script);
            Wire(prefab);
            Resources.Register(item.path, prefab);
        }
        SceneManager.Register("Loading", Loading);
        SceneManager.Register("UI", UI);
    }

    /// <summary>The object at a path from a scene root, made with its parents when missing, with the components added.</summary>
    public static GameObject Obj(string path, params Type[] components)
    {
        string[] names = path.Split('/');
        GameObject go = GameObject.Find(names[0]);
        if (go == null || go.transform.parent != null) go = new GameObject(names[0]);
        foreach (string name in names.Skip(1))
        {
            Transform child = go.transform.Find(name);
            go = child != null ? child.gameObject : NewChild(go, name);
        }
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static GameObject NewChild(GameObject parent, string name)
    {
        var go = new GameObject(name);
        if (parent.transform is RectTransform || parent.name == "Canvas") go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The inspector references of the scripts on the object that the scene leaves unset: each gets a child
    /// object named after the field, carrying the referenced component; lists start empty.</summary>
    public static void Wire(GameObject go, int depth = 2)
    {
        foreach (var script in go.GetComponents<MonoBehaviour>())
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsDefined(typeof(HideInInspector), true) || f.GetValue(script) != null) continue;
                Type t = f.FieldType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) { f.SetValue(script, Activator.CreateInstance(t)); continue; }
                if (t.IsArray) { f.SetValue(script, Array.CreateInstance(t.GetElementType(), 0)); continue; }
                if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) continue;
                GameObject child = NewChild(go, f.Name);
                if (t == typeof(GameObject)) { f.SetValue(script, child); continue; }
                f.SetValue(script, typeof(Transform).IsAssignableFrom(t) ? child.GetComponent(t) ?? child.AddComponent(t) : child.AddComponent(t));
                if (depth > 0) Wire(child, depth - 1);
            }
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.isPrefab = true;
        return go;
    }

    /// <summary>A pool and its prefabs: each prefab an object carrying the given scripts.</summary>
    static void Pool(string name, params GameObject[] prefabs)
    {
        var pool = Obj(name).AddComponent<PathologicalGames.SpawnPool>();
        pool.poolName = name;
        foreach (GameObject prefab in prefabs) pool.CreatePrefabPool(prefab.transform);
    }

    static GameObject[] Prefabs(Type script, params string[] names)
    {
        return names.Select(n => { var p = script == null ? Prefab(n) : Prefab(n, script); Wire(p); return p; }).ToArray();
    }

    /// <summary>A role model: its first child holds the parts named *_head, *_body, *_hand and *_foot.</summary>
    static GameObject Role(int id)
    {
        GameObject role = Prefab("Role" + id, typeof(RoleDressManager));
        foreach (string part in new[] { "head", "body", "hand", "foot" }) NewChild(role.transform.childCount == 0 ? NewChild(role, "Model") : role.transform.GetChild(0).gameObject, "role" + id + "_" + part);
        return role;
    }

    /// <summary>A pop-up window (hidden at start) with the context holder its context goes to.</summary>
    static Devdog.InventorySystem.UI.UIWindow Window(string path, Type context)
    {
        GameObject go = Obj(path);
        if (context == null) go.AddComponent<ContextHolder>(); else Holder(path, context);
        var window = go.AddComponent<Devdog.InventorySystem.UI.UIWindow>();
        window.hideOnStart = true;
        return window;
    }

    static T Get<T>(string path) where T : Component { return Obj(path).GetComponent<T>() ?? Obj(path).AddComponent<T>(); }

    static ContextHolder Holder(string path, Type context)
    {
        var holder = Get<ContextHolder>(path);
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
        Get<Slider>("Loading/LoadingPanel/Slider");
        Get<Text>("Loading/LoadingPanel/Slider/Text");
        Get<RawImage>("Loading/Image");
        Get<AnimatorManager>("Loading/LoadingPanel/Slider/HandleSlideArea/Handle/dxm_MX");
        Get<Animator>("Loading/LoadingPanel/Slider/HandleSlideArea/Handle/dxm_MX");
        Get<RawImage>("Loading/LoadingPanel/ImageBg");
        Get<Image>("Loading/LoadingPanel/Image");
        Obj("Loading", typeof(LoadingUIControl), typeof(LoadingImgControl));
    }

    /// <summary>The UI scene: the managers, the pages and the pop-up windows.</summary>
    static void UI()
    {
        Pool("CharactersPool", Enumerable.Range(1, 5).Select(Role)
            .Concat(Prefabs(null, "LuckyFairy", "zzx_enter_silk", "Partner1", "Partner2", "Partner3", "Partner4")).ToArray());
        Pool("UIModel", Prefabs(null, "Role1", "Partner1"));
        Pool("Camera2D", Prefabs(typeof(Camera), "Camera2D"));
        foreach (string[] page in Pages)
        {
            GameObject go = Obj("Canvas/" + page[0], typeof(ContextHolder));
            go.AddComponent<ContextInit>().ContextMgrName = page[1];
            go.SetActive(false);
        }
        Obj("Canvas/MainUI/Main/RightPanel/btngo");
        Obj("Canvas/SelectLevelUI/SelectLevel/RightPanel/Bottom/ToGo");
        Obj("Canvas/PartnerUI/Partner/TopPanel/CloseBtn");
        foreach (string guide in new[] { "RoleUI/Button", "RoleUI/NodeGuide/Mask", "RoleUI/NodeGuide/Image", "RoleUI/NodeGuide/Effect", "PartnerUI/Button", "NewRoleUI/Button" })
            Obj("Canvas/Guide/" + guide, guide.EndsWith("Button") ? new[] { typeof(Button) } : new Type[0]);
        Obj("Canvas/Guide/RoleUI", typeof(GuideRoleLevelUpUI));
        Obj("Canvas/Guide/PartnerUI", typeof(GuidePartnerUI));
        Obj("Canvas/Guide/NewRoleUI", typeof(GuideNewRoleUI));
        Wire(Obj("Canvas/GuideControl", typeof(HighlightMask), typeof(GuideControl)));
        Holder("Canvas/UIManager", typeof(UIContext));
        var manager = Get<UIManager>("Canvas/UIManager");
        manager.ContextHolder = Get<ContextHolder>("Canvas/UIManager");
        manager.OpenMusic = true;
        Obj("Canvas/UIManager", typeof(UIControllerMono), typeof(WinManager), typeof(PopWinManager), typeof(TimeCountMgr));
        var controller = Obj("Canvas/UIManager").GetComponent<UIControllerMono>();
        var selectLevel = controller.SelectLevelUIMono = Obj("Canvas/SelectLevelUI/SelectLevel").AddComponent<SelectLevelUIMono>();
        selectLevel.contextHolder = Obj("Canvas/SelectLevelUI").GetComponent<ContextHolder>();
        selectLevel.LevelItems = Enumerable.Range(1, 20).Select(i => (RectTransform)Obj("Canvas/SelectLevelUI/SelectLevel/LevelItemsContent/Level" + i).transform).ToList();
        selectLevel.LevelItemsContent = (RectTransform)Obj("Canvas/SelectLevelUI/SelectLevel/LevelItemsContent").transform;
        Wire(selectLevel.gameObject);
        var wins = Obj("Canvas/UIManager").GetComponent<WinManager>();
        wins.Winss = new[] { typeof(TipContext), typeof(ItemTipContext), typeof(ItemTipContext), typeof(ItemCostContext), typeof(ItemToPieceContext) }
            .Select((t, i) => Window("Canvas/Win" + i, t)).ToList();
        var pops = Obj("Canvas/UIManager").GetComponent<PopWinManager>();
        pops.AccountLevelUpGoldenAward = Window("Canvas/AccountLevelUpGoldenAward", null);
        pops.AccountLevelUpPowerAward = Window("Canvas/AccountLevelUpPowerAward", null);
        pops.AccountLevelUpItemAward = Window("Canvas/AccountLevelUpItemAward", null);
        pops.GiftPacks = new System.Collections.Generic.List<Devdog.InventorySystem.UI.UIWindow> { Window("Canvas/GiftPack1", null) };
        var gift = Obj("Canvas/GiftPack1/Panel", typeof(GiftPackMono)).GetComponent<GiftPackMono>();
        gift.buyButtons = new[] { Obj("Canvas/GiftPack1/Panel/BuyButton", typeof(Button)).GetComponent<Button>() };
        Wire(gift.gameObject);
        Wire(Obj("Canvas/UIManager"));
        foreach (Type t in new[] { typeof(MainUIContext), typeof(RoleUIContext), typeof(ShopContext), typeof(SelectLevelUIContext),
            typeof(DressUIContext), typeof(PartnerUIContext), typeof(DicePartnerUIContext), typeof(DiceDressUIContext),
            typeof(AccountLevelUpGoldenAwardContext), typeof(AccountLevelUpPowerAwardContext), typeof(AccountLevelUpItemAwardContext),
            typeof(EveryDayTaskContext), typeof(AchievementContext), typeof(GloryShopContext), typeof(BuyPlayAccountSkillContext),
            typeof(OpenPropContext), typeof(FindGemContext) })
            Holder("Contexts/" + t.Name, t).enabled = false;
        Obj("Canvas/UIManager", typeof(ModelMgr), typeof(PageView));
    }

    /// <summary>What the pages' bindings did in the scene: the page object named by UI.Page is the one shown.</summary>
    public class PageView : MonoBehaviour
    {
        void LateUpdate()
        {
            string page = ContextMgr.Instance.UI == null ? null : ContextMgr.Instance.UI.Page;
            foreach (string[] p in Pages)
            {
                GameObject go = Obj("Canvas/" + p[0]);
                if (go.activeSelf != (p[0] == page)) go.SetActive(p[0] == page);
            }
        }
    }
}

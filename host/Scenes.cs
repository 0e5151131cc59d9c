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
        SceneManager.Register("RunScene", RunScene);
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

    /// <summary>The object at a path from a scene root (inactive ones too), or null; "name#N" is the N-th child of that name.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject root = GameObject.Find(names[0]);
        Transform t = root == null ? null : root.transform;
        foreach (string name in names.Skip(1))
        {
            string[] nth = name.Split('#');
            t = t == null ? null : Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == nth[0] && c.gameObject)
                .Skip(nth.Length > 1 ? int.Parse(nth[1]) - 1 : 0).FirstOrDefault();
        }
        return t == null ? null : t.gameObject;
    }

    static GameObject NewChild(GameObject parent, string name)
    {
        var go = new GameObject(name);
        if (parent.transform is RectTransform || parent.name.EndsWith("Canvas")) go.AddComponent<RectTransform>();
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
        var pool = Obj(name, typeof(PathologicalGames.SpawnPool)).GetComponent<PathologicalGames.SpawnPool>();
        pool.poolName = name;
        foreach (GameObject prefab in prefabs) pool.CreatePrefabPool(prefab.transform);
    }

    static GameObject[] Prefabs(Type script, params string[] names)
    {
        return names.Select(n => { var p = script == null ? Prefab(n) : Prefab(n, script); Wire(p); return p; }).ToArray();
    }

    /// <summary>A role model: its first child holds the parts named *_head, *_body, *_hand and *_foot, and the dresses' parts (off).</summary>
    static GameObject Role(int id)
    {
        GameObject role = Prefab("Role" + id, typeof(RoleDressManager), typeof(Animator), typeof(AnimatorManager));
        GameObject model = NewChild(role, "Model");
        string[] parts = { "head", "body", "hand", "foot" };
        foreach (string part in parts) NewChild(model, "role" + id + "_" + part);
        for (int i = 0; i < parts.Length; i++) NewChild(model, "dress" + (i + 1) + "_" + parts[i]).SetActive(false);
        return role;
    }

    /// <summary>The windows that WinManager opens by index: a tip, two item tips, an item cost, an item turned into pieces.</summary>
    static void Windows(string canvas, WinManager wins)
    {
        wins.Winss = new[] { typeof(TipContext), typeof(ItemTipContext), typeof(ItemTipContext), typeof(ItemCostContext), typeof(ItemToPieceContext) }
            .Select((t, i) => Window(canvas + "/Win" + i, t)).ToList();
    }

    /// <summary>The gift pack windows that PopWinManager shows the packs in, by the packs' PrefabId.</summary>
    static void GiftPacks(string canvas, PopWinManager pops)
    {
        pops.GiftPacks = Enumerable.Range(1, 14).Select(i =>
        {
            string path = canvas + "/GiftPack" + i;
            var window = Window(path, null);
            var gift = Obj(path + "/Panel", typeof(GiftPackMono)).GetComponent<GiftPackMono>();
            gift.buyButtons = new[] { Obj(path + "/Panel/BuyButton", typeof(Button)).GetComponent<Button>() };
            Wire(gift.gameObject);
            Wire(Obj(path + "/Panel/CountDown", typeof(CountDownAndShow)));
            return window;
        }).ToList();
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
        controller.ActivityEggMono = Obj("Canvas/UIManager/ActivityEggMono", typeof(ActivityEggMono)).GetComponent<ActivityEggMono>();
        controller.GloryShopMono = Obj("Canvas/GloryShopUI/GloryShop", typeof(GloryShopMono)).GetComponent<GloryShopMono>();
        ((GloryShopMono)controller.GloryShopMono).contextHolder = Obj("Canvas/GloryShopUI").GetComponent<ContextHolder>();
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
        GiftPacks("Canvas", pops);
        Widgets("Canvas/GameSetting", "Win/BtnNode/BtnAbout=Button", "Win/BtnNode/BtnMore=Button");
        Holder("Canvas/GameSetting", typeof(GameSettingContext));
        Obj("Canvas/GameSetting", typeof(GameSettingControl));
        Widgets("Canvas/GameAbout", "Win/Panel", "Win/PanelTongQu");
        Obj("Canvas/GameAbout", typeof(GameAboutControl));
        Holder("Canvas/ExchangeCode", typeof(ExchangeCodeContext));
        var exchange = Obj("Canvas/ExchangeCode", typeof(ExchangeCodeMono)).GetComponent<ExchangeCodeMono>();
        exchange.contextHolder = Obj("Canvas/ExchangeCode").GetComponent<ContextHolder>();
        Get<InputField>("Canvas/ExchangeCode/InputField").onEndEdit.AddListener(text => ((ExchangeCodeContext)exchange.contextHolder.Context).enterText = text);
        Get<Button>("Canvas/ExchangeCode/SureButton").onClick.AddListener(exchange.ClickSureBtn);
        Wire(exchange.gameObject);
        Wire(Obj("Canvas/UIManager"));
        foreach (Type t in new[] { typeof(MainUIContext), typeof(RoleUIContext), typeof(ShopContext), typeof(SelectLevelUIContext),
            typeof(DressUIContext), typeof(PartnerUIContext), typeof(DicePartnerUIContext), typeof(DiceDressUIContext),
            typeof(AccountLevelUpGoldenAwardContext), typeof(AccountLevelUpPowerAwardContext), typeof(AccountLevelUpItemAwardContext),
            typeof(EveryDayTaskContext), typeof(AchievementContext), typeof(GloryShopContext), typeof(BuyPlayAccountSkillContext),
            typeof(OpenPropContext), typeof(FindGemContext) })
            Holder("Contexts/" + t.Name, t).enabled = false;
        Obj("Canvas/UIManager", typeof(ModelMgr), typeof(PageView));
    }

    /// <summary>UI children under a root: "path" or "path=Type" (Button (with its Image), Text, Image, RawImage, Slider, ParticleSystem, Renderer, UIDepth).</summary>
    static void Widgets(string root, params string[] specs)
    {
        foreach (string spec in specs)
        {
            string[] parts = spec.Split('=');
            Type type = parts.Length < 2 ? null : parts[1] == "ParticleSystem" ? typeof(ParticleSystem) : parts[1] == "UIDepth" ? typeof(UIDepth)
                : typeof(Button).Assembly.GetType("UnityEngine.UI." + parts[1]) ?? typeof(Button).Assembly.GetType("UnityEngine." + parts[1]);
            GameObject go = Obj(root + "/" + parts[0]);
            if (type == typeof(Button) && go.GetComponent<Image>() == null) go.AddComponent<Image>();
            if (type != null && go.GetComponent(type) == null) go.AddComponent(type);
        }
    }

    /// <summary>A prefab of a run item: the script with its data id, a collider child tagged Item, and the named children.</summary>
    static GameObject Item(string name, Type script, int id = 0, params string[] children)
    {
        GameObject item = Prefab(name, script);
        var itemBase = item.GetComponent<ItemBase>();
        if (itemBase != null) itemBase.id = id;
        GameObject col = NewChild(item, "BoxCollider");
        col.AddComponent<BoxCollider>();
        col.tag = "Item";
        foreach (string child in children) NewChild(item, child);
        if (script == typeof(MonsterBossObs))
            item.GetComponent<MonsterBossObs>().monsBossAnimator = NewChild(item, "Model").AddComponent<Animator>().gameObject.AddComponent<MonsBossAnim>();
        if (typeof(MonsterObs).IsAssignableFrom(script))
            item.GetComponent<MonsterObs>().monsterAnimator = NewChild(item, "Model").AddComponent<Animator>().gameObject.AddComponent<MonsterAnimator>();
        Wire(item);
        return item;
    }

    /// <summary>The run: the game controller, the role with its checks, the track, the in-run UI and the pools.</summary>
    static void RunScene()
    {
        Obj("DirectionalLight", typeof(Light));
        Obj("CameraMgr/MainCamera", typeof(Camera), typeof(CameraFollow));
        Obj("CameraMgr", typeof(CameraMgr));
        Pool("CharactersPool", Enumerable.Range(1, 5).Select(Role).Concat(new[] { Skateboard(), Prefab("LuckyFairy", typeof(Animator), typeof(FairyAnimator)) })
            .Concat(Prefabs(null, "Partner1", "Partner2", "Partner3", "Partner4")).ToArray());
        GameObject giftBag = Item("GiftBagProp", typeof(GiftBagProp));
        giftBag.GetComponent<GiftBagProp>().Type = GiftBagProp.GiftType.Leishen;
        Pool("ItemsPool",
            Item("SmallCoinProp", typeof(CoinProp), 1), Item("MiddleCoinProp", typeof(CoinProp), 2), Item("ChangeToCoinProp", typeof(CoinProp), 2),
            Item("ScoreProp", typeof(ScoreProp), 3), Item("MiddleLoveScoreProp", typeof(ScoreProp), 4), Item("BloodProp", typeof(BloodProp)),
            Item("MagnetProp", typeof(MagnetProp)), Item("ShieldProp", typeof(ShieldProp)), Item("WinProp", typeof(WinProp)),
            Item("MonsterSpaceProp", typeof(MonsterSpaceProp)), Item("MonsterSpaceExitProp", typeof(MonsterSpaceExitProp)),
            Item("Monster_slm", typeof(SpringMonsObs), 1), Item("Monster_xrz", typeof(StayMonsterObs), 2), Item("KillHelperSnowman", typeof(KillHelperObs), 3),
            Item("FlyCutter", typeof(FlyCutterObs), 4), Item("Monster_big_boss", typeof(MonsterBossObs)), Item("IceItem", typeof(SpecialSpaceItem), 0, "RoadCollider"), giftBag);
        Pool("RoadPool", Road("Road_Flat"));
        string[] roleEffects = Enumerable.Range(1, 5).SelectMany(i => new[] { "Attack" + i + "_1", "Attack" + i + "_2", "Attack" + i + "_3", "Skill" + i, "Start" + i }).ToArray();
        Pool("ParticlePool", Prefabs(typeof(ParticleSystem), roleEffects.Concat(new[] { "ATM3_HuDun(xg)", "BianShen_C", "C_JB", "C_JF", "HuiChen_FX",
            "JN_bisha_fenxing", "JN_chonchi_FX", "JN_fire_huoban", "JN_leidi_baoza", "JN_leidi_feixing", "JN_leidi_guiji", "JN_leidi_xuqi", "JN_leidi_zhuantai",
            "JN_public_honghuangzhili", "JN_tianshenxiafang_zhuantai", "JiaSu_Chan", "JiaXue", "Js_FuHuo", "Role_Death_FX", "XiFu", "JN_chonjibo2", "Sw_xiaoguai" }).ToArray()));
        Pool("ItemEffectsPool", Prefabs(typeof(ParticleSystem), "E_P_danchuang_0029", "GuangKaWangCheng", "JN_bossshouji_da", "JN_chonjibo2", "JN_tianshenxiafang",
            "Role_BaoDian", "SW_ICE_efect(b)", "SW_ICE_efect(s)", "Sw_Xueren", "Sw_xiaoguai", "WanMeiTiShi"));
        var envParts = Enumerable.Range(1, 5).Select(i => { GameObject part = Prefab("Env" + i); NewChild(part, "StartPoint"); NewChild(part, "EndPoint").transform.localPosition = new Vector3(50, 0, 0); return part; }).ToArray();
        Pool("EnvironmentPool", envParts);
        GameObject collect = Prefab("ItemCollect", typeof(RectTransform), typeof(Image));
        NewChild(collect, "Image").AddComponent<Image>();
        NewChild(collect, "Text").AddComponent<Text>();
        Pool("GameUIPool", Prefabs(null, "CountDown", "XinShouZhiYing", "JieSuanUI_ceshi(huang)", "JieSuanUI_ceshi(lan)").Concat(new[] { collect }).ToArray());
        var role = Obj("Role", typeof(CharacterController), typeof(RoleController));
        role.tag = "Player";
        Obj("Role/L Hand"); Obj("Role/R Hand");
        role.GetComponent<CharacterController>().groundHeight = 0;
        var roleController = role.GetComponent<RoleController>();
        roleController.jumpValue = roleController.twiceJumpValue = roleController.multiJumpValue = roleController.treadValue = roleController.rebornSpeed = 10;
        roleController.jumpGraityValue = roleController.treadGraityValue = 8;
        roleController.jumpDownGraityChangeOrigSpeed = roleController.treadDownGraityChangeOriSpeed = 2;
        roleController.jumpUpGraityChangeSpeed = 1;
        roleController.hangDownGraityChangeSpeed = 1;
        Wire(role);
        foreach (Type check in new[] { typeof(MonsterCheck), typeof(KillHelperCheck), typeof(MagnetCheck), typeof(ObsCheck), typeof(EnlargeSpaceCheck), typeof(SectionCheck) })
            Obj("Role/" + check.Name, typeof(BoxCollider), check);
        Obj("ChangeToCheck", typeof(BoxCollider), typeof(ChangeToCheck));
        Wire(Obj("Partner", typeof(PartnerController)));
        foreach (Type t in new[] { typeof(SectionMgr), typeof(DropItemMgr), typeof(PickupItemMgr), typeof(ItemEffect), typeof(EnvironmentControllor),
            typeof(BackgroundControllor), typeof(BossSpace), typeof(EnlargeSpace) })
            Wire(Obj(t.Name, t));
        Obj("EnvironmentControllor").GetComponent<EnvironmentControllor>().envParts = envParts.Select(p => p.transform).ToArray();
        Obj("DropItemMgr/TempItem", typeof(SpriteRenderer));
        Obj("DropItemMgr/TempItem/ChipFlag", typeof(SpriteRenderer));
        Wire(Obj("DropItemMgr/ItemsListContainer", typeof(DropItemsList)));
        Wire(Obj("DropItemMgr/BossDropListContainer", typeof(BossDropItemsList)));
        Obj("PickupItemMgr/TempItem", typeof(SpriteRenderer));
        Obj("PickupItemMgr/TempItem/ChipFlag", typeof(SpriteRenderer));
        Obj("PickupItemMgr/ItemsListContainer");
        RunUI();
        Wire(Obj("GameController", typeof(GameController)));
    }

    static GameObject Skateboard()
    {
        GameObject board = Prefab("Skateboard", typeof(Animator), typeof(SkateboardMgr));
        NewChild(board, "Board").AddComponent<SkinnedMeshRenderer>();
        Wire(board);
        return board;
    }

    static GameObject Road(string name)
    {
        GameObject road = Prefab(name, typeof(StaticRoad));
        var script = road.GetComponent<StaticRoad>();
        script.startPointTransform = NewChild(NewChild(road, "Start"), "StartPoint").transform;
        script.endPointTransform = NewChild(NewChild(road, "End"), "EndPoint").transform;
        script.endPointTransform.localPosition = new Vector3(30, 0, 0);
        NewChild(script.startPointTransform.parent.gameObject, "EnterCollider").AddComponent<BoxCollider>();
        NewChild(script.endPointTransform.parent.gameObject, "LeaveCollider").AddComponent<BoxCollider>();
        NewChild(road, "RoadSafeRebornPoint").transform.localPosition = new Vector3(15, 0, 0);
        Wire(road);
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
            Obj(path).transform.localPosition = new Vector3(0, -60 * row, 0);
        }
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
        foreach (var panel in Obj("GameUICanvas").GetComponentsInChildren<MonoBehaviour>(true)) Wire(panel.gameObject, 1);
        Obj("GameUICanvas", typeof(GameUIControl), typeof(WinManager), typeof(PopWinManager));
        Windows("GameUICanvas", Obj("GameUICanvas").GetComponent<WinManager>());
        GiftPacks("GameUICanvas", Obj("GameUICanvas").GetComponent<PopWinManager>());
    }

    /// <summary>What the pages' bindings did in the scene: the page object named by UI.Page is the one shown.</summary>
    public class PageView : MonoBehaviour
    {
        GameObject[] pages;

        void Start()
        {
            pages = Pages.Select(p => Find("Canvas/" + p[0])).ToArray();
        }

        void LateUpdate()
        {
            string page = ContextMgr.Instance.UI == null ? null : ContextMgr.Instance.UI.Page;
            for (int i = 0; i < pages.Length; i++)
            {
                bool shown = Pages[i][0] == page;
                if (pages[i].activeSelf != shown) pages[i].SetActive(shown);
            }
        }
    }
}

/*
 * Plays the after-level reward sequence on the level-select screen and manages its two sliding
 * side panels. ShowAwards reads the chosen level's experience reward and works out the level-up
 * flag, then ShowType flies a crown icon in, ShowExp flies the experience text to the account bar,
 * and AccountLevelTmp.AddExp applies it. Show must run before the others, because it fetches
 * context from contextHolder and resets the icons, the mask and both panels to their hidden state.
 * Each panel toggles through a bool flag that must stay in step with its tweened position.
 */
using CustomET;
using DG.Tweening;
using SolbeTro;
using Slash.Unity.DataBind.Core.Presentation;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelUIMono : UIBoxMono
{
    bool isShowingPartTarget = false;
    /// <summary>
    /// Hidden local x for PartTargets; OnEnable, Show and HideSectionTargets all park the panel
    /// here, and ShowSectionTargets tweens it back to 0 over 0.8 s.
    /// </summary>
    float PartTargetsOffsetX = 0f - 299f;//屏幕分辨率宽度的一半加上自身宽度的一半
    public Transform PartTargets;

    bool isShowingAccountSkill = false;
    float AccountSkillOffsetX = 0f - 487f;//屏幕分辨率宽度的一半加上自身宽度的一半
    public RectTransform AccountSkill;
    /// <summary>
    /// Its x scale is set to -1 while the skill panel is out and back to 1 when it is hidden.
    /// </summary>
    public Transform AccountSkillDirection;//箭头

    public ContextHolder contextHolder;
    public SelectLevelUIContext context;

    #region LevelItems
    public List<RectTransform> LevelItems;
    public RectTransform LevelItemsContent;
    public ScrollRect scrollRect;
    public RectTransform viewPort;
    #endregion LevelItems

    #region 经验飞入动画
    public Image iType;
    public Text iExp;
    public Transform ExpTargetMoveTo;
    public AccountLevelTmp AccountLevelTmp;
    public GameObject mask;
    #endregion 

    #region ImgTypeParticle特效相关
    public ParticleSystem HuangGuanParticle;
    public Material material1;
    public Material material2;
    public Material material3;
    
    public GameObject LevelUpParticle;

    public RawImage BG;
    #endregion

    #region Suggest(前进后）
    /// <summary>
    /// Experience granted by the current level; set in ShowAwards and read by ShowExp only at the
    /// end of the animation chain, so ShowAwards must run first.
    /// </summary>
    int addExp;
    /// <summary>
    /// Set by CheckLvlUp and read in ShowType's final callback to decide whether the level-up
    /// effect restarts.
    /// </summary>
    bool isLvlUp;

    public RectTransform ToGoBtn;
    public GameObject Suggest;

    public GameObject isDisplayBuyCount;
    #endregion

    /// <summary>
    /// Start position and scale the crown icon is reset to on every ShowType call, so a replay
    /// always starts from the same spot.
    /// </summary>
    Vector2 iTypeOffsetPos = new Vector2(2.0f, 32.0f);
    Vector3 iTypeOffsetSize = new Vector3(2.4f, 2.4f, 1.0f);

    /// <summary>
    /// Indexed by level type minus one, so types 1 to 3 pick entries 0 to 2.
    /// </summary>
    string[] sTypes = new string[] { "Activity/imgcrown03", "Activity/imgcrown02", "Activity/imgcrown01" };
    /// <summary>
    /// Indexed by CurPart.Id minus one in UpdateBG.
    /// </summary>
    string[] bgPaths = new string[] { "Texture/bgchuangguanbj01", "Texture/bgmain1" };

    public void ShowAwards()
    {
        AccountLevelTmp.gameObject.SetActive(true);
        mask.SetActive(true);

        int curNum = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectLevel"));
        addExp = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetConfigDic("SelectLevel")[curNum]["Exp"]);

        // CheckLvlUp runs before ShowType so isLvlUp is ready when the animation's last callback
        // reads it.
        CheckLvlUp();
        ShowType();
    }

    void CheckLvlUp()
    {
        int curlevel = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameLevel"));
        int nowExp = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameExpTmp"));

        int nowLevel = 0;
        float Precent = 0.0f;

        // isLvlUp becomes true whenever the level computed from GameExpTmp differs from the stored
        // GameLevel.
        Singleton<AccountLevelModel>.Instance.GetLevelAndPrecent(nowExp, ref nowLevel, ref Precent);

        isLvlUp = curlevel != nowLevel ? true : false;
    }

    public void ShowType()
    {
        iType.rectTransform.anchoredPosition = iTypeOffsetPos;
        iType.transform.localScale = iTypeOffsetSize;

        int curNum = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectLevel"));
        // Maps the level number to a slot in LevelItems, 20 per page: level 23 gives 3 - 1 = 2,
        // and level 40 gives 20 - 1 = 19 rather than -1.
        int curIndex = ((curNum % 20 == 0) ? 20 : (curNum % 20)) - 1;
        
        Dictionary<int, string> dict = Singleton<DBMgr>.Instance.GetPublicInfoDict("AllLevelData");
        int type = ExtensionTool.ToInt(dict[curNum]);
        // AllLevelData stores each level's type as text; type 2 loads sTypes[1] and gets material2
        // below.
        iType.sprite = ImageLoad.Instance.NewSprite(sTypes[type-1]);

        if(type == 1)
        {
            HuangGuanParticle.transform.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().material = material1;
        }
        else if( type == 2)
        {
            HuangGuanParticle.transform.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().material = material2;
        }
        else if(type == 3)
        {
            HuangGuanParticle.transform.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().material = material3;
        }

        // Turning the particle object off and on again restarts its effect even if it was already
        // showing.
        HuangGuanParticle.gameObject.SetActive(false);
        HuangGuanParticle.gameObject.SetActive(true);
        iType.transform.DOLocalMove(iType.transform.position, 1.0f).OnComplete(() =>
        {
        });
        
        // Tweening to the icon's own position for 1.3 s changes nothing on screen and acts as a
        // pause while the crown particle plays; after it the particle is hidden and the icon
        // shown.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(iType.transform.DOMove(iType.transform.position, 1.3f).OnComplete(() =>
        {
            HuangGuanParticle.gameObject.SetActive(false);
            iType.gameObject.SetActive(true);
        }));
        // When the pause ends the icon shrinks and flies onto the level's type slot in 0.3 s, and
        // only then do the experience text and level list refresh start, so the reward steps run
        // strictly one after another.
        sequence.OnComplete(() =>
        {
            iType.transform.DOScale(0.75f, 0.3f);

            iType.transform.DOMove(LevelItems[curIndex].GetComponent<LevelItemMono>().typeRect.transform.position, 0.3f).OnComplete(() =>
            {
                iType.gameObject.SetActive(false);

                ShowExp();
                if (isLvlUp){
                    LevelUpParticle.gameObject.SetActive(false);
                    LevelUpParticle.gameObject.SetActive(true);
                }

                Singleton<SelectLevelModel>.Instance.UpdateLevelList(0);
            });
        });
    }

    public void ShowExp()
    {
        iExp.text = "经验+" + addExp;
        iExp.gameObject.SetActive(true);

        int curNum = CustomET.ExtensionTool.ToInt(Singleton<DBMgr>.Instance.GetGameInfo("GameCurSelectLevel"));
        int curIndex = ((curNum % 20 == 0) ? 20 : (curNum % 20)) - 1;

        // The text starts where the crown landed, on the LevelItems slot found by the same modulo
        // rule as in ShowType.
        iExp.transform.position = LevelItems[curIndex].GetComponent<LevelItemMono>().typeRect.position;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(iExp.transform.DOMove(ExpTargetMoveTo.position, 0.6f).OnComplete(() =>
        {
            iExp.gameObject.SetActive(false);

            // Experience reaches the account bar only after the text arrives, which ends the
            // chain.
            AccountLevelTmp.AddExp(addExp);
        }));
    }

    /// <summary>
    /// Collects the current part's award items into parallel lists, shows them, adds each count to
    /// the player's items, then marks the part as claimed.
    /// </summary>
    public void GetPartAwards()
    {
        List<int> allIds = new List<int>();
        List<string> allTitles = new List<string>();
        List<int> allCounts = new List<int>();
        foreach (AwardsContext iii in context.CurPart.AwardItems)
        {
            allIds.Add(iii.itemId);
            allTitles.Add(iii.itemDesc);
            allCounts.Add(iii.itemCount);
        }

        MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(allIds, allIds, allTitles, Vector2.zero, Vector2.zero);
        for (int i = 0; i < allIds.Count; i++)
        {
            ItemUtil.Add(allIds[i], allCounts[i]);
        }
        
        // The claimed state is saved under the part id, and the context field is also set so bound
        // views update at once.
        Singleton<DBMgr>.Instance.SavePublicInfo("PartAwardsState", context.CurPart.Id, ((int)Helper.InfoState.AwardsState.HasGetAward).ToString());
        
        context.CurPart.awardsState = (int)Helper.InfoState.AwardsState.HasGetAward;
    }

    //始终认为用户无情操作按钮，故先做强制数据初始化！

    /// <summary>
    /// 点击
    /// </summary>
    public void SectionOperation()
    {
        // The flag, not the panel's position, decides the direction, so a click during a tween
        // reverses it.
        if (isShowingPartTarget)
        {
            HideSectionTargets();
        }
        else
        {
            ShowSectionTargets();
        }
    }

    /// <summary>
    /// 全部滑出界面
    /// </summary>
    void ShowSectionTargets()
    {
        isShowingPartTarget = true;
        PartTargets.DOLocalMoveX(0f, 0.8f);
    }

    /// <summary>
    /// 隐藏出去
    /// </summary>
    void HideSectionTargets()
    {
        isShowingPartTarget = false;
        PartTargets.DOLocalMoveX(PartTargetsOffsetX, 0.8f);
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void AccountSkillOperation()
    {
        if (isShowingAccountSkill)
        {
            HideAccountSkill();
        }
        else
        {
            ShowAccountSkill();
        }
    }

    /// <summary>
    /// 全部滑出界面
    /// </summary>
    void ShowAccountSkill()
    {
        isShowingAccountSkill = true;
        AccountSkill.DOLocalMoveX(0, 0.8f);
        AccountSkillDirection.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// 隐藏出去
    /// </summary>
    void HideAccountSkill()
    {
        isShowingAccountSkill = false;
        AccountSkill.DOLocalMoveX(AccountSkillOffsetX, 0.8f);
        AccountSkillDirection.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    void OnEnable()
    {
        // Parks the part-targets panel at its hidden x each time the object is enabled, matching
        // the false flag.
        PartTargets.GetComponent<RectTransform>().anchoredPosition = new Vector2(PartTargetsOffsetX, 0);//放到最右，换时移动就可以有缩放移动的<惊喜>
    }

    public override void Show(object o = null)
    {
        base.Show();

        //当设备上有特效东西的时候。LevelUP动画可以删除特效
        LevelUpParticle.gameObject.SetActive(false);

        // context must be set here, since UpdateBG and UpdateSuggest below read it.
        context = contextHolder.Context as SelectLevelUIContext;

        mask.SetActive(false);
        HuangGuanParticle.gameObject.SetActive(false);

        #region 定位关卡for显示
        // Centres the current level: near the left edge the scroll snaps to 0, near the right edge
        // to 1, otherwise the content shifts left by nowPos minus half the viewport. With a
        // viewport 1000 wide and nowPos 1800 in 4000 of content, x becomes -1300.
        float nowPos = LevelItems[context.CurLevel.Level - 1].GetComponent<RectTransform>().anchoredPosition.x;
        float allLength = LevelItemsContent.sizeDelta.x;
        if (nowPos < viewPort.sizeDelta.x / 2)
        {
            scrollRect.horizontalNormalizedPosition = 0;
        }
        else if (nowPos > allLength - viewPort.sizeDelta.x / 2)
        {
            scrollRect.horizontalNormalizedPosition = 1;
        }
        else
        {
            LevelItemsContent.anchoredPosition = new Vector2(0-(nowPos - 0.5f * viewPort.sizeDelta.x), 0);
        }
        #endregion

        //初始化
        iType.gameObject.SetActive(false);
        iExp.gameObject.SetActive(false);

        //防止来回点击导致的UI内容异常
        isShowingPartTarget = false;
        // Panels and flags are reset together, since a flag left true with its panel parked would
        // make the next click hide an already hidden panel.
        PartTargets.GetComponent<RectTransform>().anchoredPosition = new Vector2(PartTargetsOffsetX, 0);//放到最右，换时移动就可以有缩放移动的<惊喜>
        isShowingAccountSkill = false;
        AccountSkill.GetComponent<RectTransform>().anchoredPosition = new Vector2(AccountSkillOffsetX, 0);//放到最右，换时移动就可以有缩放移动的<惊喜>
        AccountSkillDirection.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        AccountLevelTmp.gameObject.SetActive(false);
        UpdateBG();
        UpdateSuggest();
    }

    public void UpdateBG()
    {
        // Loads the background for the current part; part 1 uses bgPaths[0].
        BG.texture = Resources.Load(bgPaths[context.CurPart.Id - 1]) as Texture;
    }

    public void UpdateSuggest()
    {
        // UpdateSuggest can be called before Show has fetched context, and then it does nothing.
        if (context == null)
        {
            return;
        }
        // With a suggestion the go button moves aside to make room for it and the cost marker
        // follows isDisplayBuyCost; without one the button returns to its own spot.
        if (context.CurLevel.isUseSuggest)
        {
            ToGoBtn.anchoredPosition = new Vector2(-272f, 0f);
            Suggest.SetActive(true);
            if (context.CurLevel.isDisplayBuyCost)
            {
                isDisplayBuyCount.SetActive(true);
            }
            else
            {
                isDisplayBuyCount.SetActive(false);
            }
        }
        else
        {
            ToGoBtn.anchoredPosition = new Vector2(0f, 12f);
            Suggest.SetActive(false);
        }
    }
}

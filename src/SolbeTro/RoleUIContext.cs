/*
 * Bindable view data for the role screen, showing one role at a time. Construction registers the
 * instance as ContextMgr's Role and creates one paint hint per entry of RoleModel.RoleList.
 * ChangeRole copies a RoleInfo into the bound properties and derives life, skill count, price and
 * pay type from the role's level and the player's UI level. The button handlers forward to
 * ContextMgr.Main, PayControl or RoleModel.
 */
using UnityEngine;
using Slash.Unity.DataBind.Core.Data;
using SolbeTro;
using CustomET;

namespace SolbeTro
{
    public class RoleUIContext : Context
    {
        readonly Property<string> nameProperty = new Property<string>();
        readonly Property<int> levelProperty = new Property<int>();
        readonly Property<int> lifeProperty = new Property<int>();
        readonly Property<string> ModelProperty = new Property<string>();

        readonly Property<int> SkillCountProperty = new Property<int>();
        readonly Property<string> skillDecProperty = new Property<string>();
        readonly Property<Sprite> skillImgProperty = new Property<Sprite>();

        readonly Property<string> gift1DecProperty = new Property<string>();
        readonly Property<string> gift2DecProperty = new Property<string>();

        readonly Property<bool> canUpProperty = new Property<bool>();
        readonly Property<int> upCostProperty = new Property<int>();
        readonly Property<int> payProperty = new Property<int>();
        readonly Property<int> payTypeProperty = new Property<int>();
        readonly Property<string> payDecProperty = new Property<string>();
        readonly Collection<PaintHintContext> paintItems = new Collection<PaintHintContext>();

        /// <summary>
        /// Cooldown shrinks by 5 per level above 1: level 1 gives 60 and level 4 gives 45.
        /// </summary>
        public int SkillColdTime { get { return 60 - (this.Level - 1) * 5; } }
        public string Name { get { return this.nameProperty.Value; } set { this.nameProperty.Value = value; } }

        public int Level { get { return this.levelProperty.Value; } set { this.levelProperty.Value = value; } }
        public int Life { get { return this.lifeProperty.Value; } set { this.lifeProperty.Value = value; } }
        public string Model { get { return this.ModelProperty.Value; } set { this.ModelProperty.Value = value; } }

        public int SkillCount { get { return this.SkillCountProperty.Value;} set{ this.SkillCountProperty.Value = value;} }
        public string SkillDec { get{ return this.skillDecProperty.Value;} set{ this.skillDecProperty.Value = value;} }
        public Sprite SkillImg { get{ return this.skillImgProperty.Value;} set{ this.skillImgProperty.Value = value;} }

        public string Gift1Dec { get{ return this.gift1DecProperty.Value;} set{ gift1DecProperty.Value = value;} }
        public string Gift2Dec { get{ return this.gift2DecProperty.Value;} set{ gift2DecProperty.Value = value;} }

        public bool CanUp { get{ return this.canUpProperty.Value;} set{ canUpProperty.Value = value;} }
        public int UpCost { get{ return this.upCostProperty.Value;} set{ upCostProperty.Value = value;} }
        public int Pay { get{ return this.payProperty.Value;} set{ payProperty.Value = value;} }
        public int PayType { get{ return this.payTypeProperty.Value;} set{ payTypeProperty.Value = value;} }
        public string PayDec { get{ return this.payDecProperty.Value;} set{ payDecProperty.Value = value;} }

        public Collection<PaintHintContext> PaintItems { get { return this.paintItems; } }
        public RoleUIContext()
        {
            MonoSingletonBase<ContextMgr>.Instance.Role = this;
            if (paintItems.Count == 0)
            {
                // One hint per role, with Index running from 1 to the role count.
                for (int i = 0; i < Singleton<RoleModel>.Instance.RoleList.Count; i++)
                {
                    this.paintItems.Add(new PaintHintContext() { Index = i + 1 });
                }
            }
           
        }

        public override void Init()
        {
            base.Init();
        }
        /// <summary>
        /// roleId is 1-based: role 1 reads RoleList[0].
        /// </summary>
        public void ChangeRole(int roleId)
        {
            RoleInfo info = Singleton<RoleModel>.Instance.RoleList[roleId-1];
            this.Name = info.Name;
            this.Level = info.Level;
            // Unowned roles (level 0) show base HP, while owned ones gain one life per level above
            // 1, e.g. HP 10 at level 4 gives 13.
            this.Life = info.Level == 0 ? info.HP:info.HP + info.Level - 1;
            this.Model = info.PrefabName;
            // Skill count is level minus one, so a level 3 role shows 2.
            this.SkillCount = info.Level - 1;
            this.SkillDec = info.SkillDec;
            this.SkillImg = info.SkillIcon;
            // PropConfig entries are format strings filled with the gift's count.
            this.Gift1Dec = string.Format(Singleton<ConfigData>.Instance.PropConfig[info.Gift1],info.Gift1Count);
            this.Gift2Dec = string.Format(Singleton<ConfigData>.Instance.PropConfig[info.Gift2], info.Gift2Count);
            this.CanUp = info.CanUp;
            this.UpCost = info.UpgradeCost;
            // Below the role's BuyLevel the summon cost is shown; at or above it, the gold cost is
            // shown.
            this.Pay = MonoSingletonBase<ContextMgr>.Instance.UI.Level < info.BuyLevel ? info.ZhaohuanCost : info.GoldCost;
            // Pay type is 3 unless the summon cost type is 2. In that case it is 2 while the
            // player is below BuyLevel and 1 from BuyLevel on.
            this.PayType = info.ZhaohuanCostType == 2 ? (MonoSingletonBase<ContextMgr>.Instance.UI.Level < info.BuyLevel?2:1):3;
            this.PayDec = string.Format(info.BuyDec, info.BuyLevel);
        }

        public void BuyBtn()
        {
            MonoSingletonBase<ContextMgr>.Instance.Main.BuyBtn();
        }
        /// <summary>
        /// Upgrades the current role with gems, after checking that it is owned and affordable.
        /// </summary>
        public void UpOne()
        {
            if (this.Level == 0)
            {
                return;
            }
            // With too few gems, opens the type-4 gift pack offer with UpOne itself as the
            // callback, then returns without upgrading.
            if (MonoSingletonBase<ContextMgr>.Instance.UI.Gem <this.UpCost)
            {
                Singleton<PayControl>.Instance.ShowGiftPackResource_Type4(2, UpOne,null);
                return;
            }
            RoleInfo info = Singleton<RoleModel>.Instance.GetCurRoleInfo();
            Singleton<RoleModel>.Instance.SaveRoleUp(info, false);
        }

        /// <summary>
        /// Same upgrade as UpOne, but passes true to SaveRoleUp and skips the gem check.
        /// </summary>
        public void UpOneFree()
        {
            if (this.Level == 0)
            {
                return;
            }
            RoleInfo info = Singleton<RoleModel>.Instance.GetCurRoleInfo();
            Singleton<RoleModel>.Instance.SaveRoleUp(info,true);
        }
        public void UpAll()
        {
            Singleton<PayControl>.Instance.ShowGiftPackOneKey();
        }

        public void SelectLift()
        {
            MonoSingletonBase<ContextMgr>.Instance.Main.liftBtn();
        }

        public void SelectRight()
        {
            MonoSingletonBase<ContextMgr>.Instance.Main.rightBtn();
        }
        /// <summary>
        /// Shows the type-2 gift pack before the base show logic.
        /// </summary>
        public override void OnShow()
        {
            Singleton<PayControl>.Instance.ShowGiftPack_Type2();
            base.OnShow();
        }
    }
}

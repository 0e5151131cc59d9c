/*
 * A singleton that lives across scene loads and holds one data-binding context per UI screen.
 * ContextInit reads these fields by name to bind views. ItemUtil reads and writes the currency and
 * piece fields on UI.
 */
using UnityEngine;


namespace SolbeTro
{
    public class ContextMgr : MonoSingletonBase<ContextMgr>
    {
        /// <summary>
        /// ContextInit finds these fields through reflection using strings, so renaming a field
        /// breaks any view configured with the old name.
        /// </summary>
        public UIContext UI;
        public MainUIContext Main;
        public RoleUIContext Role;
        public ShopContext Shop;
        public SelectLevelUIContext SelectLevel;
        public DressUIContext Dress;
        public PartnerUIContext Partner;
        public DicePartnerUIContext DicePartner;
        public DiceDressUIContext DiceDress;
        public AccountLevelUpGoldenAwardContext AccountLevelUpGoldenAward;
        public AccountLevelUpPowerAwardContext AccountLevelUpPowerAward;
        public AccountLevelUpItemAwardContext AccountLevelUpItemAward;
        public EveryDayTaskContext EveryDayTask;
        public AchievementContext Achievement;
        public GloryShopContext GloryShop;
        public BuyPlayAccountSkillContext BuyPlayAccountSkill;
        public OpenPropContext OpenProp;
        public FindGemContext FindGem;
        // Use this for initialization
        void Awake()
        {
            // Keeps this object and every context it holds alive across scene changes.
            DontDestroyOnLoad(this);
        }

        void Start()
        {

        }

        public override void Init()
        {

        }

    }
}

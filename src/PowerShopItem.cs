/*
 * Shows one shop entry and sells it. Init takes a config row whose "item" and "yuanjia" fields are
 * "id|count" pairs. It looks the item up in the Item table for its icon, quality frame and name,
 * then fills either the full-price or the half-price price labels. ClickBuyBtn later charges the
 * cost that Init stored and grants the item. For half-price entries it also lowers the saved
 * half-price counter, then shows the reward popup and re-shows the shop.
 */
using System.Collections.Generic;
using CustomET;
using SolbeTro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 就是一个单独的瓶子子物体
/// </summary>
public class PowerShopItem : MonoBehaviour
{
    /// <summary>
    /// 半价那天瓶子tf
    /// </summary>
    public Transform banjiaTF;
    /// <summary>
    /// 全价那天瓶子tf
    /// </summary>
    public Transform quanjiaTF;

    public Text shopItemDesc;
    public Image shopItemIcon;
    public Image shopItemBG;

    //item_id,item_count
    private int itemId;
    /// <summary>
    /// Read from the "item" pair; ClickBuyBtn grants itemCount of itemId.
    /// </summary>
    private int itemCount;
    //yuanjia costItem的id
    private int costTypeId;
    //yuanjia costItem的数量
    private int costCount;

    /// <summary>
    /// The config row given to Init; the Deal methods read its "yuanjia" field again for the cost
    /// count.
    /// </summary>
    private Dictionary<string, string> dict;
    private Dictionary<int, Dictionary<string, string>> Item;


    //全价瓶子里的用
    public Image yuanjia_costTypeIcon;
    public Text yuanjia_costCount;
    //半价瓶子里的用
    public Image banjia_yuanjia_costTypeIcon;
    public Text banjia_yuanjia_costCount;
    public Image banjia_banjia_costTypeIcon;
    public Text banjia_banjia_costCount;


    /// <summary>
    /// Decides which price is charged and whether the half-price counter is lowered on purchase.
    /// </summary>
    public bool isBanJia;
    private string desc;


    /// <summary>
    /// Must run before ClickBuyBtn, since itemId, itemCount, costTypeId and costCount are only set
    /// here. Which bottle is shown follows PowerShopMono.isBanJia, while which price is charged
    /// follows the isBanJia argument.
    /// </summary>
    public  void Init(Dictionary<string, string> dict, bool isBanJia)
    {
        this.dict = dict;
        this.isBanJia = isBanJia;

        Item = Singleton<DBMgr>.Instance.GetConfigDic("Item");

        //先判断是2个瓶子类型
        if (MonoSingletonBase<UIControllerMono>.Instance.PowerShopMono.isBanJia)
        {
            banjiaTF.gameObject.SetActive(true);
            quanjiaTF.gameObject.SetActive(false);
        }
        else
        {
            banjiaTF.gameObject.SetActive(false);
            quanjiaTF.gameObject.SetActive(true);
        }

        
        string itemStr = dict["item"];
        string yuanjiaStr = dict["yuanjia"];
        //key是item，item=0|0
        itemId = itemStr.Split('|')[0].ToInt();
        itemCount = itemStr.Split('|')[1].ToInt();
        //yuanjia=0|0
        costTypeId = yuanjiaStr.Split('|')[0].ToInt();

        shopItemIcon.sprite = ImageLoad.Instance.NewSprite(Item[itemId]["Icon"]);
        int trait = Item[itemId]["Trait"].ToInt();
        // Trait 0 picks frame 6 and any other trait t picks frame t+1, so trait 2 loads
        // "Dress/box03".
        shopItemBG.sprite = ImageLoad.Instance.NewSprite("Dress/box0" + ((trait == 0) ? 6 : trait + 1));
        // Kept in desc because ClickBuyBtn passes the same text to the award popup.
        desc = Item[itemId]["Name"] + "x" + itemCount;
        shopItemDesc.text = TextQuality.SetTextColor(desc, (QualityType)Singleton<ConfigData>.Instance.ItemConfig[itemId]["Trait"].ToInt());

        //如果是原价类型
        if (isBanJia == false)
        {
            DealWithYuanJia();
        }
        //如果是半价类型
        else 
        {
            DealWithBanJia();
        }
       
    }

    //处理原价类型
    private void DealWithYuanJia()
    {
        string yuanjiaStr = dict["yuanjia"];
        // The full listed count is charged as is.
        costCount = yuanjiaStr.Split('|')[1].ToInt();

        yuanjia_costTypeIcon.sprite = ImageLoad.Instance.NewSprite(Item[costTypeId]["Icon"]);
        yuanjia_costCount.text = costCount.ToString();

      
    }

    //处理半价类型
    private void DealWithBanJia()
    {
        string yuanjiaStr = dict["yuanjia"];
        // Integer division: a listed cost of 10 charges 5. The original-price label below is
        // rebuilt as costCount * 2 rather than read again.
        costCount = yuanjiaStr.Split('|')[1].ToInt() / 2;

        banjia_yuanjia_costTypeIcon.sprite = ImageLoad.Instance.NewSprite(Item[costTypeId]["Icon"]);
        banjia_yuanjia_costCount.text = (costCount * 2).ToString();
        banjia_banjia_costTypeIcon.sprite = ImageLoad.Instance.NewSprite(Item[costTypeId]["Icon"]);
        banjia_banjia_costCount.text = costCount.ToString();
    }

    //点击购买按钮
    public void ClickBuyBtn()
    {
        // Checks against the cost Init stored, so a half-price entry is checked against the halved
        // amount. When short, nothing is spent and the top-up pack for that currency opens.
        if (ItemUtil.Get(costTypeId) < costCount)
        {
            //不足则弹出充值界面
            Singleton<PayControl>.Instance.ShowGiftPackResource_Type4(costTypeId);
            return;
        }

        //先减去需要花费的钱数
        ItemUtil.Add(costTypeId, -costCount);
        //购买道具
        ItemUtil.Add(itemId, itemCount);
        
        if (isBanJia)
        {
            // Reads the saved half-price count, subtracts one and writes it back as a string.
            int PowerShopBanJiaLeftCount = Singleton<DBMgr>.Instance.GetGameInfo(DBArgType.PowerShopBanJiaLeftCount.ToString()).ToInt();
            Singleton<DBMgr>.Instance.SaveGameInfo(DBArgType.PowerShopBanJiaLeftCount.ToString(), (PowerShopBanJiaLeftCount - 1).ToString());
        }
        

        List<int> idList = new List<int>();
        List<int> countList = new List<int>();
        List<int> randList = new List<int>();
        List<string> desList = new List<string>();
        idList.Add(itemId);
        countList.Add(itemCount);
        randList.Add(itemId);
        desList.Add(desc);
        // Shows the bought item with its desc text in the award popup, then re-shows the power
        // shop panel.
        MonoSingletonBase<UIControllerMono>.Instance.AwardsMono.Show(idList, randList, desList, Vector2.zero, Vector2.zero, true, 2f);
        MonoSingletonBase<UIControllerMono>.Instance.PowerShopMono.Show();
    }
}

/*
 * Shows a shop panel. Show reads a stored remaining count, sets isBanJia when that count is above
 * zero, displays the count and then rebuilds the rows. InitShopItems creates one PowerShopItem per
 * PowerShop config row and passes each row the same isBanJia flag, so the flag must be set before
 * the rows are built.
 */
using CustomET;
using UnityEngine;
using UnityEngine.UI;

public class PowerShopMono : SolbeTro.UIBoxMono
{
    public Transform itemContent;
    public Text leftCount;
    public bool isBanJia = false;

    public override void Show(object o= null)
    {
        base.Show();

        int left = Singleton<SolbeTro.DBMgr>.Instance.GetGameInfo("PowerShopBanJiaLeftCount").ToInt();
        if (left > 0)
        {
            isBanJia = true;
        }
        else
        {
            isBanJia = false;
        }
        leftCount.text = left.ToString();
        InitShopItems();
    }

    public void InitShopItems()
    {
        // Clearing first stops repeated Show calls from stacking duplicate rows.
        itemContent.gameObject.RemoveAllChildren();
        GameObject prefab = Resources.Load("Prefabs/PowerShopItem") as GameObject;
        var items = Singleton<SolbeTro.DBMgr>.Instance.GetConfigList("PowerShop");
        foreach (var item in items)
        {
            GameObject obj = GameObject.Instantiate(prefab);
            obj.GetComponent<PowerShopItem>().Init(item, isBanJia);
            obj.transform.SetParent(itemContent);
            RectTransform rectTran = obj.GetComponent<RectTransform>();
            // SetParent keeps world scale by default, so local scale is reset to one.
            rectTran.localScale = Vector3.one;
        }
    }

    public void ClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}

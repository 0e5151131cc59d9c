/*
 * Refresh writes 5 as the saved half-price bottle count; the class keeps no state.
 */
using CustomET;
using SolbeTro;
using UnityEngine;

public class PowerShopModel : Singleton<PowerShopModel>
{
    public PowerShopModel()
    {
        
    }


    public void Refresh()
    {
        //将半价瓶子次数刷新
        Singleton<DBMgr>.Instance.SaveGameInfo(DBArgType.PowerShopBanJiaLeftCount.ToString(), 5.ToString());
    }

    
}

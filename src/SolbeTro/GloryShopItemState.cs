/*
 * Shop item states with explicit values: NotSelected -1, NotBought 0 as the default, and Bought 1.
 */
namespace SolbeTro
{
    public enum GloryShopItemState
    {
        NotSelected = -1,
        NotBought = 0,
        Bought = 1,
    }
}

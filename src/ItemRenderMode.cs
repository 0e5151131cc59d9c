/*
 * Implicit values Player 0, Sell 1 and Buy 2, so reordering the members changes any stored number.
 */
using UnityEngine;

public enum ItemRenderMode 
{
    Player,
    Sell,
    Buy,
}

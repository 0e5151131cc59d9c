/*
 * Weapon kinds and item categories, both numbered implicitly from 0 in declaration order.
 */
using UnityEngine;


public enum WeaponType
{
    Melee,
    Ranged,
}
public enum ItemType
{
    Weapon,
    Edible,
    Misc,
}

/*
 * Plain value record for a shortcut slot: type, index, active flag, bound key, cooldown and press
 * time. Defaults are zero, false and KeyCode.None.
 */
using UnityEngine;

public struct ShotcutSlot
{
    public int Type;

    public int Index;

    public bool Active;

    public KeyCode Key;

    public float cooldown;

    public float timepress;


}

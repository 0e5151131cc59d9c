/*
 * Language codes with explicit values 0 to 3; CN and zh are separate members.
 */
using UnityEngine;

public enum ELang
{
    CN =0,
    EN=1,
    Ar=2,
    zh=3,
}

/*
 * Three timed action kinds, numbered implicitly from 0 to 2.
 */
using UnityEngine;

public enum TimeType
{
    Build,

    Train,

    Upgrade,
}

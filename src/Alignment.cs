/*
 * Names a corner or a middle-of-edge position. None is 0, and the positions have fixed values 1 to
 * 6.
 */
using UnityEngine;


public enum Alignment
{
    None = 0,

    LeftTop = 1,

    RightTop = 2,

    LeftBot = 3,

    RightBot = 4,

    MiddleTop = 5,

    MiddleBot = 6,
}

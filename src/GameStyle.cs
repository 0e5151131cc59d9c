/*
 * Two game styles with fixed values, TopDown 0 and ThirdPerson 1; a default value is TopDown.
 */
using UnityEngine;

public enum GameStyle
{
    TopDown = 0,
    ThirdPerson =1
}

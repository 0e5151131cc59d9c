/*
 * Holds two Inspector references for a level item, with no behaviour.
 */
using UnityEngine;
public class LevelItemMono : MonoBehaviour
{
    public Transform PathNode;
    public RectTransform typeRect;
}

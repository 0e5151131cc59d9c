/*
 * Holds scene references for one award cell: its transform, icon image, description text and piece
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
/// <summary>
/// 奖励格子处理基类
/// </summary>
public class AwardItemMono : MonoBehaviour
{
    public Transform item;
    public Image icon;
    public Text desc;
    public GameObject piece;
}
}

/*
 * Scene references for one award entry: icon, text, background and piece marker.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SolbeTro
{
    public class ActivityEggAwardItemMono : MonoBehaviour
    {
        public Image icon;
        public Text desc;
        public Image backGround;
        public GameObject piece;
    }
}

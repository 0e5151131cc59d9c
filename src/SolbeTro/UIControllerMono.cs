/*
 * Holds inspector-assigned references to shared panels and a transition cover image in one
 * component derived from MonoSingletonBase; Init is empty, so it needs no setup beyond those
 * assignments.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolbeTro{
	public class UIControllerMono : MonoSingletonBase<UIControllerMono> {

		public UIBoxMono ActivityEggMono;
        public AwardsMono AwardsMono;
        public UIBoxMono GloryShopMono;
        public SelectLevelUIMono SelectLevelUIMono;
        /// <summary>
        /// 元宝购买界面
        /// </summary>
        public PowerShopMono PowerShopMono;
        /// <summary>
        /// 打开道具
        /// </summary>
        public OpenPropMono OpenPropMono;


        /// <summary>
        /// 转场PIC
        /// </summary>
        public RawImage Cover;
		public override void Init ()
		{
		}
	}
}
